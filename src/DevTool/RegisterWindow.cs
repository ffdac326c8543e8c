/*
 * Shows a tab that turns a window definition file into rows of text boxes on one of several
 * per-target panels, and writes those rows back to the file. The file is a list of tagged lines:
 * version, menu name, tooltip, target type and module type first, then constant text, fields and
 * row breaks. Nearly every edit (delete, cut, paste, Enter, add or change a field) builds a new
 * element list from the pieces before and after the current selection. It then calls Regenerate,
 * which serializes that list to text and deserializes it again, so rows, const indices and the
 * empty consts around fields are rebuilt from scratch. GetPanel is used almost everywhere and
 * returns the single active panel, or the first panel when no later one is active. The window is
 * either in Sim mode, where fields show and accept values, or in Build mode, where text and fields
 * can be rearranged; ToggleMode commits or saves pending work before it flips between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
  public class RegisterWindow : TabPageInfo
  {
    /// <summary>
    /// Used to join serialized lines and to build messages. ParseFile and DoPaste split on \r\n, \r
    /// or \n, so text written with any of these line endings reads back the same way.
    /// </summary>
    public static readonly string NL = System.Environment.NewLine;

    /// <summary>
    /// Filled by LoadFiles through ParseFile's menu-text output, written back as the menu tag by
    /// Serialize, and used as the tab title. It stays "???" only until the first file has been
    /// parsed.
    /// </summary>
    private string _baseWindowName = "???";

    /// <summary>
    /// Only appears in debug text from Child_KeyDown. It counts key presses seen by const boxes.
    /// </summary>
    private int _dbgChildDownCnt = 0;

    // initilization of variables that need to be set before any subroutine is run
    private bool _isInitializing = true;
    /// <summary>
    /// The top line requested by the caller of the constructor. DoInitialScroll passes it to the
    /// panel; it is -1 when no value was given.
    /// </summary>
    private int _initialTopLine = -1;

    /// <summary>
    /// Decides which keys a const box accepts, which cursor and colour each element gets, which
    /// popup items appear, and whether Save writes anything.
    /// </summary>
    private RegWinMode _winMode = RegWinMode.Sim;


    // mainline Keywords
    private const string _FieldTag    = "@@ASH@@FIELD@@";
    /// <summary>
    /// Every serialized line begins with one of these prefixes. IsTag matches them without regard
    /// to case and strips them, so the rest of the line is the payload: the literal text for a
    /// const line, name="value" pairs for a field line, and nothing for a row break.
    /// </summary>
    private const string _constTag    = "@@ASH@@CONST@@";
    private const string _newlineTag  = "@@ASH@@NEWLINE@@";
    private const string _versionTag  = "@@ASH@@VERSION@@";
    private const string _menuTag     = "@@ASH@@MENU@@";
    private const string _toolTipTag  = "@@ASH@@TOOLTIP@@";
    private const string _targetTypeTag = "@@ASH@@TARGETTYPE@@";
    private const string _moduleTypeTag = "@@ASH@@MODULETYPE@@";

    // menu items
    public const string _menuRemoveStr = "@@ASH@@REMOVE@@";
    /// <summary>
    /// The extension of window definition files. GetWindowList searches only the top level of each
    /// windows directory for "*.WinDef".
    /// </summary>
    public const string _regWinFileSuffix = "WinDef";

    // FIELD Keywords
    public const string _settingStr   = "ashsetting";
    /// <summary>
    /// These attribute names appear as name="value" pairs on field lines. DeSerialize reads the
    /// setting, regconvert and bitshift entries itself and passes every pair to CreateNewField.
    /// </summary>
    public const string _fieldTypeStr = "ashfieldtype";
    public const string _regConvertStr= "ashregconvert";
    /// <summary>
    /// LoadFiles appends this to the panel tooltip of user-defined windows. Serialize cuts it off
    /// again, so it never ends up in a saved file.
    /// </summary>
    public const string USER_DEFINED_STR = " (user defined)";

    /// <summary>
    /// Field attribute whose value DeSerialize parses as an integer option.
    /// </summary>
    private const string _optionStr = "option";

    // Register spefific parameter strings
    public const string _funcCodeStr = "ashfunccode";
    public const string _addrStr = "ashaddr";
    public const string _bitShiftStr = "ashbitshift";
    public const string _semaphoreNumStr = "ashsemaphorenum";
    public const string _mc33816PinStr = "ashmc33816pin";
    public const string _regnumStr = "ashregenum";
    public const string _chanNumStr = "ashchannum";

    /// <summary>
    /// Gathers the field attribute names declared above into one public array.
    /// </summary>
    public static string[] _allFieldStings = 
      { _settingStr, 
        _fieldTypeStr, 
        _regConvertStr,
        _funcCodeStr,
        _addrStr, 
        _bitShiftStr, 
        _semaphoreNumStr, 
        _mc33816PinStr, 
        _regnumStr, 
        _chanNumStr,
      };

    // Target, cluster and channel selection controls
    private Label _targetLabel;
    /// <summary>
    /// Created in the constructor by either the GTM helpers or the target/channel helpers. The
    /// constructor reads the channel label and combo positions without a null check, so both
    /// creation paths must produce them; the target and cluster controls may stay null.
    /// </summary>
    private ComboBox _targetComboBox;
    private Label _clusterLabel;
    private ComboBox _clusterComboBox;
    private Label _channelLabel;
    private ComboBox _channelComboBox;

    /// <summary>
    /// Predefined windows are found through the lookup tables by target and window type;
    /// user-defined windows are opened by file name from the user windows directory.
    /// </summary>
    private RegWinSource _regWinSource;
    /// <summary>
    /// GTM_MODULE_INVALID means the window is not a GTM module. The constructor sets this from the
    /// file header, and LoadFiles sets it again from each panel's file, so the last file parsed
    /// decides it.
    /// </summary>
    private GTM_MODULE_TYPE _gtmModuleType;
    /// <summary>
    /// Client-space point where the left button went down. _panel_MouseMove uses it as the fixed
    /// corner of the drag selection.
    /// </summary>
    private Point _mouseDownPoint;

    /// <summary>
    /// Starts as the constructor's targetIndex, which is -1 when tracking the active target.
    /// Refresh and the target combo replace it with a real index.
    /// </summary>
    private int _selectedTargetIndex;
    /// <summary>
    /// True when the window follows whatever target is active in the project instead of a fixed
    /// target index.
    /// </summary>
    private bool _trackActiveTarget;
    private bool _clusterSelectEnabled;
    private int _channelIndex;
    /// <summary>
    /// _channelIndex and _selectedChannelIndex are always assigned together, in the constructor and
    /// in the channel combo handler.
    /// </summary>
    private int _selectedChannelIndex;
    private int _selectedClusterIndex;
    /// <summary>
    /// Recomputed on every Regenerate: true if any field is channel-selectable, or if the GTM
    /// module has more than one channel.
    /// </summary>
    private bool _chanSelectEnabled;
    private int _originalChannelLabelLeft;
    private int _originalChannelComboBoxLeft;

    /// <summary>
    /// Created in the constructor; Close disposes it and sets it to null.
    /// </summary>
    private AshToolTip _toolTip;

    /*===========================================================================
     * Mine Types
     *---------------------------------------------------------------------------
    */
    public enum RegWinSource
    {
      /// <summary>
      /// Predefined and user-defined windows are serialized the same way; the source only changes
      /// where files are looked up, the tooltip suffix, and whether the Edit Window item is offered
      /// in Sim mode.
      /// </summary>
      Predefined,
      UserDefined
    };
    /// <summary>
    /// Invalid is zero, so a default-initialized value of this enum is Invalid.
    /// </summary>
    public enum FieldType
    {
      Invalid = 0,
      U1,
      U2,
      U3,
      U4,
      U5,
      U6,
      U7,
      U8,
      U9,
      U10,
      U16,
      U24,
      U27,
      U32,
      Int,
      Str,
      StrFull,
      fileName,
    };
    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    private void Regenerate(List<TopElement> originalElementList, int landingRow, int landingColumn)
    {
      // This overload rebuilds the active panel with a fresh stopwatch. The edit commands use it;
      // LoadFiles calls the longer overload with an explicit panel.
      TorveZo torveZo = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);

      RegisterWindowTargetPanel panel = GetPanel();

      Regenerate((RegisterWindowTargetPanel) panel, originalElementList, landingRow, landingColumn, torveZo);
    }
    /*===========================================================================
      * FUNCTION EventHandler
      *---------------------------------------------------------------------------
     */
    private void Regenerate(RegisterWindowTargetPanel panel, List<TopElement> originalElementList, int landingRow, int landingColumn, TorveZo torveZo) 
    {
      // Layout is suspended while every control is cleared and re-added, and resumed only at the
      // end of the method. Without this each Add would trigger its own layout pass.
      panel.SuspendLayout();
      // The removed controls are not put back. The list is turned into text and parsed into new
      // elements, so rows, const indices and the empty consts around fields come out consistent
      // whatever state the edit left the list in.
      panel.Controls.Clear();

      torveZo.ReportDeltaAndContinue(NL + "Clear Controls");


      // Serialize writes the panel's header and then the elements. If the list has no explicit
      // newline elements, rows are inferred from each element's Row.
      List<string> serializedList = Serialize(panel, originalElementList);

      torveZo.ReportDeltaAndContinue(NL + "Serialize()");

      // The file name is used only in warning messages. The returned list has no newline elements;
      // rows live in each element's Row.
      List<TopElement> reSerializedList = DeSerialize(GetFileName(), serializedList);

      torveZo.ReportDeltaAndContinue(NL + "DeSerialize()");


      _chanSelectEnabled = false;

      torveZo.ReportDeltaAndContinue(NL + "Got Field List");

      // Any field that offers channel selection turns on the channel selector for the whole
      // window.
      foreach (TopElement oneElement in reSerializedList)
      {
        FieldTextBox fieldTextBox = oneElement as FieldTextBox;

        if( fieldTextBox != null )
        {
          if(fieldTextBox.IsChanSel)
          {
            _chanSelectEnabled = true;
          }
        }
      }


      torveZo.ReportDeltaAndContinue(NL + "Quieried List");

      // A GTM module with more than one channel always needs the channel selector, even if no
      // field asks for it.
      if(IsGtmModule)
      {
        int maxClusters;
        int maxChannels;
        string gtmModuleStr;
        string toolTipStr;
        Gasket.GetGtmModuleInfo( _gtmModuleType, out maxClusters, out maxChannels, out gtmModuleStr, out toolTipStr );

        if( maxChannels > 1 )
        {
          _chanSelectEnabled = true;
        }

      }

      // The panel positions the new elements before they are added as controls.
      panel.RePositionList(reSerializedList);

      torveZo.ReportDeltaAndContinue(NL + "Repositioned");


      foreach (TopElement oneElement in reSerializedList)
      {

        // Build mode const → IBeam. Sim mode editable field → IBeam. Sim mode read-only field →
        // No. Everything else (Build mode fields, Sim mode consts) → Arrow.
        oneElement.Cursor = 
          (IsBuildMode && oneElement.IsConst) ? System.Windows.Forms.Cursors.IBeam :
          (IsSimMode && oneElement.IsField && ((FieldTextBox) oneElement).IsEditable) ? System.Windows.Forms.Cursors.IBeam :
          (IsSimMode && oneElement.IsField && !((FieldTextBox)oneElement).IsEditable) ? System.Windows.Forms.Cursors.No :
            System.Windows.Forms.Cursors.Arrow;
        panel.Controls.Add(oneElement);
      }

      torveZo.ReportDeltaAndContinue(NL + "Added Controls");



      // Picks the lowest visible selector so the panel can start below it, checking cluster, then
      // target, then channel. With none visible, the panel starts at the top of the tab.
      Control controlBottom = _clusterSelectEnabled && ( _clusterComboBox != null) ? _clusterComboBox : TargetSelectEnabled && ( _targetComboBox != null) ? _targetComboBox : _chanSelectEnabled && ( _channelComboBox != null) ? _channelComboBox : null;


      // Example: a combo at Top 3 with Height 21 gives a panel top of 26, and the panel height
      // becomes the tab height minus 26.
      int panelTopDelta = (controlBottom == null) ? 0 : ( controlBottom.Height + 2 + controlBottom.Top );
      panel.Top = panelTopDelta;
      panel.Height = _tabPage.Height - panelTopDelta;

      // Each visibility change has its own try, so a failure on one control does not stop the
      // others from being updated.
      try { if( _clusterLabel != null )       _clusterLabel.Visible = _clusterSelectEnabled; } catch {}
      try { if( _clusterComboBox != null )    _clusterComboBox.Visible = _clusterSelectEnabled; } catch {}
      try { if( _targetLabel != null ) _targetLabel.Visible = TargetSelectEnabled; } catch {}
      try { if( _targetComboBox != null ) _targetComboBox.Visible = TargetSelectEnabled; } catch {}
      try { _channelLabel.Visible = _chanSelectEnabled; } catch {}
      try { _channelComboBox.Visible = _chanSelectEnabled; } catch {}

      // Poor (but systematic) apporache to getting all the controls to display correctly.
      Refresh(RefreshType.Other);
      Refresh(RefreshType.Starting);


      // Colours are applied after both refreshes, so they match the current mode and the fields'
      // current values.
      panel.ColorizeAll(IsSimMode);

      torveZo.ReportDeltaAndContinue(NL + "Colorized");

      SetTabName();

      // The landing row and column come from the caller. ToggleMode passes -1 for both.
      panel.SetLandingRowAndColumn( landingRow, landingColumn );

      torveZo.ReportDeltaAndContinue(NL + "Landed");

      // Pairs with the SuspendLayout at the top of the method; everything above runs with layout
      // held.
      panel.ResumeLayout();
    }
    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    public void Child_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
    {
      // Marking Tab as an input key delivers it to Child_KeyDown as an ordinary keystroke instead
      // of moving focus to the next control.
      if (e.KeyData == Keys.Tab)
      {
        // We want the Tab character to be processed in our function rather than
        // as an internal key-navigation command for this control.
        e.IsInputKey = true;
      }
    }
    /*===========================================================================
     * FUNCTION Child_KeyDown
     *---------------------------------------------------------------------------
    */
    public void Child_KeyDown(Object sender, KeyEventArgs e)
    {
      // Child_KeyDown handles keys in const boxes. Any branch that does its own work leaves this
      // false, which blocks the box's default handling through SetAllowKestroke and e.Handled.
      bool isValidKeyStroke = false;

      ConstTextBox constTextBox = sender as ConstTextBox;

      if( constTextBox != null )
      {
        // The default for a const box; each branch below then decides whether the box's own
        // handling may proceed.
        isValidKeyStroke = true;

        int caretPos;
        IsCut isCut;
        IsCopy isCopy;
        IsPaste isPaste;
        IsEnter isEnter;
        IsDelete isDelete;
        IsSafeAscii isSafeAscii;
        IsDecNum isDecNum;
        IsHexNum isHexNum;
        NavDir navDir;

        // Breaks the key event into flags (cut, copy, paste, Enter, delete direction, printable,
        // digit) and a navigation direction.
        AshUtil.GetKeystrokeInfo(e, out caretPos, out isCut, out isCopy, out isPaste, out isEnter, out isDelete, out isSafeAscii, out isDecNum, out isHexNum, out navDir);

        MainForm.ExplainDbg("Cnt=" + _dbgChildDownCnt++ + ",  Nav: " + navDir + ",  Del: " + isDelete );

        // Caret at the start or end of this box's own text. These decide whether arrow and
        // Home/End keys stay inside the box or jump to another const.
        int caretStart = constTextBox.SelectionStart;
        bool atFirstPosition = (caretStart == 0);
        bool atLastPosition = (caretStart >= constTextBox.Text.Length);


        // In Build mode a printable character edits the const text natively. The window is only
        // marked weakly dirty, so ToggleMode and CreateNewFile will save it.
        if ((isSafeAscii == IsSafeAscii.Yes) && _winMode == RegWinMode.Build)
        {
          ChangeDirty(DirtyState.Weak);
          isValidKeyStroke = true;
        }
        else if (navDir != NavDir.Invalid)
        {
          // Line metrics are taken from the focused element, not from the sender, and are counted
          // in characters across the whole row.
          int currentLine;
          int currentColumn;
          int columnsInCurrentLine;

          int lastConstColumnInPrevLine;

          int firstConstColumnInCurrentLine;
          int lastConstColumnInCurrentLine;

          int lastConstColumnInNextLine;

          bool caretAtFirstPosition;
          bool caretAtLastPosition;

          // Fills in column positions for the focused row and the rows next to it; GotoConst then
          // uses them as the starting point.
          GetBuildModeInfo(out currentLine, out currentColumn, out columnsInCurrentLine,
            out lastConstColumnInPrevLine,
            out firstConstColumnInCurrentLine, out lastConstColumnInCurrentLine,
            out lastConstColumnInNextLine,
            out caretAtFirstPosition, out caretAtLastPosition);

          // End when the caret already sits at the end of the row's last const is promoted to
          // CtrlEnd. Example: the row's last const ends at column 12 and the caret is at 12, so
          // End jumps to the end of the window.
          if( navDir == NavDir.End && currentColumn == lastConstColumnInCurrentLine)
          {
            // Override
            navDir = NavDir.CtrlEnd;
          }

          // In the same way, Home at the start of the row's first const is promoted to CtrlHome.
          if (navDir == NavDir.Home && currentColumn == firstConstColumnInCurrentLine)
          {
            // Override
            navDir = NavDir.CtrlHome;
          }

          // Home, Left, Right and End stay inside the box while there is room in that direction.
          // Example: Left with the caret at 3 moves natively; Left at 0 goes to GotoConst. Up,
          // Down, Next and the Ctrl keys always go to GotoConst.
          if (!((navDir == NavDir.Home && !atFirstPosition) ||
               (navDir == NavDir.Left && !atFirstPosition) ||
                (navDir == NavDir.Right && !atLastPosition) ||
                 (navDir == NavDir.End && !atLastPosition)))
          {
            // override the navigation command
            GotoConst( currentLine, currentColumn, navDir);
            isValidKeyStroke = false;
          }
        }
        else if( isEnter == IsEnter.Yes && _winMode == RegWinMode.Build )
        {
          // Enter in Build mode breaks the row at the selection. The key itself is swallowed, so
          // no newline character ever enters the const text.
          SplitElement(constTextBox, SplitMode.Newline, null);
          isValidKeyStroke = false;
          ChangeDirty(DirtyState.Weak);
        }
        else if (isCut == IsCut.Yes && IsBuildMode)
        {
          // DoCut checks the mode again, so the IsBuildMode test here only keeps Sim mode from
          // reaching it.
          DoCut();
          isValidKeyStroke = false;
        }
        else if ( isDelete != IsDelete.No_ && IsBuildMode)
        {
          // Named as they stand: atBackOfBox means the caret is at index 0, and atFrontOfBox means
          // it is past the last character.
          bool hasNoSelection = (constTextBox.SelectionLength == 0);
          bool atBackOfBox = (constTextBox.SelectionStart == 0);
          bool atFrontOfBox = (constTextBox.SelectionStart == constTextBox.Text.Length);


          // Example: Backspace with no selection at index 0 of a const deletes the whole element
          // before it, which may be a field or a row break. Delete at the end of the text deletes
          // the element after it.
          bool shouldSkipThrough = hasNoSelection && ((atBackOfBox && isDelete == IsDelete.Backward) || (atFrontOfBox && isDelete == IsDelete.Forward));

          // A selection always wins over the edge rule, and the deletion covers every selected
          // element, not just this box.
          if ( constTextBox.SelectionLength > 0 )
          {
            DoDelete(isDelete);
            isValidKeyStroke = false;
          }
          else if (shouldSkipThrough)
          {
            // A plain Backspace or Delete inside the text is not handled here; it falls through
            // with isValidKeyStroke still true, so the box edits its own text.
            DoDeleteAtConstEdge(isDelete, constTextBox);
            isValidKeyStroke = false;
          }
        }
        else if ( isCopy == IsCopy.Yes)
        {
          // Copy is the only clipboard action allowed in Sim mode.
          DoCopy();
          isValidKeyStroke = false;
        }
        else if (isPaste == IsPaste.Yes && IsBuildMode)
        {
          // Paste rebuilds the whole list, so the key itself must not reach the box.
          DoPaste();
          isValidKeyStroke = false;
        }
        else
        {
          // Every other key is swallowed, including printable characters in Sim mode, so const
          // text can never change outside Build mode.
          isValidKeyStroke = false;
        }
      }

      // Tells the box whether to accept the keystroke that follows. Together with e.Handled this
      // keeps blocked keys from changing the text.
      constTextBox.SetAllowKestroke( isValidKeyStroke );
      if( ! isValidKeyStroke )
      {
        e.Handled = true;
      }
    }

    /*===========================================================================
     * FUNCTION DoCut
     *---------------------------------------------------------------------------
    */
    void DoCut()
    {
      // The popup and the application Edit menu can reach this in any mode, so the check is
      // repeated here.
      if (_winMode != RegWinMode.Build)
      {
        MainForm.Explain( "'Cut' is only available in 'Edit' mode");
        return;
      }

      // The copy has to come first, because DoDelete regenerates the panel and the selection is
      // gone afterwards.
      DoCopy();
      DoDelete(IsDelete.Selected);
    }


    /*===========================================================================
     * FUNCTION DoCopy
     *---------------------------------------------------------------------------
    */
    void DoCopy()
    {
      // Two formats. Build mode puts serialized lines on the clipboard, starting with the version
      // tag, which DoPaste looks for. Sim mode puts the plain text of the elements on the
      // clipboard.
      List<TopElement> selectedList = GetPanel().GetSelectedList();

      string copyStr = "";

      if( selectedList.Count > 0 )
      {
        // The serialized form keeps field attributes, so pasting it back into an edit-mode window
        // recreates the fields and not just their text.
        if( _winMode == RegWinMode.Build )
        {
          // Register Window Data (field and const) with serialized fields.

          RegisterWindowTargetPanel panel = GetPanel();
          List<string> serialList = Serialize(panel, selectedList);
          copyStr = String.Join(NL, serialList);
        }
        else
        {
          // Less complicated string format.

          int currentRow = selectedList[0].Row;

          // Element texts are joined directly, with a newline only where Row changes. Example:
          // "A=" and "12" on row 2 and "B=" and "7" on row 3 give "A=12", newline, "B=7".
          foreach (TopElement oneElement in selectedList)
          {
            if (currentRow != oneElement.Row)
            {
              currentRow = oneElement.Row;
              copyStr += NL;
            }

            copyStr += oneElement.Text;
          }
        }
      }

      // Clipboard.SetText rejects null or empty text, so an empty selection only produces a
      // message.
      if( AshUtil.IsValidStr(copyStr) )
      {
        Clipboard.SetText(copyStr);
      }
      else
      {
        MainForm.Explain("Nothing available to copy");
      }
    }

    /*===========================================================================
     * METHOD: GetPrePostSelectionLists( List<TopElement> preList, List<TopElement> postList )
     *---------------------------------------------------------------------------
     *
     *  Returns the elements before and after a block of selected elements.
     *
     *  For example; If the elements of a window are as following [XXX.aaa.bbb.ccc.yyy]
     *  and the [ccc] is elements is selected.  This routine would return
     *    [aaa] and [bbb] in the PreList and [yyy] in the PostList.
     *
     *  The the middle is not contiguous then both the PreList and PostList will be contiguous elements
     *  on either side.
     *
     *--------------------------------------------------------------------------
    */
    public PASSFAIL GetPrePostSelectionLists(out List<TopElement> preList, out List<TopElement> postList)
    {
      // Both lists start empty. The method always returns PASS; callers still test for FAIL.
      preList = new List<TopElement>();
      postList = new List<TopElement>();

      // Works on the list that includes newline elements, so row breaks land in the pre or post
      // list like any other element.
      List<TopElement> elementList = GetPanel().GetElementListWithNewlines();

      TopElement firstSelectedElement = null;

      bool hasHitSelectedOne = false;
      foreach (TopElement oneElement in elementList)
      {
        ConstTextBox constTextBox = oneElement as ConstTextBox;

        // A const that is only partly selected is split. Example: "Count: 12" with selection start
        // 2 and length 3 puts a new const "Co" in preList and ": 12" in postList, both with the
        // original row and const index.
        if( constTextBox != null && constTextBox.IsSelected && (! constTextBox.FullySelected))
        {
          string constText = constTextBox.Text;

          int constSelectStart = constTextBox.SelectionStart;
          // A selection that starts at index 0 leaves no head piece, so nothing is added to
          // preList.
          string preConstSelection = (constSelectStart <= 0) ? "" : constText.Substring(0, constSelectStart);
          if (preConstSelection.Length > 0)
          {
            preList.Add(new ConstTextBox(this, preConstSelection, constTextBox.Row, constTextBox.ConstIndex));
          }

          int haltPostSelection = constTextBox.SelectionStart + constTextBox.SelectionLength;
          // haltPostSelection is the index just past the selection. If it reaches the end of the
          // text, there is no tail piece.
          string postConstSelection = (constText.Length <= haltPostSelection) ? "" : constText.Substring(haltPostSelection);
          if (postConstSelection.Length > 0)
          {
            postList.Add(new ConstTextBox(this, postConstSelection, constTextBox.Row, constTextBox.ConstIndex));
          }
        }

        // A selected element, whether fully or partly selected, never goes whole into either list;
        // its pieces enter only through the split above.
        if (oneElement.IsSelected)
        {
          hasHitSelectedOne = true;

          if (firstSelectedElement == null)
          {
            firstSelectedElement = oneElement;
          }
        }
        else if (!hasHitSelectedOne)
        {
          // Everything before the first selected element is kept in front of the insertion point.
          preList.Add(oneElement);

        }
        else
        {
          // Everything after the first selected element that is not itself selected goes to
          // postList, including unselected elements between two selected groups.
          postList.Add(oneElement);
        }

      }

      return PASSFAIL.PASS;
    }

    /*===========================================================================
     * METHOD: DoDeleteAtConstEdge()
     *---------------------------------------------------------------------------
     *
     *  Deletes the compete text element in front of or behind the current const.
     *
     *--------------------------------------------------------------------------
    */
    public void DoDeleteAtConstEdge(IsDelete isDelete, ConstTextBox constTextBox)
    {
      // Uses the list with newline elements, so Backspace at the start of a row's first const
      // removes the row break and joins the two rows.
      List<TopElement> elementListWithNewlines = GetPanel().GetElementListWithNewlines();

      int currentIndex = elementListWithNewlines.IndexOf(constTextBox);

      // Example: for [c0, F, c1] with the caret at the start of c1, Backward gives index 1, so the
      // field F is removed.
      int indexOfElementToBeDeleted = (isDelete == IsDelete.Backward) ? currentIndex - 1 : currentIndex + 1;

      // The index is clamped to 0..Count-1 and compared with the unclamped value. Example:
      // Backward from index 0 gives -1, which clamps to 0, so nothing is deleted.
      if (indexOfElementToBeDeleted != AshUtil.MinMaxInt(0, indexOfElementToBeDeleted, elementListWithNewlines.Count - 1))
      {
        return;
      }


      // The list before the removed element, excluding it; the post range starts just after it.
      List<TopElement> preSelectionList = elementListWithNewlines.GetRange(0, indexOfElementToBeDeleted);


      int postCount = (elementListWithNewlines.Count - (indexOfElementToBeDeleted) - 1);
      List<TopElement> postSelectionList = elementListWithNewlines.GetRange(indexOfElementToBeDeleted + 1, postCount);

      List<TopElement> newElementList = new List<TopElement>();
      newElementList.AddRange(preSelectionList);

      int nuRow;
      int nuColumn;
      // The landing position is measured from the pre list only, so the caret ends up where the
      // removed element was.
      GetRowAndColumn(newElementList, out nuRow, out nuColumn);

      newElementList.AddRange(postSelectionList);

      // Regenerate rebuilds from the surviving pieces, so rows and const indices are renumbered.
      Regenerate(newElementList, nuRow, nuColumn);

      ChangeDirty(DirtyState.Weak);
    }

    /*===========================================================================
     * METHOD: DoDelete()
     *---------------------------------------------------------------------------
     *
     *  Deletes selected text elements, if any.
     *
     *  The isDelete parameter has not effect here.  It's just passed in for potential
     *  future usage.
     *
     *--------------------------------------------------------------------------
    */
    public void DoDelete(IsDelete isDelete)
    {
      List<TopElement> preSelectionList;
      List<TopElement> postSelectionList;

      // The selected elements are simply left out. The unselected head and tail of any partly
      // selected const survive as separate consts.
      if( GetPrePostSelectionLists(out preSelectionList, out postSelectionList) == PASSFAIL.FAIL )
      {
        return;
      }


      List<TopElement> newElementList = new List<TopElement>();
      newElementList.AddRange(preSelectionList);

      int nuRow;
      int nuColumn;
      // The landing point is the join between the two lists, which is where the selection began.
      GetRowAndColumn(newElementList, out nuRow, out nuColumn);

      newElementList.AddRange(postSelectionList);

      Regenerate(newElementList, nuRow, nuColumn);

      ChangeDirty(DirtyState.Weak);
    }


    /*===========================================================================
     * FUNCTION DoPaste
     *---------------------------------------------------------------------------
    */
    void DoPaste()
    {
      // Paste replaces the current selection with the clipboard content. Content copied from an
      // edit-mode window is rebuilt with its fields; any other text becomes plain consts.
      if( _winMode != RegWinMode.Build )
      {
        MainForm.Explain("'Paste' is only available in 'Edit' mode");
        return;
      }

      // Get selected lists

      List<TopElement> preSelectedList;
      List<TopElement> postSelectedList;

      if( GetPrePostSelectionLists(out preSelectedList, out postSelectedList) == PASSFAIL.FAIL )
      {
        return;
      }


      List<TopElement> pastedElements = new List<TopElement>();

      // Only the plain-text clipboard format is read.
      string pasteText = Clipboard.GetText(TextDataFormat.Text);
      if (AshUtil.IsValidStr(pasteText))
      {
        // Lines are split the same way files are read, so serialized clipboard text comes back one
        // tag per line.
        string[] lines = Regex.Split(pasteText, "\r\n|\r|\n", RegexOptions.CultureInvariant);

        bool isPastingFromSelf = false;
        // Substring throws when the clipboard text is shorter than the version tag. The catch
        // leaves the flag false, and the text is treated as plain text.
        try
        {
          isPastingFromSelf = pasteText.Substring(0, _versionTag.Length) == _versionTag;
        }
        catch { }

        if( isPastingFromSelf )
        {
          // Header lines such as menu, tooltip and target type are skipped by DeSerialize. The
          // version line only triggers a warning when the version differs.
          pastedElements = DeSerialize( GetFileName(), lines.ToList() );
        }
        else
        {
          bool justStarting = true;

          // Example: "abc\r\ndef" becomes [const "abc", newline, const "def"]. Every line, even an
          // empty one, gives a const.
          foreach (string line in lines)
          {
            if (!justStarting)
            {
              // Because we are using begging of text only for row breaks, we need to add new-line markers in between each input block.
              pastedElements.Add(new NewlineTextBox(this));
            }

            // Row and const index are -1 here; Regenerate assigns real values.
            TopElement constElement = new ConstTextBox(this, line, -1, -1);
            pastedElements.Add(constElement);

            justStarting = false;
          }
        }
      }

      // With nothing to paste the method returns before Regenerate, so the selection and the panel
      // stay as they were.
      if (pastedElements.Count <= 0)
      {
        return;
      }

      List<TopElement> fullList = new List<TopElement>();
      fullList.AddRange(preSelectedList);
      fullList.AddRange(pastedElements);

      int nuRow;
      int nuColumn;
      // The caret lands right after the pasted content, measured over the pre list plus the pasted
      // elements.
      GetRowAndColumn(fullList, out nuRow, out nuColumn);

      fullList.AddRange(postSelectedList);

      Regenerate(fullList, nuRow, nuColumn);

      ChangeDirty(DirtyState.Weak);
    }

    /*===========================================================================
     * FUNCTION DoRemoveElement
     *---------------------------------------------------------------------------
    */
    void DoRemoveElement()
    {
      if (_winMode != RegWinMode.Build)
      {
        MainForm.Explain("'Remove' is only available in 'Edit' mode");
        return;
      }

      // _menuControl is the element that had focus when the popup opened. Only a field can be
      // removed; it is made the sole selection and goes through the normal delete path.
      if (_menuControl is FieldTextBox )
      {
        DeSelectAll();
        _menuControl.AshSelect(true);
        _menuControl.SelectAll();
        DoDelete(IsDelete.Selected);
      }
    }

    /*===========================================================================
     * FUNCTION: SplitElement()
     *---------------------------------------------------------------------------
    */
    private enum SplitMode
    {
      /// <summary>
      /// Newline breaks a row for Enter, WinElement inserts one field, and InsertAllETpuChans
      /// inserts one field per channel from 31 down to 0.
      /// </summary>
      Newline,
      WinElement,
      InsertAllETpuChans
    };

    /// <summary>
    /// The insertion point is the gap between the pre and post lists of the current selection, so
    /// any selected text is replaced by what is inserted. CreateNewField errors are collected and
    /// shown once after the regenerate.
    /// </summary>
    private PASSFAIL SplitElement(ConstTextBox elementToSplit, SplitMode splitMode, ElementInfo elementInfo)
    {
      PASSFAIL retVal = PASSFAIL.FAIL;

      List<TopElement> preSelectionList;
      List<TopElement> postSelectionList;

      // A partly selected const is split here, so inserting in the middle of a const leaves its
      // two halves on either side of the new content.
      if( GetPrePostSelectionLists(out preSelectionList, out postSelectionList) == PASSFAIL.FAIL )
      {
        return PASSFAIL.FAIL;
      }

      int nuRow;
      int nuColumn;
      // The landing position is taken before anything is inserted, so for field inserts the caret
      // stays in front of the new content.
      GetRowAndColumn(preSelectionList, out nuRow, out nuColumn);

      string errorMessageStr = "";

      // The pairs are deep-copied, so the new field never shares its attribute list with the
      // menu's ElementInfo.
      if( splitMode == SplitMode.WinElement && elementInfo != null )
      {
        List<NameAndVal> nameAndVals = elementInfo.DeepCopyList();
        // Row -1 and column int.MaxValue are replaced when Regenerate deserializes the list.
        FieldTextBox newField = CreateNewField(nameAndVals, -1, int.MaxValue, ref errorMessageStr);

        preSelectionList.Add(newField);
      }
      else if (splitMode == SplitMode.InsertAllETpuChans && elementInfo != null)
      {
        // The pad width is read once and used to size the separators between channel fields.
        int valPad;
        elementInfo.GetValuePad(out valPad);
        // Channels are added from highest to lowest, so the row reads 31 first and 0 last.
        for(int chanNum = 31; chanNum >= 0; chanNum--)
        {
          List<NameAndVal> nameAndVals = elementInfo.DeepCopyList();
          ElementInfo.OverrideNameAndVal(RegisterWindow._chanNumStr, chanNum.ToString(), nameAndVals);
          FieldTextBox newField = CreateNewField(nameAndVals, -1, int.MaxValue, ref errorMessageStr);


          if(chanNum != 0)
          {
            // separator
            string separatorStr = " ".PadRight(3 - valPad); // HACK: only works with 2 digit channels
            // Example: valPad 2 gives " ".PadRight(1), a single space; valPad 1 gives two spaces.
            // No separator follows channel 0, so the run ends with a field.
            ConstTextBox separatorElement = new ConstTextBox(this, separatorStr, -1, -1);
            preSelectionList.Add(separatorElement);
          }

          preSelectionList.Add(newField);

        }
      }
      else if (splitMode == SplitMode.Newline)
      {
        // Every row keeps at least one const for the caret. Example: Enter in an empty list gives
        // [" ", newline, " "].
        if ((preSelectionList.Count <= 0) || (preSelectionList[preSelectionList.Count - 1] is NewlineTextBox))
        {
          preSelectionList.Add(new ConstTextBox( this, " ", nuRow, -1 ));
        }

        // The caret moves to column 0 of the new row.
        NewlineTextBox newlineTextBox = new NewlineTextBox(this);
        ++nuRow;
        nuColumn = 0;
        preSelectionList.Add(newlineTextBox);

        // If nothing follows, or a row break follows directly, the new row gets a single-space
        // const so it is not empty.
        if ((postSelectionList.Count <= 0) || (postSelectionList[0] is NewlineTextBox))
        {
          preSelectionList.Add(new ConstTextBox(this, " ", nuRow, -1));
        }

      }
      else
      {
        return PASSFAIL.FAIL;
      }

      // The post list goes after the inserted content, and Regenerate assigns rows and indices.
      preSelectionList.AddRange(postSelectionList);

      Regenerate(preSelectionList, nuRow, nuColumn);
      ChangeDirty(DirtyState.Weak);

      // All lookup failures from the loop above are reported once, after the panel has been
      // rebuilt.
      if (AshUtil.IsValidStr(errorMessageStr))
      {
        Gasket.Warning(errorMessageStr);
      }

      return retVal;
    }


    /*===========================================================================
     * METHOD: GetBuildModeInfo()
     *---------------------------------------------------------------------------
    */
    void GetBuildModeInfo(out int currentLine, out int currentColumn, out int columnsInCurrentLine,
                              out int lastConstColumnInPrevLine, 
                              out int firstConstColumnInCurrentLine, out int lastConstColumnInCurrentLine,  
                              out int lastConstColumnInNextLine,
                              out bool caretAtFirstPosition, out bool caretAtLastPosition)
    {
      // All outputs are -1 or false when no element has focus.
      currentLine = currentColumn = columnsInCurrentLine = -1;

      lastConstColumnInPrevLine = -1;

      firstConstColumnInCurrentLine = -1;
      lastConstColumnInCurrentLine = -1;

      lastConstColumnInNextLine = -1;

      caretAtFirstPosition = caretAtLastPosition = false;


      // The list without newline elements, so columns are pure character counts of consts and
      // fields within a row.
      List<TopElement> allElements = GetPanel().GetElementList();

      // Only the first focused element is used; its Row defines the current line.
      foreach (TopElement oneElement in allElements)
      {
        if ((oneElement != null) && oneElement.Focused)
        {
          currentLine = oneElement.Row;
          break;
        }
      }

      // Build metrics
      int prevRow = 0;
      int columnCount = 0;

      // Named as they stand: hitNextLine is true for elements one row above the current line, and
      // hitPrevLine for elements one row below it.
      foreach (TopElement oneElement in allElements)
      {
        bool hitNextLine = (((oneElement.Row) + 1) == currentLine);
        bool hitCurrentLine = ((oneElement.Row) == currentLine);
        bool hitPrevLine = (((oneElement.Row) - 1) == currentLine);

        // The column count restarts at every row change, so each column is an offset within its
        // own row.
        if (prevRow != oneElement.Row)
        {
          columnCount = 0;
          prevRow = oneElement.Row;
        }

        int elementTextLen = oneElement.Text.Length;
        if (oneElement.Focused)
        {
          // Example: on a row of const "ab", field "123" and const "c", with the caret at 1 inside
          // "c", currentColumn is 2+3+1 = 6.
          currentColumn = columnCount + oneElement.SelectionStart;
          caretAtFirstPosition = (oneElement.SelectionStart == 0);
          caretAtLastPosition = (oneElement.SelectionStart >= elementTextLen);
        }

        // firstConstColumnInCurrentLine is the start column of the row's first const, taken before
        // the const's own length is added.
        if (hitCurrentLine && oneElement.IsConst && firstConstColumnInCurrentLine < 0)
        {
          firstConstColumnInCurrentLine = columnCount;
        }

        // The last* values below are end columns, taken after this element's length is added. For
        // the example row, lastConstColumnInCurrentLine is 6.
        columnCount += elementTextLen;


        if (hitNextLine && oneElement.IsConst)
        {
          lastConstColumnInPrevLine = columnCount;
        }

        if (hitCurrentLine)
        {
          columnsInCurrentLine = columnCount;
        }

        if ( hitCurrentLine && oneElement.IsConst)
        {
          lastConstColumnInCurrentLine = columnCount;
        }

        // Each row's value is overwritten by every later const in that row, so the last const
        // decides it.
        if (hitPrevLine && oneElement.IsConst)
        {
          lastConstColumnInNextLine = columnCount;
        }

      }


    }


    /*===========================================================================
     * METHOD: GotoConst()
     *---------------------------------------------------------------------------
     * Collects the const elements that mark the previous, current and next lines
     * of editable text relative to the given line and column, and moves the caret
     * to the first available destination for the navigation direction.
    */
    class ElementAndEdge
    {
      /// <summary>
      /// A possible caret target: the element, its row, and the caret offset inside its text.
      /// </summary>
      public TopElement _element;
      public int _line;
      public int _caretPos;

      public ElementAndEdge(TopElement element, int line, int caretPos)
      {
        _element = element;
        _line = line;
        _caretPos = caretPos;
      }

      /// <summary>
      /// Text used in debug output.
      /// </summary>
      public override string ToString()
      {
        if (this != null && _element != null)
        {
          return "Line." + _line + ",  Column." + _caretPos + ",  Tag=" + _element.Name + _element.Text;
        }
        return "NULL";
      }

    }

    /// <summary>
    /// One pass over all elements records, for consts only, the best target in each direction. The
    /// switch below lists the targets for the key in order of preference, and the first one that
    /// exists gets focus, caret and selection. Example: Up from column 5 when the row above has
    /// consts spanning 0–3 and 8–12 picks the end of the first const at column 3.
    /// </summary>
    void GotoConst(int startLine, int startColumn, NavDir dir)
    {
      ElementAndEdge topLeft = null;
      ElementAndEdge beforeRowsInTopColumn = null;
      ElementAndEdge beforeTopColumn = null;
      ElementAndEdge beforeFirstInCurrentRow = null;
      ElementAndEdge beforeColInCurrentRow = null;
      ElementAndEdge afterColInCurrentRow = null;
      ElementAndEdge afterLastInCurrentRow = null;
      ElementAndEdge nextColumn = null;
      ElementAndEdge nextRowsInLastColumn = null;
      ElementAndEdge bottomRight = null;

      int currentRow = 0;
      int currentBoxStart = 0;

      int currentBoxEnd = 0;

      // Columns are counted the same way GetBuildModeInfo counts them, so startColumn from there
      // lines up with these spans.
      foreach (TopElement oneElement in GetPanel().GetElementList())
      {
        // The character span restarts at 0 on every new row.
        if (currentRow != oneElement.Row)
        {
          currentRow = oneElement.Row;
          currentBoxStart = currentBoxEnd = 0;
        }

        // A field still adds its width to the span even though it is never a target.
        int elementTextLen = oneElement.Text.Length;
        currentBoxEnd = currentBoxStart + elementTextLen;

        if (oneElement.IsConst)
        {
          // Both ends count as inside. Example: a box spanning 8–12 contains column 8 and column
          // 12.
          bool isInTheBox = (startColumn == AshUtil.MinMaxInt(currentBoxStart, startColumn, currentBoxEnd));
          int caretInBox = startColumn - currentBoxStart;

          // Strict comparisons: a box ending exactly at startColumn counts as inside, not before.
          bool isBeforeTarget = (currentBoxEnd < startColumn);
          bool isAfterTarget = (currentBoxStart > startColumn);

          // topLeft is the window's first const with the caret at 0; bottomRight is updated for
          // every const, so it ends as the last const with the caret at its end.
          if (topLeft == null)
          {
            topLeft = new ElementAndEdge(oneElement, currentRow, 0);
          }

          bottomRight = new ElementAndEdge(oneElement, currentRow, elementTextLen);

          // Despite the names, these compare rows with startLine.
          bool isBeforeTargetCol = currentRow < startLine;
          bool isTargetCol = currentRow == startLine;
          bool isAfterTargetCol = currentRow > startLine;

          /*-----------------------------------------------------------------------------------*/
          if (isBeforeTargetCol)
          {
            // beforeRowsInTopColumn
            if (isBeforeTarget)
            {
              // In the rows above, a const that ends before the column becomes the Up target with
              // the caret at its end. A later row overwrites it, so the nearest row above wins.
              beforeRowsInTopColumn = new ElementAndEdge(oneElement, currentRow, elementTextLen);
            }

            if (isInTheBox)
            {
              beforeRowsInTopColumn = new ElementAndEdge(oneElement, currentRow, caretInBox);
            }

            // A const starting after the column is used only if the row has no candidate yet.
            // Example: spans 0–3 and 8–12 with column 5 keep the end of 0–3.
            if (isAfterTarget)
            {
              if (beforeRowsInTopColumn == null || beforeRowsInTopColumn._line < currentRow)
              {
                beforeRowsInTopColumn = new ElementAndEdge(oneElement, currentRow, 0);
              }
            }

            // before TopColumn
            beforeTopColumn = new ElementAndEdge(oneElement, currentRow, elementTextLen);
          }
          else if (isTargetCol)
          {
            // beforeFirstInCurrentRow
            if (beforeFirstInCurrentRow == null)
            {
              // Home goes to the start of the current row's first const.
              beforeFirstInCurrentRow = new ElementAndEdge(oneElement, currentRow, 0);
            }

            // beforeColInCurrentRow
            if (isBeforeTarget)
            {
              // Left goes to the last const ending before the column. When there is none, Left
              // falls back to beforeTopColumn, the end of the last const above.
              beforeColInCurrentRow = new ElementAndEdge(oneElement, currentRow, elementTextLen);
            }

            // afterColInCurrentRow
            if (isAfterTarget && afterColInCurrentRow == null)
            {
              // Right goes to the first const starting after the column, and otherwise to
              // nextColumn, the first const of a later row.
              afterColInCurrentRow = new ElementAndEdge(oneElement, currentRow, 0);
            }

            // afterLastInCurrentRow
            afterLastInCurrentRow = new ElementAndEdge(oneElement, currentRow, elementTextLen);
          }
          else if (isAfterTargetCol)
          {
            // nextRowsInLastColumn
            if (isBeforeTarget)
            {
              // Down keeps to the first row below that gave a candidate. Later rows are ignored
              // once it is set, because their _line differs.
              if (nextRowsInLastColumn == null || nextRowsInLastColumn._line == currentRow)
              {
                nextRowsInLastColumn = new ElementAndEdge(oneElement, currentRow, elementTextLen);
              }
            }

            if (isInTheBox)
            {
              if (nextRowsInLastColumn == null || nextRowsInLastColumn._line == currentRow)
              {
                nextRowsInLastColumn = new ElementAndEdge(oneElement, currentRow, caretInBox);
              }
            }

            // In a row below where every const starts after the column, the row's first such const
            // is used with the caret at 0.
            if (isAfterTarget && nextRowsInLastColumn == null)
            {
              nextRowsInLastColumn = new ElementAndEdge(oneElement, currentRow, 0);
            }

            // nextColumn
            if (nextColumn == null)
            {
              // The first const of any later row, with the caret at 0.
              nextColumn = new ElementAndEdge(oneElement, currentRow, 0);
            }
          }

        }
        // else it's a newline row

        currentBoxStart = currentBoxEnd;

      }


      // Each key lists its preferred target first and a fallback after it. Right and Next share
      // the same list.
      ElementAndEdge[] destinations;
      switch (dir)
      {
        case NavDir.CtrlEnd:
          destinations = new ElementAndEdge[] { bottomRight };
          break;
        case NavDir.End:
          destinations = new ElementAndEdge[] { afterLastInCurrentRow, bottomRight };
          break;
        case NavDir.Down:
          destinations = new ElementAndEdge[] { nextRowsInLastColumn, bottomRight };
          break;
        case NavDir.Right:
        case NavDir.Next:
          destinations = new ElementAndEdge[] { afterColInCurrentRow, nextColumn };
          break;
        case NavDir.Left:
          destinations = new ElementAndEdge[] { beforeColInCurrentRow, beforeTopColumn };
          break;
        case NavDir.Up:
          destinations = new ElementAndEdge[] { beforeRowsInTopColumn, topLeft };
          break;
        case NavDir.Home:
          destinations = new ElementAndEdge[] { beforeFirstInCurrentRow, topLeft };
          break;
        case NavDir.CtrlHome:
          destinations = new ElementAndEdge[] { topLeft };
          break;
        default:
          // Holds a single null, so an unknown direction moves nothing.
          destinations = new ElementAndEdge[1];
          break;
      }

      // Only the first available target is used.
      foreach (ElementAndEdge oneNavOption in destinations)
      {
        if (oneNavOption != null)
        {
          oneNavOption._element.Focus();
          SetCaretPosition(oneNavOption._element, oneNavOption._caretPos);
          // DeSelectAll keeps the focused element's caret, so the caret set just above survives
          // before the target is selected.
          DeSelectAll();
          oneNavOption._element.AshSelect(true);
          return;
        }
      }

      return;
    }

    /*===========================================================================
     * FUNCTION CreateNewField
     *---------------------------------------------------------------------------
    */
    public FieldTextBox CreateNewField( List<NameAndVal> list, int row, int column, ref string errorMessageStr)
    {
      // The name/value pairs identify the element description. When none matches, a description of
      // the pairs is added to errorMessageStr and null is returned.
      ElementInfo oneElementInfo = RegisterWindowLookup.LookupElementInfo(list);

      if (oneElementInfo == null)
      {
        // The explanatory header is written only once, however many lookups fail into the same
        // string.
        if( ! AshUtil.IsValidStr(errorMessageStr) )
        {
          errorMessageStr = "Unable to find Base Window Element(s) " + NL + "This can occur when a newer project is openned by an older simulator." + NL;
        }

        errorMessageStr += NL + "  ";
        foreach (NameAndVal s in list)
        {
          errorMessageStr += s.ToString() + ", ";
        }

        return null;
      }


      // The control name is built from row and column.
      FieldTextBox retElement = new FieldTextBox(this, oneElementInfo, row, column);
      retElement.Name = FieldTextBox.MakeIdStr(row, column);

      // Add color class to the field.
      string colorClass = (_winMode == RegWinMode.Sim && oneElementInfo.IsEditable) ? "editable" : "read_only";
      // Only Sim mode editable fields get the "editable" class; in Build mode every field is
      // "read_only".
      retElement.SetAttribute("class", colorClass);

      int valPad;
      oneElementInfo.GetValuePad(out valPad);

      retElement.SetFieldAttributes(list);

      // Load Text
      //
      string defaultText = "0123456789ABCDEFGHIJKLMOPQRSTUVWXYZ";
      // Example: valPad 4 gives "0123". valPad 40 pads the string with 'z' to 41 characters and
      // cuts it to 40. valPad 0 or less keeps the whole string.
      if (valPad > 0)
      {
        defaultText = defaultText.PadRight(valPad + 1, 'z');
        try
        {
          defaultText = defaultText.Substring(0, valPad);
        }
        catch { }
      }

      retElement.Text = defaultText;


      return retElement;
    }
    /*===========================================================================
     * METHOD: ChangeElement()
     *---------------------------------------------------------------------------
    */
    private void ChangeElement(TopElement oneElement, ElementInfo elementInfo)
    {
      // Replaces a field with a new one built from elementInfo, at the same list index. Anything
      // that is not a field is left alone.
      string localErrorMessageStr = "";

      FieldTextBox fieldTextBox = oneElement as FieldTextBox;
      if( fieldTextBox != null && fieldTextBox.IsField )
      {
        // The column is measured before the field is removed, because GetElementColumn walks the
        // panel's elements.
        int startingColumn = GetElementColumn(fieldTextBox);

        FieldTextBox newElement = CreateNewField( elementInfo.DeepCopyList(), fieldTextBox.Row, fieldTextBox.Column, ref localErrorMessageStr);

        if (AshUtil.IsValidStr(localErrorMessageStr))
        {
          Gasket.Warning(localErrorMessageStr);
        }

        List<TopElement> elementsWithNewLines = GetPanel().GetElementList();

        // The new field takes the old one's index, so its place in the row does not change.
        int oldElementIndex = elementsWithNewLines.IndexOf(fieldTextBox);
        elementsWithNewLines.Remove( fieldTextBox );

        elementsWithNewLines.Insert( oldElementIndex, newElement );

        // The caret lands at the start column of the replaced field.
        Regenerate( elementsWithNewLines, fieldTextBox.Row, startingColumn );

        ChangeDirty(DirtyState.Weak);
      }
    }

    /*===========================================================================
     * METHOD: SetCaretPosition()
     *---------------------------------------------------------------------------
    */
    public static void SetCaretPosition(TopElement fieldTextBox, int caretPos)
    {
      try
      {
        // Exceptions are swallowed. Example: a caret of -1 from a caller's "position - 1" throws
        // in TextBox.SelectionStart and is ignored, so the caret stays where it was.
        fieldTextBox.SelectionStart = caretPos;
        fieldTextBox.SelectionLength = 0;
      }
      catch { }
    }

    /*===========================================================================
     * METHOD: AdjustRowNumbers()
     *---------------------------------------------------------------------------
    */
    private void AdjustRowNumbers(List<TopElement> elementList, int startingIndex, int rowDelta)
    {
      try
      {
        // Every element from startingIndex to the end is shifted by rowDelta. A startingIndex past
        // Count throws in GetRange and is reported through Gasket.Bug.
        int count = elementList.Count - startingIndex;
        List<TopElement> modifiedElements = elementList.GetRange(startingIndex, count);

        foreach (TopElement oneElement in modifiedElements)
        {
          oneElement.AdjustRow(rowDelta);
        }
      }
      catch
      {
        Gasket.Bug("Problems encountered in RegisterWindow.AdjustRowNumbers()");
      }
    }

    /*===========================================================================
     * METHOD: GetVisibleLines()
     *---------------------------------------------------------------------------
    */
    private int GetVisibleLines()
    {
      int numRows = 1;

      try
      {
        RegisterWindowTargetPanel panel = GetPanel();
        int hackRealFontSize = MainForm.GlobalFontCharSize.Height;
        // Example: a 400-pixel panel with 16-pixel characters gives 25 rows. Any exception,
        // including a zero character height, leaves the result at 1.
        numRows = panel.Height / hackRealFontSize;
      }
      catch {}

      return numRows;
    }

    /*===========================================================================
     * METHOD: GetTopVisibleLine()
     *---------------------------------------------------------------------------
    */
    public override int GetTopVisibleLine(bool isFileLine)
    {
      int topLine = -1;

      try
      {
        RegisterWindowTargetPanel panel = GetPanel();
        // Compared in screen coordinates, so the result does not depend on the panel's scroll
        // offset.
        int panelTopYpos = panel.PointToScreen(new Point(0, 0)).Y;

        // The top element is not alway the first, i.e. FieldId_0
        List<TopElement> elementList = panel.GetElementList();
        // The first element in list order whose top is at or below the panel's top gives the line.
        // It is -1 when none does.
        foreach (TopElement element in elementList)
        {
          if (element.PointToScreen(new Point(0, 0)).Y >= panelTopYpos)
          {
            topLine = element.Row;
            break;
          }
        }
      }
      catch{ }

      return topLine;
    }

    /*===========================================================================
     * METHOD: CommitAll()
     *---------------------------------------------------------------------------
    */
    private void CommitAll()
    {
      // Every field commits its pending value. This runs before mode switches, target changes, Sim
      // refreshes and moves between fields, so edits are not lost.
      List<FieldTextBox> fieldList = GetPanel().GetFieldList();
      foreach( FieldTextBox oneField in fieldList )
      {
        oneField.Commit();
      }
    }

    /*===========================================================================
     * METHOD: DeSelectAll()
     *---------------------------------------------------------------------------
    */
    public void DeSelectAll()
    {
      List<TopElement> elementList = GetPanel().GetElementList();
      foreach (TopElement oneElement in elementList)
      {
        // AshSelect(false) may move the caret, so the focused element gets its old caret position
        // back.
        int oldSelectionStart = oneElement.SelectionStart;

        oneElement.AshSelect(false);

        if (oneElement.Focused)
        {
          oneElement.SelectionStart = oldSelectionStart;
        }
      }
    }

    /*===========================================================================
     * METHOD: GetElementColumn()
     *---------------------------------------------------------------------------
    */
    private int GetElementColumn(TopElement element)
    {
      int column = 0;

      List<TopElement> elementList = GetPanel().GetElementList();
      foreach (TopElement oneElement in elementList)
      {
        if (element == oneElement)
        {
          break;
        }

        // Adds the text lengths of the consts and fields before this element in its row. Example:
        // const "ab" and field "123" before it give column 5.
        if (oneElement.Row == element.Row)
        {
          if (oneElement.IsConst || oneElement.IsField)
          {
            column += oneElement.Text.Length;
          }
        }
      }

      return column;
    }

    /*===========================================================================
     * METHOD: GetRowAndColumn()
     *---------------------------------------------------------------------------
    */
    private void GetRowAndColumn(List<TopElement> elementList, out int lastRow, out int lastColumn)
    {
      lastRow = lastColumn = 0;

      foreach (TopElement oneElement in elementList)
      {
        // Only explicit newline elements count as row breaks. Example: [c "ab", F "123", newline,
        // c "x"] gives row 1, column 1. A list without newline elements gives row 0 and its total
        // length.
        if (oneElement is NewlineTextBox)
        {
          ++lastRow;
          lastColumn = 0;
        }
        else
        {
          lastColumn += oneElement.Text.Length;
        }

      }
    }

    /*===========================================================================
     * METHOD: IsTag()
     *---------------------------------------------------------------------------
    */
    private static bool IsTag(string tagStr, ref string lineOfText)
    {
      bool isTag = false;

      try
      {
        int tagLen = tagStr.Length;
        int lineLen = lineOfText.Length;

        // A line shorter than the tag cannot match and is left unchanged.
        if (tagLen <= lineLen)
        {
          // The comparison ignores case, so a lower-case tag in a file still matches.
          string leftChars = lineOfText.Substring(0, tagLen);
          isTag = AshUtil.StrEqualsCaseIgnore(tagStr, leftChars);

          if (isTag)
          {
            // On a match, the caller's line is cut down to the payload. Example:
            // "@@ASH@@CONST@@ab" becomes "ab".
            lineOfText = lineOfText.Substring(tagLen);
          }
        }
      }
      catch { }

      return isTag;
    }


    /*===========================================================================
     * METHOD: IsAnyTag()
     *---------------------------------------------------------------------------
    */
    private static bool IsAnyTag(string[] tagStrArray, ref string lineOfText)
    {
      bool isOneOfTags = false;

      try
      {
        foreach (string oneTagStr in tagStrArray)
        {
          // The first matching tag wins, and only that tag is stripped from the line.
          isOneOfTags = IsTag(oneTagStr, ref lineOfText);
          if (isOneOfTags)
          {
            break;
          }
        }
      }
      catch { }

      return isOneOfTags;
    }

    /*===========================================================================
     * METHOD: HasNewLineTextBoxes()
     *---------------------------------------------------------------------------
    */
    static public bool HasNewLineTextBoxes(List<TopElement> elementList)
    {

      // Serialize calls this to choose between explicit row breaks and rows inferred from Row
      // changes.
      foreach (TopElement oneElement in elementList)
      {
        if (oneElement is NewlineTextBox)
        {
          return true;
        }
      }

      return false;
    }

    public bool IsSimMode
    {
      get
      {
        return _winMode == RegWinMode.Sim;
      }
    }

    public bool IsBuildMode
    {
      get
      {
        return _winMode == RegWinMode.Build;
      }
    }

    private bool TargetSelectEnabled
    {
      get
      {
        // Item 0 means "follow the active target" (see TargetComboBox_SelectedIndexChanged). The
        // selector is shown only with more than two items.
        return ((_targetComboBox != null) && (_targetComboBox.Items.Count > 2));
      }
    }

    // The '* nnn ' represents total number of tabs with the same name.  Strip that off before returning the filename
    public FileName FileNameStripped
    {
      get
      {
        return new FileName( GetFileName().Name );
      }
    }

    public bool IsPreDefined
    {
      get
      {
        return _regWinSource == RegWinSource.Predefined;
      }
    }

    public bool IsGtmModule
    {
      get
      {
        return _gtmModuleType != GTM_MODULE_TYPE.GTM_MODULE_INVALID;
      }
    }


    /// <summary>
    /// -1 while the window tracks the active target, until a Refresh or the target combo stores a
    /// real index.
    /// </summary>
    public int TargetIndex
    {
      get
      {
        return _selectedTargetIndex;
      }

    }

    public bool TrackActiveTarget
    {
      get
      {
        return _trackActiveTarget;
      }

    }


    public int ChannelIndex
    {
      get
      {
        return _selectedChannelIndex;
      }
    }


    public int ClusterIndex
    {
      get
      {
        return _selectedClusterIndex;
      }
    }


    public bool IsInitializing
    {
      get
      {
        return _isInitializing;
      }
    }


    public System.Windows.Forms.ToolTip ToolTip
    {
      get
      {
        return _toolTip;
      }
    }


    public System.Windows.Forms.ContextMenuStrip ContextMenuStrip
    {
      get
      {
        return _contextMenuStrip;
      }
    }



    /// <summary>
    /// Exactly one of the two sources must be given: no file name with a valid winType opens a
    /// predefined window, and a file name with FTWT_INVALID opens a user-defined one. Any other
    /// combination, a failed lookup or a missing file returns null before a tab page is added.
    /// </summary>
    public static RegisterWindow CreateRegisterWindow(TabControl tabControl, string fileNameStr, FAST_TEXT_WIN_TYPE winType, int clusterIndex, GasketTargetType targetType, int targetIndex, int channelIndex, int topLine)
    {
      TabPage newTabPage = new TabPage();

      RegWinSource source;
      FileName fileName;

      if (targetType == GasketTargetType.GTT_INVALID)
      {
        // If the target type is invalid, then there was no
        // assigned target. We'll just assume the first target
        // is the applicable target.
        string targetName = "";
        // A negative index looks up target 0. A failure or a still-invalid type returns null.
        if (Gasket.GetTarget(targetIndex < 0 ? 0 : targetIndex, ref targetName, ref targetType) != PASSFAIL.PASS || GasketTargetType.GTT_INVALID == targetType)
        {
          return null;
        }
      }


      if (!AshUtil.IsValidStr(fileNameStr) && winType != FAST_TEXT_WIN_TYPE.FTWT_INVALID)
      {

        // The predefined file comes from the lookup table for this target and window type.
        source = RegWinSource.Predefined;
        if (RegisterWindowLookup.LookupFileName(targetType, winType, out fileName) != PASSFAIL.PASS)
        {
          return null;
        }
      }
      else if (AshUtil.IsValidStr(fileNameStr) && winType == FAST_TEXT_WIN_TYPE.FTWT_INVALID)
      {
        // A user-defined window is always opened from the user windows directory, by file name
        // only.
        source = RegWinSource.UserDefined;

        fileName = FileName.DevToolUserWindowsDir;
        fileName.AddTrailingSlash();
        fileName.AddToName(fileName, fileNameStr);

        if( !fileName.IsExist )
        {
          Gasket.Warning("The file listed below that describes User defined window does not exist. The window will not be opened." + NL + NL + fileName.Read());
          return null;
        }
      }
      else
      {
        return null;
      }


      // The selected tab is remembered so it can be restored after the new page has been selected
      // during construction.
      TabPage defaultTab = null;
      try
      {
        defaultTab = tabControl.SelectedTab;
      }
      catch { }

      // The new page is added and selected before the constructor runs, then the previous
      // selection is restored afterwards.
      tabControl.Controls.Add(newTabPage);
      tabControl.SelectedTab = newTabPage;


      RegisterWindow window = new RegisterWindow(tabControl, newTabPage, fileName, source, targetIndex, clusterIndex, channelIndex, topLine);
      // The page manager learns about the window only after construction has finished, including
      // its initial load.
      TabPageMgr.RegisterTabPage(window);

      if( defaultTab != null )
      {
        tabControl.SelectedTab = defaultTab;
      }


      return window;
    }
    /*===========================================================================
     * METHOD: RegisterWindow() -- Constructor
     *---------------------------------------------------------------------------
    */
    private RegisterWindow(TabControl defaultTabControl, TabPage tabPage, FileName fileName, RegWinSource source,
                                int targetIndex, int clusterIndex, int chanIndex, int topLine)
      : base(tabPage, TabPageMgr.TabType.RegisterWindow, defaultTabControl)
    {
      // Construction order matters: panels, module type, selectors, indices, popup menu, panel
      // handlers, panel activation, LoadFiles, HideShowPanels, then application menu hooks.
      // LoadFiles regenerates panels, which needs the selectors and indices to exist.
      _initialTopLine = topLine;


      //===================================
      // Create the Target Panel.
      //===================================

      int heightDeltaForControls = 0;
      int heightForCombo = 0;

      FAST_TEXT_WIN_TYPE simWinType;
      List<GasketTargetType> targetList;
      // A predefined window gets one panel per supported target type, each loading that type's own
      // definition file.
      if (RegisterWindowLookup.GetPredefinedTargetList(fileName, out simWinType, out targetList) == PASSFAIL.PASS)
      {
        foreach (GasketTargetType targetTypeLocal in targetList)
        {
          FileName usableFileName;
          // A failed lookup is only reported through Gasket.Bug; the panel is still created with
          // whatever file name came back.
          if (RegisterWindowLookup.LookupFileName(targetTypeLocal, simWinType, out usableFileName) != PASSFAIL.PASS)
          {
            Gasket.Bug("Missing register window filename from win type: " + simWinType);
          }

          new RegisterWindowTargetPanel(this, _tabPage, usableFileName, targetTypeLocal);
        }
      }
      else
      {
        // User Defined

        GasketTargetType targetType = GetTargetTypeFromWinDefFile(fileName);
        // A user-defined window has a single panel for the target type named in its file header.
        targetList.Add(targetType);
        RegisterWindowTargetPanel panel = new RegisterWindowTargetPanel(this, _tabPage, fileName, targetType);
        _tabPage.Controls.Add(panel);
      }


      //===================================
      //  Determine if this s really a Gtm Module.  It could be something else.
      //===================================

      if (targetList.Contains(GasketTargetType.GTT_GTM))
      {
        // Only windows that can target GTM read the module type from the file; otherwise it keeps
        // its default.
        _gtmModuleType = GetGtmModuleTypeFromWinDefFile(fileName);
      }


      //================================================================
      // Establish the Targeting and Cluster selection controls  and make connections
      //================================================================

      _toolTip = new AshToolTip();
      // Delays are in milliseconds: a tip appears after 0.5 s, stays for 10 s, and the next one
      // shows 0.1 s after the previous.
      _toolTip.AutoPopDelay = 10000;
      _toolTip.InitialDelay = 500;
      _toolTip.ReshowDelay = 100;
      _toolTip.ShowAlways = true;

      int gtmModuleClusters;
      int gtmModuleChannels;
      string gtmModuleStr;
      string toolTipStr;
      // Called even for non-GTM windows; the cluster count is used further down to enable the
      // cluster selector.
      Gasket.GetGtmModuleInfo(_gtmModuleType, out gtmModuleClusters, out gtmModuleChannels, out gtmModuleStr, out toolTipStr);

      if (IsGtmModule)
      {
        // Example: with 4 channels a requested channel 7 becomes 3 and -1 becomes 0. Clusters are
        // clamped the same way.
        clusterIndex = AshUtil.MinMaxInt(0, clusterIndex, gtmModuleClusters - 1);
        chanIndex = AshUtil.MinMaxInt(0, chanIndex, gtmModuleChannels - 1);

        GtmClusterAndChanSelect.CreateGtmModuleSelect(this._tabPage, ref _clusterLabel, ref _clusterComboBox, ref _channelLabel, ref _channelComboBox);
      }
      else
      {

        // The height values are passed by reference from the target selector to the channel
        // selector, which is placed from what the target selector left.
        TargetChanSelect.CreateTargetSelect(this._tabPage, heightForCombo, ref targetIndex, targetList, false, ref _targetLabel, ref _targetComboBox, ref heightDeltaForControls, ref heightForCombo);
        TargetChanSelect.CreateChannelSelect(this._tabPage, heightForCombo, ref _channelLabel, ref _channelComboBox, ref heightDeltaForControls, ref heightForCombo);
      }

      // The change handlers are attached before the selectors are configured, so configuring a
      // selector may already fire its handler.
      if (_targetComboBox != null)
      {
        _targetComboBox.SelectedIndexChanged += TargetComboBox_SelectedIndexChanged;
      }

      if (_clusterComboBox != null)
      {
        _clusterComboBox.SelectedIndexChanged += ClusterComboBox_SelectedIndexChanged;
      }

      if (_channelComboBox != null)
      {
        _channelComboBox.SelectedIndexChanged += ChannelComboBox_SelectedIndexChanged;
      }


      _selectedClusterIndex = clusterIndex;
      // Both channel fields always carry the same value.
      _selectedChannelIndex = _channelIndex = chanIndex;

      if (IsGtmModule)
      {
        GtmClusterAndChanSelect.ConfigureGtmModuleSelect(_gtmModuleType, _selectedClusterIndex, _selectedChannelIndex, _clusterLabel, _clusterComboBox, _channelLabel, _channelComboBox);
      }
      else
      {
        TargetChanSelect.ConfigureChannelSelect(targetIndex, _selectedChannelIndex, _channelComboBox);
      }

      // These positions are read without a null check, so both selector paths above must have
      // created the channel controls.
      _originalChannelLabelLeft = _channelLabel.Left;
      _originalChannelComboBoxLeft = _channelComboBox.Left;

      // The cluster selector exists only for real GTM modules with at least one cluster.
      _clusterSelectEnabled = _gtmModuleType != GTM_MODULE_TYPE.GTM_MODULE_INVALID && gtmModuleClusters > 0;

      // An index of -1 means the window follows the active target.
      _trackActiveTarget = (targetIndex == -1);
      _selectedTargetIndex = targetIndex;


      _regWinSource = source;

      //================================================================
      // Setup ContextMenuStrips
      //================================================================
      _dummyMenuItem = new ToolStripMenuItem();
      // The strip is given one placeholder item so it is not empty when opened. The Opening
      // handler adds the real items and hides the placeholder; Closing shows it again.
      _dummyMenuItem.Enabled = true;
      _dummyMenuItem.Visible = true;

      _contextMenuStrip = new ContextMenuStrip();
      _contextMenuStrip.Items.Add(_dummyMenuItem);
      _contextMenuStrip.Name = MainForm.Form.RegisterWindowPopupMenu.Name;
      _contextMenuStrip.Size = new System.Drawing.Size(MainForm.Form.RegisterWindowPopupMenu.Size.Width, MainForm.Form.RegisterWindowPopupMenu.Size.Height);
      // The shared opening handler runs first, then this window's handler, which rebuilds the
      // items.
      _contextMenuStrip.Opening += MainForm.Form.UniversalPopupMenuOpening;
      _contextMenuStrip.Opening += RegisterWindowPopupMenu_Opening;
      _contextMenuStrip.Closing += RegisterWindowPopupMenu_Closing;

      // The tab page and every panel share one strip, so right-clicking anywhere in the window
      // opens the same menu.
      _tabPage.ContextMenuStrip = _contextMenuStrip;


      //================================================================
      // Assign Subroutines to major controls.
      //================================================================
      List<RegisterWindowTargetPanel> panelList = GetPanelList();

      foreach (RegisterWindowTargetPanel panel in panelList)
      {
        panel.ContextMenuStrip = _contextMenuStrip;
        // Resize adjusts scroll step sizes; MouseDown and MouseMove drive drag selection.
        panel.Resize += _panel_Resize;
        panel.MouseDown += _panel_MouseDown;
        panel.MouseMove += _panel_MouseMove;
      }

      //================================================================
      // Activate the proper register window within the RegisterWindow.
      //================================================================
      GasketTargetType activeTargetType = _trackActiveTarget ? ProjectFile.GetActiveTargetType() : ProjectFile.GetTargetType(targetIndex);

      // Defaults to the first panel. If several panels match the target type, the last matching
      // one is activated.
      RegisterWindowTargetPanel panelToActivate = panelList[0];

      foreach (RegisterWindowTargetPanel panel in panelList)
      {
        if (panel.TargetType == activeTargetType)
        {
          panelToActivate = panel;
        }
      }
      panelToActivate.Activate();

      // Files are loaded once the active panel is chosen, and then only the active panel is made
      // visible.
      LoadFiles();
      HideShowPanels();


      //================================================================
      // Duplicate main menu Edit -> Cut/Copy/Paste functionality in this window.
      //================================================================
      MainForm.Form.appMenuEditCut1.Click += HandleAppMenu_CutCopyPasteSelectClick;
      // These application menu items are shared by every register window. The handler ignores
      // clicks when this page is not the current one, and Close detaches it.
      MainForm.Form.appMenuEditCut2.Click += HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditCopy1.Click += HandleAppMenu_CutCopyPasteSelectClick;
      MainForm.Form.appMenuEditCopy2.Click += HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditPaste1.Click += HandleAppMenu_CutCopyPasteSelectClick;
      MainForm.Form.appMenuEditPaste2.Click += HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditSelectAll.Click += HandleAppMenu_CutCopyPasteSelectClick;


      // From here on, IsInitializing reports false.
      _isInitializing = false;
    }
    /*===========================================================================
     * METHOD: Close() 
     *---------------------------------------------------------------------------
    */
    public override void Close()
    {
      foreach (RegisterWindowTargetPanel panel in GetPanelList())
      {
        // Every element is disposed before its panel.
        foreach (TopElement oneElement in panel.GetElementList())
        {
          oneElement.Dispose();
        }
        panel.Dispose();
      }

      // Only the shared opening handler is detached; the strip is disposed right after.
      _contextMenuStrip.Opening -= MainForm.Form.UniversalPopupMenuOpening;
      // After an opening, the strip holds the main form's shared menu items. Clearing it first
      // keeps those items out of the strip's disposal.
      _contextMenuStrip.Items.Clear(); 
      _contextMenuStrip.Dispose();

      _dummyMenuItem.Dispose();


      MainForm.Form.appMenuEditCut1.Click -= HandleAppMenu_CutCopyPasteSelectClick;
      MainForm.Form.appMenuEditCut2.Click -= HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditCopy1.Click -= HandleAppMenu_CutCopyPasteSelectClick;
      MainForm.Form.appMenuEditCopy2.Click -= HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditPaste1.Click -= HandleAppMenu_CutCopyPasteSelectClick;
      MainForm.Form.appMenuEditPaste2.Click -= HandleAppMenu_CutCopyPasteSelectClick;

      MainForm.Form.appMenuEditSelectAll.Click -= HandleAppMenu_CutCopyPasteSelectClick;


      // The field is set to null after disposing, so later use of the tooltip sees null rather
      // than a disposed object.
      _toolTip.Dispose();
      _toolTip = null;

      // Cleanup is called last, after this window's own controls and hooks have been released.
      Cleanup();
    }

    /*===========================================================================
     * METHOD: ShowPageInfo()
     *---------------------------------------------------------------------------
    */
    private void ShowPageInfo()
    {
      RegisterWindowTargetPanel panel = GetPanel();
      TopElement firstElement;
      try
      {
        // A panel with no elements makes indexing throw, and the method returns without output.
        firstElement = panel.GetElementList()[0];
      }
      catch
      {
        return;
      }

      // Collects scroll and position values and writes them to debug output only.
      int panelVertialValue = panel.VerticalScroll.Value;
      int panelTopVisibleLine = GetTopVisibleLine(false);
      int panelTopYPos = panel.PointToScreen(new Point(0, 0)).Y;
      int diffY = firstElement.PointToScreen(new Point(0, 0)).Y - panelTopYPos;

      int visibleLines = GetVisibleLines();

      Point panelZeroPoint = panel.PointToScreen(new Point(0, 0));
      Point firstElementPoint = panel.GetElementList()[0].PointToScreen(new Point(0, 0));


      MainForm.ExplainDbg(", Min=" + panel.VerticalScroll.Minimum + ", Max=" + panel.VerticalScroll.Maximum + ", SmallChange=" + panel.VerticalScroll.SmallChange + ", ZeroPointA=" + panelZeroPoint +
                  ", ZeroPointB=" + firstElementPoint +
                       ", visibleLines=" + visibleLines + ", diffY=" + diffY + ", topLine=" + panelTopVisibleLine + ", value=" + panelVertialValue);
    }

    /*===========================================================================
      * METHOD: DoInitialScroll() 
      *---------------------------------------------------------------------------
     */
    public void DoInitialScroll()
    {
      // Scrolls the active panel to the line given at construction.
      GetPanel().DoInitialScroll(_initialTopLine);
    }

    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    private void _panel_Resize(object sender, EventArgs e)
    {
      try
      {
        Panel panel = sender as Panel;

        // Example: 16-pixel characters on a 400-pixel panel give SmallChange 16 and LargeChange
        // 400. Any exception, such as a sender that is not a Panel, is ignored.
        int visibleLines = GetVisibleLines();
        panel.VerticalScroll.SmallChange = MainForm.GlobalFontCharSize.Height;
        panel.VerticalScroll.LargeChange = MainForm.GlobalFontCharSize.Height * visibleLines;
      }
      catch {}
    }

    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    public void HandleAppMenu_CutCopyPasteSelectClick(object sender, EventArgs e)
    {
      // The shared menu items fire for every open register window, so only the window whose page
      // is current acts on the click.
      if (InThisPage)
      {
        HandleMenuClick(sender, e);
      }
    }

    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    public void _panel_MouseUp(object sender, MouseEventArgs e)
    {
      RegisterWindowTargetPanel panel = GetPanel();
      Point clientPoint = panel.PointToClient(Cursor.Position);
      TopElement element = sender as TopElement;

      // After a left click that leaves nothing selected, the clicked element becomes the
      // selection.
      if ((e.Button == MouseButtons.Left) && (element != null) && (panel.GetSelectedList().Count == 0))
      {
        element.AshSelect(true);
      }
    }

    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    public void _panel_MouseDown(object sender, MouseEventArgs e)
    {
      RegisterWindowTargetPanel panel = GetPanel();
      Point clientPoint = panel.PointToClient(Cursor.Position);

      // Clicking in a window whose page is not active brings focus to this page first.
      if(TabPageMgr.GetActiveTabPage() != _tabPage)
      {
        _tabPage.Focus();
      }

      // The live mouse button state is read instead of e.Button. A left press records the drag
      // anchor and clears the selection.
      if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
      {
        _mouseDownPoint = clientPoint;
        DeSelectAll();
      }
    }

    /*===========================================================================
     * FUNCTION EventHandler
     *---------------------------------------------------------------------------
    */
    public void _panel_MouseMove(object sender, MouseEventArgs e)
    {
      RegisterWindowTargetPanel panel = GetPanel();
      Point clientPoint = panel.PointToClient(Cursor.Position);
      // While the left button is held, a drag from the anchor to the pointer selects text like a
      // text editor: part of the first row, whole middle rows, and part of the last row.
      if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
      {
        // Vertical min and max in the drag rectange.
        int verticalMin = Math.Min(clientPoint.Y, _mouseDownPoint.Y);
        // The vertical extent of the drag, independent of its direction.
        int verticalMax = Math.Max(clientPoint.Y, _mouseDownPoint.Y);

        // Upper and lower corners of the down rectangle
        Point leftPoint = (clientPoint.Y < _mouseDownPoint.Y) ? clientPoint : _mouseDownPoint;
        // leftPoint is the upper end of the drag and rightPoint the lower end, whichever way the
        // mouse moved.
        Point rightPoint = (clientPoint.Y >= _mouseDownPoint.Y) ? clientPoint : _mouseDownPoint;

        // Get rows to be selected
        List<TopElement> allList = panel.GetElementList();
        // Elements that pass are collected in list order; everything else is deselected.
        List<TopElement> intersectingList = new List<TopElement>();

        int firstInRow = 0;
        int inMiddle = 0;
        int lastInRow = 0;
        // The counters below record how many elements fell into each band. They appear only in the
        // loop.
        foreach (TopElement oneElement in allList)
        {
          int oneTop = oneElement.Top;
          int oneBottom = oneElement.Bottom;

          // hitTop is true if the upper drag edge falls within this element's vertical span, and
          // hitBottom the same for the lower edge.
          bool hitTop = (verticalMin == AshUtil.MinMaxInt(oneTop, verticalMin, oneBottom));
          bool hitBottom = (verticalMax == AshUtil.MinMaxInt(oneTop, verticalMax, oneBottom));

          // When both edges fall on one element's row, the X values are sorted so a right-to-left
          // drag works. These points are reused for later elements.
          if (hitTop & hitBottom)
          {
            int leftHoriz = Math.Min(leftPoint.X, rightPoint.X);
            int rightHoriz = Math.Max(leftPoint.X, rightPoint.X);

            leftPoint.X = leftHoriz;
            rightPoint.X = rightHoriz;
          }


          // In the top row an element is taken if it extends to the right of the drag's start
          // point.
          bool inFirstRow = hitTop && (leftPoint.X < oneElement.Right);

          // Elements lying entirely between the two edges are taken whole.
          bool soloMiddle = (verticalMin < oneTop) && (oneBottom < verticalMax);

          // In the bottom row an element is taken if it starts to the left of the drag's end
          // point.
          bool inLastRow = hitBottom && (rightPoint.X > oneElement.Left);

          // On a single-row drag an element must satisfy both X tests, so only elements between
          // the two X positions are taken.
          if (hitTop & hitBottom)
          {
            if (!inFirstRow || !inLastRow)
            {
              inFirstRow = inLastRow = false;
            }
          }
          // "hitTop & hitBottom" sounds like there may not be any box selected,
          // but it's picked up in GetSelectedList().

          if (inFirstRow) { ++firstInRow; }
          if (soloMiddle) { ++inMiddle; }
          if (inLastRow) { ++lastInRow; }

          // Elements outside every band are deselected, so shrinking the drag drops them again.
          if (inFirstRow | soloMiddle | inLastRow)
          {
            intersectingList.Add(oneElement);
          }
          else
          {
            oneElement.AshSelect(false);
          }
        }

        // Get selection location within those rows
        int cnt = 0;
        // Only the first and last collected elements get a partial selection; every element
        // between them is selected whole.
        foreach (TopElement oneElement in intersectingList)
        {
          int startCaretPos = 0;
          int endCaretPos = oneElement.Text.Length;

          bool firstElement = (cnt == 0);
          bool lastElement = (cnt == intersectingList.Count - 1);

          // Named as it stands: in Build mode a field is never partly selected, at either end.
          bool skipFirstRow = IsBuildMode && oneElement.IsField;

          // The first element's selection starts at the character under the upper drag point, but
          // only if the drag starts inside its row.
          if (firstElement && verticalMin >= oneElement.Top && !skipFirstRow)
          {
            startCaretPos = oneElement.GetCharIndexFromPoint(leftPoint);
          }

          // The last element's selection ends at the character under the lower drag point.
          if (lastElement && verticalMax <= oneElement.Bottom && !skipFirstRow)
          {
            endCaretPos = oneElement.GetCharIndexFromPoint(rightPoint);
          }

          oneElement.AshSelect(true);

          // Min and Abs make the selection valid when the end lies before the start. Example: a
          // start of 5 and an end of 2 give SelectionStart 2 and length 3.
          oneElement.SelectionStart = Math.Min(startCaretPos, endCaretPos);
          oneElement.SelectionLength = Math.Abs(endCaretPos - startCaretPos);
          ++cnt;
        }

        MainForm.ExplainDbg(", [DownPnt=" + _mouseDownPoint.ToString() + ", MousePnt=" + clientPoint.ToString() + "]");
      }
    }

    /*===========================================================================
     * METHOD: Save() 
     *---------------------------------------------------------------------------
    */
    public override PASSFAIL Save()
    {
      // Only Build mode writes to the file. In Sim mode nothing is written, and the result is PASS
      // either way.
      if (_winMode == RegWinMode.Build)
      {
        // Saves the active panel's elements to the active panel's file.
        List<TopElement> elements = GetPanel().GetElementList();

        SaveToFile(elements);
        ChangeDirty(DirtyState.Clean);
      }
      // PASS is returned even when nothing was written.
      return PASSFAIL.PASS;
    }

    /*===========================================================================
     * METHOD: Refresh() 
     *---------------------------------------------------------------------------
    */
    public override void Refresh(RefreshType refreshType)
    {
      if( refreshType == RefreshType.Starting )
      {
        // On a Starting refresh, pending edits are committed before fields reload their values, so
        // typed values are not overwritten.
        CommitAll();
      }

      // Get the Active Target  -- if specified
      if (_trackActiveTarget)
      {
        // A window that tracks the active target switches to the panel for the active target's
        // type and stores that target's index.
        GasketTargetType activeTargetType = ProjectFile.GetActiveTargetType();

        List<RegisterWindowTargetPanel> panelList = GetPanelList();
        foreach (RegisterWindowTargetPanel panel in panelList)
        {
          if (activeTargetType == panel.TargetType)
          {
            _selectedTargetIndex = Gasket.GetActiveTarget();
            panel.Activate();
          }
        }
      }


      // Update Fields with different Target Indecies

      bool refreshElements = false;
      // Each field re-reads its value. If any field asks for repositioning, the whole panel is
      // laid out again once.
      List<FieldTextBox> fieldList = GetPanel().GetFieldList();
      foreach (FieldTextBox oneElement in fieldList)
      {
        if( refreshType == RefreshType.Starting )
        {
          oneElement.MarkInitialText();
        }

        bool rePositionElements = false;
        // The panel is repositioned at most once, after every field has refreshed.
        oneElement.AshRefresh( out rePositionElements );

        if (rePositionElements)
        {
          refreshElements = true;
        }
      }

      if (refreshElements)
      {
        GetPanel().RePositionAll();
      }

      // The tab name is reset because the target or channel shown in it may have changed.
      SetTabName();
    }

    /*===========================================================================
     * METHOD: FixToolTips() 
     *---------------------------------------------------------------------------
    */
    public override void FixToolTips()
    {
      List<FieldTextBox> fieldList = GetPanel().GetFieldList();
      foreach (FieldTextBox oneElement in fieldList)
      {
        oneElement.ForceToolTipUpdate();
      }
    }

    /*===========================================================================
     * METHOD: SetTabName() 
     *---------------------------------------------------------------------------
    */
    private void SetTabName()
    {
      if (!IsGtmModule)
      {
        // Non-GTM windows use the shared tab-name builder with the target and channel settings.
        SetTabName(TargetIndex, TargetSelectEnabled, _baseWindowName, _selectedChannelIndex, _chanSelectEnabled);
        return;
      }


      // GTM Tab Names
      string channelStr = "";
      // Example: base name "Mod", cluster 2 of 4 selected, channel item "5" gives "Mod2.5". A
      // single cluster or channel adds nothing for that part.
      if (_channelComboBox.Items.Count > 1)
      {
        channelStr = "." + _channelComboBox?.SelectedItem?.ToString();
      }

      string tabName = _baseWindowName + (_clusterComboBox.Items.Count > 1 ? _clusterComboBox.SelectedIndex.ToString() : "") + channelStr;
      _tabPage.Text = tabName;
    }


    /*===========================================================================
     * METHOD: GetFileName() 
     *---------------------------------------------------------------------------
    */
    public override FileName GetFileName()
    {
      // Returns a new FileName from the active panel's path, so callers do not share the panel's
      // object.
      return new FileName( GetPanel().FileName.Read() );
    }
    /*===========================================================================
     * METHOD: ChangeFont() 
     *---------------------------------------------------------------------------
    */
    public override void ChangeFont()
    {
      List<RegisterWindowTargetPanel> panelList = GetPanelList();

      foreach (RegisterWindowTargetPanel panel in panelList)
      {
        panel.ChangeFont();
      }
    }
    /*===========================================================================
     * METHOD: GetCurrentTargetType() 
     *---------------------------------------------------------------------------
    */
    public GasketTargetType GetCurrentTargetType()
    {
      return GetPanel().TargetType; 
    }
    /*===========================================================================
     * FUNCTION LoadFiles()
     *---------------------------------------------------------------------------
    */
    public PASSFAIL LoadFiles()
    {
      PASSFAIL retVal = PASSFAIL.FAIL;

      TorveZo torveZo = new TorveZo( TorveZo.TimeUnit.MS_NoDecimalPoint );

      torveZo.Start();

      List<RegisterWindowTargetPanel> panelList = GetPanelList();
      // Each panel parses its own file, then the file is deserialized and regenerated onto that
      // panel.
      foreach (RegisterWindowTargetPanel targetPanel in panelList)
      {
        FileName fileName = targetPanel.FileName;

        List<string> stringList;
        string toolTipText;
        GasketTargetType targetType;
        GTM_MODULE_TYPE gtmModuleType;

        // ParseFile writes _baseWindowName directly, even when parsing fails.
        if (ParseFile(fileName, out stringList, out _baseWindowName, out toolTipText, out targetType, out gtmModuleType) == PASSFAIL.PASS)
        {
          torveZo.ReportDeltaAndContinue(NL + "File Parsed  [" + fileName.Name + "]");

          // User-defined windows get a visible suffix on their tooltip; Serialize removes it
          // again.
          string udStr = (_regWinSource == RegWinSource.UserDefined) ? USER_DEFINED_STR : "";
          targetPanel._toolTipStr = toolTipText + udStr;

          _gtmModuleType = gtmModuleType;

          // A header target type that differs from the panel's type is reported, but the file is
          // still loaded.
          if (targetPanel.TargetType != targetType)
          {
            Gasket.Bug("target type mismatch RegisterWindow::LoadFile()");
          }

          List<TopElement> elementList = DeSerialize(fileName, stringList);
          torveZo.ReportDeltaAndContinue(NL + "De-serialize");

          // Regenerate serializes this list and builds new elements from the text, so these
          // objects never become panel controls.
          Regenerate(targetPanel, elementList, 0, 0, torveZo);
          torveZo.ReportDeltaAndContinue(NL + "Regenerate");

          // The intermediate elements are disposed because the panel now holds its own copies.
          foreach (TopElement element in elementList)
          {
            element.Dispose();
          }

          // The method returns PASS as soon as any panel's file loads.
          retVal = PASSFAIL.PASS;
        }


        // A parse failure only produces a warning; the panel is left without content.
        if (retVal != PASSFAIL.PASS)
        {
          Gasket.Warning("Unable to open the following register window file: " + NL + NL + "   " + fileName.Read());
        }
      }

      torveZo.StopAndReport( NL + "Finished");


      return retVal;
    }

    /*===========================================================================
     * METHOD() 
     *---------------------------------------------------------------------------
    */
    private List<GasketTargetType> GetTargetList()
    {
        return new List<GasketTargetType>();
    }


    /*===========================================================================
     * METHOD SaveToFile()
     *---------------------------------------------------------------------------
    */
    private void SaveToFile(List<TopElement> saveList)
    {
      RegisterWindowTargetPanel panel = GetPanel();
      // Writes to the active panel's file, replacing its contents.
      StreamWriter streamWriter = new StreamWriter(panel.FileName.Read());
      List<string> stringList = Serialize( panel, saveList );
      // Lines are joined without a trailing newline.
      string outStr = String.Join(NL, stringList);
      streamWriter.Write(outStr);
      streamWriter.Close();
    }

    /*===========================================================================
     * METHOD ToggleMode()
     *---------------------------------------------------------------------------
    */
    public void ToggleMode()
    {
      // Take care of unsaved dirty information.
      if (_winMode == RegWinMode.Sim)
      {
        // Leaving Sim mode commits pending field edits.
        CommitAll();
      }

      // Leaving Build mode saves weak-dirty edits, so a toggle never drops layout changes.
      if (_winMode == RegWinMode.Build && IsWeakDirty)
      {
        Save();
      }

      

      // The mode flips before the rebuild, so Regenerate applies the new mode's cursors and
      // colours.
      _winMode = (_winMode == RegWinMode.Build) ? RegWinMode.Sim : RegWinMode.Build;

      int nuRow = -1;
      int nuColumn = -1;

      List<TopElement> elementList = GetPanel().GetElementList();

      // Rebuilding the current elements also resets each field's class and the selector visibility
      // for the new mode.
      Regenerate(elementList, nuRow, nuColumn);
    }



    /*===========================================================================
     * FUNCTION LineUpColumns()
     *---------------------------------------------------------------------------
    */
    public PASSFAIL LineUpColumns(IsDo isDo)
    {
      RegisterWindowTargetPanel panel = GetPanel();
      // Aligns fields on the later selected rows so their right edges match the fields of the
      // first selected row, by widening or shortening the const in front of each field. With
      // IsDo.No it only counts what would line up.
      panel.SuspendLayout();

      string dbgStr = "";
      // Holds the end column of each field in the first selected row.
      List<int> fieldPositions = new List<int>();
      List<TopElement> allElements = GetPanel().GetElementList();


      // Counts fields that found a reference column; PASS needs at least one.
      int alignmentCount = 0;

      int firstRow = -1;
      int lastRow = -1;
      int currentCol = 0;

      int elementRow = 0;
      int prevRow = -1;
      ConstTextBox prevConstTextBox = null;

      // Iterates the elements without newline elements, detecting rows through Row.
      foreach (TopElement oneElement in allElements)
      {
        // Per-row state resets on a new row. The reference list is cleared only until the first
        // selected row is found.
        if (prevRow != oneElement.Row)
        {
          currentCol = 0;
          elementRow = 0;

          prevRow = oneElement.Row;

          // Until a selected row appears, each row starts a fresh reference list, so only the
          // first selected row's fields remain in it.
          if (firstRow < 0)
          {
            fieldPositions.Clear();
          }

          prevConstTextBox = null;
        }

        // Remembers the const just before the next field; that const's text is resized to move the
        // field.
        if (oneElement.IsConst)
        {
          prevConstTextBox = oneElement as ConstTextBox;
        }

        // currentCol is taken after the element's length is added, so for a field it is the
        // field's end column.
        currentCol += oneElement.Text.Length;

        if (oneElement.IsSelected && firstRow < 0)
        {
          firstRow = oneElement.Row;
        }

        // lastRow moves to each later row that contains a selected element, so every selected row
        // after the first is aligned.
        if (oneElement.IsSelected && oneElement.Row != firstRow && lastRow != oneElement.Row)
        {
          lastRow = oneElement.Row;
        }


        if (lastRow >= 0 && oneElement.IsField && oneElement.Row == lastRow)
        {
          // A field with no const before it in its row, or an empty reference, resets the count
          // and stops the loop, so the call returns FAIL. With IsDo.Yes, rows already changed keep
          // their changes.
          if (fieldPositions.Count <= 0 || prevConstTextBox == null)
          {
            alignmentCount = 0;
            break;
          }

          // Debug text listing the reference columns is built once, at the first aligned field.
          if (alignmentCount == 0)
          {
            dbgStr = "Cnt" + fieldPositions.Count + ":  ";
            foreach (int fieldPos in fieldPositions)
            {
              dbgStr += ", " + fieldPos;
            }
          }

          // The n-th field of the row aligns with the n-th reference column; fields beyond the
          // reference count are left as they are.
          if (elementRow < fieldPositions.Count)
          {
            int nuCol = fieldPositions[elementRow++];
            // Example: reference end 10 and current end 8 give delta 2, so a preceding const "x: "
            // of length 3 becomes "x:   " of length 5.
            int delta = nuCol - currentCol;


            string deltaStr = prevConstTextBox.Text;
            // The const's new length; a change that would make it zero or negative is skipped.
            int newLen = deltaStr.Length + delta;

            currentCol = nuCol;
            ++alignmentCount;

            // With IsDo.No the column is still tracked as if aligned, so counting matches a real
            // run.
            if(( isDo == IsDo.Yes) && newLen > 0)
            {
              if (delta > 0)
              {
                // Widening pads with spaces on the right of the const.
                deltaStr = deltaStr.PadRight(newLen);
              }
              else if (delta < 0)
              {
                // Shortening drops characters from the end of the const.
                deltaStr = deltaStr.Substring(0, newLen);
              }

              prevConstTextBox.Text = deltaStr;
            }
          }
        }

        if (oneElement.IsField && lastRow < 0)
        {
          fieldPositions.Add(currentCol);
        }

      }

      dbgStr += ", AlignedFields=" + alignmentCount;
      MainForm.ExplainDbg(dbgStr);


      panel.ResumeLayout();
      // PASS when at least one field found a reference column.
      return (alignmentCount <= 0) ? PASSFAIL.FAIL : PASSFAIL.PASS;
    }


    /*===========================================================================
     * FUNCTION CreateNewFile()
     *---------------------------------------------------------------------------
    */
    public void CreateNewFile(FromScratch fromScratch)
    {
      // Like ToggleMode, pending Sim edits are committed and weak-dirty Build edits saved before
      // the dialog opens.
      if( _winMode == RegWinMode.Sim )
      {
        CommitAll();
      }

      if (_winMode == RegWinMode.Build && IsWeakDirty)
      {
        Save();
      }


      string registerWindowName = "", toolTipText = "";
      FileName fileName = new FileName();
      
      // The dialog supplies the new window's name, tooltip and file.
      if (RegisterWindowDlg.DoShow(fromScratch, ref registerWindowName, ref toolTipText, ref fileName, GetCurrentTargetType()) == PASSFAIL.PASS)
      {
        // The current mode, tooltip and file are kept so this window can be restored after writing
        // the new file.
        RegWinMode origMode = _winMode;
        string   origToolTipText = _tabPage.ToolTipText;
        FileName origFileName = new FileName( GetFileName().Read() );


        RegisterWindowTargetPanel panel = GetPanel();


        // Switching to Build mode lets Save write, since Save does nothing in Sim mode.
        _winMode = RegWinMode.Build;


        // The active panel is pointed at the new file for the time of the write, because
        // SaveToFile always writes the active panel's file.
        panel.FileName.Open(fileName.Read());
        _baseWindowName = registerWindowName;
        _tabPage.ToolTipText = toolTipText;
        panel._toolTipStr = toolTipText;

        if (fromScratch == FromScratch.Yes)
        {
          List<TopElement> elements = new List<TopElement>();

          int currentRow = 0;


          // A new window starts with one const row of instructions.
          elements.Add(new ConstTextBox(this, "To get started, change to 'Window Edit' mode", currentRow, 0));
  

          SaveToFile(elements);
        }
        else
        {
          // A duplicate writes the current elements under the new name and tooltip.
          Save();
        }

        // The original mode and file are restored, so this tab keeps showing its own definition.
        _winMode = origMode;

        panel.FileName.Open(origFileName.Read());
        _tabPage.ToolTipText = origToolTipText;

        SetTabName();


        TabControl tabControl = _tabPage.Parent as TabControl;

        if (tabControl != null)
        {

          // Create a new parallel window.

          int originalTargetIndex = TargetIndex;

          string targetName = "";
          GasketTargetType targetType = GasketTargetType.GTT_INVALID;
          Gasket.GetTarget(originalTargetIndex, ref targetName, ref targetType);

          FAST_TEXT_WIN_TYPE winType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;
          int channelIndex = _channelIndex;
          int topLine = 0;
          int clusterIndex = -1;

          // With no file type and a file name, CreateRegisterWindow takes the user-defined path
          // and reopens the new file from the user windows directory by name.
          RegisterWindow win = CreateRegisterWindow( tabControl, fileName.Name, winType, clusterIndex, targetType, originalTargetIndex, channelIndex, topLine );

          // The new window's tab is selected, replacing the selection restored at the end of
          // CreateRegisterWindow.
          if( win != null && tabControl != null )
          {
            tabControl.SelectedTab = win._tabPage;
          }
        }
      }
    }

    /*===========================================================================
     * METHOD GetPanel()
     *---------------------------------------------------------------------------
    */
    private RegisterWindowTargetPanel GetPanel()
    {
      RegisterWindowTargetPanel panel = null;

      // The first panel is taken by default; a later active panel replaces it. Two active panels
      // are a fatal error.
      foreach (RegisterWindowTargetPanel oneTargetPanel in GetPanelList())
      {
        if (panel == null)
        {
          panel = oneTargetPanel;
        }
        else if (oneTargetPanel.IsActive)
        {
          if (panel.IsActive)
          {
            Gasket.FatalBug("Multiple active panels in register window " + _tabPage.Text);
          }
          panel = oneTargetPanel;
        }

      }

      // Only reachable when the tab page holds no panels at all.
      if (panel == null)
      {
        Gasket.FatalBug( "No active panel in register window " + _tabPage.Text );
      }

      return panel;
    }

    /*===========================================================================
     * METHOD HideShowPanels()
     *---------------------------------------------------------------------------
    */
    private void HideShowPanels()
    {
      foreach (RegisterWindowTargetPanel panel in GetPanelList())
      {
        // Only the active panel is shown; the others stay loaded but hidden.
        panel.Visible = panel.IsActive;
      }
    }



    /*===========================================================================
     * METHOD GetPanelList()
     *---------------------------------------------------------------------------
     *  Returns all the panel controls for this window in a list
    */
    private List<RegisterWindowTargetPanel> GetPanelList()
    {
      List<RegisterWindowTargetPanel> panelList = new List<RegisterWindowTargetPanel>();

      // Panels are found among the tab page's controls, so a panel counts only once it has been
      // added to the page.
      foreach (Control addedControl in _tabPage.Controls)
      {
        RegisterWindowTargetPanel targetPanel = addedControl as RegisterWindowTargetPanel;

        if (targetPanel != null)
        {
          panelList.Add(targetPanel);
        }
      }

      return panelList;
    }



    public class MenuInfo
    {
      /// <summary>
      /// One entry per window definition file, used for menus and window name lists. The file name
      /// is copied on construction.
      /// </summary>
      public FileName _fileName;
      public string _menuStr;
      public string _toolTipStr;
      public GasketTargetType _targetType;

      public MenuInfo(FileName fileName, string menuStr, string toolTipStr, RegWinSource source, GasketTargetType targetType)
      {
        _fileName = new FileName(fileName.Read());
        _menuStr = menuStr;
        _toolTipStr = toolTipStr;
        _targetType = targetType;

        // User-defined entries show their source file path in the tooltip.
        if (source == RegWinSource.UserDefined)
        {
          _toolTipStr += NL + "From File: " + fileName.Read();
        }
      }

      public override string ToString()
      {
        return _menuStr + ", " + _toolTipStr + ", " + _fileName.Read();
      }

    };

    public static GasketTargetType GetTargetTypeFromWinDefFile(FileName fileName)
    {
      List<string> stringList;
      string winMenuStr;
      string toolTipStr;
      GasketTargetType targetType;
      GTM_MODULE_TYPE gtmModuleType;


      // The whole file is parsed only to read the header. The result is whatever the header scan
      // left, which is GTT_INVALID when the file cannot be read.
      ParseFile(fileName, out stringList, out winMenuStr, out toolTipStr, out targetType, out gtmModuleType);

      return targetType;
    }

    public static GTM_MODULE_TYPE GetGtmModuleTypeFromWinDefFile(FileName fileName)
    {
      List<string> stringList;
      string winMenuStr;
      string toolTipStr;
      GasketTargetType targetType;
      GTM_MODULE_TYPE gtmModuleType;

      // Returns GTM_MODULE_INVALID when the file cannot be read or has no module type tag.
      ParseFile(fileName, out stringList, out winMenuStr, out toolTipStr, out targetType, out gtmModuleType);

      return gtmModuleType;
    }


    private static PASSFAIL ParseFile(FileName fileName, out List<string> stringList, out string menuText, out string toolTipText, out GasketTargetType targetType, out GTM_MODULE_TYPE gtmModuleType)
    {
      TorveZo torveZo = new TorveZo( TorveZo.TimeUnit.MS_DotThreeDigits);

      torveZo.Restart();

      PASSFAIL retVal = PASSFAIL.FAIL;

      // Defaults are set first so every output has a value even after a read failure.
      stringList = new List<string>();
      menuText = "invalid_menu";
      toolTipText = "invalid_tool_tip";
      targetType = GasketTargetType.GTT_INVALID;
      gtmModuleType = GTM_MODULE_TYPE.GTM_MODULE_INVALID;

      try
      {
        // Reads the whole file at once; an exception ends up in the catch below and gives FAIL.
        StreamReader streamReader = new StreamReader(fileName.Read());

        // Splitting on \r\n, \r or \n accepts files written with any line ending.
        string[] tmpStringList = Regex.Split(streamReader.ReadToEnd(), "\r\n|\r|\n");
        stringList = new List<string>(tmpStringList);


        // PASS needs the menu text, tooltip and a valid target type in the header. The lines are
        // returned either way.
        if (GetMenuInfo(stringList, ref menuText, ref toolTipText, ref targetType, ref gtmModuleType) == PASSFAIL.PASS)
        {
          retVal = PASSFAIL.PASS;
        }


        streamReader.Close();
      }
      catch
      {
        // On a read error the lines stay empty and the result is FAIL.
        retVal = PASSFAIL.FAIL;
      }


      // Reports how long parsing took.
      torveZo.StopAndReport("Editable register window parset time");


      return retVal;
    }

    /*===========================================================================
     * METHOD GetMenuInfo()
     *---------------------------------------------------------------------------
    */
    private static PASSFAIL GetMenuInfo(List<string> strList, ref string menuText, ref string toolTipText, ref GasketTargetType targetType, ref GTM_MODULE_TYPE moduleType)
    {
      PASSFAIL retVal = PASSFAIL.FAIL;


      // Both flags and a valid target type must be seen before PASS is set.
      bool foundMenuText = false;
      bool foundToolTipText = false;
      toolTipText = "invalid_tool_tip";

      // Lines are scanned in order until the first field line, and a repeated tag overwrites the
      // earlier value.
      foreach (string str in strList)
      {
        string candidateStr = str;
        if ( IsTag(_menuTag, ref candidateStr) )
        {
          menuText = candidateStr;
          foundMenuText = true;
        }
        else if ( IsTag(_toolTipTag, ref candidateStr) )
        {
          toolTipText = candidateStr;
          foundToolTipText = true;
        }
        else if ( IsTag( _targetTypeTag, ref candidateStr ) )
        {
          // A target type value that does not parse falls back to the active target's type with a
          // warning, so it still counts as found.
          targetType = AshUtil.ParseEnum<GasketTargetType>(candidateStr, GasketTargetType.GTT_INVALID );
          if (targetType == GasketTargetType.GTT_INVALID)
          {
            // If we don't have a target type -- assign it to the active target.
            targetType = ProjectFile.GetActiveTargetType();
            Gasket.Warning( "The target type is missing from the Windows Definition file." );
          }
        }
        else if (IsTag(_moduleTypeTag, ref candidateStr))
        {
          // A module type that does not parse produces a warning and leaves GTM_MODULE_INVALID.
          moduleType = AshUtil.ParseEnum<GTM_MODULE_TYPE>(candidateStr, GTM_MODULE_TYPE.GTM_MODULE_INVALID);
          if (moduleType == GTM_MODULE_TYPE.GTM_MODULE_INVALID)
          {
            Gasket.Warning("The GTM module type is missing from the Windows Definition file.");
          }
        }
        else if( IsTag( _FieldTag, ref candidateStr))
        {
          // Header tags after the first field line are never read.
          break;
        }


        // Checked after every line, so PASS is set as soon as all three values have been seen.
        if (foundMenuText && foundToolTipText && (targetType != GasketTargetType.GTT_INVALID))
        {
          retVal = PASSFAIL.PASS;
        }

      }

      return retVal;
    }

    /*===========================================================================
     * METHOD DeSerialize()
     *---------------------------------------------------------------------------
    */
    private List<TopElement> DeSerialize(FileName fileName, List<string> sourseLines)
    {

      // DeSerialize turns tagged lines into elements in one pass. Row breaks produce no element
      // and only advance rowCount; consecutive const lines merge; every field gets a const on each
      // side.
      List<int> dbgLineNums = new List<int>();

      List<TopElement> elementList = new List<TopElement>();

      // State from the previous line decides merging and the insertion of empty consts.
      // lastWasNewline starts true so a field on the first line gets a leading const.
      bool lastWasConst = false;
      bool lastWasField = false;
      bool lastWasNewline = true;
      int lineNum = 0;
      // const indices count up across the whole list in creation order.
      int constIndex = 0;
      int rowCount = 0;
      // Counts fields within the current row, not characters, and is passed to CreateNewField as
      // the column.
      int columnCount = 0;
      string allWarnings = "";
      // The most recent const element, which further const lines are appended to.
      TopElement  prevBuffConstTopElement = null;
      string errorMessageStr = "";

      foreach (string line in sourseLines)
      {
        bool isConst = false;
        bool isField = false;
        bool isNewline = false;
        lineNum++;

        TopElement thisElement = null;
        string parseString = line;

        // A row break adds no element; rows are carried by each element's Row.
        if ( IsTag(_newlineTag, ref parseString ) )
        {
          if (lastWasField)
          {
            // Insert a no-contents const box since a row containing a field should contain a const box flanker.
            elementList.Add(new ConstTextBox(this, "", rowCount, constIndex++));
          }
          isNewline = true;

          ++rowCount;
          columnCount = 0;
        }
        else if( IsTag( _versionTag, ref parseString ) )
        {
          // The version line needs three comma-separated integers. A parse exception is reported
          // through Gasket.Bug and the line is skipped.
          try
          {
            string[] versionList = parseString.Split(',');
            if (versionList.Length == 3)
            {
              int fileVers1 = Int32.Parse(versionList[0]);
              int fileVers2 = Int32.Parse(versionList[1]);
              int fileVers3 = Int32.Parse(versionList[2]);


              int simVer1;
              int simVer2;
              int simVer3;
              AshUtil.GetProductVersion(out simVer1, out simVer2, out simVer3);

              PASSFAIL versionValue = AshUtil.VerifyVersion(fileVers1, fileVers2, fileVers3, simVer1, simVer2, simVer3);

              // Any result other than PASS triggers the warning.
              if ( versionValue != PASSFAIL.PASS )
              {
                string toolStr = AshUtil.MakeVersionStringMiddling(simVer1, simVer2, simVer3);
                string fileStr = AshUtil.MakeVersionStringMiddling(fileVers1, fileVers2, fileVers3);

                string warningStr = "The Simulator version is older than the Window Definition File version";
                warningStr = warningStr + NL +
                  "   Sim Version:    " + toolStr + NL +
                  "   File Version:   " + fileStr;

                warningStr = warningStr + NL +
                  "   File Name:     '" + fileName.Name + "'" + NL +
                  "The window may not view correctly." + NL;

                Gasket.Warning(warningStr);
              }
            }
          }
          catch (Exception e)
          {
            Gasket.Bug(e, 1716214446u);
          }

          // dump all other chars.
        }
        else if ( IsTag(_constTag, ref parseString) )
        {
          isConst = true;
          // Consecutive const lines merge into one element. Example: lines "ab" and "cd" give one
          // const "abcd". Any other line in between, including a header tag, starts a new const.
          if (lastWasConst)
          {
            prevBuffConstTopElement.Text += parseString;
          }
          else
          {
            // A new const gets the next const index and the current row.
            thisElement = new ConstTextBox(this, parseString, rowCount, constIndex++);
            prevBuffConstTopElement = thisElement;
          }
        }
        else if ( IsTag(_FieldTag, ref parseString) )
        {
          isField = true;

          // Each pair is name="value" with letters, digits or underscores only, so a value with a
          // space or a dot does not match and that pair is dropped.
          Regex rgx = new Regex(@"(?<name>[\w]+)=""(?<val>[\w]+)""");

          MatchCollection matches = rgx.Matches(parseString);

          SETTING_ACCESS_DATA_TYPE settingId = SETTING_ACCESS_DATA_TYPE.REG_INVALID;
          int option = 0;
          RegConvert regConvert = RegConvert.None;
          int bitShift = 0;

          // A field line with no matching pairs is logged as invalid and gives no element.
          if (matches.Count > 0)
          {
            List<NameAndVal> nameAndValPairs = new List<NameAndVal>();
            foreach (Match match in matches)
            {
              Group name = match.Groups["name"];
              Group val = match.Groups["val"];

              nameAndValPairs.Add(new NameAndVal(name.ToString(), val.ToString()));

              // The setting must parse to a valid SETTING_ACCESS_DATA_TYPE, otherwise the whole
              // field line is logged as invalid.
              if (name.ToString() == _settingStr)
              {
                Enum.TryParse(val.ToString(), out settingId);
              }
              else if (name.ToString() == _optionStr)
              {
                Int32.TryParse(val.ToString(), out option);
              }
              else if (name.ToString() == _regConvertStr)
              {
                Enum.TryParse(val.ToString(), out regConvert);
              }
              else if (name.ToString() == _bitShiftStr)
              {
                Int32.TryParse(val.ToString(), out bitShift);
              }
            }

            if (settingId != SETTING_ACCESS_DATA_TYPE.REG_INVALID)
            {
              // An empty const goes in front of a field at the start of a row, after another
              // field, or before any const exists.
              if (lastWasNewline || lastWasField || (constIndex <= 0))
              {
                elementList.Add(new ConstTextBox(this, "", rowCount, constIndex++));
              }


              // If the lookup fails, CreateNewField returns null and no element is added; the
              // error text is shown once after the loop.
              thisElement = CreateNewField(nameAndValPairs, rowCount, columnCount, ref errorMessageStr);

              // Counted only for fields with a valid setting.
              ++columnCount;
            }
            else
            {
              string logStr = "Invalid FIELD [Line." + lineNum + "]" + NL;
              allWarnings += logStr;
            }
          }
          else
          {
            string logStr = "Invalid FIELD [Line." + lineNum + "]" + NL;
            allWarnings += logStr;
          }
        }
        else if( ! IsAnyTag(new string[] { _menuTag, _toolTipTag, _targetTypeTag, _moduleTypeTag }, ref parseString))
        {
          // Known header tags are skipped silently; any other non-empty line produces its own
          // warning.
          if( AshUtil.IsValidStr(parseString))
          {
            Gasket.Warning( "The following unexpected line was encountered on line " + lineNum + " of Window Definition File '" + fileName.Name + "'." + NL + NL +
                     "   " + parseString + NL + NL + "Is a new window definition file being openned by an older simulator?" );
          }
          else if (parseString != "" )
          {
            string logStr = "Unsupported TAG " + lineNum + "]" + NL;
            allWarnings += logStr;
          }
        }

        // Only consts and fields create elements; row breaks, header and version lines add
        // nothing.
        if (thisElement != null)
        {
          elementList.Add(thisElement);
        }

        // The flags describe the line just processed; header and version lines clear all three.
        lastWasConst = isConst;
        lastWasField = isField;
        lastWasNewline = isNewline;
      }


      // Get rid of trailing return at end of file since that's taken care of by the row selection process.
      while (elementList.Count > 0)
      {
        // A row break with nothing after it is dropped, since the row layout does not need it.
        int lastIndex = elementList.Count - 1;
        TopElement lastElement = elementList[lastIndex];


        if (lastElement.IsNewLine)
        {
          elementList.Remove(lastElement);
        }
        else if (lastElement.IsField)
        {
          // A list ending with a field gets an empty const after it, so a field is never the last
          // element.
          elementList.Add(new ConstTextBox(this, "", lastElement.Row, constIndex++));
          break;
        }
        else
        {
          break;
        }
      }


      // Invalid field lines are collected and reported in a single warning per file.
      if (AshUtil.IsValidStr(allWarnings))
      {
        Gasket.Warning("The following problems were encountered while reading a Window Definition File" + NL + NL + allWarnings + NL + NL + "FILE:  '" + fileName.Read() + "'" + NL + "NAME:  '" + _baseWindowName + "'" + NL + NL + "The most likely cause is a newer version of the Window Definition File is being opened by an older simulator version." + NL + NL + "The window can still viewed but information will be missing.");
      }

      if (dbgLineNums.Count > 0)
      {
        string debugStr = String.Join(", ", dbgLineNums);
        Gasket.Bug("The following lines contain illegal character(s):  " + debugStr);
      }

      if( AshUtil.IsValidStr( errorMessageStr ))
      {
        Gasket.Warning( errorMessageStr );
      }

      // The list has no newline elements, so Serialize later infers rows from each element's Row.
      return elementList;
    }


    /*===========================================================================
     * METHOD Serialize()
     *---------------------------------------------------------------------------
    */
    private List<string> Serialize(RegisterWindowTargetPanel panel, List<TopElement> saveList)
    {
      List<string> writeList = new List<string>();
      // A list without newline elements gets row breaks inferred from changes in Row; otherwise
      // only the newline elements produce row breaks.
      bool normalizeRows = !HasNewLineTextBoxes(saveList);

      int verS1;
      int verS2;
      int verS3;
      // The header always starts with the current product version, which DoPaste and DeSerialize
      // check.
      AshUtil.GetProductVersion(out verS1, out verS2, out verS3);

      // Write header
      writeList.Add(_versionTag + verS1 + "," + verS2 + "," + verS3);

      // The menu tag is written only when a window name is set.
      if (AshUtil.IsValidStr(_baseWindowName))
      {
        writeList.Add(_menuTag + _baseWindowName);
      }

      string toolTipStr = panel._toolTipStr;
      try
      {
        // The user-defined suffix and everything after it is cut off, so it never reaches the
        // file.
        int foundPos = toolTipStr.IndexOf(USER_DEFINED_STR);
        if (foundPos > 0)
        {
          toolTipStr = toolTipStr.Substring(0, foundPos);
        }
      }
      catch { }

      toolTipStr = toolTipStr.Trim();
      if (AshUtil.IsValidStr(toolTipStr))
      {
        writeList.Add(_toolTipTag + toolTipStr);
      }

      // The target type always comes from the panel, not from the elements.
      string targetTypeStr = panel.TargetType.ToString();
      writeList.Add(_targetTypeTag + targetTypeStr);

      int prevRow = 0;

      try
      {
        // For an empty list the read throws, and prevRow stays 0.
        prevRow = saveList[0].Row;
      }
      catch {}

      foreach (TopElement oneElement in saveList)
      {
        // normalize the lines, so that all new-line elements are explicit.
        // This is necessary to normalize the sreialized register window, such that
        // selection of user defined windows and predefined windows are stored in the
        // same project tag.  that is, we convert a project files user defined window setting 
        // to a predefined.
        if (normalizeRows)
        {
          // Example: elements with rows 0, 0 and 1 give const/field, const/field, newline tag,
          // const/field. There is no leading row break.
          if (oneElement.Row != prevRow)
          {
            prevRow = oneElement.Row;
            writeList.Add(_newlineTag);
          }
        }
        else if(oneElement is NewlineTextBox)
        {
          // An explicit newline element writes a row break and nothing else.
          writeList.Add(_newlineTag);
          continue;
        }

        if (oneElement.IsConst)
        {
          writeList.Add(_constTag + oneElement.Text);
        }
        else if(oneElement.IsField)
        {
          List<NameAndVal> fieldSettingArray;
          ElementInfo.GetFieldAttributes(oneElement as FieldTextBox, out fieldSettingArray);
          // A field line is the tag, one space, and the serialized attribute pairs, which
          // DeSerialize parses again.
          string outEntry = _FieldTag + " " + ElementInfo.Serialize(fieldSettingArray);
          writeList.Add(outEntry);
        }
        else
        {
          // Anything that is neither const, field nor row break stops the save through FatalBug.
          Gasket.FatalBug("Invalid format found in Register Window Save");
        }
      }

      return writeList;
    }

    /*===========================================================================
     * FUNCTION HandleSetValueMenuClick()
     *---------------------------------------------------------------------------
    */
    private void HandleSetValueMenuClick(Object sender, EventArgs e)
    {
      ToolStripMenuItem submenuItem = sender as ToolStripMenuItem;

      // Submenu items carry the enumeration value in Tag as an int. Items without one are ignored.
      if(submenuItem != null)
      {
        FieldTextBox fieldTextBox = _menuControl as FieldTextBox;

        if( fieldTextBox != null )
        {
          int? menuIndex = submenuItem.Tag as int?;

          if (menuIndex != null)
          {
            int clickedValue = (int)(submenuItem.Tag as int?);

            // The value is written for the field under the popup menu and then the IDE is updated.
            fieldTextBox.WriteValueToGasket((uint)clickedValue);

            MainForm.Form.UpdateIde();
          }
        }
      }
    }

    /*===========================================================================
     * METHOD GotoNextElement()
     *---------------------------------------------------------------------------
    */
    public FieldTextBox GotoNextElement(FieldTextBox currentElement, NavDir dir)
    {
      bool found = false;

      int caretPos;
      int caretLen;

      bool atStart;
      bool atEnd;
      // While the caret is not yet at the edge in the direction of motion, the key only moves the
      // caret inside the current field and the same field is returned.
      if (currentElement.GetCaretInfo(out caretPos, out caretLen, out atStart, out atEnd) == PASSFAIL.PASS)
      {
        if( dir == NavDir.End && ! atEnd )
        {
            SetCaretPosition(currentElement, (caretPos - 1));
            return currentElement;
        }
        else if( dir == NavDir.Home && ! atStart )
        {
            SetCaretPosition(currentElement, 0 );
            return currentElement;
        }
        else if( dir == NavDir.Right && ! atEnd )
        {
          SetCaretPosition( currentElement, (caretLen + 1 ) );
          return currentElement;
        }
        else if( dir == NavDir.Left && ! atStart )
        {
          SetCaretPosition( currentElement, (caretLen - 1 ) );
          return currentElement;
        }
      }

      // In Sim mode, navigation runs among editable fields in list order, keeping the nearest
      // candidates before and after the current field.
      FieldTextBox firstField = null;
      FieldTextBox lastField = null;

      FieldTextBox lastFieldBeforeInRow = null;
      FieldTextBox lastFieldInPrevRow = null;
      FieldTextBox lastFieldInPrevCol = null;

      FieldTextBox firstFieldInNextCol = null;
      FieldTextBox firstFieldInAfterRow = null;
      FieldTextBox firstFieldInNextRow = null;

      List<FieldTextBox> fieldList = GetPanel().GetFieldList();
      foreach (FieldTextBox oneElement in fieldList)
      {
        // Read-only fields are skipped completely, so navigation never lands on them.
        if (oneElement.IsEditable)
        {
          if (firstField == null)
          {
            firstField = oneElement;
          }
          lastField = oneElement;

          // Fields created by DeSerialize get the running field count of their row as column, so
          // "same column" means the same field position in another row.
          bool onSameColumn = (currentElement.Column == oneElement.Column);
          bool onSameRow = (currentElement.Row == oneElement.Row);

          if (oneElement == currentElement)
          {
            found = true;
          }
          else if (!found)
          {
            // Named as they stand: lastFieldInPrevCol is the last editable field before the
            // current one, whatever its row.
            lastFieldInPrevCol = oneElement;

            if (onSameColumn)
            {
              lastFieldInPrevRow = oneElement;
            }

            if (onSameRow)
            {
              lastFieldBeforeInRow = oneElement;
            }
          }
          else
          {
            // After the current field, the first match in each category is kept.
            if (firstFieldInNextCol == null && onSameColumn)
            {
              firstFieldInNextCol = oneElement;
            }
            if (firstFieldInAfterRow == null && onSameRow)
            {
              firstFieldInAfterRow = oneElement;
            }

            // The first editable field after the current one that is on another row.
            if (firstFieldInNextRow == null && ! onSameRow)
            {
              firstFieldInNextRow = oneElement;
            }
          }
        }
      }


      // Example: Right or Tab from the last field of a row goes to the first field of a later row;
      // from the very last field it wraps to the first field.
      FieldTextBox[] destinations;
      switch (dir)
      {
        case NavDir.CtrlEnd:
          destinations = new FieldTextBox[] { lastField };
          break;
        case NavDir.End:
          destinations = new FieldTextBox[] { firstFieldInAfterRow, lastField };
          break;
        case NavDir.Down:
          destinations = new FieldTextBox[] { firstFieldInNextCol, lastField };
          break;
        case NavDir.Right:
        case NavDir.Next:
          destinations = new FieldTextBox[] { firstFieldInAfterRow, firstFieldInNextRow, firstField };
          break;
        case NavDir.Left:
          destinations = new FieldTextBox[] { lastFieldBeforeInRow, lastFieldInPrevCol, firstField };
          break;
        case NavDir.Up:
          destinations = new FieldTextBox[] { lastFieldInPrevRow, firstField };
          break;
        case NavDir.Home:
          destinations = new FieldTextBox[] { lastFieldBeforeInRow, firstField };
          break;
        case NavDir.CtrlHome:
          destinations = new FieldTextBox[] { firstField };
          break;
        default:
          destinations = new FieldTextBox[1];
          break;
      }

      FieldTextBox nextChild = null;
      // The first non-null entry of the list is chosen; with no editable fields at all, the result
      // is null.
      foreach (FieldTextBox focusCandidate in destinations)
      {
        if (focusCandidate != null)
        {
          nextChild = focusCandidate;
          break;
        }
      }

      // Focus moves before the caret is set, using caret details read from the field being left.
      if (nextChild != null)
      {
        nextChild.Focus();

        int newCaretPos;
        int newCaretLen;
        bool newAtStart;
        bool newAtEnd;
        if (currentElement.GetCaretInfo(out newCaretPos, out newCaretLen, out newAtStart, out newAtEnd) == PASSFAIL.PASS)
        {
          bool isVert = (dir == NavDir.Up || dir == NavDir.Down);
          bool isLeft = (dir == NavDir.Left);
          // Vertical moves carry the caret column over, clamped into range by MinMaxInt.
          int newPos = AshUtil.MinMaxInt(0, caretLen, newCaretPos - 1);

          if (isVert)
          {
            SetCaretPosition( nextChild, newPos );
          }
          else if (isLeft)
          {
            SetCaretPosition(nextChild, newCaretPos - 1);
          }
          else
          {
            SetCaretPosition(nextChild, 0);
          }
        }
      }

      // Committing on every move to another field stores typed values as soon as the user leaves a
      // field.
      if (currentElement != nextChild)
      {
        CommitAll();
      }

      return nextChild;
    }

    /*===========================================================================
     * METHOD BuildModeWarning()
     *---------------------------------------------------------------------------
    */
    public static void BuildModeWarning()
    {
      // Shows a warning that the operation is not allowed in Build mode.
      Gasket.Warning("This operation is not allowed while this Window is in 'Build' mode.");
    }
    /*===========================================================================
     * METHOD HandleMenuClick()
     *---------------------------------------------------------------------------
    */
    public void HandleMenuClick(object sender, EventArgs e)
    {
      MainForm mainFormLocal = MainForm.Form;

      // Popup items and application Edit menu items are told apart by object identity.
      bool isCutFromPopupMenu = ((sender == mainFormLocal.cutRwPopupMenuItem) || (sender == mainFormLocal.appMenuEditCut1) || (sender == mainFormLocal.appMenuEditCut2));
      bool isCopy = ((sender == mainFormLocal.copyRwPopupMenuItem) || (sender == mainFormLocal.appMenuEditCopy1) || (sender == mainFormLocal.appMenuEditCopy2));
      bool isPaste = ((sender == mainFormLocal.pasteRwPopupMenuItem) || (sender == mainFormLocal.appMenuEditPaste1) || (sender == mainFormLocal.appMenuEditPaste2));

      // Each branch calls a method that checks its own mode rules, so handling is the same
      // whichever menu the click came from.
      if (sender == mainFormLocal.removePopupMenuItem)
      {
        DoRemoveElement();
      }
      else if (isCutFromPopupMenu)
      {
        DoCut();
      }
      else if (isCopy)
      {
        DoCopy();
      }
      else if (isPaste)
      {
        DoPaste();
      }
      else if (sender == mainFormLocal.deletePopupMenuItem)
      {
        DoDelete(IsDelete.Selected);
      }
      else if (sender == mainFormLocal.appMenuEditSelectAll)
      {
        GetPanel().SelectAll();
      }
      else if (sender == mainFormLocal.changeWindowNamepupMenuItem )
      {
        ChangeWindowName();
      }
      else if (sender == mainFormLocal.modePopupMenuItem)
      {
        ToggleMode();
      }
      else if (sender == mainFormLocal.lineUpColumnsPopupMenuItem)
      {
        LineUpColumns(IsDo.Yes);
      }
      else if (sender == mainFormLocal.duplicateWindowPopupMenuItem)
      {
        CreateNewFile(FromScratch.No_);
      }
      else if (sender == mainFormLocal.createNewWindowPopupMenuItem)
      {
        CreateNewFile(FromScratch.Yes);
      }
      else if (sender == mainFormLocal.saveRwPopupMenuItem)
      {
        Save();
      }
      else
      {
        // A sender not listed here is reported through Gasket.Bug.
        Gasket.Bug("Missing handler in RegisterWindow:HandleMenuClick()");
      }

    }
    /*===========================================================================
     * METHOD RegisterWindowPopupMenu_Opening()
     *---------------------------------------------------------------------------
    */
    private ToolStripMenuItem _dummyMenuItem;
    /// <summary>
    /// _menuControl is the element that had focus when the popup opened. Remove, Add, Change To and
    /// the value submenu act on it.
    /// </summary>
    private ContextMenuStrip _contextMenuStrip;
    private TopElement _menuControl = null;

    private void RegisterWindowPopupMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Only menus opened over this window's active panel, its tab page, or a direct child of
      // either are rebuilt.
      if( !IsThisWindowsMenu(sender) )
      {
        return;
      }

      ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;

      if( contextMenuStrip == null )
      {
        return;
      }
      // Reset Remove information.
      contextMenuStrip.Items.Clear();

      // The placeholder is re-added hidden, so it holds the strip open without showing.
      _dummyMenuItem.Visible = false;
      _contextMenuStrip.Items.Add(_dummyMenuItem);


      // Set this menus items.
      contextMenuStrip.Items.AddRange(new ToolStripItem[] { 
        MainForm.Form.removePopupMenuItem, 
        MainForm.Form.cutRwPopupMenuItem,
        MainForm.Form.copyRwPopupMenuItem, 
        MainForm.Form.pasteRwPopupMenuItem,
        MainForm.Form.deletePopupMenuItem,
        MainForm.Form.setEnumValuePopupMenuItem,
        MainForm.Form.toolStripSeparator56,
        MainForm.Form.changeWindowNamepupMenuItem,
        MainForm.Form.lineUpColumnsPopupMenuItem, 
        MainForm.Form.modePopupMenuItem, 
        MainForm.Form.duplicateWindowPopupMenuItem, 
        MainForm.Form.createNewWindowPopupMenuItem, 
        MainForm.Form.occupyWorkshopToolStripMenuItemREG, 
        MainForm.Form.floatOrDockToolStripMenuItemREG,

        MainForm.Form.saveRwPopupMenuItem} );



      // How many items are selected?
      int selectedItems = 0;
      // The focused element becomes the menu target, and every selected element is counted.
      _menuControl = null;

      List<TopElement> elementList = GetPanel().GetElementList();
      foreach( TopElement oneElement in elementList)
      {
        if( oneElement.Focused)
        {
          _menuControl = oneElement;
        }
        if( oneElement.IsSelected)
        {
          ++selectedItems;
        }
      }


      // Whether the menu target is a field decides most of the visibility rules below.
      bool  isFieldControl = ((_menuControl != null) && _menuControl.IsField);

      // Remove is offered only for a field in Build mode.
      MainForm.Form.removePopupMenuItem.Visible = (isFieldControl && IsBuildMode);




      // Cut, Copy and Delete need at least one selected element.
      MainForm.Form.cutRwPopupMenuItem.Enabled = MainForm.Form.copyRwPopupMenuItem.Enabled = MainForm.Form.deletePopupMenuItem.Enabled = (selectedItems > 0);

      // Editing and save items are shown only in Build mode and only when the menu is not opened
      // over a field.
      MainForm.Form.cutRwPopupMenuItem.Visible = MainForm.Form.pasteRwPopupMenuItem.Visible = MainForm.Form.deletePopupMenuItem.Visible = MainForm.Form.changeWindowNamepupMenuItem.Visible = MainForm.Form.saveRwPopupMenuItem.Visible = IsBuildMode && !isFieldControl;
      // Duplicate and Create are offered only in Sim mode.
      MainForm.Form.duplicateWindowPopupMenuItem.Visible = IsSimMode;
      MainForm.Form.createNewWindowPopupMenuItem.Visible = IsSimMode;

      MainForm.Form.lineUpColumnsPopupMenuItem.Visible = IsBuildMode;
      // A dry run of LineUpColumns decides whether the item is enabled; no text changes.
      MainForm.Form.lineUpColumnsPopupMenuItem.Enabled = (LineUpColumns(IsDo.No) == PASSFAIL.PASS);

      MainForm.Form.modePopupMenuItem.Visible = !isFieldControl;
      // In Sim mode the Edit Window item is offered for user-defined windows or when Gasket's
      // machine check passes. In Build mode the End Window Edit item is always shown.
      if ( _winMode == RegWinMode.Sim)
      {
        bool isSecretMode = Gasket.IsTeamBelreZaComputer() || (_regWinSource == RegWinSource.UserDefined);
        MainForm.Form.modePopupMenuItem.Visible = isSecretMode;
        MainForm.Form.modePopupMenuItem.Text = "Edit Window";
        MainForm.Form.modePopupMenuItem.ToolTipText = "Set the window to 'Edit' mode such that the text can be changed, fields can be added/removed, etc.";
      }
      else
      {
        MainForm.Form.modePopupMenuItem.Visible = true;
        MainForm.Form.modePopupMenuItem.Text = "End Window Edit";
        MainForm.Form.modePopupMenuItem.ToolTipText = "Exits 'Edit' mode such that the window text can no longer be changed, fields cannot be added, removed, etc.";
      }

      // Remove split elements.

        if (contextMenuStrip != null)
        {
          // Get List of Remove menu items.
          List<ToolStripMenuItem> removeMenuItems = new List<ToolStripMenuItem>();

          // Any item tagged with _menuRemoveStr is collected first, then removed with its dropdown
          // cleared, so the collection is not changed while it is enumerated.
          foreach (ToolStripItem oneToolStripItem in contextMenuStrip.Items)
          {
            ToolStripMenuItem subMenu = oneToolStripItem as ToolStripMenuItem;
            string menuTag = oneToolStripItem.Tag as string;

            if (AshUtil.StrEqualsCaseIgnore(menuTag, _menuRemoveStr))
            {
              removeMenuItems.Add(subMenu);
            }
          }

          // Remove them by "Remove" string
          foreach (ToolStripMenuItem toRemove in removeMenuItems)
          {
            toRemove.DropDownItems.Clear();
            contextMenuStrip.Items.Remove(toRemove);
          }

          // Get Set Option submenur
            ToolStripMenuItem setEnumMenuItem = MainForm.Form.setEnumValuePopupMenuItem;
            // The value submenu is emptied and hidden, then rebuilt only for an editable
            // enumeration field in Sim mode.
            setEnumMenuItem.DropDownItems.Clear();
            setEnumMenuItem.Visible = false;
            if (IsSimMode)
            {
              FieldTextBox fieldControl = _menuControl as FieldTextBox;
              if (fieldControl != null && fieldControl.IsEnumeration && fieldControl.IsEditable )
              {
                setEnumMenuItem.Visible = true;
                // The field's enumeration values become submenu entries handled by
                // HandleSetValueMenuClick.
                List<ValAndToolTip> menuItemMap = fieldControl.EnumerationArray.Cast<ValAndToolTip>().ToList();
                RegisterWindowLookup.MakeSubMenu(setEnumMenuItem, menuItemMap, HandleSetValueMenuClick);
              }
            }

          // Add submenu items.
          if (IsBuildMode)
          {
            // Add and Change To menus are inserted at the index of the Remove item.
            int beforeIndex = contextMenuStrip.Items.IndexOf(MainForm.Form.removePopupMenuItem);

            // Add appears over a const; the new field is inserted at the current selection inside
            // it.
            if (_menuControl != null && _menuControl.IsConst)
            {
              RegisterWindowLookup.MakeMenu(contextMenuStrip, beforeIndex, "Add", HandleAddFieldMenuClick, GetCurrentTargetType());
            }

            // Change To appears over a field and replaces that field.
            if (_menuControl != null && _menuControl.IsField)
            {
              RegisterWindowLookup.MakeMenu(contextMenuStrip, beforeIndex, "Change To", HandleChangeToFieldMenuClick, GetCurrentTargetType());
            }
          }
        }

        // clean up with a recursive routine
        MenuUtility.CleanupPopupMenuSeparators(contextMenuStrip);

    }
    /*===========================================================================
     * METHOD RegisterWindowPopupMenu_Closing()
     *---------------------------------------------------------------------------
    */
    public void RegisterWindowPopupMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
    {
      // Restores the placeholder so the strip is not empty the next time it opens.
      _dummyMenuItem.Visible = true;
    }
    /*===========================================================================
     * METHOD BuildMenu()
     *---------------------------------------------------------------------------
    */
    public static void BuildMenu(ToolStripMenuItem menuItem, EventHandler eventHandler, GasketTargetType targetType)
    {
      // Rebuilds the user-defined window entries right after menuItem in its parent, then hides
      // menuItem itself.
      TorveZo torveZo = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);

      torveZo.Start();


      // Works on the menu that currently holds menuItem.
      ToolStrip parent = menuItem.GetCurrentParent();

      List<ToolStripMenuItem> removeList = new List<ToolStripMenuItem>();

      foreach (ToolStripItem item in parent.Items)
      {

        ToolStripMenuItem menuItemLocal = item as ToolStripMenuItem;
        // Remove previously added window menu items
        if (menuItemLocal != null)
        {
          // Entries from earlier builds are recognized by their MenuInfo tag and removed before
          // new ones are added.
          if (menuItemLocal.Tag is MenuInfo)
          {
            removeList.Add(menuItemLocal);
          }
        }
      }
      foreach (ToolStripMenuItem removeMenuItem in removeList)
      {
        parent.Items.Remove(removeMenuItem);
      }

      torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Remove old menu items");


      // Only user-defined windows for this target type are listed, with "View the " in front of
      // each tooltip.
      List<MenuInfo> userDefinedWins = RegisterWindow.GetWindowList("View the ", RegisterWindow.RegWinSource.UserDefined, targetType);

      torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Get UD List");


      if (userDefinedWins.Count > 0)
      {
        // Example: menuItem at index 4 and two windows put the new items at 5 and 6, in the order
        // the files were found.
        int indexOffset = parent.Items.IndexOf(menuItem);
        foreach (MenuInfo oneMenuInfo in userDefinedWins)
        {
          ToolStripMenuItem oneMenuItem = new ToolStripMenuItem();
          oneMenuItem.Name = oneMenuInfo._menuStr.Replace(' ', '_');
          oneMenuItem.Size = new System.Drawing.Size(152, 22);
          oneMenuItem.Text = oneMenuInfo._menuStr;
          oneMenuItem.ToolTipText = oneMenuInfo._toolTipStr;
          oneMenuItem.Tag = oneMenuInfo;
          // Each entry's Tag is its MenuInfo, which the click handler can read.
          oneMenuItem.Click += eventHandler;

          parent.Items.Insert(++indexOffset, oneMenuItem);
        }

        torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Create List");
      }

      // menuItem is hidden even when no user-defined windows were found.
      menuItem.Visible = false;

      torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Added UD Items");


      torveZo.StopAndReport("Done Build Menu");
    }

    /*===========================================================================
     * METHOD ChangeWindowName()
     *---------------------------------------------------------------------------
    */
    public void ChangeWindowName()
    {
      // Renaming is available only in Build mode.
      if (_winMode != RegWinMode.Build)
      {
        MainForm.Explain("'Change Window Name' is only available in 'Edit' mode");
        return;
      }

      string registerWindowName = _baseWindowName;
      // Asterisks become spaces and the name is trimmed before it is shown in the dialog.
      registerWindowName = registerWindowName.Replace('*', ' ').Trim();

      string toolTipText = _tabPage.ToolTipText;

      FileName fileName = new FileName();
      // The dialog's file name is not used here; only the name and tooltip are taken back.
      if (RegisterWindowDlg.DoShow(FromScratch.Modify, ref registerWindowName, ref toolTipText, ref fileName, GetCurrentTargetType()) == PASSFAIL.PASS)
      {
        // The new name reaches the file on the next save through the menu tag.
        _baseWindowName = registerWindowName;

        SetTabName();
        _tabPage.ToolTipText = toolTipText;
      }
    }

    /*===========================================================================
     * METHOD GetRegisterWindowNames()
     *---------------------------------------------------------------------------
    */
    public static List<string> GetRegisterWindowNames(GasketTargetType targetType)
    {
      List<string> menuStrList = new List<string>();


      // User-defined names come first, then predefined ones.
      List<MenuInfo> userDefined = GetWindowList("", RegWinSource.UserDefined, targetType);
      List<MenuInfo> preDefined = GetWindowList("", RegWinSource.Predefined, targetType);

      IEnumerable<MenuInfo> allMenu = userDefined.Concat( preDefined);
      foreach (MenuInfo oneMenu in allMenu)
      {
        menuStrList.Add(oneMenu._menuStr);
      }

      return menuStrList;
    }

    /*===========================================================================
     * METHOD GetWindowList()
     *---------------------------------------------------------------------------
    */
    static private List<MenuInfo> GetWindowList(string menuCmdStr, RegWinSource source, GasketTargetType targetType)
    {
      // Scans one windows directory and returns an entry for every definition file whose header
      // parses and whose target type matches.
      TorveZo torveZo = new TorveZo(TorveZo.TimeUnit.MS_DotThreeDigits);

      torveZo.Start();

      List<MenuInfo> retList = new List<MenuInfo>();
      string typeStr;

      FileName directory = null;

      if (source == RegWinSource.UserDefined)
      {
        typeStr = "User-Defined";
        directory = FileName.DevToolUserWindowsDir;
        // The user windows directory is created if it is missing, so a fresh install lists no user
        // windows and shows no error.
        directory.CreateDirectory();
      }
      else if (source == RegWinSource.Predefined)
      {
        typeStr = "Pre-Defined";
        // A missing predefined directory is reported as an installation error, and the list is
        // empty.
        directory = FileName.DevToolPredefinedWindowsDir;
        if ( ! directory.IsDirExist )
        {
          Gasket.Error("There is a problem with the installation. The 'Predefined Windows' directory does not exist.");
          return retList;
        }
      }
      else
      {
        Gasket.Bug("Unsupported RegisterWindow.Source encountered???");
        return retList;
      }

      torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Found Directory");


      if (directory != null && directory.IsDirExist)
      {
        const string matchingPattern = "*." + _regWinFileSuffix;
        // Only the top level of the directory is searched; subfolders are ignored.
        string[] fileStrings = Directory.GetFiles(directory.Read(), matchingPattern, SearchOption.TopDirectoryOnly);


        foreach (string oneFileString in fileStrings)
        {
          FileName fileName = new FileName(oneFileString);

          List<string> stringList;
          string winMenuStr;
          string toolTipStr;
          GasketTargetType readTargetType;

          GTM_MODULE_TYPE moduleType;

          // Files whose header fails to parse, or that name another target type, are skipped
          // without a message.
          if (ParseFile(fileName, out stringList, out winMenuStr, out toolTipStr, out readTargetType, out moduleType) == PASSFAIL.PASS && targetType == readTargetType)
          {
            torveZo.ReportDeltaAndContinue(RegisterWindow.NL + "Parsed File '" + fileName.Name + "'");

            // Menu names are compared without regard to case. A duplicate gets a suffix and a
            // warning but is still listed.
            foreach (MenuInfo oneMenuInfo in retList)
            {
              if (AshUtil.StrEqualsCaseIgnore(winMenuStr, oneMenuInfo._menuStr))
              {
                string warningStr =
                  "A '" + typeStr + "'  identified with the name,  '" + winMenuStr + "'  is used by  TWO  'Windows Definition'  files ...  '" + fileName.Name + "'  and  '" + oneMenuInfo._fileName.Name + "' " + NL + NL +
                  NL + "Note that these duplicate 'User-Defined Window' files are located in the following directory: " + NL + NL +
                  "   " + directory.Read();

                winMenuStr += "  (Duplicate)";
                Gasket.Warning(warningStr);
                break;
              }
            }
            // menuCmdStr is put in front of the file's tooltip text.
            retList.Add(new MenuInfo(fileName, winMenuStr, menuCmdStr + toolTipStr, source, targetType));
          }
        }
      }

      torveZo.StopAndReport(RegisterWindow.NL + "Done Reading Files");
      return retList;
    }


    /*===========================================================================
     * METHODS
     *---------------------------------------------------------------------------
    */
    private void HandleChangeToFieldMenuClick(object sender, EventArgs e)
    {
      ElementInfo elementInfo;

      // The element info comes from the clicked item or its owner item; with none, nothing
      // changes.
      if( GetMenuInfo(sender, out elementInfo) == PASSFAIL.PASS )
      {
        ChangeElement( _menuControl, elementInfo );
      }
    }

    /*===========================================================================
     * METHODS
     *---------------------------------------------------------------------------
    */
    private void HandleAddFieldMenuClick(object sender, EventArgs e)
    {
      ElementInfo elementInfo;

      // The popup target must be a const, since the new field is inserted at the selection inside
      // it.
      if (GetMenuInfo(sender, out elementInfo) == PASSFAIL.PASS)
      {
        ConstTextBox constTextBox = _menuControl as ConstTextBox;
        if (constTextBox != null)
        {
          // An eTpuChan_B element with a channel outside 0..31 inserts one field per channel.
          // Example: ChanNum -1 inserts 32 fields; ChanNum 5 inserts one.
          SplitMode splitMode = (elementInfo.OptionType == OptionType.eTpuChan_B && !(elementInfo.ChanNum == AshUtil.MinMaxInt(0, elementInfo.ChanNum, 31))) ? SplitMode.InsertAllETpuChans : SplitMode.WinElement;

          SplitElement(constTextBox, splitMode, elementInfo);
        }
      }
    }

    /*===========================================================================
     * METHOD TargetComboBox_SelectedIndexChanged()
     *---------------------------------------------------------------------------
    */
    private void TargetComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The previous target's type is kept so the panel is switched only when the type actually
      // changes.
      int newIndex = _selectedTargetIndex;
      GasketTargetType lastSelectedTargetType = ProjectFile.GetTargetType(_selectedTargetIndex);

      // Item 0 means follow the active target. The index changes only if some panel supports the
      // active target's type.
      if (_targetComboBox.SelectedIndex == 0)
      {
        _trackActiveTarget = true;
        GasketTargetType tempTargetType = ProjectFile.GetActiveTargetType();
        foreach (RegisterWindowTargetPanel panel in GetPanelList())
        {
          if (tempTargetType == panel.TargetType)
          {
            newIndex = Gasket.GetActiveTarget();
          }
        }
      }
      else
      {
        _trackActiveTarget = false;
        // Any other item is matched by name against the targets, scanning indexes until GetTarget
        // fails or 100 have been checked.
        string targetNameStr = (string)_targetComboBox.SelectedItem;
        const int maxTargets = 100; // Hmmm.  The GetTarget() will fail at this are there are no more targets

        for (int targetIndex = 0; targetIndex < maxTargets; ++targetIndex)
        {
          string localTargetName = "";
          GasketTargetType localTargetType = GasketTargetType.GTT_INVALID;
          PASSFAIL localRetVal = Gasket.GetTarget(targetIndex, ref localTargetName, ref localTargetType);

          if (localRetVal != PASSFAIL.PASS)
          {
            break;
          }
          else if (targetNameStr == localTargetName)
          {
            newIndex = targetIndex;
            break;
          }
        }
      }


      // Pending edits are committed for the old target before the index changes.
      bool targetIndexChanged = (newIndex != _selectedTargetIndex);
      if (targetIndexChanged)
      {
        CommitAll();

        _selectedTargetIndex = newIndex;
      }

      GasketTargetType newTargetType = ProjectFile.GetTargetType(newIndex);
      // A target of another type activates the panel for that type.
      if (lastSelectedTargetType != newTargetType)
      {
        List<RegisterWindowTargetPanel> panelList = GetPanelList();
        foreach (RegisterWindowTargetPanel panel in panelList)
        {
          if (panel.TargetType == newTargetType)
          {
            panel.Activate();
          }
        }
      }

      if (targetIndexChanged)
      {
        Refresh(RefreshType.Other);
        // After a target change, fields refresh and the channel list is rebuilt for the new
        // target.
        if (_chanSelectEnabled)
        {
          TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _channelComboBox);
        }
      }
      return;
    }
    /*===========================================================================
     * METHODS ClusterComboBox_SelectedIndexChanged()
     *---------------------------------------------------------------------------
    */
    private void ClusterComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      int newIndex = _clusterComboBox.SelectedIndex;
      // Stores the new cluster index and refreshes the fields only when it actually changed.
      bool targetIndexChanged = (_selectedClusterIndex != newIndex);

      if (targetIndexChanged)
      {
        _selectedClusterIndex = newIndex;
        Refresh(RefreshType.Other);
      }

      return;
    }
    /*===========================================================================
     * METHODS ChannelComboBox_SelectedIndexChanged()
     *---------------------------------------------------------------------------
    */
    private void ChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Example: in a non-GTM window item 3 is channel 2 and item 0 gives -1. A GTM window uses
      // the item index directly.
      int newIndex = _channelComboBox.SelectedIndex;

      if (!IsGtmModule)
      {
        // There's no "All" channel option for GTM.
        --newIndex;
      }

      // Fields refresh only when the channel really changed.
      bool targetIndexChanged = (_selectedChannelIndex != newIndex);

      if (targetIndexChanged)
      {
        _selectedChannelIndex = _channelIndex = newIndex;
        Refresh(RefreshType.Other);
      }

      return;
    }

    /*===========================================================================
     * METHODS IsThisWindowsMenu()
     *---------------------------------------------------------------------------
    */
    private bool IsThisWindowsMenu(object sender)
    {
      bool isThis = false;
      ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;

      // The popup belongs to this window if it was opened over the active panel, the tab page, or
      // a direct child of either.
      if (contextMenuStrip != null && contextMenuStrip.SourceControl != null)
      {
        Control sourceControl = contextMenuStrip.SourceControl;
        RegisterWindowTargetPanel panel = GetPanel();

        isThis = ((sourceControl == panel) || (sourceControl == _tabPage) || (sourceControl.Parent == panel || sourceControl.Parent == _tabPage));
      }

      return isThis;
    }

    /*===========================================================================
     * METHODS GetMenuInfo()
     *---------------------------------------------------------------------------
     * The assumption that we're using "Tag" for two different purposes is an error
     * Better would be either to use tag with possible Cast failures and compile
     * time discovery OR split between Tag and another object that is fully managable
     * at compile time and not necessarily string based.
    */
    private PASSFAIL GetMenuInfo(object sender, out ElementInfo elementInfo)
    {
      elementInfo = null;

      ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
      if (menuItem != null)
      {
        // A Tag may hold an ElementInfo directly, or an int when the item is an entry of a
        // submenu.
        elementInfo = menuItem.Tag as ElementInfo;

        int? tagIndex = menuItem.Tag as int?;

        // For such an entry, the ElementInfo is taken from the owner item's Tag.
        if (elementInfo == null && tagIndex != null)
        {
          ToolStripMenuItem ownerItem = menuItem.OwnerItem as ToolStripMenuItem;
          if (ownerItem != null)
          {
            elementInfo = ownerItem.Tag as ElementInfo;
          }
        }
      }

      // FAIL when neither the item nor its owner carries an ElementInfo.
      return (elementInfo == null) ? PASSFAIL.FAIL : PASSFAIL.PASS;
    }
  }
}

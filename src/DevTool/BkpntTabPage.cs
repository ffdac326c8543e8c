/*
 * Drives one tab of the breakpoint dialog: it loads a Breakpoint into the dialog's controls, reads
 * the controls back into a new Breakpoint, and keeps a newest-first list of up to ten recent
 * breakpoints. Reset must run first, since it sets the breakpoint type and attaches the list owned
 * by a BkpntMru. When the tab is shown, HandleTabPageSelected moves the dialog's shared groups
 * onto this page, fills lists and enables controls for the selected target. When the tab is left,
 * HandleTabPageUnselected saves a valid breakpoint to the recent list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool {
  public class BkpntTabPage : TabPage {
    #region private members

    /// <summary>
    /// Bounds handed to the value text box by SetValAndTest: angle 0 to 720 degrees, current -1000
    /// to 1000 amps, voltage -2000 to 2000 volts.
    /// </summary>
    private const int MIN_ANGLE = 0;
    private const int MAX_ANGLE = 720;
    private const int MIN_CURRENT = -1000;
    private const int MAX_CURRENT = 1000;
    private const int MIN_VOLTAGE = -2000;
    private const int MAX_VOLTAGE = 2000;

    /// <summary>
    /// Overwritten by Reset; every type branch below chooses its controls by this value.
    /// </summary>
    private ComplexBkpntType _bkpntType = ComplexBkpntType.CbcAngle;
    /// <summary>
    /// Same list object as the one in the BkpntMru passed to Reset, so edits here change that
    /// owner's list; null until Reset runs.
    /// </summary>
    private List<Breakpoint> _mruList;
    /// <summary>
    /// Capacity of the recent list; HandleResize also uses it as the right margin of the recent
    /// group.
    /// </summary>
    private const int MAX_BKPNT_MRU_NUM = 10;

    #region pushpop

    /// <summary>
    /// Seeds the recent list with one example breakpoint of the current type: one hit, target index
    /// 0, and sample values for source line, thread, angle, voltage and current. Types with empty
    /// branches keep the constructor's defaults; an unknown type is a fatal bug.
    /// </summary>
    private void CreateAndPushDefaultBreakpoint() {
      GetBkpntDialog();

      Breakpoint bkpnt = new Breakpoint(_bkpntType, true, 1, 0);

      if (_bkpntType == ComplexBkpntType.CbcSourceLine) {
        bkpnt._sourceCodeFileName.Open("SomeFile.c");
        bkpnt._sourceCodeFileLine = 23;
      }
      else if (_bkpntType == ComplexBkpntType.CbcExpression) {
      }
      else if (_bkpntType == ComplexBkpntType.CbcVariable) {
      }
      else if (_bkpntType == ComplexBkpntType.CbcEvent) {
      }
      else if (_bkpntType == ComplexBkpntType.CbcThread) {
        bkpnt._functionName = "MyFunction";
        bkpnt._threadNames.Clear();
        bkpnt._threadNames.Add("MyThread");
      }
      else if (_bkpntType == ComplexBkpntType.CbcAngle) {
        bkpnt._valDouble = 180.55;
        bkpnt._valTest = COMPLEX_BKPNT_TEST.CBT_GREATER;
      }
      else if (_bkpntType == ComplexBkpntType.CbcInputOutputPin) {
      }
      else if (_bkpntType == ComplexBkpntType.CbcVoltage) {
        bkpnt._valDouble = 2.5;
        bkpnt._valTest = COMPLEX_BKPNT_TEST.CBT_GREATER;
      }
      else if (_bkpntType == ComplexBkpntType.CbcCurrent) {
        bkpnt._valDouble = 1.3;
        bkpnt._valTest = COMPLEX_BKPNT_TEST.CBT_GREATER;
      }
      else {
        Gasket.FatalBug("Missing breakpoint support, BkpntTabPage::Reset()");
      }

      Push(bkpnt);
    }

    /// <summary>
    /// Moves or adds a breakpoint to the front. Pop first removes entries with the same text, so a
    /// repeat does not grow the list, then the oldest entries are cut from the end. E.g. with ten
    /// distinct entries, pushing an eleventh drops the last; pushing one already present just moves
    /// it to index 0.
    /// </summary>
    public void Push(Breakpoint bkpnt) {
      Pop(bkpnt);
      // Stores what Duplicate returns, not the caller's object.
      _mruList.Insert(0, bkpnt.Duplicate());

      while (_mruList.Count > MAX_BKPNT_MRU_NUM) {
        Breakpoint itemToRemove = _mruList[_mruList.Count - 1];
        _mruList.Remove(itemToRemove);
      }
    }

    /// <summary>
    /// Equality is by ToString text, so two breakpoints that print alike count as one. Matches are
    /// gathered first and removed afterwards because removing from a List inside its foreach throws
    /// InvalidOperationException.
    /// </summary>
    public void Pop(Breakpoint bkpnt) {
      string str = bkpnt.ToString();

      List<Breakpoint> itemsToRemove = new List<Breakpoint>();

      foreach (Breakpoint itm in _mruList) {
        if (itm.ToString() == str) {
          itemsToRemove.Add(itm);
        }
      }

      foreach (Breakpoint itm in itemsToRemove) {
        _mruList.Remove(itm);
      }
    }

    #endregion

    #region GUI management private methods

    /// <summary>
    /// Checks the radio button whose text is val in decimal; if none matches, the "Don't Care"
    /// button passed on the way stays checked. E.g. val 2 with buttons "Don't Care", "0", "1", "2"
    /// checks Don't Care, then "2", and stops; val 5 leaves Don't Care checked.
    /// </summary>
    private void SetGroup(GroupBox group, int val) {
      foreach (Control ctrl in group.Controls) {
        RadioButton radBtn = ctrl as RadioButton;

        if (radBtn != null) {
          if (radBtn.Text == val.ToString()) {
            radBtn.Checked = true;
            return;
          }
          else if (radBtn.Text == "Don't Care") {
            // Not returning here lets a later exact match replace this choice, since checking a
            // radio button with AutoCheck on unchecks its siblings.
            radBtn.Checked = true;
          }
        }
      }
    }

    #endregion

    #endregion

    public BkpntTabPage() {
    }

    /// <summary>
    /// Must run before any member that reads the recent list. An empty list gets one default
    /// breakpoint, so the recent combo box always has an entry.
    /// </summary>
    public void Reset(ComplexBkpntType bkpntType, BkpntMru bkpntMru) {
      _bkpntType = bkpntType;
      _mruList = bkpntMru.MruList;

      if (_mruList.Count <= 0) {
        CreateAndPushDefaultBreakpoint();
      }
    }

    /// <summary>
    /// Loads a breakpoint into the dialog after pushing it to the front of the recent list. If
    /// HandleTabPageSelected runs afterwards, the test selection made here is lost, because that
    /// method refills the test list and selects its first entry.
    /// </summary>
    public void SetToBreakpoint(Breakpoint bkpnt) {
      BkpntDialog dlg = GetBkpntDialog();

      Push(bkpnt);

      //
      // run on target
      //
      int targetIndex = dlg.targetListBox.Items.Count - 1;
      // With an empty target list, targetIndex is -1 and selection is skipped; otherwise the saved
      // index is passed to MinMaxInt with 0 and the last index as bounds.
      if (targetIndex >= 0) {
        int i = bkpnt == null ? 0 : bkpnt.TargetIndex;
        dlg.targetListBox.SelectedIndex = AshUtil.MinMaxInt(0, i, targetIndex);
      }

      //
      // num hits
      //
      int numHits = bkpnt == null ? 1 : bkpnt._totalHitCount;
      dlg.numberOfHitsComboBox.Text = numHits.ToString();

      //
      // channel mask
      //
      uint chanMask = bkpnt.ChanMask;
      // Bit i of the mask selects item i; e.g. a mask of 0x5 selects items 0 and 2 and clears the
      // rest. All 32 positions are written, so the channel list box needs at least 32 items or
      // SetSelected throws.
      for (int i = 0; i < sizeof(uint) * 8; i++) {
        uint mask = (uint)(1 << i);
        bool selected = (chanMask & mask) != 0;
        dlg.chanMaskListBox.SetSelected(i, selected);
      }


      // This check runs after the shared controls are filled, so on a mismatch those controls
      // already hold the other breakpoint's values.
      if (_bkpntType != bkpnt.GetBkpntType()) {
        Gasket.FatalBug("Tab page being set to a breakpoint of a mismatched type");
      }

      //
      // Source Line Breakpoint Specific Controls
      //
      if (_bkpntType == ComplexBkpntType.CbcSourceLine) {
        dlg.fileNameTextBox.Text = bkpnt._sourceCodeFileName.Read();
        dlg.fileLineTextBox.Text = bkpnt._sourceCodeFileLine.ToString();
      }

      //
      // Expression Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcExpression) {
        dlg.expressionTextBox.Text = bkpnt._expressionStr;
      }

      //
      // Variable Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcVariable) {
      }

      //
      // Event Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcEvent) {
        // Each event value picks the matching numbered radio button in its group, falling back to
        // Don't Care.
        SetGroup(dlg.hsrGroup, bkpnt._hsrEvent);
        SetGroup(dlg.lsrGroup, bkpnt._lsrEvent);
        SetGroup(dlg.mrlAGroup, bkpnt._mrlAEvent);
        SetGroup(dlg.mrlBGroup, bkpnt._mrlBEvent);
        SetGroup(dlg.tdlAGroup, bkpnt._tdlAEvent);
        SetGroup(dlg.tdlBGroup, bkpnt._tdlBEvent);
        SetGroup(dlg.flag0Group, bkpnt._flag0Event);
        SetGroup(dlg.flag1Group, bkpnt._flag1Event);
        SetGroup(dlg.inputPinGroup, bkpnt._inputPinEvent);
        SetGroup(dlg.outputPinGroup, bkpnt._outputPinEvent);
      }

      //
      // Thread Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcThread) {
        // Any exception while selecting is caught and ignored, leaving whatever selection had been
        // reached.
        try {
          dlg.functionListBox.SelectedItem = bkpnt._functionName;

          // Every item is cleared, then selected again if its text equals one of the saved thread
          // names, compared case-sensitively.
          for (int i = 0; i < dlg.threadListBox.Items.Count; i++) {
            dlg.threadListBox.SetSelected(i, false);

            string itmText = dlg.threadListBox.Items[i].ToString();
            foreach (string name in bkpnt._threadNames) {
              if (AshUtil.StrEqualsCaseSensitive(itmText, name)) {
                dlg.threadListBox.SetSelected(i, true);
              }
            }
          }
        }
        catch {
        }
      }

      //
      // Angle Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcAngle) {
        SetValAndTest("Degrees", bkpnt, MIN_ANGLE, MAX_ANGLE);
      }

      //
      // I/O Pin Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcInputOutputPin) {
        string ioPinName;
        // Pin names are looked up for the MC33816 target type whatever target is selected. A name
        // not in the list gives -1 from IndexOf, which clears the selection.
        LookupNodeInfo.LookupNameFromNode(bkpnt._ioPinNode, GasketTargetType.GTT_MC33816, out ioPinName);
        int ioPinIndex = dlg.ioPinListBox.Items.IndexOf(ioPinName);
        dlg.ioPinListBox.SelectedIndex = ioPinIndex;

        SetGroup(dlg.ioPinStateGroup, bkpnt._ioPinEvent);
      }

      //
      // Voltage Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcVoltage) {
        SetValAndTest("Volts", bkpnt, MIN_VOLTAGE, MAX_VOLTAGE);

        string name;
        int index = 0;
        // Index 0 is passed to the name lookup; a name missing from the list gives -1 and clears
        // the selection.
        AnalogDataStorageMgr.LookupNameFromAnalogNode(bkpnt._voltageNode, index, out name);
        int signalIndex = dlg.voltageSignalListBox.FindStringExact(name);
        dlg.voltageSignalListBox.SelectedIndex = signalIndex;
      }

      //
      // Current Breakpoint Specific Controls
      //
      else if (_bkpntType == ComplexBkpntType.CbcCurrent) {
        SetValAndTest("Amps", bkpnt, MIN_CURRENT, MAX_CURRENT);

        string name;
        int index = 0;
        // Same lookup as for voltage, using the current node.
        AnalogDataStorageMgr.LookupNameFromAnalogNode(bkpnt._currentNode, index, out name);
        int signalIndex = dlg.currentSignalListBox.FindStringExact(name);
        dlg.currentSignalListBox.SelectedIndex = signalIndex;
      }

      else {
        Gasket.Bug("Missing breakpoint type support, SetToBreakpoint()");
      }
    }

    /// <summary>
    /// Sets the value box range and value, selects the test operator and titles the group with the
    /// unit. E.g. an angle of 180.55 with CBT_GREATER shows 180.55 in a 0 to 720 box and selects
    /// "&gt;".
    /// </summary>
    public void SetValAndTest(string titleStr, Breakpoint bkpnt, double min, double max) {
      BkpntDialog dlg = GetBkpntDialog();

      dlg.valDoubleTextBox.Init(min, max, bkpnt._valDouble, true);
      string testStr = BkpntLookup.LookupTestStrFromEnum(bkpnt._valTest);
      int i = dlg.testListBox.Items.IndexOf(testStr);
      dlg.testListBox.SelectedIndex = i;

      dlg.valDoubleGroup.Text = titleStr;
    }

    /// <summary>
    /// Builds a new Breakpoint from the page's controls and returns FAIL with a message, also shown
    /// through MainForm.Explain, if any step fails. A failure does not stop the scan: each later
    /// failure overwrites errorMessage, and an unsupported target still yields a filled-in
    /// breakpoint.
    /// </summary>
    public PASSFAIL GetBreakpoint(out Breakpoint bkpnt, out string errorMessage) {
      BkpntDialog dlg = GetBkpntDialog();
      PASSFAIL pf = PASSFAIL.PASS;
      errorMessage = "Unknown Error";

      //
      // Is this target supported?
      //
      if (!IsTargetSupported()) {
        errorMessage = "This target type does not support this type of breakpoint";
        pf = PASSFAIL.FAIL;
      }

      //
      // Run Target Control
      //
      int hitCount;
      // Text that does not parse becomes 0 here, e.g. "abc", before MinMaxInt applies the floor of
      // 1 and the ceiling of int.MaxValue.
      int.TryParse(dlg.numberOfHitsComboBox.Text, out hitCount);
      hitCount = AshUtil.MinMaxInt(1, hitCount, int.MaxValue);
      int targetIndex = dlg.targetListBox.SelectedIndex;
      bkpnt = new Breakpoint(_bkpntType, true, hitCount, targetIndex);

      //
      // Loop through all child controls and determine what the values of the 
      // breakpoint
      //
      foreach (Control ctrl in this.Controls) {
        GroupBox group = ctrl as GroupBox;
        if (group != null) {
          foreach (Control gctrl in group.Controls) {
            ListBox listBox = gctrl as ListBox;
            TextBox textBox = gctrl as TextBox;
            RadioButton radioButton = gctrl as RadioButton;

            //
            // Radio buttons
            //
            if (radioButton != null) {
              // Only a checked button with numeric text sets a value; "Don't Care" does not parse,
              // so its field keeps the Breakpoint constructor's default.
              int radNum;
              bool succ = int.TryParse(radioButton.Text, out radNum);
              if (radioButton.Checked && succ) {
                if (group == dlg.hsrGroup) {
                  bkpnt._hsrEvent = radNum;
                }
                else if (group == dlg.lsrGroup) {
                  bkpnt._lsrEvent = radNum;
                }
                else if (group == dlg.mrlAGroup) {
                  bkpnt._mrlAEvent = radNum;
                }
                else if (group == dlg.mrlBGroup) {
                  bkpnt._mrlBEvent = radNum;
                }

                //
                // TDL Breakpoint Specific Controls
                //
                else if (group == dlg.tdlAGroup) {
                  bkpnt._tdlAEvent = radNum;
                }
                else if (group == dlg.tdlBGroup) {
                  bkpnt._tdlBEvent = radNum;
                }

                //
                // Flag Breakpoint Specific Controls
                //
                else if (group == dlg.flag0Group) {
                  bkpnt._flag0Event = radNum;
                }
                else if (group == dlg.flag1Group) {
                  bkpnt._flag1Event = radNum;
                }

                //
                // Input Breakpoint Specific Controls
                //
                else if (group == dlg.inputPinGroup) {
                  bkpnt._inputPinEvent = radNum;
                }
                else if (group == dlg.outputPinGroup) {
                  bkpnt._outputPinEvent = radNum;
                }
                else if (group == dlg.ioPinStateGroup) {
                  bkpnt._ioPinEvent = radNum;
                }
                else {
                  // A checked numeric button in a group not named above is reported as a bug.
                  Gasket.Bug("Unsupported radio button");
                }
              }
            }

            //
            // List boxes
            //
            else if (listBox == dlg.testListBox) {
              // The list box's Text is the selected operator string, mapped back to its enum.
              bkpnt._valTest = BkpntLookup.LookupTestEnumFromString(listBox.Text);
            }
            else if (listBox == dlg.currentSignalListBox) {
              // The node comes straight from the selected AnalogNodeListItem. With no selection,
              // the field keeps its default; an item of another type is reported and replaced by a
              // fixed node.
              AnalogNodeListItem analogList = dlg.currentSignalListBox.SelectedItem as AnalogNodeListItem;
              if (analogList != null) {
                bkpnt._currentNode = analogList._analogNode;
              }
              else if (dlg.currentSignalListBox.SelectedItem != null) {
                Gasket.Bug("Unable to recover the current node's list item???");
                bkpnt._currentNode = ANALOG_NODE_NUM.MC33816_INECTOR1_AMPS;
              }
            }
            else if (listBox == dlg.voltageSignalListBox) {
              AnalogNodeListItem analogList = dlg.voltageSignalListBox.SelectedItem as AnalogNodeListItem;
              if (analogList != null) {
                bkpnt._voltageNode = analogList._analogNode;
              }
              else if (dlg.voltageSignalListBox.SelectedItem != null) {
                Gasket.Bug("Unable to recover the voltage node's list item???");
                bkpnt._currentNode = ANALOG_NODE_NUM.MC33816_INECTOR1_AMPS;
              }
            }
            else if (listBox == dlg.chanMaskListBox) {
              uint chanMask = 0;
              // This is the reverse of SetToBreakpoint: each selected index sets its bit, e.g.
              // items 0 and 2 give 0x5.
              foreach (int indx in dlg.chanMaskListBox.SelectedIndices) {
                uint mask = (uint)(1 << indx);
                chanMask |= mask;
              }
              bkpnt.ChanMask = chanMask;
            }

            //
            // Text Boxes
            //
            else if (textBox == dlg.valDoubleTextBox) {
              try {
                // double.Parse uses the current culture, so the decimal separator follows the
                // user's settings; empty or bad text fails the whole breakpoint.
                bkpnt._valDouble = double.Parse(textBox.Text);
              }
              catch (Exception ex) {
                errorMessage = "Invalid floating point number input: " + ex.Message;
                pf = PASSFAIL.FAIL;
              }
            }
            else if (textBox == dlg.expressionTextBox) {
              bkpnt._expressionStr = dlg.expressionTextBox.Text;
            }
            else if (textBox == dlg.fileNameTextBox) {
              bkpnt._sourceCodeFileName.Open(dlg.fileNameTextBox.Text);
            }
            else if (textBox == dlg.fileLineTextBox) {
              try {
                // Empty or non-numeric text, or a number outside the int range, makes the
                // breakpoint fail.
                bkpnt._sourceCodeFileLine = int.Parse(textBox.Text);
              }
              catch (Exception ex) {
                errorMessage = "Invalid file line: " + ex.Message;
                pf = PASSFAIL.FAIL;
              }
            }
            else if (listBox == dlg.functionListBox || listBox == dlg.threadListBox) {
              // This branch runs once for each of the two list boxes and applies the same check
              // both times. At least one function and one thread must be selected before any names
              // are copied.
              if (dlg.functionListBox.SelectedItem == null) {
                errorMessage = "Choose at least one function from the list";
                pf = PASSFAIL.FAIL;
              }
              else if (dlg.threadListBox.SelectedItems.Count <= 0) {
                errorMessage = "Choose at least one thread from the list";
                pf = PASSFAIL.FAIL;
              }
              else {
                bkpnt._functionName = dlg.functionListBox.SelectedItem.ToString();
                bkpnt._threadNames.Clear();
                foreach (object selObj in dlg.threadListBox.SelectedItems) {
                  string selStr = selObj.ToString();
                  bkpnt._threadNames.Add(selStr);
                }
              }
            }
            else if (listBox == dlg.ioPinListBox) {
              if (dlg.ioPinListBox.SelectedItem == null) {
                errorMessage = "Choose an I/O pin name from the list";
                pf = PASSFAIL.FAIL;
              }
              else if (PASSFAIL.PASS != LookupNodeInfo.LookupNodeFromName(dlg.ioPinListBox.SelectedItem.ToString(),
                GasketTargetType.GTT_MC33816, out bkpnt._ioPinNode)) {
                errorMessage = "Internal error: Unable to find pin name";
                pf = PASSFAIL.FAIL;
              }
            }
          }
        }
      }

      //
      // Check breakpoint
      //
      if (pf == PASSFAIL.PASS) {
        // The breakpoint's own Check runs only when every earlier step passed, so an earlier
        // message is never replaced by Check's.
        if (PASSFAIL.PASS != bkpnt.Check(out errorMessage)) {
          pf = PASSFAIL.FAIL;
        }
      }

      if (pf == PASSFAIL.FAIL) {
        MainForm.Explain(errorMessage);
      }

      return pf;
    }

    /// <summary>
    /// Saves the page to the recent list only when it forms a valid breakpoint; on failure
    /// GetBreakpoint has already shown the message and nothing is saved.
    /// </summary>
    public void HandleTabPageUnselected() {
      Breakpoint bkpnt;
      string errorMessage;
      if (PASSFAIL.PASS == GetBreakpoint(out bkpnt, out errorMessage)) {
        Push(bkpnt);
      }
    }

    /// <summary>
    /// Returns early when no dialog is found, which happens when the page is not inside a dialog's
    /// TabControl and no static dialog is set.
    /// </summary>
    public void HandleTabPageSelected() {
      BkpntDialog dlg = GetBkpntDialog();

      if (dlg == null) {
        return;
      }

      IsAnyETpu isETpu;
      IsAnyCpu32 isCpu32;
      IsAnyMc33816 isMc33816;
      IsAnyGtm isGtm;
      int isStarterKit;
      ProjectFile.IsAnyTargetType(out isETpu, out isCpu32, out isMc33816, out isGtm, out isStarterKit);
      // I/O pin, voltage and current pages never show the channel group; angle, voltage and
      // current are the only pages with a test and a value.
      bool isValueTabPage = this == dlg.inputOutputpinTabPage || this == dlg.voltageTabPage || this == dlg.currentTabPage;
      bool isMultiTarget = ProjectFile.IsMultiTarget();
      // The channel group is also dropped when this breakpoint type has no channel mask or the
      // project has no eTPU target.
      bool removeChannelGroup = !BkpntLookup.IsChanMaskSupported(_bkpntType) || isETpu == IsAnyETpu.No;
      bool supportsValTest = this == dlg.angleTabPage || this == dlg.voltageTabPage || this == dlg.currentTabPage;

      List<Control> ctrlList = new List<Control>();
      ctrlList.Add(dlg.testGroup);
      ctrlList.Add(dlg.valDoubleGroup);
      ctrlList.Add(dlg.targetGroup);
      ctrlList.Add(dlg.numHitsGroup);
      ctrlList.Add(dlg.channelGroup);
      ctrlList.Add(dlg.mruGroup);

      // Each shared group is detached from whichever page held it and re-added here unless
      // excluded, so a group appears on one page at a time.
      foreach (Control ctrl in ctrlList) {
        Control parent = ctrl.Parent;
        if (parent != null) {
          parent.Controls.Remove(ctrl);
        }

        //
        // Remove items as appropriate (hence this, we only have to maintain all
        // the updates in one method)
        //
        bool removeCtrl =
          (ctrl == dlg.testGroup && (!supportsValTest)) ||
          (ctrl == dlg.valDoubleGroup && (!supportsValTest)) ||
          (ctrl == dlg.channelGroup && removeChannelGroup) ||
          (ctrl == dlg.channelGroup && isValueTabPage) ||
          (ctrl == dlg.targetGroup && (!isMultiTarget)) ||
          (false);

        if (!removeCtrl) {
          this.Controls.Add(ctrl);
        }
      }

      //
      // Fill in lists
      //
      BkpntLookup.FillListBoxWithTestItems(dlg.testListBox);

      //
      // Enable and disable controls as appropriate
      //
      EnableDisableControlsForTarget();

      //
      // Fill in the most recently used breakpoints
      //
      dlg.mruComboBox.Items.Clear();
      // The combo box lists the recent breakpoints newest first, with the newest one selected.
      foreach (Breakpoint bkpt in _mruList) {
        dlg.mruComboBox.Items.Add(bkpt);
      }
      if (dlg.mruComboBox.Items.Count > 0) {
        dlg.mruComboBox.SelectedIndex = 0;
      }

      // Sizing runs last because the channel and recent groups are resized only while they sit on
      // this page.
      HandleResize();
    }

    /// <summary>
    /// Stretches the channel group to the bottom of the page and the recent group to its right
    /// edge, each at least 100 pixels. E.g. a parent height of 400 with the channel top at 150
    /// gives 400-150-37 = 213; a parent width of 500 with the recent group's left at 12 gives
    /// 500-12-10 = 478.
    /// </summary>
    public void HandleResize() {
      BkpntDialog dlg = GetBkpntDialog();
      if (dlg == null || this.Parent == null) {
        return;
      }

      if (dlg.channelGroup.Parent == this) {
        int left = dlg.channelGroup.Top;
        int height = Math.Max(100, this.Parent.Height - left - 37);
        dlg.channelGroup.Height = height;
      }

      if (dlg.mruGroup.Parent == this) {
        int left = dlg.mruGroup.Left;
        int width = Math.Max(100, this.Parent.Width - left - MAX_BKPNT_MRU_NUM);
        dlg.mruGroup.Width = width;
      }
    }

    /// <summary>
    /// Every control except the target and recent groups follows whether the selected target
    /// supports this type, so those two stay usable for choosing another target or a recent entry.
    /// After that, the channel group is disabled for any target other than GTT_SIM_ETPU, overriding
    /// the first rule.
    /// </summary>
    public void EnableDisableControlsForTarget() {
      GasketTargetType targetType = GetTargetType();
      BkpntDialog dlg = GetBkpntDialog();

      if (dlg != null) {
        bool supported = IsTargetSupported();

        foreach (Control ctrl in this.Controls) {
          //
          // All controls but the target and MRU ones must be supported
          //
          if (!(ctrl == dlg.targetGroup || ctrl == dlg.mruGroup)) {
            ctrl.Enabled = supported;
          }

          //
          // The channel group must be unsupported if not using the simulator
          //
          if (ctrl == dlg.channelGroup && targetType != GasketTargetType.GTT_SIM_ETPU) {
            ctrl.Enabled = false;
          }
        }
      }
    }

    #region private methods

    /// <summary>
    /// The dialog decides support from this page's breakpoint type and the selected target's type.
    /// </summary>
    private bool IsTargetSupported() {
      BkpntDialog dlg = GetBkpntDialog();

      GasketTargetType targetType = GetTargetType();
      bool ret = dlg.IsTargetSupported(_bkpntType, targetType);

      return ret;
    }

    /// <summary>
    /// Prefers the dialog that holds this page's TabControl and otherwise falls back to the static
    /// BkpntDialog._bkpntDialog; the result can be null.
    /// </summary>
    private BkpntDialog GetBkpntDialog() {
      BkpntDialog ret = BkpntDialog._bkpntDialog;
      TabControl parent = this.Parent as TabControl;
      if (parent != null) {
        ret = parent.Parent as BkpntDialog;
      }

      return ret;
    }

    /// <summary>
    /// Asks Gasket for the type of the target at the selected index. The returned name is
    /// discarded, and the type starts as GTT_INVALID.
    /// </summary>
    private GasketTargetType GetTargetType() {
      BkpntDialog dlg = GetBkpntDialog();
      int targetIndex = dlg.targetListBox.SelectedIndex;

      string unused = "";
      GasketTargetType targetType = GasketTargetType.GTT_INVALID;
      Gasket.GetTarget(targetIndex, ref unused, ref targetType);

      return targetType;
    }

    #endregion
  }

}

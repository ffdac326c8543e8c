/*
 * Maps breakpoint comparison tests to the operator strings shown in list boxes, using one fixed
 * six-entry table built in the static constructor. The two lookup methods scan that table in both
 * directions. When nothing matches, they report a bug through Gasket and return "???" or
 * CBT_INVALID. FillListBoxWithTestItems adds the strings in table order, so list positions follow
 * that order. BkpntDlgInfo separately records which processor families support a breakpoint type
 * and which tab page shows it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool {
  /// <summary>
  /// Used to list COMPLEX_BKPNT_TEST enum and tie those to strings for combo boxes
  /// </summary>
  static class BkpntLookup {
    #region private members

    /// <summary>
    /// Table order is the order shown in list boxes; index 0 is "!=", which
    /// FillListBoxWithTestItems selects by default.
    /// </summary>
    static List<TestItem> _testList;

    static BkpntLookup() {
      _testList = new List<TestItem>();

      if (_testList.Count <= 0) {
        // The third argument is true for the ordering tests (>=, >, <=, <) and false for the two
        // equality tests.
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_NOT_EQUAL, "!=", false));
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_GREATER_EQUAL, ">=", true));
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_GREATER, ">", true));
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_EQUAL, "==", false));
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_LESS_EQUAL, "<=", true));
        _testList.Add(new TestItem(COMPLEX_BKPNT_TEST.CBT_LESS, "<", true));
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Scans every entry without stopping, so if an enum appeared twice the last match would win;
    /// e.g. CBT_LESS gives "&lt;". An enum not in the table yields "???" after a bug report.
    /// </summary>
    public static string LookupTestStrFromEnum(COMPLEX_BKPNT_TEST testEnum) {
      string ret = "???";

      foreach (TestItem Itm in _testList) {
        if (Itm.Test == testEnum) {
          ret = Itm.Str;
        }
      }

      if (ret == "???") {
        Gasket.Bug("Unable to lookup the COMPLEX_BKPNT_TEST enum: " + testEnum.ToString());
      }

      return ret;
    }

    /// <summary>
    /// Matches strings exactly and case-sensitively; e.g. "&gt;=" gives CBT_GREATER_EQUAL, while "
    /// &gt;=" gives CBT_INVALID and a bug report.
    /// </summary>
    public static COMPLEX_BKPNT_TEST LookupTestEnumFromString(string testStr) {
      COMPLEX_BKPNT_TEST ret = COMPLEX_BKPNT_TEST.CBT_INVALID;

      foreach (TestItem Itm in _testList) {
        if (Itm.Str == testStr) {
          ret = Itm.Test;
        }
      }

      if (ret == COMPLEX_BKPNT_TEST.CBT_INVALID) {
        Gasket.Bug("Unable to lookup the COMPLEX_BKPNT_TEST string: " + testStr);
      }

      return ret;
    }

    /// <summary>
    /// Clears the box first, so repeated calls do not duplicate items, and always leaves the first
    /// entry selected; the table always has six entries, so index 0 exists.
    /// </summary>
    public static void FillListBoxWithTestItems(ListBox listBox) {
      listBox.Items.Clear();

      foreach (TestItem Itm in _testList) {
        listBox.Items.Add(Itm.Str);
      }

      listBox.SelectedIndex = 0;
    }

    /// <summary>
    /// True only for source line, variable, event and thread breakpoints; BkpntTabPage uses this
    /// when deciding whether the channel group appears.
    /// </summary>
    public static bool IsChanMaskSupported(ComplexBkpntType bkpntType) {
      if (bkpntType == ComplexBkpntType.CbcSourceLine) {
        return true;
      }
      else if (bkpntType == ComplexBkpntType.CbcVariable) {
        return true;
      }
      else if (bkpntType == ComplexBkpntType.CbcEvent) {
        return true;
      }
      else if (bkpntType == ComplexBkpntType.CbcThread) {
        return true;
      }

      return false;
    }


    #endregion
  }
  /// <summary>
  /// Keeps track of what breakpoint types (that's the XX in CbcXXX) is supported
  /// by which CPU.
  /// </summary>
  class BkpntDlgInfo {
    private ComplexBkpntType _type;
    private BkpntTabPage _tabPage;
    private IsETpu_ _supportETpu;
    private Is33816 _supportMc33816;
    private IsCpu32 _supportCpu32;
    private IsGtm__ _supportGtm;

    public ComplexBkpntType BkpntType {
      get { return _type; }
    }

    public BkpntTabPage BkpntTabPage {
      get { return _tabPage; }
    }

    /// <summary>
    /// Each support check is true only when the stored flag equals Yes; every other value of these
    /// enums counts as unsupported.
    /// </summary>
    public bool IsETpuSupported() {
      return _supportETpu == IsETpu_.Yes;
    }

    public bool IsMc33816Supported() {
      return _supportMc33816 == Is33816.Yes;
    }

    public bool IsCpu32Supported() {
      return _supportCpu32 == IsCpu32.Yes;
    }

    public bool IsGtmSupported() {
      return _supportGtm == IsGtm__.Yes;
    }

    /// <summary>
    /// Stores the values as given; nothing here checks that the tab page and the type belong
    /// together.
    /// </summary>
    public BkpntDlgInfo(ComplexBkpntType type, BkpntTabPage tabPage,
      IsETpu_ supportETpu, Is33816 supportMc33816, IsCpu32 supportCpu32, IsGtm__ supportGtm) {
      _type = type;
      _tabPage = tabPage;
      _supportETpu = supportETpu;
      _supportMc33816 = supportMc33816;
      _supportCpu32 = supportCpu32;
      _supportGtm = supportGtm;
    }
  }
  /// <summary>
  /// Pairs a test enum with its operator text; the angle flag is kept only in a private field.
  /// </summary>
  class TestItem {
    private COMPLEX_BKPNT_TEST _test;
    private string _str;
    private bool _angleSupported;

    public COMPLEX_BKPNT_TEST Test { get { return _test; } }
    public string Str { get { return _str; } }

    public TestItem(COMPLEX_BKPNT_TEST test, string str, bool angleSupported) {
      _test = test;
      _str = str;
      _angleSupported = angleSupported;
    }
  }
}

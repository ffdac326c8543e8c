/*
 * Describes one editable or displayed register-window field. Most of its properties live in a list
 * of name/value text pairs kept in alphabetical order by name, under keys such as ashsetting,
 * ashfieldtype, ashaddr and ashbitshift. The typed properties parse their pair each time they are
 * read, and the Get methods report PASS or FAIL depending on whether the parse succeeded. All the
 * typed constructors go through CommonInit, which appends the setting, field-type and conversion
 * pairs, sorts the list, records the text for a GTM register tooltip and checks any enumeration
 * list against the field's limits. The enumeration helpers turn text or a typed letter into a
 * value and step to the next value. Duplicate derives a new element for a single enumeration
 * value. NameAndVal is the immutable pair the lists are made of.
 */
using System;
using System.Collections.Generic;


namespace DevTool {
/// <summary>
/// Invalid is the value every element gets when no option type is given.
/// </summary>
  
//***********************************************************************************************************
public class ElementInfo:IComparable<ElementInfo> {
  public const UInt32 DEFAULT_ADDR = 0;
  public const int    DEFAULT_BIT_SHIFT = 0;

  /// <summary>
  /// These three fields are set only by CommonInit, Duplicate and SetTargetAndChanSelect; the
  /// list-only constructor leaves them at their defaults.
  /// </summary>
  private Editable       _isEditable;
  private WindowSelect   _windowSelect;
  private ValAndToolTip[] _valueList;    // if this is null, there is no enumeration list
  public  bool IsEditable  => _isEditable == Editable.Yes;
  public  bool IsChanSel   => Lookup.IsChanSelect(_windowSelect);
  public  bool IsTargetSel => Lookup.IsTargetSelect(_windowSelect);
  public  bool IsClusterSel=> Lookup.IsClusterSelect( _windowSelect );
  /// <summary>
  /// When the ashsetting pair is missing, Enum.TryParse gets null, fails, and leaves the enum
  /// member with value 0, which is what this property then returns. The same applies to FieldType
  /// and RegConvert.
  /// </summary>
  public SETTING_ACCESS_DATA_TYPE SettingType { 
    get {
      Enum.TryParse( LookupValFromName("ashsetting", _nameAndValList), out SETTING_ACCESS_DATA_TYPE type );
      return type;
    }
  }
  public RegisterWindow.FieldType FieldType { 
    get {
      Enum.TryParse( LookupValFromName("ashfieldtype", _nameAndValList), out RegisterWindow.FieldType val );
        return val;
    }
  }
  public RegConvert               RegConvert { 
    get {
      Enum.TryParse( LookupValFromName("ashregconvert", _nameAndValList), out RegConvert val );
        return val;
    }
  }
  /// <summary>
  /// The PASS/FAIL result is ignored, so a missing or non-numeric ashbitshift reads as 0.
  /// </summary>
  public int                      BitShift { 
    get {
      GetBitShift( out int rtn);
      return rtn;
    }
  }
  public PASSFAIL GetBitShift(out int rtn) {
    if( int.TryParse(LookupValFromName("ashbitshift", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetBitShift

  /// <summary>
  /// The parse result is ignored here; use GetFuncCode when a missing code has to be told apart
  /// from the enum's zero value.
  /// </summary>
  public FuncCode                 FuncCode   { 
    get {
      GetFuncCode(out FuncCode rtn);
      return rtn;
    }
  } // FuncCode
  //......................................................................
  public PASSFAIL GetFuncCode( out FuncCode rtn) {
    if ( Enum.TryParse( LookupValFromName( "ashfunccode", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetFuncCode
  
//......................................................................
  public PASSFAIL GetAddr( out UInt32 rtn) {
    if( UInt32.TryParse( LookupValFromName("ashaddr", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetAddr
  
  /// <summary>
  /// Reads the pair named ashregenum. When it is missing, the result is 0.
  /// </summary>
  public int                      RegNum { 
    get {
      GetRegNum(out int rtn);
      return rtn;
    }
  }
  public PASSFAIL GetRegNum(out int rtn) {
    if( int.TryParse( LookupValFromName("ashregenum", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetRegNum
  
  public PASSFAIL GetSemaphoreNum( out int rtn) {
    if( int.TryParse( LookupValFromName("ashsemaphorenum", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetSemaphoreNum

 
  public PASSFAIL GetMc33816Pin( out int rtn) {              
    if( int.TryParse( LookupValFromName("ashmc33816pin", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetMc33816Pin
  
  //----------------------------------------------------------------------
  public int                      ChanNum { 
    get {
      GetChannelNum(out int rtn);
      return rtn;
    }
  }
  //......................................................................
  public PASSFAIL GetChannelNum(out int rtn) {
    if( int.TryParse( LookupValFromName("ashchannum", _nameAndValList), out rtn) ) {
      return PASSFAIL.PASS;
    } else {
      return PASSFAIL.FAIL;
    } // if
  } // GetChannelNum

  public  string          MenuName        => _menuName;
  public  string          ToolTipStr      => _toolTipStr;
  private string _menuName        = "";
  private string _toolTipStr      = "";
  public  bool            IsEnumeration   => _valueList != null;
  public  ValAndToolTip[] EnumerationArray=>_valueList;
  public  OptionType      OptionType      => _optionType;
  private OptionType _optionType   = OptionType.Invalid;
  private List<NameAndVal> _nameAndValList = new List<NameAndVal>();
    /// <summary>
    /// Builds an element that stands for one enumeration value: it takes a copy of the pair list,
    /// sets overrideFieldStr to that value's number and uses the value's text as the menu name. The
    /// tooltip is the value's own tooltip, else this element's tooltip, else the value's text. The
    /// enumeration array is the same instance as this element's. CommonInit does not run here, so
    /// no GTM tooltip is recorded and no checks are made.
    /// </summary>
    public ElementInfo        Duplicate( ValAndToolTip overrideValAndToolTip, string overrideFieldStr ) {
    List<NameAndVal> dupList = DeepCopyList();
    ElementInfo newElementInfo = new ElementInfo( dupList ) { 
       _menuName = overrideValAndToolTip.EnumValStr
    };

    if( AshUtil.IsValidStr( overrideValAndToolTip.ToolTipStr ) ) {
      newElementInfo._toolTipStr = overrideValAndToolTip.ToolTipStr;
    } else if( AshUtil.IsValidStr( ToolTipStr ) ) {
      newElementInfo._toolTipStr = ToolTipStr;
    } else {
      newElementInfo._toolTipStr = overrideValAndToolTip.EnumValStr;
    } // if
    
    // OverrideNameAndVal appends the new pair at the end, so the list must be sorted again.
    // dupList is the same list the new element holds, so sorting it puts the new element's list
    // back in name order.
    OverrideNameAndVal( overrideFieldStr, overrideValAndToolTip.Val.ToString(), newElementInfo._nameAndValList ); 
    SortList( dupList );
    newElementInfo._valueList = this._valueList;
    newElementInfo._optionType =this._optionType;  
    newElementInfo._isEditable =this._isEditable;
    newElementInfo._windowSelect = _windowSelect;
    return newElementInfo;
  } // Duplicate
  
//***********************************************************************************************************
  private void CommonInit( List<NameAndVal> nameAndValList,  SETTING_ACCESS_DATA_TYPE settingType, RegisterWindow.FieldType fieldType, Editable isEditable, RegConvert convert, string menuName, string toolTipStr, ValAndToolTip[] valueList, OptionType optionType ) {
    _nameAndValList = nameAndValList;
    
    // These pairs are appended without checking for ones already present. If a caller's list
    // already contains one of these names, LookupValFromName later meets a duplicate and raises a
    // fatal bug.
    AddNameAndVal( "ashsetting",      settingType.ToString(), _nameAndValList );
    AddNameAndVal( "ashfieldtype",    fieldType.ToString(),   _nameAndValList );
    AddNameAndVal( "ashregconvert",   convert.ToString(),     _nameAndValList );
    
    SortList( _nameAndValList );    // alpha sort
    _isEditable = isEditable;
    // Every GTM-register element adds its menu text to the process-wide table in
    // GtmRegisterTooltip, which decides whether to keep it.
    if( GtmRegisterTooltip.IsGtmRegister( settingType) ) {
      GtmRegisterTooltip.SetGtmRegisterToolTip( settingType, fieldType, menuName, toolTipStr);
    } // if
    _menuName = menuName;
    // When the tooltip text is not a valid string, the menu name is used as the tooltip.
    _toolTipStr = AshUtil.IsValidStr(toolTipStr) ? toolTipStr : menuName;
    _valueList  = valueList;
    _optionType = optionType;
    if( fieldType == RegisterWindow.FieldType.Int && isEditable == Editable.Yes ) {
      Gasket.Bug("Settings of type 'Int' cannot be editable.: " + settingType.ToString() );
    } // if
    // Enumeration values must be strictly ascending and lie within LimitTable's min and max for
    // the field type. Because prev starts at -1, the first value must be at least 0. For example,
    // values 0, 2, 2 report the third one as out of order. Problems are reported and construction
    // still continues.
    if( valueList != null ) {
      UInt32 min = LimitTable.GetMin(fieldType);
      UInt32 max = LimitTable.GetMax(fieldType);
      int prev = -1;
      foreach( var v in valueList ) {
        if( v.Val <= prev ) {
          Gasket.Bug("Out of order enumerated value: " + settingType.ToString() );
        } else if( v.Val < min ) {
          Gasket.Bug("enumerated value less than minimum value: " + settingType.ToString() );        
        } else if( v.Val > max ) {
          Gasket.Bug("enumerated value exceeds maximum value: " + settingType.ToString() );        
        } // if
        prev = v.Val;
      }
    } // if
  } // CommonInit
  
//***********************************************************************************************************
  public void SetTargetAndChanSelect( WindowSelect windowSelect) {
    // Until this is called, _windowSelect keeps its default, and IsChanSel, IsTargetSel and
    // IsClusterSel are all worked out from that default.
    _windowSelect = windowSelect;
  } // SetTargetAndChanSelect
  //***********************************************************************************************************
  public ElementInfo( Editable isEditable, RegisterWindow.FieldType elementType, SETTING_ACCESS_DATA_TYPE settingType, string menuName, string toolTipStr = null, ValAndToolTip[] valueList = null, OptionType optionType = OptionType.Invalid) {
    List<NameAndVal> list = new List<NameAndVal>();
    CommonInit( list, settingType, elementType, isEditable, RegConvert.None, menuName, toolTipStr, valueList, optionType  );      
  } // ElementInfo
  
  //***********************************************************************************************************
  public ElementInfo( RegisterWindow.FieldType fieldType, SETTING_ACCESS_DATA_TYPE settingType, string menuName, string toolTipStr = null ) {
    List<NameAndVal> list = new List<NameAndVal>();
    CommonInit( list, settingType, fieldType, Editable.No_, RegConvert.None, menuName, toolTipStr, null, OptionType.Invalid  );      
  } // ElementInfo
  
  //***********************************************************************************************************
  public ElementInfo( Editable isEditable, RegisterWindow.FieldType elementType, RegConvert convert, FuncCode funcCode, UInt32 addr, int bitShift, string menuName, string toolTipStr, ValAndToolTip[] valueList = null, OptionType optionType = OptionType.Invalid) {
    List<NameAndVal> list = new List<NameAndVal>();
    AddNameAndVal( "ashfunccode", funcCode.ToString(),    list );
    AddNameAndVal( "ashaddr",     addr.ToString(),        list );
    AddNameAndVal( "ashbitshift", bitShift.ToString(),    list );
    CommonInit( list, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_MEM_U32, elementType, isEditable, convert, menuName, toolTipStr, valueList, optionType  );      
  } // ElementInfo
  
  //***********************************************************************************************************
  public ElementInfo( Editable isEditable, RegisterWindow.FieldType elementType, RegConvert convert, int bitShift, SETTING_ACCESS_DATA_TYPE settingType, string menuName, string toolTipStr = null, ValAndToolTip[] valueList = null, OptionType optionType = OptionType.Invalid) {
    List<NameAndVal> list = new List<NameAndVal>();
    AddNameAndVal( "ashbitshift", bitShift.ToString(),list );
    CommonInit( list, settingType, elementType, isEditable, convert, menuName, toolTipStr, valueList, optionType  );      
  } // ElementInfo
  
  //***********************************************************************************************************
  public ElementInfo (  List<NameAndVal> list ) {
    _nameAndValList = list;
    SortList (_nameAndValList );
  } // ElementInfo
  
  //***********************************************************************************************************
  public int CompareTo( ElementInfo other ) {
    int diff = SettingType - other.SettingType;   // force first sort by setting/register type
    if( diff == 0 ) {
      diff = FieldType - other.FieldType;         // force second sort by field type
      if( diff == 0 ) {
        if( this.GetAddr( out UInt32 thisAddr) == PASSFAIL.PASS && other.GetAddr( out UInt32 otherAddr ) == PASSFAIL.PASS ) {
          diff = (int)(thisAddr - otherAddr);        // sort by address if defined
        } // if
        if( diff == 0 ) {
          diff = BitShift - other.BitShift;           // sort by bit shift at the same address
          if( diff == 0 ) {
            diff = FieldType - other.FieldType;
            if( diff == 0 ) {
              diff = this._nameAndValList.Count - other._nameAndValList.Count;
              if( diff == 0 ) {
                for( int ii = 0; ii < _nameAndValList.Count; ii++ ) {     // sort according to alphabetical name, then value.
                  NameAndVal thisAtt  = _nameAndValList   [ii];
                  NameAndVal otherAtt = other._nameAndValList[ii];
                  diff = thisAtt.Name.CompareTo( otherAtt.Name );
                  if( diff == 0 ) {
                    // Values are compared as text rather than as numbers, so "10" sorts before
                    // "9".
                    diff = thisAtt.Val.CompareTo( otherAtt.Val );
                  } // if
                  if( diff != 0 ) {
                    break;
                  } // if
                } // for
              } // if
            } // if
          } // if
        } // if
      } // if
    } // if
    return diff;
  } // CompareTo
  
  //***********************************************************************************************************
  public int GetOption() {      // whatever should distinguish an editable element.
    if( GetAddr( out UInt32 addr) == PASSFAIL.PASS ) {
      return (int)addr;
    } else if( GetRegNum( out int rNum) == PASSFAIL.PASS ) {
      return rNum;
    } else if( GetSemaphoreNum( out int sNum) == PASSFAIL.PASS ) {
      return sNum;
    } else if( GetChannelNum( out int cNum) == PASSFAIL.PASS ) {
      return cNum;
    } else if( GetMc33816Pin( out int pin) == PASSFAIL.PASS ) {
      return pin;
    } else {
      return BitShift;
    } // if
  } // GetOption
  
  //***********************************************************************************************************
  public PASSFAIL GetValuePad( out int padChars) {
    padChars = -1;
    if( IsEnumeration ) {
      foreach( var v in _valueList ) {
        padChars = Math.Max(v.EnumValStr.Length, padChars);
      } // foreach
    } else {
      padChars = LimitTable.GetPadChars( FieldType);
    } // if
    if( padChars <= 0) {
      return PASSFAIL.FAIL;
    } else {
      return PASSFAIL.PASS;
    } // if
  } // GetValuePad

  //***********************************************************************************************************
  /// <summary>
  /// For a enumeration, search by first letter.
  /// If currently selected value begins with searcched letter, can advance 
  /// to next element in list if there is one else go to first value with this letter.
  /// If no currently selected value, return first value with that letter.
  /// </summary>
  /// <param name="letter"></param>
  /// <param name="val"></param>
  /// <returns></returns>
  public PASSFAIL GetEnumValFromLetter( Char letter, int currentVal, out int val) {
    // _valueList must not be null and every EnumValStr must be non-empty, because the loop reads
    // its first character. Trace with Alpha=0, Beta=1, Apple=2, current 0 and letter 'a': Alpha
    // becomes firstVal, then the current value is found, then Apple becomes secondVal, so the
    // result is 2. If the current value is not in the list, the first matching value is returned.
    val = -1;
    ValAndToolTip firstVal = null;
    ValAndToolTip secondVal = null;
    bool orderFound = false;
    foreach( var v in _valueList ) {
      if( char.ToLower(v.EnumValStr[0]) == char.ToLower( letter ) ) {
        if( !orderFound && firstVal == null) {
          firstVal = v;
        } else if( orderFound && secondVal == null) {
          secondVal = v;
        } // if
      } // if
      // The current value is tested after the letter check, so the current entry can be firstVal
      // but never secondVal.
      if( v.Val == currentVal ) {
        orderFound = true;
      } // if
    } // foreach
    if( secondVal != null) {
      val = secondVal.Val;
    } else if (firstVal != null) {
      val = firstVal.Val;
    } // if
    if( val < 0) {
      return PASSFAIL.FAIL;
    } else {
      return PASSFAIL.PASS;
    } // if
  } // GetEnumValFromLetter
  
  //***********************************************************************************************************
  public PASSFAIL LookupEnumeratedVal( string str, out int val) {
    // Both strings are trimmed before they are compared, and the first matching entry wins. str
    // must not be null.
    PASSFAIL rtn = PASSFAIL.FAIL;
    val = -1;
    if( IsEnumeration ) {
      foreach( var v in _valueList ) {
        if( AshUtil.StrEqualsCaseIgnore(str.Trim(), v.EnumValStr.Trim()) ) {
          val = v.Val;
          rtn = PASSFAIL.PASS;
          break;
        } // if
      } // foreach
    } // if
    return rtn;
  } // LookupEnumeratedVal

  //***********************************************************************************************************
  public PASSFAIL LookupEnumerationTextAndToolTip( int val, out string str, out string toolTipStr) {
    PASSFAIL rtn = PASSFAIL.FAIL;
    str = "?";
    toolTipStr = "";
    // PASS is returned once the value is within the field's limits, even if no entry matches; then
    // the text stays "?". When several entries share the value, the last one wins.
    if( IsEnumeration && val == AshUtil.MinMaxUint( LimitTable.GetMin( FieldType), (uint)val, LimitTable.GetMax( FieldType))   ) {
      foreach( var v in _valueList ) {
        if( v.Val == val ) {
          str = v.EnumValStr;
          toolTipStr = v.ToolTipStr;
        } // if
      } // foreach
      rtn = PASSFAIL.PASS;
      // The text is padded to the width of the longest enumeration text so values line up in a
      // column; for example, with "On" and "Off", "On" becomes "On ".
      if( GetValuePad(out int pad) == PASSFAIL.PASS ) {
        str = str.PadRight( pad );
      } // if
    } // if
    return rtn;
  } // LookupEnumerationTextAndToolTip

  //***********************************************************************************************************
  public PASSFAIL GetNextValue( ref uint val) {
    // For an enumeration, val moves to the next larger listed value and wraps to the first entry,
    // which is the smallest because CommonInit requires ascending order. With values 0, 2, 5: 2
    // gives 5, 3 gives 5, and 5 gives 0. A value outside the limits returns FAIL and val is
    // unchanged. A plain number counts up and wraps from max back to min. Any other field type
    // returns FAIL.
    PASSFAIL rtn = PASSFAIL.FAIL;
    if( IsEnumeration ) {
      if( val == AshUtil.MinMaxUint( LimitTable.GetMin( FieldType), val, LimitTable.GetMax( FieldType))   ) {
        foreach( var v in _valueList ) {
          if( v.Val > val ) {
            val = (uint)v.Val;
            rtn = PASSFAIL.PASS;
            break;
          } // if
        } // foreach
        if( rtn == PASSFAIL.FAIL ) {
          val = (uint)_valueList[0].Val;
          rtn = PASSFAIL.PASS;
        } // if
      } // if
    } else if( LimitTable.IsNumber(FieldType) ) {
      if(++val > LimitTable.GetMax( FieldType) ) {
        val = LimitTable.GetMin( FieldType);
      } // if
      rtn = PASSFAIL.PASS;
    } // if
    return rtn;
  } // GetNextValue
  
  //***********************************************************************************************************
  /// <summary>
  /// returns true if the fieldType is a number
  /// </summary>
  /// <returns></returns>
  public bool IsNumber() {
    // This relies on the numeric field types lying between U1 and Int in the enum order;
    // GtmRegisterTooltip.Update uses the same range.
    return FieldType >= RegisterWindow.FieldType.U1 && FieldType <= RegisterWindow.FieldType.Int;
  } // IsNumber

  //***********************************************************************************************************
  public static PASSFAIL GetFieldAttributes( FieldTextBox child, out List<NameAndVal> list ) {
    // Reads every attribute name in RegisterWindow._allFieldStings from the text box and keeps
    // only the ones AshUtil.IsValidStr accepts. A null child, or no usable attributes, gives an
    // empty list and FAIL.
    list = new List<NameAndVal>();
    if( child != null ) {
      foreach( var attribName in RegisterWindow._allFieldStings ) {
        string attribVal = child.GetAttribute( attribName );
        if( AshUtil.IsValidStr( attribVal ) ) {
          list.Add( new NameAndVal( attribName, attribVal ) );
        } // if
      } // foreach
    } // if
    return list.Count > 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
  } //GetFieldAttributes

  //***********************************************************************************************************
  public static void OverrideNameAndVal( string name, string overrideVal, List<NameAndVal> list) {
    // The replacement is appended at the end, so callers that need name order must call SortList
    // afterwards.
    RemoveNameAndVal(  name, list );
    AddNameAndVal( name, overrideVal, list );
  } // OverrideNameAndVal
  
  //***********************************************************************************************************
  private static PASSFAIL RemoveNameAndVal( string name, List<NameAndVal> list ) {
    NameAndVal toBeRemoved = null;
    // Only the last pair with a matching name is removed, because the loop keeps overwriting
    // toBeRemoved.
    foreach( NameAndVal nameAndVal in list ) {
      if( nameAndVal.Name == name ) {
        toBeRemoved = nameAndVal;
      } // if
    } // foreach
    if( toBeRemoved != null) {
      list.Remove( toBeRemoved );
    } // if
    return toBeRemoved != null ? PASSFAIL.PASS : PASSFAIL.FAIL;
  } // RemovalNameAndVal
  
  //***********************************************************************************************************
  private static void AddNameAndVal(string name, string val, List<NameAndVal> list) {
    list.Add( new NameAndVal( name, val ) );
  } // AddNameAndVal
  
  //***********************************************************************************************************
  /// <summary>
  /// Look up the value stored under the specified tag name
  /// </summary>
  /// <param name="nameStr"></param>
  /// <param name="list"></param>
  /// <returns></returns>
  private static string LookupValFromName( string nameStr, List< NameAndVal > list ) {
    // Returns null when the name is absent. Each name may appear only once; a second match raises
    // a fatal bug, and val keeps the first match.
    string val = null;
    foreach( var nameAndVal in list ) {
      if( nameAndVal.Name == nameStr ) {
        if( val == null ) {
          val = nameAndVal.Val;
        } else {
          Gasket.FatalBug("Duplicate field name " + nameStr);
        } // if
      } // if
    } // foreach
    return val;
  } // LookupValFromName

  //***********************************************************************************************************
  /// <summary>
  /// Put the list in alphabetical name order
  /// </summary>
  /// <param name="list"></param>
  public static void SortList( List<NameAndVal> list ) {
    // The list is sorted in place by name using string.Compare; the order of the values does not
    // take part.
    list.Sort( (n1, n2 ) => string.Compare( n1.Name, n2.Name) );
  } // SortList
  
  //***********************************************************************************************************
  public static String Serialize( List<NameAndVal> list ) {
    // Sorts the caller's list in place, then writes each pair as a leading space, the name, and
    // the value in quotes. For example, b=2 and a=1 give ' a="1" b="2"'. An empty list gives an
    // empty string.
    String rtn = "";
    SortList(list);     // present alphabetically
    foreach( NameAndVal nameAndVal in list ) {
      rtn += " " + nameAndVal.Name + "=\"" + nameAndVal.Val + "\"";
    } // foreach
    return rtn;
  } // Serialize
  
  //***********************************************************************************************************
  /// <summary>
  /// Create a new list
  /// </summary>
  /// <returns></returns>
  public List< NameAndVal> DeepCopyList() {
    return DeepCopy( _nameAndValList );
  } // DeepCopyList
  
  //***********************************************************************************************************
  /// <summary>
  /// return a new list
  /// </summary>
  /// <param name="srcList"></param>
  /// <returns></returns>
  public static List<NameAndVal> DeepCopy(List<NameAndVal> srcList) {
    // Each pair is created again, so removing from or sorting the copy leaves the source list
    // unchanged; the name and value strings are shared.
    List< NameAndVal> dstList = new List<NameAndVal>();
    foreach( NameAndVal nameAndVal in srcList ) {
      dstList.Add( new NameAndVal( nameAndVal.Name, nameAndVal.Val));
    } // foreach
    return dstList;
  } // DeepCopy
  
  
  private static readonly string NL=System.Environment.NewLine;
 //******************************************************************************************************************** 
  public override String ToString() {
    return MenuName + ",  " + FieldType.ToString() + ",  " + SettingType.ToString() + ",  Editable=" + IsEditable.ToString() ;
  } // ToString
  //******************************************************************************************************************** 
} // ElementInfo



/// <summary>
/// An immutable name/value text pair. Its ToString uses the same name="value" form as one entry of
/// Serialize.
/// </summary>
public class NameAndVal {
  public string Name               => _name;
  public string Val                => _val;
  private readonly string _name;
  private readonly string _val;
  //***********************************************************************************************************
  public NameAndVal( string name, string val) {
    _name = name;
    _val  = val;
  } // NameAndVal

  //***********************************************************************************************************
  public override String ToString() {
    return Name + "=\"" + Val + "\"";
  } // ToString
  //***********************************************************************************************************
} // NameAndVal
} // namespace DevTool

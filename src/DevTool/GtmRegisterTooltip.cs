/*
 * Keeps one tooltip record for each GTM register setting in a static, process-wide table filled by
 * the static constructor. Each record holds the setting type it belongs to. CommonInit in
 * ElementInfo sends the field type, menu name and tooltip text of every GTM element it builds
 * through SetGtmRegisterToolTip. OneGtmRegister.Update decides from the field types whether the
 * new text replaces what is stored, so the result depends on the order in which elements are
 * created. LookupToolTip reads the stored text back and reports FAIL for settings outside the GTM
 * range or for empty text.
 */
using System;
using System.Windows.Forms;

namespace DevTool {
//
//*******************************************************************************************************
//* G T M   R E G I S T E R   T O O L    T I P
//***********************************************************************************************************
//
public class GtmRegisterTooltip {
  private static readonly string NL = System.Environment.NewLine;
  //........................................................................
  private static readonly OneGtmRegister[] _allGtmRegisters = null;
  static GtmRegisterTooltip() {
    int num = 402;  // count of setting enums from REG_GTM_START to REG_GTM_END inclusive
    _allGtmRegisters = new OneGtmRegister[ num ];
    for( int ii = 0; ii < num; ii++ ) {
      // Entry ii belongs to the setting REG_GTM_START + ii; GetIndex does the reverse subtraction.
      var type = (SETTING_ACCESS_DATA_TYPE)(ii + SETTING_ACCESS_DATA_TYPE.REG_GTM_START);
      _allGtmRegisters[ii] = new OneGtmRegister( type );
    } // for
  }
  //........................................................................
  private class OneGtmRegister {
    public    SETTING_ACCESS_DATA_TYPE _settingType;
    private   RegisterWindow.FieldType _fieldType = RegisterWindow.FieldType.Invalid; // possibly set by SetGtmRegisterToolTip
    private   string                   _toolTipStr = "";                     // possibly set by SetGtmRegisterToolTip
    public OneGtmRegister( SETTING_ACCESS_DATA_TYPE type ) {
      _settingType = type;
    } // OneGtmRegister
    //......................................................................
    public PASSFAIL GetToolTip( out string toolTip) {
      toolTip = _toolTipStr;
      if( !AshUtil.IsValidStr( toolTip )) {
        return PASSFAIL.FAIL;
      } else {
        return PASSFAIL.PASS;
      } // if
      
    } // GetToolTip
    //......................................................................
    public void Update( RegisterWindow.FieldType fieldType, string menuName, string toolTipStr) {            // menu control passes in the fieldtype and menuname and possibly tool tip string while creating
      // Only numeric field types from U1 to Int are considered. An empty (Invalid) record always
      // takes the new values. A larger non-Int type replaces a smaller one, and an equal type
      // never replaces, because the comparison is strict. Int replaces the stored type only when
      // the stored type is below Int - 4 in the enum order.
      if(   fieldType          >= RegisterWindow.FieldType.U1 
         && fieldType          <= RegisterWindow.FieldType.Int
            // if the new setting is from any of the fieldTypes U1 to Int then accept it, or
         || fieldType == RegisterWindow.FieldType.Int
            // while also allowing Int to be overridden by any type of FieldType setting no matter whether it is bigger or smaller
        )  {
        // but the statements below all ensure that we don't let an explicit Int type be overridden by another explicit Int type

        if(   (     _fieldType == RegisterWindow.FieldType.Invalid)
            // if the current table setting fieldType is the default value of invalid, then always accept, or 

           || (    (_fieldType < fieldType) 
               && (fieldType != RegisterWindow.FieldType.Int) )
            // or if the new 'fieldType' (for this control) is bigger than the current table-setting fieldType while also not allowing what we are trying to change to be Int (which is bigger)
            // anything can override a smaller value

           || (   (_fieldType < RegisterWindow.FieldType.Int - 4)
               && fieldType == RegisterWindow.FieldType.Int
              )
            // or if the field type of the new control is Int, and the current table-setting type is one of the smaller types
        ) {
          _fieldType = fieldType;
          // The tooltip starts as the menu name. A valid tooltip that already contains the menu
          // name replaces it; otherwise the tooltip is added on a new line. For example, menu
          // "CTRL" with tip "Control register" gives "CTRL", a new line, then "Control register",
          // while tip "CTRL enable" is used as it is.
          _toolTipStr = menuName;                                 // menu control passes in the menu name 
          if( AshUtil.IsValidStr( toolTipStr ) ) {
            if( toolTipStr.Contains( menuName) ) {
              _toolTipStr = toolTipStr; // menu control creation process passes in the tooltip string 
            } else {
              _toolTipStr = _toolTipStr + NL + toolTipStr;
            } // if
          } // if
        } // if
      } // if
    } // Update
    //......................................................................
    public override string ToString() {
      return _settingType.ToString() + " " + _toolTipStr + " [" + _fieldType.ToString() + "]";
    } // ToString
    //......................................................................
  } // OneGtmRegister
  //........................................................................
  public static bool IsGtmRegister( SETTING_ACCESS_DATA_TYPE settingType) {
    // Both bounds are excluded, so REG_GTM_START and REG_GTM_END themselves are never looked up,
    // even though the table has entries for them.
    return settingType < SETTING_ACCESS_DATA_TYPE.REG_GTM_END && settingType > SETTING_ACCESS_DATA_TYPE.REG_GTM_START;
  } // IsGtmRegister
  //........................................................................
  /// <summary>
  /// UPDATES tooltip information in the tooltip instance record for the given register
  /// </summary>
  /// <param name="setting"></param>
  /// <param name="fieldType"></param>
  /// <param name="menuName"></param>
  /// <param name="toolTipStr"></param>
  public static void SetGtmRegisterToolTip( SETTING_ACCESS_DATA_TYPE setting, RegisterWindow.FieldType fieldType, string menuName, string toolTipStr ) {
    try {
      // A setting outside the table makes the array access throw IndexOutOfRangeException, which
      // the catch reports through Gasket.Bug without updating anything.
      int index = GetIndex( setting );
      _allGtmRegisters[index].Update( fieldType, menuName, toolTipStr );
    } catch( Exception ) {
      Gasket.Bug("SetGtmRegisterToolTip exception");
    } //try
  } // SetGtmRegisterToolTip

  //........................................................................
  private static int GetIndex( SETTING_ACCESS_DATA_TYPE setting) {
    return setting - SETTING_ACCESS_DATA_TYPE.REG_GTM_START;
  } // GetIndex(
  //........................................................................
  /// <summary>
  /// READS tooltip information from the tooltip instance record of the given register type
  /// </summary>
  /// <param name="setting"></param>
  /// <param name="tooltip"></param>
  /// <returns></returns>
  public static PASSFAIL LookupToolTip( SETTING_ACCESS_DATA_TYPE setting, out string tooltip) {
    // Settings outside the GTM range return FAIL with an empty tooltip. Inside the range, FAIL
    // means no register element has stored usable text yet.
    PASSFAIL rtn = PASSFAIL.FAIL;
    tooltip = "";
    if( IsGtmRegister(setting) ) {
      int index = GetIndex( setting );
      rtn = _allGtmRegisters[index].GetToolTip( out tooltip );
    } // if
    return rtn;
  } // LookupToolTip

} // GtmRegisterTooltip
} // namespace DevTool

/*
 * Wraps one GlobalSetting template as a per-column value that either follows the template's global
 * value or carries its own integer, option index, text, file name or string list. Key data,
 * limits, defaults and options are always read through _globalSetting, so only the local values
 * and flags live here. The local setters call MaybeSetProjectDirty only on a real change. The
 * settings grid reads GetText, GetHighlight and IsCellCurrentlyReadOnly to draw cells and calls
 * WriteInt or WriteOption to store clamped edits. Save and Restore move local values to and from
 * attributes named by XmlTag, while WriteAsAttribute and ReadAsAttribute move the global value as
 * option text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace DevTool
{
    //--------------------------------------
    //  A SettingsRecord's (aka. Row) LocalSetting instance (one per Tab/Column).
    //  Each local is built from a GlobalSetting "template".
    //  All localSettings maintain a local value and a report for
    //  an appropriate global value.
    //  (1) UseGlobal presents the global value as the local value.
    //  (2) When local isn't using global, the global value
    //  is reported as the GlobalValStr() for monitoring.
    //  (3) FileChoices settings and settings without a global cell start
    //  with UseGlobal false.
    public class LocalSetting
    {
        /// <summary>
        /// The template this column was built from; it is assigned only in the constructor, so any
        /// LocalSettings built from the same template object share its global value, limits and
        /// options.
        /// </summary>
        private GlobalSetting _globalSetting;

        //----------------------
        //  Key Properties
        //----------------------
        public string XmlTag        //  aka. XmlTagString
        {
            get { return _globalSetting.XmlTag; }
        }
        public string SettingName
        {
            get { return _globalSetting.SettingName; }
        }
        public SettingType Type
        {
            get { return _globalSetting.Type; }
        }
        public SettingSubType SubType
        {
            get { return _globalSetting.SubType; }
        }
        //----------------------
        //  Misc Flags
        //----------------------
        public bool GlobalCellEnableAble    //  set only by _globalSetting._isGlobalCellEnableAble (public)
        {
            // False means the column has no global cell: the constructor then starts UseGlobal
            // false, and GetText shows "N/A" for the global cell.
            get { return _globalSetting._isGlobalCellEnableAble; }
        }
        public bool LocalCellEnableAble     //  set internally or by settings grid (public)
        {
            get { return _isLocalCellEnableAble; }
        }
        /// <summary>
        /// When true, Save writes nothing for this setting, whatever its value.
        /// </summary>
        private bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }
        //-------------------------------
        //  Use Global Properties
        //-------------------------------
        private bool _useGlobal = true; //  Also see ctor where FileChoices & non global-enableable settings have a false value (not using global)
        /// <summary>
        /// Marks the project dirty only on a real change, so assigning the same value again, as
        /// WriteInt, WriteOption and Restore may do, leaves the project clean.
        /// </summary>
        public bool UseGlobal
        {
            get { return _useGlobal; }
            set
            {
                if (value != _useGlobal)
                    _globalSetting.MaybeSetProjectDirty();
                _useGlobal = value;
            }
        }

        //------------------------
        //  Other Local Stuff
        //------------------------
        public bool _isLocalCellEnableAble = true;  //  Set by grid.Update()
        public Enabler _enabler;    //  settings grid, _enabler for this setting - usually null!
        /// <summary>
        /// True only when an enabler is attached and reports itself disabled; with no enabler this
        /// is always false, and Save skips a setting for which it is true.
        /// </summary>
        public bool IsDisabledSlave         //  settings grid, IsDisabledSlave() - usually false!
        {
            get
            {
                return (_enabler != null && !_enabler.IsEnabled());
            }
        }

        //------------------------
        //  Constructor
        //------------------------
        public LocalSetting(GlobalSetting gs)
        {
            _globalSetting = gs;
            // Local values start at the template's defaults, so a column that stops following
            // global shows the defaults until edited.
            _localOptionIndex = _globalSetting.DefaultOptionIndex;
            _localIntVal = _globalSetting.DefaultIntVal;
            // FileChoices settings and settings without a global cell start with UseGlobal false;
            // setting the field directly rather than the property keeps construction from marking
            // the project dirty.
            if (Type == SettingType.FileChoices)
                _useGlobal = false;
            if (!GlobalCellEnableAble)
                _useGlobal = false;
        }


        //----------------------
        //  Integer Properties
        //----------------------
        public int MinIntVal
        {
            get { return _globalSetting.MinIntVal; }
        }
        public int MaxIntVal
        {
            get { return _globalSetting.MaxIntVal; }
        }
        public int DefaultIntVal
        {
            get { return _globalSetting.DefaultIntVal; }
        }

        /// <summary>
        /// The setter stores any value unclamped; WriteInt and Restore are the paths that clamp
        /// into MinIntVal..MaxIntVal first.
        /// </summary>
        private int _localIntVal;
        public int LocalIntVal
        {
            get { return _localIntVal; }
            set
            {
                if (_localIntVal != value)
                    _globalSetting.MaybeSetProjectDirty();
                _localIntVal = value;
            }
        }
        /// <summary>
        /// Reads and writes the template's IntVal directly; unlike GlobalOptionIndex, this setter
        /// runs no change delegate and makes no dirty mark.
        /// </summary>
        public int GlobalIntVal
        {
            get { return _globalSetting.IntVal; }
            set { _globalSetting.IntVal = value; }
        }

        //----------------------
        //  Text Properties
        //----------------------
        private string _textVal = "";
        /// <summary>
        /// Text has one value for both cells: GetText returns TextVal whether asked for the local
        /// or the global cell.
        /// </summary>
        public string TextVal
        {
            get { return _textVal; }
            set
            {
                if (_textVal != value)
                    _globalSetting.MaybeSetProjectDirty();
                _textVal = value;
            }
        }

        //----------------------
        //  Option Properties
        //----------------------
        public string[] Options
        {
            get { return _globalSetting.Options; }
        }
        public int DefaultOptionIndex
        {
            get { return _globalSetting.DefaultOptionIndex; }
        }
        public int MinOption
        {
            get { return _globalSetting.MinOption; }
        }
        public int MaxOption
        {
            get { return _globalSetting.MaxOption; }
        }

        /// <summary>
        /// Only a real change writes the template and fires its _onChangeDelegate, so assigning the
        /// current index again runs nothing; no dirty mark is made here.
        /// </summary>
        public int GlobalOptionIndex
        {
            get { return _globalSetting.OptionIndex; }
            set
            {
                if (_globalSetting.OptionIndex != value)
                {
                    _globalSetting.OptionIndex = value;
                    //  Do the global value onChangeDelegate
                    if (_globalSetting._onChangeDelegate != null)
                        _globalSetting._onChangeDelegate();
                }
            }
        }

        private int _localOptionIndex;
        public int LocalOptionIndex
        {
            get { return _localOptionIndex; }
            set
            {
                if (value != _localOptionIndex)
                    _globalSetting.MaybeSetProjectDirty();
                _localOptionIndex = value;
            }
        }

        //---------------------------------
        //  Optional Button Base Name
        //---------------------------------
        public string BaseNameExt
        {
            get { return _globalSetting.BaseNameExt; }
        }

        //---------------------------
        //  Filename Properties
        //---------------------------
        private FileName _defaultFileName = new FileName();
        /// <summary>
        /// The setter keeps its own FileName object and loads the caller's path text into it
        /// through Open, rather than storing the caller's object.
        /// </summary>
        public FileName DefaultFile
        {
            get { return _defaultFileName; }
            set { _defaultFileName.Open(value.Read()); }
        }

        public string DialogFilter
        {
            get { return _globalSetting._dialogFilter; }
        }

        private FileName _localFileName = new FileName();
        /// <summary>
        /// The setter builds a temporary FileName from the new text only to compare it with
        /// IsSameName. A matching name changes nothing and leaves the project clean; otherwise the
        /// dirty mark comes first and then Open loads the new path.
        /// </summary>
        public string LocalFileName
        {
            get { return _localFileName.Read(); }
            set
            {
                FileName fName = new FileName(value);
                if (!(fName.IsSameName(_localFileName)))
                {
                    _globalSetting.MaybeSetProjectDirty();
                    _localFileName.Open(value);
                }
            }
        }

        //------------------------------------------
        //  Multi List Property - (ex: defines)
        //------------------------------------------
        //  Caller can use list to orig list back into local or global
        private List<string> GlobalStringList
        {
            // Returns the template's own list object, not a copy, so writing through it changes
            // the global list seen by every column sharing that template.
            get { return _globalSetting._strList; }
        }

        private List<string> _localStrList = new List<string>();
        /// <summary>
        /// Returns a fresh copy of the chosen list, so a caller can edit the result freely and hand
        /// it back through SetStringList, which is where changes are detected and the project is
        /// marked dirty.
        /// </summary>
        public List<string> GetStringList(bool isLocalOverride)
        {
            List<string> dest = new List<string>();
            foreach (string str in (isLocalOverride ? _localStrList : GlobalStringList))
                dest.Add(str);
            return dest;
        }

        /// <summary>
        /// When the counts match, compares entry by entry, case sensitive, so ["A","B"] against
        /// ["A","b"] counts as a change. Only a real difference clears and refills the destination,
        /// marks the project dirty and fires the template's _onChangeDelegate; that delegate fires
        /// even when the local list is the one changed.
        /// </summary>
        public void SetStringList(bool isLocalOverride, List<string> srcList)
        {
            List<string> destList = (isLocalOverride ? _localStrList : GlobalStringList);
            // Lists of different length skip the comparison and always count as a change.
            if (destList.Count == srcList.Count)
            {
                bool allEqual = true;
                int n = destList.Count;
                for (int i = 0; i < n; i++)
                {
                    string newStr = srcList[i];
                    string oldStr = destList[i];
                    if (!AshUtil.StrEqualsCaseSensitive(newStr, oldStr))
                        allEqual = false;
                }
                if (allEqual) //  no change, we're outta here!
                    return;
            }

            //  Copy srcList into destLst
            destList.Clear();
            foreach (string str in srcList)
                destList.Add(str);
            _globalSetting.MaybeSetProjectDirty();

            //  Do the global value onChangeDelegate
            if (_globalSetting._onChangeDelegate != null)
                _globalSetting._onChangeDelegate();
        }

        //---------------------------
        //  GTM Properties
        //---------------------------
        public void SetGtmInfo(FileName fileName, List<string> channelEnablementList, int ramSize)
        {
            // Writes only the template side: the register definition file path, the global string
            // list and the global IntVal. The list step can fire _onChangeDelegate before ramSize
            // is stored, so a delegate run there still sees the old IntVal.
            _globalSetting._gtmRegDefFileName.Open(fileName.Read());
            SetStringList(false, channelEnablementList);    //  Calls _globalSetting._onChangeDelegate();
            _globalSetting.IntVal = ramSize;
        }
        public void GetGtmInfo(out FileName fileName, out List<string> channelEnablementList, out int ramSize)
        {
            // Hands out new objects, a FileName rebuilt from the stored path and a copy of the
            // global list, so the caller's edits reach the template only through SetGtmInfo.
            fileName = new FileName(_globalSetting._gtmRegDefFileName.Read());
            channelEnablementList = GetStringList(false);
            ramSize = _globalSetting.IntVal;
        }


        //****************************
        //  Misc public Methods
        //****************************
        //-------------------------
        //  Debug & Misc Methods
        //-------------------------
        public override string ToString()
        {
            // Falls back to "???" if reading SettingName throws, for instance when _globalSetting
            // is null, so list and debugger displays still get a string.
            try { return SettingName; } catch { return "???"; }
        }
        //-------------------------
        //  Get: ...
        //-------------------------
        public int GetOptionIndex()
        {
            // Returns the index the column actually uses: the global one while UseGlobal is set,
            // otherwise the local one; a call on a non drop-down type is reported through
            // Gasket.Bug.
            if (ProjectFile.IsDropDownList(Type) == false)
                Gasket.Bug("GetOption() call to NON Option SettingType!");
            if (UseGlobal)
                return GlobalOptionIndex;
            return LocalOptionIndex;
        }

        /// <summary>
        /// Same choice as GetOptionIndex for integers: the global IntVal while following global,
        /// else the local value.
        /// </summary>
        public int GetIntVal()
        {
            if (Type != SettingType.Int)
                Gasket.Bug("GetIntVal() call to NON Integer SettingType!");
            if (UseGlobal)
                return GlobalIntVal;
            return this._localIntVal;
        }
        /// <summary>
        /// GetLocalIntVal and GetGlobalIntVal ignore UseGlobal and always return one side, which
        /// lets callers show both cells at once.
        /// </summary>
        public int GetLocalIntVal()
        {
            if (Type != SettingType.Int)
                Gasket.Bug("Call to GetLocalVal() of a NON Integer SettingType!");
            return _localIntVal;
        }
        public int GetGlobalIntVal()
        {
            if (Type != SettingType.Int)
                Gasket.Bug("Call to GetLocalVal() of a NON Integer SettingType!");
            return GlobalIntVal;
        }

        /// <summary>
        /// Merges local entries first and then global ones, parsing each with Convert.ToInt32. Text
        /// that fails to parse is skipped and repeats are dropped, so local ["3","x","5"] and
        /// global ["5","7"] give [3,5,7]. Any other exception is reported, and the list built so
        /// far is returned.
        /// </summary>
        public List<int> GetUniqueIntList()
        {
            List<int> uniqueList = new List<int>();
            try
            {
                if (this.Type != SettingType.MultiList || this.SubType != SettingSubType.MultiIntList)
                    Gasket.Bug("MultiIntList call to NON MultiIntList SettingType!");
                foreach (string valStr in this.GetStringList(true))
                {
                    int val;
                    try { val = Convert.ToInt32(valStr); }
                    catch { continue; } //   invalid!
                    if (!uniqueList.Contains(val))
                        uniqueList.Add(val);
                }
                foreach (string valStr in this.GetStringList(false))
                {
                    int val;
                    try { val = Convert.ToInt32(valStr); }
                    catch { continue; } //   invalid!
                    if (!uniqueList.Contains(val))
                        uniqueList.Add(val);
                }
            } 
            catch(Exception e)
            {
                Gasket.Bug(e, 303376683u);  
            }

            return uniqueList;
        }

        /// <summary>
        /// Same local-then-global merge without parsing; repeats are dropped by exact,
        /// case-sensitive List.Contains, so "A" and "a" both stay.
        /// </summary>
        public List<string> GetUniqueStringList()
        {
            if (this.Type != SettingType.MultiList || this.SubType != SettingSubType.MultiDefineList && this.SubType != SettingSubType.MultiFileList)
                Gasket.Bug("GetUniqueStringList() call to NON MultiList SettingType!");

            List<string> uniqueList = new List<string>();
            foreach (string str in this.GetStringList(true))
                if (!uniqueList.Contains(str))
                    uniqueList.Add(str);
            foreach (string str in this.GetStringList(false))
                if (!uniqueList.Contains(str))
                    uniqueList.Add(str);

            return uniqueList;
        }

        /// <summary>
        /// Builds one cell's text. A cell that cannot be enabled shows "N/A", and a local cell that
        /// follows global shows SettingsGrid.GlobalValStr in place of a value. Every other case
        /// formats its own type's value.
        /// </summary>
        public string GetText(bool isLocal)
        {
            string str = "";
            if (IsCellEnableAble(isLocal) == false)
                return "N/A";

            //------------------------
            //  Integer
            //------------------------
            if (Type == SettingType.Int)
            {
                bool isHexType = (SubType == SettingSubType.IntDecimal);
                //------------------------
                //  int, isLocal
                //------------------------
                if (isLocal)
                {
                    // While following global the local cell shows the marker string rather than a
                    // number; the number appears only once UseGlobal is false.
                    if (UseGlobal)
                        str = SettingsGrid.GlobalValStr;
                    else
                        str = AshUtil.GetDecOrHexStr(_localIntVal, isHexType);
                }
                //------------------------
                //  int, is global
                //------------------------
                else
                {
                    str = AshUtil.GetDecOrHexStr(GlobalIntVal, isHexType);
                }
            }
            else if (Type == SettingType.Text)
            {
                // Text ignores isLocal and UseGlobal; both cells show TextVal.
                str = TextVal;
            }
            //------------------------
            //  PickList, Bools
            //------------------------
            else if (Type == SettingType.PickList || Type == SettingType.Bool)
            {
                // Options is indexed directly, so the index must lie within Options; WriteOption
                // and Restore clamp the local index to MinOption..MaxOption before storing it.
                if (isLocal)
                {
                    if (UseGlobal)
                        str = SettingsGrid.GlobalValStr;
                    else
                        str = Options[LocalOptionIndex];
                }
                else
                {
                    str = Options[GlobalOptionIndex];
                }
            }
            else if (Type == SettingType.FileChoices)
            {
                // FileChoices is formatted exactly like PickList and Bool; it differs only in
                // starting with UseGlobal false.
                if (isLocal)
                {
                    if (UseGlobal)
                        str = SettingsGrid.GlobalValStr;
                    else
                        str = Options[LocalOptionIndex];
                }
                else
                {
                    str = Options[GlobalOptionIndex];
                }
            }

            //------------------
            //  Filename String
            //------------------
            else if (Type == SettingType.FileName)
            {
                // Both cells show the local file made relative to the project, and "." when that
                // comes out empty, so the cell never looks blank.
                str = ProjectFile.MakeProjectRelative(_localFileName);
                if (str == "")
                    str = ".";
            }
            //------------------
            //  MultiList
            //------------------
            else if (Type == SettingType.MultiList)
            {
                List<string> srcList = this.GetStringList(isLocal);

                // Joins entries with a bare comma, so ["A","B","C"] shows as "A,B,C" and an empty
                // list gives an empty cell.
                foreach (string valStr in this.GetStringList(isLocal))
                {
                    //  Add delimiter, if needed
                    if (str.Length > 0)
                        str = str + ",";

                        str = str + (valStr).ToString();

                }
            }
            //------------------
            //  Font Dlg
            //------------------
            else if (Type == SettingType.FontDlg)
            {
                // Only the two font subtypes map to a font; any other subtype leaves the cell
                // empty. The text is the font name followed by its style and size, for example ",
                // Bold, 10" after the name.
                Font dlgFont = GetSettingFont(SubType);
                if (dlgFont != null)
                    str = dlgFont.Name + ", " + dlgFont.Style.ToString() + ", " + dlgFont.Size.ToString();
            }
            //  GTM: Clusters, Channels, RAM size in k, register definition file name
            else if (Type == SettingType.GtmConfigDlg)
            {
                str = "";
                int clusterCount, chlCount;
                GtmMcsConfig.GetClusterAndChannelCount(_globalSetting._strList, out clusterCount, out chlCount);
                // Always reads the template, so both cells show the same summary. RAM is shown in
                // whole k by integer division, so IntVal 5000 shows "4k". The register file name
                // is appended only when IsValidStr accepts it.
                str = clusterCount.ToString() + " Clusters, " + chlCount.ToString() + " Channels, " + (_globalSetting.IntVal / 1024).ToString() + "k";
                if (AshUtil.IsValidStr(_globalSetting._gtmRegDefFileName.Name))
                    str = str + ", " + _globalSetting._gtmRegDefFileName.Name;
            }
            else
                Gasket.Bug("Missing SettingType support, LocalSetting::GetText()");

            return str;
        }

        /// <summary>
        /// Returns a shared MainForm font for the two font subtypes and null for every other
        /// subtype, so callers must check for null.
        /// </summary>
        public static Font GetSettingFont(SettingSubType subType)
        {
            switch (subType)
            {
                case SettingSubType.FontStateMachine:
                    return MainForm.StateMachineFont;
                case SettingSubType.FontText:
                    return MainForm.GlobalFont;
            }
            return null;
        }

        /// <summary>
        /// Compares the value in effect with its default. Integers and options go through GetIntVal
        /// and GetOptionIndex, so a column following global counts as default exactly when the
        /// global value does. Text is default when empty, and a file name when it matches
        /// DefaultFile. Other types are reported through Gasket.Bug.
        /// </summary>
        public bool IsDefault()
        {
            bool isDefault = true;
            if (Type == SettingType.Int)
                isDefault = (GetIntVal() == DefaultIntVal);
            else if (Type == SettingType.Text)
                isDefault = !(AshUtil.IsValidStr(_textVal));
            else if (ProjectFile.IsDropDownList(Type))
                isDefault = (GetOptionIndex() == DefaultOptionIndex);
            else if (Type == SettingType.FileName)
                isDefault = _localFileName.IsSameName(DefaultFile);
            else
                Gasket.Bug("IsDefault() call to NON IsDefault-able SettingType!");
            return isDefault;
        }

        //---------------------------------------
        //  Used by on UseDefault button handler
        //---------------------------------------
        //  isLocal, force clear string list or just not use global
        public void UseDefault(bool isLocal)
        {
            if (isLocal)
            {
                // Emptying the local list fires the template's _onChangeDelegate only if the local
                // list was not already empty.
                this.SetStringList(isLocal, new List<string>());  //  Calls _globalSetting._onChangeDelegate();
                LocalIntVal = DefaultIntVal;
                LocalOptionIndex = DefaultOptionIndex;

                //  _localFileName not reverted to default!

                UseGlobal = false;  //    <--- LAST!
                return;
            }

            //  (global)  
            this.SetStringList(isLocal, new List<string>());  //  Calls _globalSetting._onChangeDelegate();
            // The global integer goes through GlobalIntVal with no delegate or dirty mark, while
            // the option index goes through GlobalOptionIndex and so fires _onChangeDelegate if it
            // moves.
            GlobalIntVal = DefaultIntVal;
            GlobalOptionIndex = DefaultOptionIndex;

            //  _localFileName not reverted to default!
        }

        /// <summary>
        /// True means the cell is drawn highlighted because it differs from its default. A local
        /// integer or option that follows global is never highlighted; local 8 with default 4 and
        /// UseGlobal false gives true. Text highlights only the local cell, file names only a
        /// non-default local name, and lists any non-empty list. A font highlights only the global
        /// cell, unless a font is found that matches _globalFontDefault in name, style and size.
        /// GTM is never highlighted.
        /// </summary>
        public bool GetHighlight(bool isLocal)
        {
            bool returnVal = true; // Assume global paint-able, prevailing when local isn't!

            //  Integer, is local not matching default
            if (Type == SettingType.Int)
            {
                if (isLocal)
                    returnVal = !(UseGlobal || this._localIntVal == DefaultIntVal);
                else
                    returnVal = !(this.GlobalIntVal == DefaultIntVal);
            }

            //  Strings, local is first/only one shown as bold (yellow row)
            else if (Type == SettingType.Text)
                returnVal = isLocal;    //  true shows bold yellow, false does not

            //  Drop down
            else if (ProjectFile.IsDropDownList(Type))
            {
                if (isLocal)
                    returnVal = !(UseGlobal || this.LocalOptionIndex == DefaultOptionIndex);
                else
                    returnVal = !(this.GlobalOptionIndex == DefaultOptionIndex);
            }

            //  Filename - local non default
            else if (Type == SettingType.FileName)
                returnVal = isLocal && !_localFileName.IsSameName(DefaultFile);

            //  Multi list, is either not empty
            else if (Type == SettingType.MultiList)
            {
                if (isLocal)
                    returnVal = this._localStrList.Count > 0;
                else
                    returnVal = _globalSetting._strList.Count > 0;
            }
            //  Font dialog
            else if (Type == SettingType.FontDlg)
            {
                Font dlgFont = GetSettingFont(SubType);
                if (dlgFont != null)
                    if (isLocal || (dlgFont.Name == MainForm._globalFontDefault.Name && dlgFont.Style == MainForm._globalFontDefault.Style && dlgFont.Size == MainForm._globalFontDefault.Size))
                        returnVal = false;
            }
            else if (Type == SettingType.GtmConfigDlg)
            {
                returnVal = false;
            }
            else
                Gasket.Bug("Missing SettingType support, LocalSetting::GetHighlight();");

            return returnVal;
        }

        //------------------------
        //  CellEnableAble
        //------------------------
        public bool IsCellEnableAble(bool isLocal)
        {
            //  Global cell forbidden
            if (isLocal == false && !_globalSetting._isGlobalCellEnableAble)
                return false;

            //  Local cell forbidden 
            if (isLocal && !this._isLocalCellEnableAble)
                return false;

            //  Cell ok
            return true;
        }
        //------------------------
        //  CellReadOnlyChanged 
        //------------------------
        public bool IsCellCurrentlyReadOnly(bool isLocal)
        {
            //  Cell forbidden
            if (!IsCellEnableAble(isLocal))
                return true;

            //  Global cell read only when not using global
            if (isLocal == false && !UseGlobal)
                return true;

            //  Cell ok
            return false;
        }

        //-------------------------
        //  Write Option ...
        //-------------------------
        //  Local Cell Writes
        public void WriteOption(int option, bool useGlobal)
        {
            // Clamps before storing, so option 9 with MaxOption 3 is stored as 3; UseGlobal is
            // then set from the same call, each setter marking dirty only on change.
            LocalOptionIndex = AshUtil.MinMaxInt(MinOption, option, MaxOption);
            UseGlobal = useGlobal;

            if (ProjectFile.IsDropDownList(Type) == false)
                Gasket.Bug("Missing SettingType support, LocalSetting::WriteOption();");
        }

        //-------------------------
        //  WriteInt ...
        //-------------------------
        //  Local Cell Writes
        public void WriteInt(int localVal, bool useGlobal)
        {
            // Clamps the same way, so 300 with MinIntVal 0 and MaxIntVal 255 is stored as 255; the
            // type check runs only after both values are stored.
            LocalIntVal = AshUtil.MinMaxInt(MinIntVal, localVal, MaxIntVal);
            UseGlobal = useGlobal;

            if (Type != SettingType.Int)
                Gasket.Bug("Missing SettingType support, LocalSetting::WriteInt();");
        }


        //-------------------------
        //  Save
        //-------------------------
        public void Save(XmlTextWriter writer)
        {
            //  Skip, Disabled - done even if UseDefaut or Local==Default
            if (IsDisabledSlave)
                return;
            //  Skip, Permissions - done even if UseDefaut or Local==Default
            if (ReadOnly)
                return;
            //  Skip, UseGlobal
            if (UseGlobal && Type != SettingType.MultiList)
                return;

            // Reached only for an enabled, writable setting that is not following global, except
            // MultiList, whose local list is saved even while following global.
            if (Type == SettingType.Int)
            {
                // A local value equal to its default is still written when the global value
                // differs. Restore turns UseGlobal off only when the attribute exists, so with
                // default 4, local 4 and global 8, writing 4 keeps the local 4 in effect instead
                // of the global 8.
                if ((DefaultIntVal != _localIntVal) ||
                    ((DefaultIntVal == _localIntVal) && (DefaultIntVal != GlobalIntVal)))
                {
                    writer.WriteAttributeString(XmlTag, _localIntVal.ToString());
                }
            }
            else if (Type == SettingType.Text)
            {
                // Empty text writes nothing, which matches IsDefault treating empty text as the
                // default.
                if (AshUtil.IsValidStr(TextVal))
                    writer.WriteAttributeString(XmlTag, TextVal);
            }
            else if (ProjectFile.IsDropDownList(Type))
            {
                if ((DefaultOptionIndex != LocalOptionIndex) ||
                    ((DefaultOptionIndex == LocalOptionIndex) && (DefaultOptionIndex != GlobalOptionIndex)))
                {
                    writer.WriteAttributeString(XmlTag, LocalOptionIndex.ToString());
                }
            }
            else if (Type == SettingType.FileName)
            {
                // Stores the path relative to the project; Restore turns it back into a full name
                // with RemoveProjectRelative.
                if (!_localFileName.IsSameName(DefaultFile))
                {
                    //  put local in object
                    FileName relFileName = new FileName(ProjectFile.MakeProjectRelative(_localFileName));
                    //  put object in xml
                    writer.WriteAttributeString(XmlTag, relFileName.Read());
                }
            }
            else if (Type == SettingType.MultiList)
            {
                // Writes one attribute per local entry, named XmlTag plus a running index from 0;
                // a tag "Def" gives Def0, Def1 and so on, the numbering Restore reads back.
                int n = 0;
                foreach (string str in this.GetStringList(true))
                {
                    string XmlAttr = this.XmlTag + (n++).ToString();
                    writer.WriteAttributeString(XmlAttr, str);
                }
            }
            else
                Gasket.Bug("Missing type support, LocalSetting::Save()");
        }

        //---------------------
        //  WriteAsAttribute
        //---------------------
        public void WriteAsAttribute(XmlWriter writer)
        {
            // Writes nothing for a default value, otherwise the global cell's text from
            // GetText(false). For a drop-down that is the option text, which ReadAsAttribute
            // matches back to an index; a setting without a global cell would write "N/A".
            if (IsDefault()) //  ok with out of sync/disabled
                return;
            string val = this.GetText(false);          //  GetText(...) depends on IsCellEnableAble
            writer.WriteAttributeString(XmlTag, val);
        }

        //---------------------
        //  ReadAsAttribute
        //---------------------
        public string ReadAsAttribute(XmlReader reader)
        {
            // Looks the attribute text up in Options, ignoring case. On a match it sets the
            // template's OptionIndex directly, bypassing GlobalOptionIndex and its change
            // delegate. Text that IsValidStr rejects changes nothing, and an unmatched name raises
            // a warning and leaves the index as it was. The raw text is returned either way, null
            // when the attribute is absent.
            string str = reader.GetAttribute(XmlTag);
            if (AshUtil.IsValidStr(str))
            {
                string[] options = _globalSetting.Options;
                bool found = false;
                int i = 0;
                foreach (string optionStr in options) //  find str in options
                {
                    if (AshUtil.StrEqualsCaseIgnore(optionStr, str))
                    {
                        found = true;
                        _globalSetting.OptionIndex = i;
                        break;
                    }
                    i++;
                }
                if (!found)
                    Gasket.Warning("Unable to restore the following attribute:" + Environment.NewLine + SettingName + ",  " + str);
            }
            return str;
        }


        //-------------------------
        //  Restore
        //-------------------------
        public void Restore(System.Xml.XmlReader reader)
        {
            // A missing attribute leaves the local value and UseGlobal as they were. A present one
            // turns UseGlobal off and stores the value through the dirty-marking setters.
            string str = reader.GetAttribute(XmlTag);
            if (str != null)
            {
                //------------------------------
                //  Integer restore
                //------------------------------
                if (Type == SettingType.Int)
                {
                    this.UseGlobal = false;
                    // Text that fails to parse falls back to DefaultIntVal, and the result is then
                    // clamped; "abc" becomes the default, and "999" with MaxIntVal 255 becomes
                    // 255.
                    try { this.LocalIntVal = Convert.ToInt32(str); }
                    catch { this.LocalIntVal = this.DefaultIntVal; }
                    this.LocalIntVal = AshUtil.MinMaxInt(this.MinIntVal, this._localIntVal, this.MaxIntVal);
                }
                //------------------------------
                //  Strings restore
                //------------------------------
                else if (Type == SettingType.Text)
                {
                    this.UseGlobal = false;
                    TextVal = str;
                }
                //------------------------------
                //  DropDowns restore 
                //------------------------------
                else if (ProjectFile.IsDropDownList(Type))
                {
                    this.UseGlobal = false;
                    // The same parse, fallback and clamp as for integers keeps the index within
                    // MinOption..MaxOption for the Options lookups in GetText.
                    try { this.LocalOptionIndex = Convert.ToInt32(str); }
                    catch { this.LocalOptionIndex = this.DefaultOptionIndex; }
                    this.LocalOptionIndex = AshUtil.MinMaxInt(this.MinOption, this.LocalOptionIndex, this.MaxOption);
                }
                //------------------------------
                //  Filenames restore 
                //------------------------------
                else if (Type == SettingType.FileName)
                {
                    this.UseGlobal = false;
                    // Replaces the FileName object directly, so unlike the LocalFileName setter
                    // this makes no dirty mark.
                    _localFileName = ProjectFile.RemoveProjectRelative(str);
                }
                else
                    Gasket.Bug("Missing type support, LocalSetting::Restore()");
            }
            //------------------------------
            //  MultiList restore
            //------------------------------
            if (Type == SettingType.MultiList)
            {
                // Runs whether or not the plain XmlTag attribute exists. It reads XmlTag0, XmlTag1
                // and onward until the first missing index, taking at most 1000 entries, so
                // entries after a gap are not read.
                List<string> lst = new List<string>();
                for (int n = 0; n < 1000; n++)
                {
                    string attrStr = XmlTag + n.ToString();
                    str = reader.GetAttribute(attrStr);
                    if (str == null)
                        break;

                    //  Skip non-int type values if needed
                    bool isAdd = true;
                    // For MultiIntList, text that Convert.ToInt32 rejects is dropped, and repeats
                    // are dropped as well, so Def0 "3", Def1 "x" and Def2 "3" yield ["3"]; the
                    // list keeps the original strings, not parsed numbers.
                    if (this.SubType == SettingSubType.MultiIntList)
                    {
                        try { Convert.ToInt32(str); } //  A non-conformat just skips the add!
                        catch { isAdd = false; }
                    }
                    //  Not Dup
                    if (isAdd && !lst.Contains(str))
                        lst.Add(str);
                }
                // Because this goes through SetStringList, an unchanged list makes no dirty mark,
                // while a changed one fires the template's change delegate; UseGlobal is left
                // untouched for lists.
                this.SetStringList(true, lst);  //  Calls _globalSetting._onChangeDelegate();
            }
        }
    } //class LocalSetting


    //------------------------------
    //  Misc Symbol/Attr Stuff
    //------------------------------
    public class TagAndVal
    {
        /// <summary>
        /// _tag and _val are public and stored as given; ToString joins them as tag=value, so
        /// "Size" and "10" give "Size=10".
        /// </summary>
        public string _tag;
        public string _val;
        public TagAndVal(string tag, string val)
        {
            _tag = tag;
            _val = val;
        }
        public override string ToString()
        {
            return _tag + "=" + _val;
        }

        //-------------
        //  Symmetry
        //-------------
        public enum Symmetry { UnknownOrEmpty = 0, AllSame, AllUnique, Mixed }
    }

} //namespace DevTool

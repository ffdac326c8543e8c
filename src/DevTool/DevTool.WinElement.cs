/*
 * Describes settings-editor fields: each field's data type, element kind, tooltip, allowed value
 * strings, whether it can be written, and a display width. A new field adds itself to the list the
 * caller passes in. Named groups hold an array of fields.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
    public class WinElement
    {
        public SETTING_ACCESS_DATA_TYPE SettingType { get { return _settingType; } }
        public ElementType  ElementType { get { return _elementType; } }
        public string ToolTip { get { return _toolTip; } }
        public string[] ValueStrList { get { return _valueList; } }
        public bool IsWriteable { get { return _isWriteable; } }
        /// <summary>
        /// Width defaults to 100. Unlike the other values, it is a plain field, so it can be
        /// changed after construction.
        /// </summary>
        public int _width = 100;

        private readonly SETTING_ACCESS_DATA_TYPE _settingType;
        private readonly ElementType _elementType;
        private readonly string _toolTip;
        private readonly string[] _valueList;
        private readonly bool _isWriteable;

        public WinElement(List<WinElement> list, bool isWriteable, ElementType elementType, SETTING_ACCESS_DATA_TYPE settingType, string toolTip, string[] valueList)
        {
            // The object joins the caller's list before its fields are assigned. The list must not
            // be null.
            list.Add(this);
            _isWriteable = isWriteable;
            _settingType = settingType;
            _elementType = elementType;
            _toolTip = toolTip;
            _valueList = valueList;
        }
    }
    internal class OneElementGroup
    {
        public string Name { get { return _name; } }
        public WinElement[] Array { get { return _array; } }
        private readonly string _name;
        private readonly WinElement[] _array;

        /// <summary>
        /// Stores the caller's array reference as given.
        /// </summary>
        public OneElementGroup(string name, WinElement[] array)
        {
            _name = name;
            _array = array;
        }
    }
}

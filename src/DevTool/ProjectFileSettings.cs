/*
 * Defines typed project settings that register themselves with ProjectFile when constructed, so
 * merely creating one adds it to the set ProjectFile saves and restores. Each subclass keeps its
 * constructor values as defaults for Reset, writes its fields under fixed names through
 * ProjectFile.SaveXmlInt or SaveXmlBool, and reads them back under the same names in Restore.
 * Angle and time settings pass their restored fields through AshUtil.MinMaxInt with fixed bounds.
 * The integer list writes one name per entry and rebuilds itself from whichever names the reader
 * reports as valid.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DevTool
{
    /// <summary>
    /// Base for every saved setting; Name is fixed at construction and ToString returns it.
    /// </summary>
    public abstract class PersistentSetting
    {
        public abstract void Save(XmlTextWriter writer);
        public abstract void Restore(XmlReader reader);
        public abstract void Reset();

        string _name;
        public string Name { get { return _name; } }
        public PersistentSetting(string name)
        {
            _name = name;
        }
        override public string ToString()
        {
            return _name;
        }
    }

    // SettingAngle Angle
    public class SettingAngle : PersistentSetting
    {
        int _defaultCycles;
        int _defaultDegrees;
        int _defaultHundredths;

        int _cycles;
        int _degrees;
        int _hundredths;
        /// <summary>
        /// Stores each argument as both the current and the default value before registering, so
        /// Reset always returns to exactly these numbers.
        /// </summary>
        public SettingAngle(string name, int cycles, int degrees, int hundredths) : base(name)
        {
            _defaultCycles = _cycles = cycles;
            _defaultDegrees = _degrees = degrees;
            _defaultHundredths = _hundredths = hundredths;
            ProjectFile.RegisterSetting(this);
        }
        public override void Reset()
        {
            _cycles = _defaultCycles;
            _degrees = _defaultDegrees;
            _hundredths = _defaultHundredths;
        }
        public int Cycles { get { return _cycles; } set { _cycles = value; } }
        public int Degrees { get { return _degrees; } set { _degrees = value; } }
        public int Hundredths { get { return _hundredths; } set { _hundredths = value; } }

        public override void Save(XmlTextWriter writer)
        {
            ProjectFile.SaveXmlInt(writer, "cycles", _cycles);
            ProjectFile.SaveXmlInt(writer, "degrees", _degrees);
            ProjectFile.SaveXmlInt(writer, "hundredths", _hundredths);
        }
        /// <summary>
        /// If a read throws, fields read before the failure keep their new values and the rest keep
        /// what they held. The bounds below apply in either case, so a stored degrees of 400 goes
        /// through MinMaxInt(0, 400, 359).
        /// </summary>
        public override void Restore(XmlReader reader)
        {
            try
            {
                _cycles = ProjectFile.ReadXmlInt(reader, 0, "cycles");
                _degrees = ProjectFile.ReadXmlInt(reader, 10, "degrees");
                _hundredths = ProjectFile.ReadXmlInt(reader, 0, "hundredths");
            }
            catch (System.Exception e)
            {
                Gasket.Bug(e, 512109318);
            }
            _cycles = AshUtil.MinMaxInt(0, _cycles, int.MaxValue);
            _degrees = AshUtil.MinMaxInt(0, _degrees, 359);
            _hundredths = AshUtil.MinMaxInt(0, _hundredths, 100 - 1);
        }
    }


    // SettingTime Ticks
    public class SettingTime : PersistentSetting
    {
        int _defaultKs;
        int _defaultSec;
        int _defaultMs;
        int _defaultUs;
        int _defaultNs;

        int _ks;
        int _sec;
        int _ms;
        int _us;
        int _ns;
        /// <summary>
        /// Holds a time as five separate fields rather than one total, each read and written on its
        /// own under its own name.
        /// </summary>
        public SettingTime(string name, int ks, int sec, int ms, int us, int ns) : base(name)
        {
            _defaultKs = _ks = ks;
            _defaultSec = _sec = sec;
            _defaultMs = _ms = ms;
            _defaultUs = _us = us;
            _defaultNs = _ns = ns;
            ProjectFile.RegisterSetting(this);
        }
        public override void Reset()
        {
            _ks = _defaultKs;
            _sec = _defaultSec;
            _ms = _defaultMs;
            _us = _defaultUs;
            _ns = _defaultNs;
        }
        public int KS { get { return _ks; } set { _ks = value; } }
        public int SEC { get { return _sec; } set { _sec = value; } }
        public int MS { get { return _ms; } set { _ms = value; } }
        public int US { get { return _us; } set { _us = value; } }
        public int NS { get { return _ns; } set { _ns = value; } }

        public override void Save(XmlTextWriter writer)
        {
            ProjectFile.SaveXmlInt(writer, "ks", KS);
            ProjectFile.SaveXmlInt(writer, "sec", SEC);
            ProjectFile.SaveXmlInt(writer, "ms", MS);
            ProjectFile.SaveXmlInt(writer, "us", US);
            ProjectFile.SaveXmlInt(writer, "ns", NS);
        }
        /// <summary>
        /// Goes through the properties rather than the fields. The sub-unit fields are given bounds
        /// 0 to 999, while ks only gets a lower bound of 0. As with SettingAngle, a read failure
        /// leaves the remaining fields unchanged before bounding.
        /// </summary>
        public override void Restore(XmlReader reader)
        {
            try
            {
                KS = ProjectFile.ReadXmlInt(reader, 0, "ks");
                SEC = ProjectFile.ReadXmlInt(reader, 0, "sec");
                MS = ProjectFile.ReadXmlInt(reader, 0, "ms");
                US = ProjectFile.ReadXmlInt(reader, 20, "us");
                NS = ProjectFile.ReadXmlInt(reader, 0, "ns");
            }
            catch (System.Exception e)
            {
                Gasket.Bug(e, 2105878633);
            }
            KS = AshUtil.MinMaxInt(0, KS, int.MaxValue);
            SEC = AshUtil.MinMaxInt(0, SEC, 1000 - 1);
            MS = AshUtil.MinMaxInt(0, MS, 1000 - 1);
            US = AshUtil.MinMaxInt(0, US, 1000 - 1);
            NS = AshUtil.MinMaxInt(0, NS, 1000 - 1);
        }
    }

    // SettingInt
    public class SettingInt : PersistentSetting
    {
        int _val = -1;
        int _defaultVal = -1;
        public SettingInt(string name, int initialVal) : base(name)
        {
            _defaultVal = _val = initialVal;
            ProjectFile.RegisterSetting(this);
        }
        public override void Reset()
        {
            _val = _defaultVal;
        }
        public int Val { get { return _val; } set { _val = value; } }
        public override void Save(XmlTextWriter writer)
        {
            ProjectFile.SaveXmlInt(writer, "val", Val);
        }
        /// <summary>
        /// Unlike the angle and time settings, this read is neither wrapped in try/catch nor
        /// bounded, so any exception from ReadXmlInt reaches the caller.
        /// </summary>
        public override void Restore(XmlReader reader)
        {
            Val = ProjectFile.ReadXmlInt(reader, 0, "val");
        }
    }


    // SettingIntList
    public class SettingIntList : PersistentSetting
    {
        /// <summary>
        /// Restore reads exactly this many names: val, then v1 to v19.
        /// </summary>
        const int MAX_LIST_SIZE = 20;
        System.Collections.Generic.List<int> _valList = new System.Collections.Generic.List<int>();
        int _defaultVal = -1;
        public SettingIntList(string name, int initialVal) : base(name)
        {
            _defaultVal = initialVal;
            _valList.Add(initialVal);
            ProjectFile.RegisterSetting(this);
        }
        /// <summary>
        /// Shows the name, the count and at most six values, because count runs 0 to 5 before the
        /// check stops it; a 10-entry list prints as name[10] followed by six comma-separated
        /// values.
        /// </summary>
        override public string ToString()
        {
            string s = base.ToString() + "[" + _valList.Count.ToString() + "]";
            int count = 0;
            foreach (int x in _valList)
            {
                if (count++ > 5)
                    break;
                s += "," + x.ToString();
            }
            return s;
        }
        public override void Reset()
        {
            _valList.Clear();
            _valList.Add(_defaultVal);
        }
        /// <summary>
        /// Falls back to the constructor value when the list is empty, which happens after a
        /// Restore in which no name was valid.
        /// </summary>
        public int Val
        {
            get { return _valList.Count > 0 ? _valList[0] : _defaultVal; }
        }
        /// <summary>
        /// Returns the live list, not a copy, so changes a caller makes are what Save writes next.
        /// </summary>
        public List<int> GetList()
        {
            return _valList;
        }
        /// <summary>
        /// Index 0 maps to val, the same name SettingInt and SettingBool use, and index 3 maps to
        /// v3.
        /// </summary>
        string GetNameString(int index)
        {
            return index == 0 ? "val" : "v" + index.ToString();
        }
        public override void Save(XmlTextWriter writer)
        {
            int count = 0;
            foreach (int x in _valList)
            {
                string nameString = GetNameString(count);
                ProjectFile.SaveXmlInt(writer, nameString, x);
                if (count++ >= MAX_LIST_SIZE)
                    break;
            }
        }
        /// <summary>
        /// Clears first, so a file with none of the names leaves an empty list. Missing names leave
        /// no gap: if val, v1 and v3 are present, the result is a three-entry list with v3's value
        /// at index 2.
        /// </summary>
        public override void Restore(XmlReader reader)
        {
            _valList.Clear();
            for (int count = 0; count < MAX_LIST_SIZE; count++)
            {
                string nameString = GetNameString(count);
                bool validity;
                int xmlVal = ProjectFile.ReadXmlIntAndValidity(reader, 0, nameString, out validity);
                if (validity)
                    _valList.Add(xmlVal);
            }
        }
    }


    // SettingBool
    public class SettingBool : PersistentSetting
    {
        bool _defaultVal;
        bool _val;
        public SettingBool(string name, bool initialVal) : base(name)
        {
            _defaultVal = _val = initialVal;
            ProjectFile.RegisterSetting(this);
        }
        public override void Reset()
        {
            _val = _defaultVal;
        }
        public bool Val { get { return _val; } set { _val = value; } }
        public override void Save(XmlTextWriter writer)
        {
            ProjectFile.SaveXmlBool(writer, "val", Val);
        }
        public override void Restore(System.Xml.XmlReader reader)
        {
            Val = ProjectFile.ReadXmlBool(reader, false, "val");
        }
    }
}

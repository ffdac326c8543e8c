/*
 * One row of the breakpoint list view, holding a conditional breakpoint whose state is kept mostly
 * in the row itself. The breakpoint type and its enabled, disabled or done state are encoded in
 * ImageIndex through BkpntWindowImages. Hit counts, channel mask and target are parsed back from
 * the text of sub-item columns. Rows form groups by position: a master row followed by slave rows
 * directly below it is one chain, and most chain operations walk the ListView up or down from the
 * current row. SaveProject and RestoreProject map the parameters to XML attributes of one element.
 * Duplicate reuses that pair through a temporary file.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace DevTool
{
    [Serializable]
    public class Breakpoint : ListViewItem
    {
        /// <summary>
        /// Stored only as the target name in the target column. The getter maps the name back to an
        /// index; the setter asks Gasket for the name and leaves the column unchanged if the lookup
        /// fails.
        /// </summary>
        public int TargetIndex 
        {
            get
            {
                return ProjectFile.GetTargetIndexFromName(_lviTarget.Text);
            }
            set
            {
                GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                string str = null;
                PASSFAIL retVal = Gasket.GetTarget(value, ref str, ref gtt);
                if (retVal == PASSFAIL.PASS)
                {
                    _lviTarget.Text = str;
                }
            }
        }

        /// <summary>
        /// All 32 bits set means every channel; it is both the "All" display value and the default
        /// left out of saved files.
        /// </summary>
        const uint DEFAULT_ETPU_CHAN_MASK = 0xFFFFFFFF;
        public uint ChanMask
        {
            get
            {
                uint chanMask = DEFAULT_ETPU_CHAN_MASK;
                // For "All" or "n/a" the getter returns all ones. Otherwise every run of digits in
                // the column sets that bit, so "1,5" gives 0x22. C# masks an int shift count to
                // five bits, so a channel 32 would land on bit 0.
                if (_lviChannel.Text != ALL_CHANS_STR && _lviChannel.Text != NOT_APPLICABLE_STR)
                {
                    chanMask = 0;
                    System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("[0-9]+", System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                    foreach (System.Text.RegularExpressions.Match match in rx.Matches(_lviChannel.Text))
                    {
                        int chan = Convert.ToInt32(match.Value);
                        uint thisMask = (uint)(1 << chan);
                        chanMask = chanMask | thisMask;
                    }
                }
                return chanMask;
            }
            // The display depends on GetBkpntType, so ImageIndex must already hold the right type
            // before this is set; the constructor and RestoreProject both set the image first.
            set
            {
                string str = "";
                if (!BkpntLookup.IsChanMaskSupported(GetBkpntType()))
                {
               	    str = NOT_APPLICABLE_STR;
                }
                else if (value == DEFAULT_ETPU_CHAN_MASK)
                {
                    str = ALL_CHANS_STR;
                }
                else
                {
                    // Lists the set bits in ascending order, so 0x5 becomes "0,2". A value of 0
                    // produces an empty string, which the getter reads back as mask 0.
                    string sep = "";
                    for (int chan = 0; chan < 32; chan++)
                    {
                        if (((1 << chan) & value) != 0)
                        {
                            str = str + sep + chan.ToString();
                            sep = ",";
                        }
                    }
                }
                _lviChannel.Text = str;
            }
        }

        // Table column references
        ListViewItem.ListViewSubItem _lviExplanation;

        /// <summary>
        /// Both hit counts live only in the column text "current/total". Each setter re-parses the
        /// text and rewrites it, keeping the other half unchanged.
        /// </summary>
        public int _currentHitCount
        {
            get
            {
                int current;
                int total;
                GetHitCounts(out current, out total);
                return current;
            }
            set
            {
                int current;
                int total;
                GetHitCounts(out current, out total);
                SetHitCounts(value, total);
            }
        }

        public int _totalHitCount
        {
            get
            {
                int current;
                int total;
                GetHitCounts(out current, out total);
                return total;
            }
            set
            {
                int current;
                int total;
                GetHitCounts(out current, out total);
                SetHitCounts(current, value);
            }
        }

        /// <summary>
        /// True once this row alone has reached its target hit count, for example "2/2" or "3/2".
        /// </summary>
        private bool HitsDone
        {
        	get { return _currentHitCount >= _totalHitCount; }
        }

        /// <summary>
        /// Defaults are 0 and 1. Parsing stops at the first failure, so an empty cell gives 0/1,
        /// and "3" with no slash gives current 3 and total 1.
        /// </summary>
        private void GetHitCounts(out int current, out int total)
        {
            current = 0;
            total = 1;
            try
            {
                string[] tokens = _lviHitCount.Text.Split('/');
                current = Convert.ToInt32(tokens[0]);
                total = Convert.ToInt32(tokens[1]);
            }
            catch{}
        }

        private void SetHitCounts(int current, int total)
        {
            _lviHitCount.Text = current.ToString() + "/" + total.ToString();
        }

        ListViewItem.ListViewSubItem _lviHitCount;
        ListViewItem.ListViewSubItem _lviChannel;
        ListViewItem.ListViewSubItem _lviTarget;

        const string ALL_CHANS_STR = "All";
        const string NOT_APPLICABLE_STR = "n/a";

        /// <summary>
        /// Defaults to master; a slave belongs to the nearest master row above it.
        /// </summary>
        bool _isMaster = true;
        public void SetMaster(bool isMaster)
        {
            _isMaster = isMaster;
        }

        /// <summary>
        /// Sub-items are added in column order: explanation, hit count, channel, target. The hit
        /// count is set current-first. The empty cell parses as 0/1, so the cell becomes "0/1" and
        /// then "0/hitCount".
        /// </summary>
        public Breakpoint(ComplexBkpntType type, bool isMaster, int hitCount, int targetIndex)
            : base("", 0) // serial number
        {
            _lviExplanation = SubItems.Add("");
            _lviHitCount = SubItems.Add("");
            _lviChannel = SubItems.Add("");
            _lviTarget = SubItems.Add("");

            _isMaster = isMaster;
            _currentHitCount = 0;
        	_totalHitCount = hitCount;
            TargetIndex = targetIndex;

            // Set the subitem styles first
            UseItemStyleForSubItems = false;

            // Set the image style for the item
            UseItemStyleForSubItems = true;

            // The row is not in a ListView yet, so GetMasterSlave sees nothing below. The position
            // part of the image then comes only from isMaster or the expression type.
            this.ImageIndex = BkpntWindowImages.GetIndex(type, BkpntEnDisDone.Enabled, GetMasterSlave());

            ChanMask = 34;
        }

        /// <summary>
        /// Used by runtime serialization; only the base ListViewItem state is restored here.
        /// </summary>
        protected Breakpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The row's text form is the same human-readable condition shown in the explanation
        /// column.
        /// </summary>
        public override string ToString()
        {
            return GetString();
        }

        // parameters to complicated breakpoints

        // CbcSourceLine
        public FileName _sourceCodeFileName = new FileName(@"C:\eTPUCourseLabs\0320_EventConditions\EventCon.c");
        public int _sourceCodeFileLine = 57;

        // CbcExpression
        public string _expressionStr = "global_error == 17";

        // CbcEvent
        public int _hsrEvent = -1;
        public int _lsrEvent = -1;
        public int _mrlAEvent = -1;
        public int _mrlBEvent = -1;
        public int _tdlAEvent = -1;
        public int _tdlBEvent = -1;
        public int _flag0Event = -1;
        public int _flag1Event = -1;
        public int _inputPinEvent = -1;
        public int _outputPinEvent = -1;

        // CbcVariable
        public int _ioPinEvent = 1;
        public NODE_NUM _ioPinNode = NODE_NUM.MC33816_IRQB_NODE;
        
        // analog
        public COMPLEX_BKPNT_TEST _valTest = COMPLEX_BKPNT_TEST.CBT_GREATER_EQUAL;
        public double _valDouble = 180.5;

        // CbcVoltage
        public ANALOG_NODE_NUM _voltageNode = ANALOG_NODE_NUM.MC33816_DC_DC_V_BOOST;

        // CbcCurrent
        public ANALOG_NODE_NUM _currentNode = ANALOG_NODE_NUM.MC33816_INECTOR1_AMPS;
        
        // CbcThread
        public string _functionName = "";
        public List<string> _threadNames = new List<string>();

        // Setup / Get bkpnt information
        public ComplexBkpntType GetBkpntType()
        {
            // ImageIndex is the only place the type is stored, so changing the image with a
            // different type changes the breakpoint's kind.
            return BkpntWindowImages.GetImageInfo(ImageIndex).Type;
        }

        /// <summary>
        /// Builds the explanation text for the current type. The value uses "#.##", so 180.5 prints
        /// as "180.5" and 0 prints as an empty string. Analog names are looked up for target index
        /// 0, and pin names for the MC33816 target type.
        /// </summary>
        public string GetString()
        {
            int targetIndex = 0; // For Read Targets

            string evalStr = BkpntLookup.LookupTestStrFromEnum(_valTest);

            string valStr = _valDouble.ToString("#.##");

            string nodeStr;
            GasketTargetType gtt = GasketTargetType.GTT_MC33816;

            string str = "";
            switch (GetBkpntType())
            {
                case ComplexBkpntType.CbcSourceLine:
                    {
                        FileName resolvedFileName = new FileName(_sourceCodeFileName.Read());
                        str = ProjectFile.MakeProjectRelative(_sourceCodeFileName) + " : " + _sourceCodeFileLine.ToString();
                        break;
                    }
                case ComplexBkpntType.CbcExpression:
                    {
                        str = _expressionStr;
                        break;
                    }
                case ComplexBkpntType.CbcVariable:
                    {
                        str = "MyVariable == " + _ioPinEvent.ToString();
                        break;
                    }
                case ComplexBkpntType.CbcEvent:
                    {
                        // Only non-negative events are included, joined with " && ". For example
                        // hsr 3 and flag0 1 give "hsr==3 && flag0==1", and all -1 gives an empty
                        // string.
                        AppendEvent(ref str, "hsr", _hsrEvent);
                        AppendEvent(ref str, "lsr", _lsrEvent);
                        AppendEvent(ref str, "MrlA", _mrlAEvent);
                        AppendEvent(ref str, "MrlB", _mrlBEvent);
                        AppendEvent(ref str, "TdlA", _tdlAEvent);
                        AppendEvent(ref str, "TdlB", _tdlBEvent);
                        AppendEvent(ref str, "flag0", _flag0Event);
                        AppendEvent(ref str, "flag1", _flag1Event);
                        AppendEvent(ref str, "InputPin", _inputPinEvent);
                        AppendEvent(ref str, "OutputPin", _outputPinEvent);
                        break;
                    }
                case ComplexBkpntType.CbcThread:
                    {
                        str = _functionName + ": ";
                        string comma = "";
                        foreach (string threadName in _threadNames) {
                            str = str + comma + threadName;
                            comma = ", ";
                        }
                        break;
                    }
                case ComplexBkpntType.CbcAngle:
                    {
                        str = str + "angle " + evalStr + " " + valStr + " degrees";
                        break;
                    }
                case ComplexBkpntType.CbcInputOutputPin:
                    {
                        LookupNodeInfo.LookupNameFromNode(_ioPinNode, gtt, out nodeStr);
                        str = nodeStr + " == " + _ioPinEvent.ToString();
                        break;
                    }
                case ComplexBkpntType.CbcVoltage:
                    {
                        WaveformWindow.GetBestAnalogName(_voltageNode, targetIndex, out nodeStr);
                        str = nodeStr + " " + evalStr + " " + valStr + " volts";
                        break;
                    }
                case ComplexBkpntType.CbcCurrent:
                    {
                        WaveformWindow.GetBestAnalogName(_currentNode, targetIndex, out nodeStr);
                        str = nodeStr + " " + evalStr + " " + valStr + " amps";
                        break;
                    }
                default:
                    Gasket.Bug("Missing TabPage support, Bkpnt::GetString();");
                    break;
            }
            return str;
        }

        /// <summary>
        /// Walks up row by row until a master is found. The walk stops at the first row of the
        /// list, so a slave with no master above it is returned as its own master.
        /// </summary>
        public Breakpoint GetMaster()
        {
            Breakpoint master = this;
            while (!master._isMaster)
            {
                master = master.GetBreakpointAbove();
                if (master.ListView.Items[0] == master) break; // Ignore solo outer slaves
            }
            return master;
        }

        // Update Information
        public void UpdateExplanation()
        {
            _lviExplanation.Text = GetString();
        }

        // Set / Restore
        public Breakpoint Duplicate()
        {
            // The constructor copies type, master flag, total hits and target. SetTo then copies
            // everything else, so the copy's current hit count starts at 0.
            Breakpoint dupBkpnt = new Breakpoint(GetBkpntType(), _isMaster, _totalHitCount, this.TargetIndex);
            dupBkpnt.SetTo(this);
            return dupBkpnt;
        }

        /// <summary>
        /// Copies another breakpoint by writing it as the attributes of a "user" element in a
        /// temporary XML file and reading that element back through RestoreProject. The reader
        /// prohibits DTDs and has no resolver. Any exception is reported through Gasket.Bug, and
        /// this row may then be partly updated.
        /// </summary>
        public void SetTo(Breakpoint srcBkpnt)
        {
            string str = string.Empty;
            try
            {
                string path = System.IO.Path.GetTempFileName();
                XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument(false);
                writer.WriteStartElement("user");
                writer.WriteAttributeString("creator", "BELREZA, Inc.");
                srcBkpnt.SaveProject(writer);
                writer.Close();

                // Read the values from the XML file created above.
                XmlReader reader = new XmlTextReader(path) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                // MoveToContent positions the reader on the root element, whose attributes
                // RestoreProject reads.
                reader.MoveToContent();
                string attri = reader.GetAttribute("creator"); // The file can contain creator and date created.
                RestoreProject(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                Gasket.Bug("Difficulties duplicating breakpoint, " + ex.Message);
            }
        }

        /// <summary>
        /// Writes attributes only, onto whatever element the caller has open, so it must be called
        /// after WriteStartElement. Values equal to their defaults are left out, and RestoreProject
        /// applies the same defaults. The current hit count is not saved.
        /// </summary>
        public void SaveProject(XmlTextWriter writer)
        {
            int targetIndex = 0;

            ComplexBkpntType type = GetBkpntType();
            writer.WriteAttributeString("type", type.ToString());

            ProjectFile.SaveXmlNonDefaultBool(writer, "is_master", _isMaster, true);
            ProjectFile.SaveXmlNonDefaultInt(writer, "hits", 1, _totalHitCount);
            ProjectFile.SaveXmlNonDefaultInt(writer, "target", 0, TargetIndex);

            ProjectFile.SaveXmlNonDefaultUint(writer, "etpu_chan_mask", DEFAULT_ETPU_CHAN_MASK, ChanMask);

            string lookupStr;
            switch (type)
            {
                case ComplexBkpntType.CbcSourceLine:
                    {
                        string path = ProjectFile.MakeProjectRelative(_sourceCodeFileName);
                        writer.WriteAttributeString("file_name", path);
                        ProjectFile.SaveXmlInt(writer, "file_line", _sourceCodeFileLine);
                        break;
                    }
                case ComplexBkpntType.CbcExpression:
                    {
                        writer.WriteAttributeString("expression", _expressionStr);
                        break;
                    }
                case ComplexBkpntType.CbcVariable:
                    {
                        break;
                    }
                case ComplexBkpntType.CbcEvent:
                    {
                        ProjectFile.SaveXmlNonDefaultInt(writer, "hsr", -1, _hsrEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "lsr", -1, _lsrEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "mrla", -1, _mrlAEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "mrlb", -1, _mrlBEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "tdla", -1, _tdlAEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "tdlb", -1, _tdlBEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "flag0", -1, _flag0Event);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "flag1", -1, _flag1Event);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "inputpin", -1, _inputPinEvent);
                        ProjectFile.SaveXmlNonDefaultInt(writer, "outputpin", -1, _outputPinEvent);
                        break;
                    }
                case ComplexBkpntType.CbcThread:
                    {
                        // Format is the function name, a colon, then every thread name followed by
                        // a comma, for example "fn:a,b,".
                        string str = _functionName + ":";
                        foreach (string threadName in _threadNames) {
                            str = str + threadName + ",";
                        }
                        writer.WriteAttributeString("thread", str);
                        break;
                    }
                case ComplexBkpntType.CbcAngle:
                    {
                        SetValAndTest(writer);
                        break;
                    }
                case ComplexBkpntType.CbcInputOutputPin:
                    {
                        ProjectFile.SaveXmlInt(writer, "io_pin_val", _ioPinEvent);
                        // Pins and analog signals are stored by name rather than by enum value.
                        // The analog lookup uses target index 0.
                        LookupNodeInfo.LookupNameFromNode(_ioPinNode, GasketTargetType.GTT_MC33816, out lookupStr);
                        writer.WriteAttributeString("io_pin_name", lookupStr);
                        break;
                    }
                case ComplexBkpntType.CbcVoltage:
                    {
                        AnalogDataStorageMgr.LookupNameFromAnalogNode(_voltageNode, targetIndex, out lookupStr);
                        writer.WriteAttributeString("signal_name", lookupStr);
                        SetValAndTest(writer);
                        break;
                    }
                case ComplexBkpntType.CbcCurrent:
                    {
                        AnalogDataStorageMgr.LookupNameFromAnalogNode(_currentNode, targetIndex, out lookupStr);
                        writer.WriteAttributeString("signal_name", lookupStr);
                        SetValAndTest(writer);
                        break;
                    }
                default:
                    Gasket.Bug("Missing support, Bkpnt::SaveProject()");
                    break;
            }
        }

        private void SetValAndTest(XmlTextWriter writer)
        {
            string testStr = BkpntLookup.LookupTestStrFromEnum(_valTest);
            writer.WriteAttributeString("test", testStr);
            ProjectFile.SaveXmlDouble(writer, "val", _valDouble);
        }

        /// <summary>
        /// Reads attributes from the reader's current element. An unknown type is reported and
        /// treated as an event breakpoint. The image is set before ChanMask is applied, because the
        /// channel display depends on the type. Lookup failures for pin or signal names return
        /// FAIL, but the rest is still restored.
        /// </summary>
        public PASSFAIL RestoreProject(XmlReader reader)
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            string str = reader.GetAttribute("type");
            ComplexBkpntType type = ComplexBkpntType.CbcEvent;
            try
            {
                type = (ComplexBkpntType)Enum.Parse(typeof(ComplexBkpntType), str, true);
            }
            catch
            {
                Gasket.Info("Invalid complex breakpoint type found: " + str);
            }
            this.ImageIndex = BkpntWindowImages.GetIndex(type, BkpntEnDisDone.Enabled, GetMasterSlave());

            // The image above was built with the master flag from before this read, so a changed
            // flag shows only after the next UpdateImage.
            _isMaster = ProjectFile.ReadXmlBool(reader, true, "is_master");
            _totalHitCount = ProjectFile.ReadXmlInt(reader, 1, "hits");
            int targetIndex = ProjectFile.ReadXmlInt(reader, 0, "target");
            this.TargetIndex = targetIndex;

            uint chanMask = ProjectFile.ReadXmlUint(reader, DEFAULT_ETPU_CHAN_MASK, "etpu_chan_mask");
            this.ChanMask = chanMask;

            switch (type)
            {
                case ComplexBkpntType.CbcSourceLine:
                    {
                        // The previous file is closed first, so a missing or invalid file_name
                        // leaves the breakpoint with no file.
                        _sourceCodeFileName.Close();
                        string att = reader.GetAttribute("file_name");
                        if (AshUtil.IsValidStr(att))
                        {
                            _sourceCodeFileName.Open(att);
                        }

                        _sourceCodeFileLine = ProjectFile.ReadXmlInt(reader, 0, "file_line");
                        break;
                    }
                case ComplexBkpntType.CbcExpression:
                    {
                        _expressionStr = reader.GetAttribute("expression");
                        break;
                    }
                case ComplexBkpntType.CbcVariable:
                    {
                        break;
                    }
                case ComplexBkpntType.CbcEvent:
                    {
                        _hsrEvent = ProjectFile.ReadXmlInt(reader, -1, "hsr");
                        _lsrEvent = ProjectFile.ReadXmlInt(reader, -1, "lsr");
                        _mrlAEvent = ProjectFile.ReadXmlInt(reader, -1, "mrla");
                        _mrlBEvent = ProjectFile.ReadXmlInt(reader, -1, "mrlb");
                        _tdlAEvent = ProjectFile.ReadXmlInt(reader, -1, "tdla");
                        _tdlBEvent = ProjectFile.ReadXmlInt(reader, -1, "tdlb");
                        _flag0Event = ProjectFile.ReadXmlInt(reader, -1, "flag0");
                        _flag1Event = ProjectFile.ReadXmlInt(reader, -1, "flag1");
                        _inputPinEvent = ProjectFile.ReadXmlInt(reader, -1, "inputpin");
                        _outputPinEvent = ProjectFile.ReadXmlInt(reader, -1, "outputpin");
                        break;
                    }
                case ComplexBkpntType.CbcThread:
                    {
                        bool isFirst = true;
                        // Every run of word characters is a token. The first becomes the function
                        // name and the rest become thread names, so "fn:a,b," gives fn with [a,
                        // b]. With an empty function name, ":a,b," makes "a" the function name.
                        // Names containing other characters split into several tokens.
                        System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"[\w]+", System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                        str = reader.GetAttribute("thread");
                        System.Text.RegularExpressions.MatchCollection matches = rx.Matches(str);
                        _threadNames.Clear();
                        foreach (System.Text.RegularExpressions.Match match in matches) {
                            if (isFirst)
                            {
                                _functionName = match.Value;
                            }
                            else
                            {
                                _threadNames.Add(match.Value);
                            }
                            isFirst = false;
                        }
                        break;
                    }
                case ComplexBkpntType.CbcAngle:
                    {
                        GetDoubleValAndTest(reader, 180.5);
                        break;
                    }
                case ComplexBkpntType.CbcInputOutputPin:
                    {
                        _ioPinEvent = ProjectFile.ReadXmlInt(reader, 1, "io_pin_val");
                        if (LookupNodeInfo.LookupNodeFromName(reader.GetAttribute("io_pin_name"), GasketTargetType.GTT_MC33816, out _ioPinNode) != PASSFAIL.PASS)
                        {
                            retVal = PASSFAIL.FAIL;
                        }
                        break;
                    }
                case ComplexBkpntType.CbcVoltage:
                    {
                        GetDoubleValAndTest(reader, 34.23);
                        if (AnalogDataStorageMgr.LookupAnalogNodeFromName(reader.GetAttribute("signal_name"), GasketTargetType.GTT_MC33816, out _voltageNode) != PASSFAIL.PASS)
                        {
                            retVal = PASSFAIL.FAIL;
                        }
                        break;
                    }
                case ComplexBkpntType.CbcCurrent:
                    {
                        GetDoubleValAndTest(reader, 45.86);
                        if (AnalogDataStorageMgr.LookupAnalogNodeFromName(reader.GetAttribute("signal_name"), GasketTargetType.GTT_MC33816, out _currentNode) != PASSFAIL.PASS)
                        {
                            retVal = PASSFAIL.FAIL;
                        }
                        break;
                    }
                default:
                    Gasket.Bug("Missing support, Bkpnt::RestoreProject()");
                    break;
            }// switch
            return retVal;
        }

        /// <summary>
        /// A missing test attribute keeps the current comparison. A missing val takes the per-type
        /// default passed in.
        /// </summary>
        private void GetDoubleValAndTest(XmlReader reader, double defaultVal)
        {
            string str = reader.GetAttribute("test");

            // value
            if (AshUtil.IsValidStr(str))
            {
                _valTest = BkpntLookup.LookupTestEnumFromString(str);
            }
            _valDouble = ProjectFile.ReadXmlDouble(reader, defaultVal, "val");
        }

        // Error Check
        public PASSFAIL Check(out string errorMessage)
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            errorMessage = "";

            ComplexBkpntType type = GetBkpntType();

            _totalHitCount = AshUtil.MinMaxInt(1, _totalHitCount, int.MaxValue);

            if (type == ComplexBkpntType.CbcEvent)
            {
                errorMessage = "All event conditionals are set to 'Don't Care'";
                retVal = ((_hsrEvent >= 0) || (_lsrEvent >= 0) || (_mrlAEvent >= 0) || (_mrlBEvent >= 0) || (_tdlAEvent >= 0) ||
                      (_tdlBEvent >= 0) || (_flag0Event >= 0) || (_flag1Event >= 0) || (_inputPinEvent >= 0) || (_outputPinEvent >= 0)) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            }
            return retVal;
        }

        /// <summary>
        /// Goes through the property, which parses and rewrites the "current/total" column text.
        /// </summary>
        public void DbgIncrementHitCount()
        {
            _currentHitCount++;
        }

        /// <summary>
        /// Type name followed by every column's text, each separated by a comma and two spaces.
        /// </summary>
        public string DbgName
        {
            get
            {
                ComplexBkpntType type = GetBkpntType();
                string str = type.ToString();
                foreach (ListViewItem.ListViewSubItem sub in this.SubItems)
                {
                    str = str + ",  " + sub.Text;
                }
                return str;
            }
        }

        /// <summary>
        /// Returns null when the row is last, is not in a list, or the next row is not a
        /// Breakpoint. A missing ListView throws inside the try and also yields null.
        /// </summary>
        public Breakpoint GetBreakpointBelow()
        {
            Breakpoint retItem = null;
            try
            {
                ListView lv = this.ListView;
                int index = lv.Items.IndexOf(this);
                if ((index >= 0) && (lv.Items.Count > index + 1))
                {
                    retItem = lv.Items[index + 1] as Breakpoint;
                }
            }
            catch {}
            return retItem;
        }

        /// <summary>
        /// Returns null for the first row, for a row outside a list, or when the row above is not a
        /// Breakpoint.
        /// </summary>
        public Breakpoint GetBreakpointAbove()
        {
            Breakpoint retItem = null;
            try
            {
                ListView lv = this.ListView;
                int index = lv.Items.IndexOf(this);
                if ((index >= 1) && (lv.Items.Count > index - 1))
                {
                    retItem = lv.Items[index - 1] as Breakpoint;
                }
            }
            catch { }
            return retItem;
        }

        /// <summary>
        /// Picks the chain-position image from this row's flag and the row below. Expressions are
        /// always OnlyMaster. A master over a slave is TopMaster, and a master over a master, or
        /// with nothing below, is OnlyMaster. A slave over a slave is MiddleSlave; otherwise it is
        /// BottomSlave.
        /// </summary>
        public BkpntMasterSlave GetMasterSlave()
        {
            // Outer
            if (GetBkpntType() == ComplexBkpntType.CbcExpression)
            {
                return BkpntMasterSlave.OnlyMaster;
            }
            else
            {
                Breakpoint nextItem = GetBreakpointBelow();
                // Bottom
                if (nextItem == null)
                {
                    if (_isMaster)
                    {
                        return BkpntMasterSlave.OnlyMaster;
                    }
                    else
                    {
                        return BkpntMasterSlave.BottomSlave;
                    }
                }
                // something below
                else
                {
                    // We're the master, tell the world
                    if (_isMaster)
                    {
                        if (nextItem.IsSlave()) // Rain on our parade
                        {
                            return BkpntMasterSlave.TopMaster;
                        }
                        else // Top master or solo master, set image index accordingly
                        {
                            return BkpntMasterSlave.OnlyMaster;
                        }
                    }
                        // We are a slave, tell the world
                    else
                    {
                        if (nextItem.IsSlave())
                        {
                            return BkpntMasterSlave.MiddleSlave;
                        }
                        else
                        {
                            return BkpntMasterSlave.BottomSlave;
                        }
                    }
                }
            }
        }

        // Get others
        public void ResetHitCount()
        {
            // Clears the current count on the master and every row of its chain, leaving the
            // totals unchanged.
            List<Breakpoint> bkpntList = this.GetMastersBkpntList();
            foreach (Breakpoint bkpnt in bkpntList)
            {
                bkpnt._currentHitCount = 0;
            }
        }

        /// <summary>
        /// Refreshes one row. It may first promote the row to master, then recomputes the state,
        /// position image, hit text, colours and explanation. Only an enabled master switches
        /// between Enabled and Done; slaves keep the state already in their image.
        /// </summary>
        public void UpdateImage()
        {
            if (IsSlave())
            {
                // Iterate up, out
                Breakpoint foundMaster = null;
                // The upward walk stops at the first expression row. A slave directly below an
                // expression, or at the top, finds nothing and becomes a master.
                for (Breakpoint breakpoint = GetBreakpointAbove(); breakpoint != null && breakpoint.IsConditional(); breakpoint = breakpoint.GetBreakpointAbove())
                {
                    foundMaster = breakpoint;
                    // If we found our master we're done. Moving on
                    if (foundMaster.IsMaster())
                    {
                        break;
                    }
                }

                // if we can't find our immediate master we are a solo master
                if (foundMaster == null)
                {
                    _isMaster = true;
                }
            }

            bool isAllHit = IsAllHit();

            ImageInfo imageInfo = BkpntWindowImages.GetImageInfo(ImageIndex);
            BkpntEnDisDone enDisDoneIndex = imageInfo.EnabledDisabledHit;

            if (IsMaster() && !IsDisabled())
            {
                enDisDoneIndex = isAllHit ? BkpntEnDisDone.Done : BkpntEnDisDone.Enabled;
            }
            BkpntMasterSlave mstrSlvVal = this.GetMasterSlave();
            ImageIndex = BkpntWindowImages.GetIndex(imageInfo.Type, enDisDoneIndex, mstrSlvVal);

            _lviHitCount.Text = _currentHitCount.ToString() + "/" + _totalHitCount.ToString();

            // Colour precedence: a disabled master greys the whole chain. Every row in the chain
            // done gives dark red, this row alone done gives yellow, and anything else gives pale
            // green.
            Breakpoint master = GetMaster();
            System.Drawing.Color backGround;
            System.Drawing.Color foreGround;
            if ((master != null) && master.IsDisabled())
            {
                backGround = System.Drawing.Color.Gainsboro;
                foreGround = System.Drawing.Color.Black;
            }
            else if (isAllHit)
            {
                backGround = System.Drawing.Color.DarkRed;
                foreGround = System.Drawing.Color.White;
            }
            else if (HitsDone)
            {
                backGround = System.Drawing.Color.Yellow;
                foreGround = System.Drawing.Color.Black;
            }
        	else
            {
                backGround = System.Drawing.Color.PaleGreen;
                foreGround = System.Drawing.Color.Black;
            }

            _lviExplanation.BackColor = _lviHitCount.BackColor = _lviTarget.BackColor = backGround;
            _lviExplanation.ForeColor = _lviHitCount.ForeColor = _lviTarget.ForeColor = foreGround;

            BackColor = backGround;
            ForeColor = foreGround;

            UpdateExplanation();
        }

        /// <summary>
        /// Collects the master and the consecutive rows below it that resolve to the same master.
        /// The list ends at the next master, since a master is its own master. Rows M1, S, S, M2
        /// give [M1, S, S].
        /// </summary>
        private List<Breakpoint> GetMastersBkpntList()
        {
            List<Breakpoint> bkpnts = new List<Breakpoint>();

            Breakpoint master = GetMaster();
            for (Breakpoint next = master; next != null; next = next.GetBreakpointBelow())
            {
                if (next.GetMaster() != master)
                {
                    break;
                }
                else
                {
                    bkpnts.Add(next);
                }
            }
            return bkpnts;
        }

        public Breakpoint GetLastConditional()
        {
            List<Breakpoint> bkpnts = GetMastersBkpntList();
            // The list always holds at least the master, so the last element exists.
            return bkpnts[bkpnts.Count - 1];
        }

        /// <summary>
        /// True only when every row of the chain has reached its own total. A single unfinished row
        /// keeps the whole chain from being done.
        /// </summary>
        public bool IsAllHit()
        {
            bool done = true;
            List<Breakpoint> bkpnts = GetMastersBkpntList();
            foreach (Breakpoint bkpnt in bkpnts)
            {
                if (!bkpnt.HitsDone)
                {
                    done = false;
                    break;
                }
            }
            return done;
        }

        public bool IsConditional()
        {
            return !IsOuter();
        }

        /// <summary>
        /// True for a conditional row with no row below, or whose next row belongs to a different
        /// master.
        /// </summary>
        public bool IsLastConditional()
        {
            bool isFinal = false;
            if (IsConditional())
            {
                Breakpoint nextBreakpoint = GetBreakpointBelow();
                if (nextBreakpoint == null)
                {
                    isFinal = true;
                }
                else
                {
                    Breakpoint nextHead = nextBreakpoint.GetMaster();
                    Breakpoint thisHead = GetMaster();
                    isFinal = (thisHead != nextHead);
                }
            }
            return isFinal;
        }

        public bool IsOuter()
        {
            return (GetBkpntType() == ComplexBkpntType.CbcExpression);
        }

        public bool IsSlave()
        {
            return !_isMaster;
        }

        public bool IsMaster()
        {
            return _isMaster;
        }

        /// <summary>
        /// Acts on the chain's master, so toggling any row enables or disables the whole group.
        /// Done counts as enabled and is turned off.
        /// </summary>
        public void Toggle()
        {
            Breakpoint master = GetMaster();
            if (master.IsEnabledOrDone())
            {
                master.Disable();
            }
            else
            {
                master.Enable();
            }
        }

        /// <summary>
        /// Re-enabling also resets every hit count in the chain. The position part of the image
        /// comes from this row rather than from the master.
        /// </summary>
        public void Enable()
        {
            Breakpoint master = GetMaster();
            master.ResetHitCount();
            ImageInfo imageInfo = BkpntWindowImages.GetImageInfo(master.ImageIndex);
            master.ImageIndex = BkpntWindowImages.GetIndex(imageInfo.Type, BkpntEnDisDone.Enabled, GetMasterSlave());
        }

        public void Disable()
        {
            Breakpoint master = GetMaster();
            ImageInfo imageInfo = BkpntWindowImages.GetImageInfo(master.ImageIndex);
            master.ImageIndex = BkpntWindowImages.GetIndex(imageInfo.Type, BkpntEnDisDone.Disabled, GetMasterSlave());
        }

        /// <summary>
        /// Both state checks read the master's image, so slave rows report their master's state.
        /// </summary>
        private bool IsEnabledOrDone()
        {
            Breakpoint master = GetMaster();
            ImageInfo imageInfo = BkpntWindowImages.GetImageInfo(master.ImageIndex);
            return (imageInfo.EnabledDisabledHit == BkpntEnDisDone.Enabled || imageInfo.EnabledDisabledHit == BkpntEnDisDone.Done);
        }

        private bool IsDisabled()
        {
            Breakpoint master = GetMaster();
            ImageInfo imageInfo = BkpntWindowImages.GetImageInfo(master.ImageIndex);
            return (imageInfo.EnabledDisabledHit == BkpntEnDisDone.Disabled);
        }

        // Internal
        private void AppendEvent(ref string str, string name, int val)
        {
            if (val >= 0)
            {
                if (str.Length > 0)
                {
                    str = str + " && ";
                }
                str = str + name + "==" + val.ToString();
            }
        }
    }
}

/*
 * Represents one channel row of the waveform window as a button that is added to a parent control
 * and forwards its mouse presses to the owning WaveformWindow. It keeps the channel's identity:
 * target index, node number, instance, waveform type, built-in name and alias. One of the SetTo...
 * methods chooses the channel kind and ends by calling UpdateNodeName, which rebuilds the button
 * text and tooltip from that state, so the fields must be set before it runs. MoveWindow splits
 * each row into a control area left of the scope and a waveform area inside it, and the Y helpers,
 * value-to-pixel mapping and label placement all read those two rectangles. Signal facts such as
 * units, default ranges and availability are looked up in SignalsNames by target index, node
 * number and waveform type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace DevTool
{
    // The subclass of Button that holds all the information about a waveform
    // window channel
    //
    public class WaveformWindowButton : Button
    {
        /// <summary>
        /// Fixed pixel height of the button itself; MoveWindow centres a button of this height on
        /// each row whatever the row's height.
        /// </summary>
        const int CHAN_BUTTON_HEIGHT = 25;

        /// <summary>
        /// Owning window that receives forwarded mouse events and answers selection and auto-range
        /// queries; it stays null when the parameterless constructor is used, which
        /// IsSelectedWaveform checks for.
        /// </summary>
        WaveformWindow _law;

        WAVEFORM_TYPE _waveformType;
        int _targetIndex;       // Which target this waveform is selected from.
        int _nodeNum;           // NODE_NUM for digital and ANALOG_NODE_NUM for analog
        int _instance;          // instance (CLOCK = 0, 1, ...)
        string _builtInName;    // the full name 'Global.VariablePrefix.nodeNum.instance

        string _varBaseName;    // The 'base name' for variables with numeric suffix. UI only.
        List<int> _varSymIndexList;  // Needed for numeric suffix variables.

        string _aliasX;         // user set name
        bool _isVectorOverride; // True if the name shown is from a .vec file.  Designed to replace '_aliasX'
                                //   However, _aliasX might have a different name than what _isVectorOverride is set to.
                                //   If the user set the name away from the _isVectorOverride name, it has precedent.

        uint _eTpuChanStateMask;
        bool _isSnapToETpuChanFlags;

        /// <summary>
        /// Every setup path except SetToDigital forces this flag to true; SetToDigital takes it
        /// from its garvevanEnable argument.
        /// </summary>
        bool _isShowGarvevan;

        bool _isShowGridLines;
        bool _isShowHorizontalCursors;

        /// <summary>
        /// Created in both constructors and never replaced, so GridLines is never null; it holds
        /// the channel's min/max range and supplies grid line formats to GetLabelStr.
        /// </summary>
        WaveformGridLines _gridLines;

        // Rectangles we use for calcualting geometry
        Rectangle _ctrlRect;   // The Y position, top, bottom, should be identical to _waveRect
        // its Left and Right members should be Left = Zero and Right = mLeftEdgeToScopeData - 1.
        // _ctrlRect is written to paint the waveform button.

        Rectangle _waveRect;   // _waveRect's members are _ctrlRect's but modified.

        //---------------------------------------------------------------------------------------------

        public WAVEFORM_TYPE GetWaveformType()
        {
            return _waveformType;
        }

        /// <summary>
        /// All the Is... type properties classify the current _waveformType through SignalsNames,
        /// so they change as soon as a SetTo... method or CopyDataTo assigns a new type.
        /// </summary>
        public bool IsDigital { get { return SignalsNames.IsDigitalWaveform(GetWaveformType()); } }
        public bool IsAnalog { get { return SignalsNames.IsAnalogWaveform(GetWaveformType()); } }

        public bool IsAnalogVoltage { get { return SignalsNames.IsAnalogVoltageWaveform(GetWaveformType()); } }
        public bool IsAnalogCurrent { get { return SignalsNames.IsAnalogCurrentWaveform(GetWaveformType()); } }

        public bool IsVariable { get { return SignalsNames.IsVariableWaveform(GetWaveformType()); } }
        public bool IsDiscreteNormal { get { return SignalsNames.IsVariableNormalWaveform(GetWaveformType()); } }
        public bool IsDiscreteStateMachine { get { return SignalsNames.IsVariableStateMachineWaveform(GetWaveformType()); } }
        public bool IsDiscreteScript { get { return SignalsNames.IsVariableScriptWaveform(GetWaveformType()); } }
        public bool IsDiscreteInternal { get { return SignalsNames.IsVariableInternalWaveform(GetWaveformType()); } }

        public bool IsAnalogOrVariable { get { return IsAnalog || IsVariable; } }

        public bool IsOff { get { return SignalsNames.IsOffWaveform(GetWaveformType()); } }

        /// <summary>
        /// Only analog and variable channels carry a value range; CopyDataTo copies min/max only
        /// when this holds, and digital and off channels get a range of -1,-1.
        /// </summary>
        public bool IsMinMaxSupported { get { return IsAnalog || IsVariable; } }

        // Selected Button
        public bool IsSelectedWaveform { get { return _law != null && _law.IsSelected(this); } }

        public int Instance { get { return _instance; } }

        public string VarBaseName { get { return _varBaseName; } }

        public bool VectorOverride { get { return _isVectorOverride; } }

        public uint ETpuChanStateMask { get { return _eTpuChanStateMask; } }
        public void SetETpuChanStateMask(uint mask) { _eTpuChanStateMask = mask; }
        /// <summary>
        /// 0xBAD1BAD1u is the sentinel for no channel state mask; analog, variable and off channels
        /// always get it, and SetToDigital stores it for most target types.
        /// </summary>
        public bool IsETpuChanStateSupported { get { return _eTpuChanStateMask != 0xBAD1BAD1u; } }
        public void SetToInvalidETpuChanMask() { _eTpuChanStateMask = 0xBAD1BAD1u; }

        public bool IsSnapToETpuChanFlags { get { return _isSnapToETpuChanFlags; } }
        public void SetSnapToETpuChanFlags(bool isEnabled) { _isSnapToETpuChanFlags = isEnabled; }

        public bool IsShowBehaviorVerification { get { return _isShowGarvevan; } }
        public void SetShowGarvevan(bool isEnabled) { _isShowGarvevan = isEnabled; }

        public bool IsShowGridlines { get { return _isShowGridLines; } }
        public void SetShowGridlines(bool isEnabled) { _isShowGridLines = isEnabled; }

        public bool IsShowHorizontalCursors { get { return _isShowHorizontalCursors; } }
        public void SetShowHorizontalCursors(bool isEnabled) { _isShowHorizontalCursors = isEnabled; }

        public WaveformGridLines GridLines { get { return _gridLines; } }

        public Rectangle CtrlRect { get { return _ctrlRect; } }
        public Rectangle WaveRect { get { return _waveRect; } }
        public int WaveformHeight { get { return _waveRect.Height; } }

        //---------------------------------------------------------------------------------------------

        // Default constructor needed for the Visual Studio Window designer
        public WaveformWindowButton()
        {
            // Grid lines are created here as well so designer-built buttons still have a GridLines
            // object; no parent, owner or mouse handlers are set on this path.
            _gridLines = new WaveformGridLines(this);
        }

        // Constructor needed for normal execution
        public WaveformWindowButton(Control ctrl, int instNum, WaveformWindow law)
        {
            // GridLines must exist before Reset runs, because Reset and SetToOff both call into
            // it.
            _gridLines = new WaveformGridLines(this);

            _law = law;
            ctrl.Controls.Add(this);
            MouseDown += new MouseEventHandler(HandleMouseDown);
            MouseUp += new MouseEventHandler(HandleMouseUp);
            // Leaves a freshly built button in the off state with small default rectangles until
            // MoveWindow is called.
            Reset();
        }

        //---------------------------------------------------------------------------------------------

        public void SetToAnalog(int targetIndex, ANALOG_NODE_NUM analogNodeNum, int instance, string builtInName,
                                string aliasName, bool isOverrideMinMax, float min, float max, 
                                bool isShowGridLines, bool isShowHorizontalCursors)
        {
            // The analog waveform type is derived from the unit: the unit is looked up with
            // WAVEFORM_TYPE.Invalid because the type is not known yet, then LookupUnit maps the
            // unit to a waveform type.
            ANALOG_UNIT unit = SignalsNames.GetUnit(targetIndex, analogNodeNum, WAVEFORM_TYPE.Invalid);
            _waveformType = LookupUnit.UnitWaveformType(unit);
            // An unrecognised unit reports the problem and turns the channel off, so none of the
            // other arguments are stored.
            if (_waveformType == WAVEFORM_TYPE.Invalid)
            {
                Gasket.Bug("Invalid analog waveform type encountered while reading env file" + System.Environment.NewLine + "The waveform is being set to 'off' instead.");
                SetToOff();
                return;
            }

            _targetIndex = targetIndex;
            _nodeNum = (int)analogNodeNum;
            _instance = instance;
            _builtInName = builtInName;
            // Passing false keeps any existing vector override flag; SetAlias also runs
            // UpdateNodeName, which runs again at the end once the remaining fields are set.
            SetAlias(aliasName, false);

            _eTpuChanStateMask = 0xBAD1BAD1u;

            _isShowGarvevan  = true;

            _isShowGridLines = isShowGridLines;
            _isShowHorizontalCursors = isShowHorizontalCursors;

            // Without an override the passed min and max are ignored and replaced by the defaults
            // SignalsNames reports for this target, node and type.
            if (isOverrideMinMax == false)
            {
                GetDefaultMinMaxValues(out min, out max);
            }
            _gridLines.SetMinMax(min,max);

            UpdateNodeName();
        }

        public void SetToVariable(int targetIndex, int nodeNum, string baseName, string builtInName,
                                  List<int> varSymIndexList, bool isScript, bool isStateMachine, bool isInternal,
                                  bool isOverrideMinMax, float min, float max,
                                  bool isShowGridLines, bool isShowHorizontalCursors)
        {
            // Flags are tested in the order script, state machine, internal, so the first true one
            // wins; for example isScript and isInternal both true give DiscreteScript, and all
            // false give DiscreteNormal.
            _waveformType = isScript ? WAVEFORM_TYPE.DiscreteScript : (isStateMachine ? WAVEFORM_TYPE.DiscreteStateMachine : (isInternal ? WAVEFORM_TYPE.DiscreteInternal : WAVEFORM_TYPE.DiscreteNormal));

            _targetIndex = targetIndex;
            _nodeNum = nodeNum;
            // Variables always use instance 0; only analog setup stores a caller's instance.
            _instance = 0;
            _builtInName = builtInName;

            _varBaseName = baseName;
            _varSymIndexList = varSymIndexList;

            // Variables never keep an alias, so the label falls back to the built-in name, with an
            // eTPU channel prefix when UpdateNodeName finds one.
            SetAlias("",false);

            _eTpuChanStateMask = 0xBAD1BAD1u;

            _isShowGarvevan = true;

            _isShowGridLines = isShowGridLines;
            _isShowHorizontalCursors = isShowHorizontalCursors;

            if (isOverrideMinMax == false)
            {
                GetDefaultMinMaxValues(out min, out max);
            }
            GridLines.SetMinMax(min, max);

            UpdateNodeName();
        }

        /// <summary>
        /// Digital channels take the state mask and GARVEVAN flag from the caller and always show grid
        /// lines and horizontal cursors.
        /// </summary>
        public void SetToDigital(int targetIndex, NODE_NUM nodeNum, string builtInName, string aliasName, uint ChanStateMask,
                                 bool isSnapToETpuChanFlags, bool garvevanEnable)
        {
            _targetIndex = targetIndex;
            _waveformType = WAVEFORM_TYPE.Digital;
            _nodeNum = (int)nodeNum;
            _instance = 0;
            _builtInName = builtInName;
            SetAlias(aliasName, false);

            // A real mask is kept only when the target is the eTPU simulator or when the target
            // lookup fails; any other target type gets the sentinel, so IsETpuChanStateSupported
            // reports false.
            if (ChanStateMask != 0xBAD1BAD1u)
            {
                string targetName = null;
                GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                PASSFAIL pf = Gasket.GetTarget(targetIndex, ref targetName, ref gtt);
                if (pf != PASSFAIL.FAIL && gtt != GasketTargetType.GTT_SIM_ETPU)
                {
                    ChanStateMask = 0xBAD1BAD1u;
                }
            }
            _eTpuChanStateMask = ChanStateMask;
            _isSnapToETpuChanFlags = isSnapToETpuChanFlags;

            _isShowGarvevan = garvevanEnable;

            _isShowGridLines = true;
            _isShowHorizontalCursors = true;

            // -1,-1 is the range given to every channel without a value scale, digital and off
            // alike.
            GridLines.SetMinMax(-1, -1);

            UpdateNodeName();
        }

        /// <summary>
        /// Only the tooltip is refreshed here; the button text picks up the vector name the next
        /// time UpdateNodeName runs with a valid vector name.
        /// </summary>
        public void ForceVectorOverride()
        {
            _isVectorOverride = true;
            WaveformWindow.MyToolTip.SetToolTip(this, MakeToolTipString());
        }

        public void SetToOff()
        {
            // The off state is marked by target index -1, node INVALID_NODE and the name "[OFF]";
            // alias and vector override are cleared so a later setup call starts without them.
            _targetIndex = -1;
            _nodeNum = (int)NODE_NUM.INVALID_NODE;
            _instance = 0;
            _builtInName = "[OFF]";
            _aliasX = "";
            _waveformType = WAVEFORM_TYPE.Off;

            _eTpuChanStateMask   = 0xBAD1BAD1u;
            _isSnapToETpuChanFlags = false;

            _isShowGarvevan = true;

            _isShowGridLines = true;
            _isShowHorizontalCursors = true;

            _isVectorOverride = false;

            GridLines.SetMinMax(-1, -1);

            UpdateNodeName();
        }

        //---------------------------------------------------------------------------------------------

        void HandleMouseDown(object sender, MouseEventArgs ea)
        {
            // The owning window sees the press before the button takes focus with Select.
            _law.EvMouseDown(sender, ea);
            Select();
        }
        /// <summary>
        /// Only the parameterised constructor hooks these handlers, so _law has been set whenever
        /// they run.
        /// </summary>
        void HandleMouseUp(object sender, MouseEventArgs ea) { _law.EvMouseUp(sender, ea); }

        public void Reset()
        {
            // These fields are given off values before SetToOff, which sets the target index to -1
            // and rebuilds the label.
            _targetIndex = 0;
            _waveformType = WAVEFORM_TYPE.Off;
            _nodeNum = (int)NODE_NUM.INVALID_NODE;
            _isShowGarvevan = true;

            SetToOff();

            // Runs after SetToOff, which had already set the range to -1,-1 through the same
            // GridLines object.
            GridLines.Reset();

            // Until MoveWindow runs, both rectangles sit at the origin with width 1 and height 31,
            // so the Y helpers return values between 0 and 31.
            _ctrlRect = new Rectangle(0, 0, 1, 31);
            _waveRect = new Rectangle(0, 0, 1, 31);
        }

        /// <summary>
        /// Copies identity, names and display options into another button and refreshes its label.
        /// The symbol index list is shared by reference, not duplicated. Instance, vector override,
        /// snap-to-flags, grid line and cursor visibility are not copied.
        /// </summary>
        public void CopyDataTo(WaveformWindowButton sc)
        {
            sc._targetIndex = _targetIndex;
            // SetNodeNum sets the built-in name along with the node number, so the two always move
            // together.
            sc.SetNodeNum(_nodeNum, _builtInName);
            sc._waveformType = _waveformType;
            sc._aliasX = _aliasX;

            // The variable specific data
            sc._varBaseName = _varBaseName;
            sc._varSymIndexList = _varSymIndexList;

            // For analog and variable channels, whatever range GridLines reports as effective is
            // stored on the target with SetMinMax; the override flag returned with it is not
            // passed on, and other types leave the target's range untouched.
            if (IsMinMaxSupported)
            {
                bool isOverride;
                float effectiveMin, effectiveMax;
                GridLines.GetEffectiveMinMax(out isOverride, out effectiveMin, out effectiveMax);
                sc.GridLines.SetMinMax(effectiveMin, effectiveMax);
            }

            sc.SetShowGarvevan(_isShowGarvevan);
            sc._eTpuChanStateMask = _eTpuChanStateMask;
            // Runs last so the label and tooltip use the copied type, names and alias.
            sc.UpdateNodeName();
        }

        public int TargetIndex { get { return _targetIndex; } }
        /// <summary>
        /// Changes only the index; the label and tooltip are not rebuilt.
        /// </summary>
        public void OverrideTargetIndex(int targetIndex) { _targetIndex = targetIndex; }

        public int GetNodeNum() { return _nodeNum; }
        /// <summary>
        /// Does not change the waveform type or rebuild the label and tooltip.
        /// </summary>
        public void SetNodeNum(int nodeNum, string builtInName)
        {
            _nodeNum = nodeNum;
            _builtInName = builtInName;
        }

        public string RawName { get { return _builtInName; } }

        public List<int> VarSymIndexList { get { return _varSymIndexList; } }

        //---------------------------------------------------------------------------------------------
        // The functions below are drawing assist routines.

        public int GetTop() { return _waveRect.Top; }

        public int GetBtm() { return _waveRect.Bottom; }

        /// <summary>
        /// Integer midpoint of the waveform row; for example, top 40 and bottom 71 give 55.
        /// </summary>
        public int GetVerticalMiddle() { return (GetTop() + GetBtm()) / 2; }

        public int GetCtrlHorizontalMiddle()
        {
            // Measured within the control area, which always starts at x 0.
            return _ctrlRect.Width / 2;
        }

        /// <summary>
        /// Inclusive at both ends, and Rectangle.Bottom is Top plus Height, so a row with top 40
        /// and height 31 accepts y from 40 through 71.
        /// </summary>
        public bool IsYInChan(int y) { return (y >= GetTop() && y <= GetBtm()); }

        // Used to position and erase Max and Min Values

        public int GetMinRangeLabelTopEdge() { return _waveRect.Bottom - 10; }
        /// <summary>
        /// Range labels reserve 10 pixels at the bottom and the top of the waveform area.
        /// </summary>
        public int GetMaxRangeLabelBottomEdge() { return _waveRect.Top + 10; }

        /// <summary>
        /// Values are plotted between Top+2 and Bottom-4, and GetYFromVal maps max and min onto
        /// these two edges.
        /// </summary>
        public int GetMaxValuesY() { return GetTop() + 2; }
        public int GetMinValuesY() { return GetBtm() - 4; }

        /// <summary>
        /// Changes only the heights: both tops stay where they are, and the button itself does not
        /// move until MoveWindow.
        /// </summary>
        public void SetWaveformHeight(int height) { _waveRect.Height = height; _ctrlRect.Height = height; }
        //---------------------------------------------------------------------------------------------

        // The x is not important since we are only really moving it in the Y direction.
        // We are updating the left and right rulers, we need to know the size of the window as well.

        public bool MoveWindow(int x, int top, int w, int btm, Rectangle scopeRect, bool isSelected)
        {
            // Height is btm minus top, so each rectangle's Bottom ends up equal to btm.
            int height = btm - top;

            // The control area spans x 0 to scopeRect.Left-1, one pixel short of the scope edge;
            // the waveform area takes the scope's left edge and width with the row's vertical
            // span.
            _ctrlRect = new Rectangle(0, top, (scopeRect.Left - 1), height);
            _waveRect = new Rectangle(scopeRect.Left, top, scopeRect.Width, height);

            // Select the CHAN height here, so that we can center it before changing the height in the
            // next call.  We need to do that to give odd and even waveform heights the same appearance.

            Location = new Point(x, (((top + btm) / 2) - (CHAN_BUTTON_HEIGHT / 2)));
            // Width comes from the caller and height is always CHAN_BUTTON_HEIGHT; for example,
            // top 100 and btm 140 give a midpoint of 120 and a button top of 120 - 12 = 108.
            Size = new Size(w, CHAN_BUTTON_HEIGHT);

            // A button whose lower edge would pass the scope's bottom is hidden rather than
            // clipped; with scope bottom 130, the button at 108 ends at 133 and is hidden.
            if ((Location.Y + CHAN_BUTTON_HEIGHT) > scopeRect.Bottom)
            {
                Visible = false;
            }
            else
            {
                Visible = true;
            }

            return true;
        }

        /// <summary>
        /// Moves a range label and sets its text. Non-analog values are truncated to an int, so 3.9
        /// shows as 3. Analog values use two decimals in the current culture, switching to exponent
        /// form above 100000 or below 1e-6 in magnitude; zero is tested first so it does not fall
        /// into the small case. For example, 0.5 gives 0.50 and 250000 gives 2.50e+005.
        /// </summary>
        public void UpdateOneMinMaxLabel(float val, Label label, int lft, int top, Rectangle drawArea)
        {
            label.Location = new Point(lft, top);
            string str;
            if (!(IsAnalog))
            {
                str = ((int)val).ToString();
            }
            else if (val == 0.0f)
            {
                str = val.ToString("F2");
            }
            else if ((Math.Abs(val) > 100000f)
                     || (Math.Abs(val) < 1e-06f))
            {
                // use scientific notation if the number is really small or really extra big.
                str = val.ToString("e2");
            }
            else
            {
                str = val.ToString("F2");
            }

            // Any unit other than invalid or unitless adds a space and LookupUnit's short name;
            // GetUnit is asked for every type, so whether a suffix appears is decided by
            // SignalsNames.
            ANALOG_UNIT unit = GetUnit();
            switch (unit)
            {
                case ANALOG_UNIT.AU_INVALID:
                case ANALOG_UNIT.AU_UNIT_LESS:
                    break;

                default:
                    str += " ";
                    str += LookupUnit.UnitNameShort(unit);
                    break;
            }

            label.Text = str;
        }

        /// <summary>
        /// Formats a value-scale label. When GridLines supplies a grid line list, it also supplies
        /// the major and minor format strings used here. Otherwise the fallback uses five
        /// significant digits, with exponent form outside the same magnitude range; for example,
        /// 12.345678 gives 12.346 and 0.0000002 gives 2.000e-007.
        /// </summary>
        public string GetLabelStr(float val, bool isMajorFormatStr, bool isIncludeUnit)
        {
            string str;
            List<GridLine> lineList;
            string majorFormat, minorFormat;

            if (GridLines.GetGridLineList(out lineList, out majorFormat, out minorFormat) != PASSFAIL.PASS)
            {
                // Old algorizem

                if (val == 0.0f)
                {
                    str = val.ToString("G5");       // Eliminates the minus sign
                }
                else if ((Math.Abs(val) > 100000f) || (Math.Abs(val) < 1e-06f))
                {
                    // use scientific notation if the number is really small or really extra big.
                    str = val.ToString("e3");
                }
                else
                {
                    str = val.ToString("G5");
                }
            }
            else
            {
                // _gridLines autorange is sending additional valid data.  Use it.

                if (isMajorFormatStr == true)
                {
                    str = val.ToString(majorFormat);
                }
                else  // minor tick
                {
                    str = val.ToString(minorFormat);
                }
            }

            // Same unit suffix rule as UpdateOneMinMaxLabel, applied only when the caller asks for
            // it.
            if (isIncludeUnit)
            {
                ANALOG_UNIT unit = GetUnit();

                switch (unit)
                {
                    case ANALOG_UNIT.AU_INVALID:
                    case ANALOG_UNIT.AU_UNIT_LESS:
                        break;

                    default:
                        str += " ";
                        str += LookupUnit.UnitNameShort(unit);
                        break;
                }
            }

            return str;
        }

        /// <summary>
        /// Fills a rectangle the size of the measured text, truncated to whole pixels, before
        /// drawing, so a previous label at the same spot is covered only as far as the new string
        /// reaches.
        /// </summary>
        public void UpdateOneLabel(Graphics g, Font font, Brush textBrush, Brush textFillBrush, string str, int left, int top)
        {
            SizeF stringSize = g.MeasureString(str, font);

            // Black out the original number
            Rectangle blackRect = new Rectangle(left, top, (int)stringSize.Width, (int)(stringSize.Height));
            g.FillRectangle(textFillBrush, blackRect);

            g.DrawString(str, font, textBrush, left, top);
        }

        // Returns true if an auto range min/max is available for this analog or variable waveform.

        public bool IsEnableAutoRange(AUTO_MIN_MAX autoMinMax)
        {
            bool isValid = false;

            // Only available analog or variable channels ask the owning window; its PASS result
            // decides the answer, and the min and max it returns are discarded.
            if (IsAnalog || IsVariable)
            {
                float min, max;
                if (IsAvailable())
                {
                    if (_law.GetAutoRangeMinMax(TargetIndex, GetNodeNum(), Instance, GetWaveformType(), autoMinMax, out min, out max) == PASSFAIL.PASS)
                    {
                        isValid = true;
                    }
                }
            }
            return isValid;
        }

        // Calculate the Y position that corresponds to a value, given the min and max
        // for the chan

        public PASSFAIL GetYFromVal(float min, float max, float value, out int y)
        {
            // Starts as FAIL: values outside the range are clamped to the top or bottom plot edge
            // but still return FAIL, and only in-range values return PASS.
            PASSFAIL pf = PASSFAIL.FAIL;
            try
            {
                int valueTop = GetMaxValuesY();
                int valueBtm = GetMinValuesY();

                if (value > max)
                {
                    y = valueTop;
                }
                else if (value < min)
                {
                    y = valueBtm;
                }
                else
                {
                    float range = valueBtm - valueTop;  // in Ypixels - absolute value
                    // Linear map with min at the bottom edge and max at the top, since screen y
                    // grows downward. For example, row top 100 and bottom 140 give plot edges 102
                    // and 136 and a range of 34; value 2.5 with min 0 and max 10 gives 136 -
                    // (int)(0.25*34) = 136 - 8 = 128.
                    y = valueBtm - (int)(((value - min) / (max - min)) * range);
                    pf = PASSFAIL.PASS;
                }
            }
            catch (Exception ex)
            {
                // On any exception, y is the row's midpoint and FAIL is returned.
                y = (GetBtm() + GetTop()) / 2;
                Gasket.Bug(ex, 2213190615);
            }

            return pf;
        }

        //---------------------------------------------------------------------------------------------

        // Package the data to a string (for use as a tool tip).

        public string MakeToolTipString()
        {
            // Builds a multi-line description from the signal kind, the target name when the
            // project has several targets, the eTPU channel for variables tied to one, the
            // built-in name and a note about a vector-file name.
            string str = "";

            if (IsOff)
            {
                str = "This waveform is currently off";
            }
            else
            {
                string eTpuChanStr = "";
                Gasket.VariableDataHolder vdh = null;
                if (IsVariable)
                {
                    vdh = SignalsNames.GetWaveformVariableData(this.TargetIndex, GetNodeNum(), GetWaveformType());
                }

                // Only variables fetch variable data, so the eTPU line and the local test apply
                // only to them; a negative ETpuChanNum means no channel.
                if (vdh != null && vdh.ETpuChanNum >= 0)
                {
                    string eTpuChanName = ETpuChannelNames.GetOneETpuChanName(_targetIndex, vdh.ETpuChanNum, ETpuChannelNames.Flavor.Standard);
                    eTpuChanStr = "of eTPU Channel '" + eTpuChanName + "'" + System.Environment.NewLine;
                }

                // A variable counts as local when it is non-static and not tied to an eTPU
                // channel.
                bool isLocal = ((vdh != null) && (vdh.IsStatic == false) && (vdh.ETpuChanNum < 0));

                // Checks run in order, with the state machine, script and internal tests asked of
                // SignalsNames before the plain variable case; a type matching none yields an
                // empty string and a warning.
                string waveType = IsOff ? "an 'Off' signal'"
                                  : IsAnalog ? "an 'Analog signal'"
                                  : IsDigital ? "a 'Digital Signal'"
                                  : IsStateMachineVariable() ? "a 'State Machine's State' variable"
                                  : IsScriptVariable() ? "a 'Script Variable'"
                                  : IsInternalVariable() ? "an 'Internal Target State' variable"
                                  : IsVariable ? (isLocal ? "a local 'Code Variable'" : "a 'Code Variable'")
                                  : "";

                if (AshUtil.IsValidStr(waveType) == false)
                {
                    Gasket.Warning("Invalid signal type, set waveform tool tip." + System.Environment.NewLine +
                                   "This happens when an older simulator opens a newer project" + System.Environment.NewLine +
                                   "that has a not-yet-supported signal visible in the waveform window");
                }

                string fromTargetStr = "";
                if (ProjectFile.IsMultiTarget())
                {
                    string targetName = "";
                    GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                    Gasket.GetTarget(_targetIndex, ref targetName, ref gtt);
                    fromTargetStr = "from target '" + targetName + "'" + System.Environment.NewLine;
                }

                // Shows the built-in name rather than the alias, so the tooltip still identifies a
                // renamed channel.
                str = "This waveform is " + waveType + System.Environment.NewLine + fromTargetStr + eTpuChanStr + "named '" + _builtInName + "'";

                if (_isVectorOverride)
                {
                    str += (System.Environment.NewLine + "assigned a name in the vector file.");
                }
            }

            return str;
        }

        /// <summary>
        /// An empty alias makes the label fall back to the built-in name; passing true also drops
        /// the vector override, so UpdateNodeName will not replace a user-chosen name with the
        /// vector name.
        /// </summary>
        public void SetAlias(string alias, bool isClearVectorOverride)
        {
            _aliasX = alias;
            if (isClearVectorOverride)
            {
                _isVectorOverride = false;
            }
            UpdateNodeName();
        }

        public string GetAlias()
        {
            return _aliasX;
        }

        /// <summary>
        /// Rebuilds the button text from the type, alias and built-in name and refreshes the
        /// tooltip; every setup method ends with it. For digital channels it also reconciles the
        /// alias with the vector file name.
        /// </summary>
        public void UpdateNodeName()
        {
            string name;
            if (IsOff)
            {
                name = "[OFF]";
            }
            else if (IsDigital)
            {
                string vectorName = GetVectorName();

                // For example, built-in name X, alias x and vector name V set the override and
                // change the alias to V. A user alias Y leaves the override as it was, so Y is
                // shown unless the override was already set, in which case V is shown.
                bool isStr = AshUtil.IsValidStr(vectorName);

                // If there was once a vector name here, mark it as such so that we can turn off the vector override later.
                if (AshUtil.StrEqualsCaseIgnore(_aliasX, _builtInName) & isStr)
                {
                    _isVectorOverride = true;
                }

                // If this is a vector overriden waveform, make sure it reflects the correct name
                if (_isVectorOverride & isStr)
                {
                    _aliasX = vectorName;
                }

                if (AshUtil.IsValidStr(vectorName))
                {
                    // Don't replace 'vectorName' with '_aliasX' in the condition below.
                    // The value of '_aliasX' might be a user set up name, in which case it
                    // would not have a match in the vector, and thus assume precedence.
                    if (AshUtil.StrEqualsCaseSensitive(vectorName, _aliasX))
                    {
                        _isVectorOverride = true;
                    }
                }

                // Digital, analog and variable labels all prefer a non-empty alias over the
                // built-in name.
                name = AshUtil.IsValidStr(_aliasX) ? _aliasX : _builtInName;
            }
            else if (IsAnalog)
            {
                name = AshUtil.IsValidStr(_aliasX) ? _aliasX : _builtInName;
            }
            else if (IsVariable)
            {
                name = AshUtil.IsValidStr(_aliasX) ? _aliasX : _builtInName;
                // Variables tied to an eTPU channel get the channel's thin name and a dot in
                // front, so a channel named C and a variable named v give C.v.
                int etpuChanNum = GetETpuChanNumOfVariable();
                if (etpuChanNum >= 0)
                {
                    name = ETpuChannelNames.GetOneETpuChanName(this.TargetIndex, etpuChanNum, ETpuChannelNames.Flavor.Thin)
                         + "." + name;
                }
            }
            else
            {
                // Any other type is labelled INVALID_SIGNAL_TYPE and a warning is raised.
                name = "INVALID_SIGNAL_TYPE";
                Gasket.Warning("Unsupported waveform type, SetNodeName()" + System.Environment.NewLine +
                               "This happens when an older simulator opens a newer project" + System.Environment.NewLine +
                               "that has a not-yet-supported signal visible in the waveform window");
            }

            Text = name;
            // MyToolTip is reached through the WaveformWindow class, so one tooltip object serves
            // every button.
            WaveformWindow.MyToolTip.SetToolTip(this, MakeToolTipString());
        }

        public string GetVectorName()
        {
            // These lookups pass the current target index, node number and type to SignalsNames,
            // so they describe whatever channel the button shows now; an off channel asks with
            // target -1 and node INVALID_NODE.
            return SignalsNames.GetVectorName(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        public int GetETpuChanNumOfVariable()
        {
            return SignalsNames.GetWaveformVariablesETpuChanNum(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        //---------------------------------------------------------------------------------------------

        public void GetDefaultMinMaxValues(out float min, out float max)
        {
            SignalsNames.GetDefaultMinMaxValues(this.TargetIndex, GetNodeNum(), GetWaveformType(), out min, out max);
        }

        public bool IsAvailable()
        {
            return SignalsNames.IsAvailable(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        public ANALOG_UNIT GetUnit()
        {
            // The node number is cast to ANALOG_NODE_NUM for every waveform type, not only analog.
            return SignalsNames.GetUnit(this.TargetIndex, (ANALOG_NODE_NUM)GetNodeNum(), GetWaveformType());
        }

        public DISCRETE_NODE_DATA_TYPES GetVariableDataType()
        {
            return SignalsNames.GetDiscreteDataType(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }
        
        public bool IsScriptVariable()
        {
            return SignalsNames.IsScriptVariable(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        public bool IsStateMachineVariable()
        {
            return SignalsNames.IsStateMachineVariable(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        public bool IsInternalVariable()
        {
            return SignalsNames.IsInternalVariable(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }


        public List<int> GetSymbolSymPath()
        {
            // Passes whether this is a variable in place of the waveform type.
            return SignalsNames.GetSymbolSymPath(this.TargetIndex, GetNodeNum(),
                                                 IsVariable);
        }

        //---------------------------------------------------------------------------------------------

        public bool IsGarvevanSupported()
        {
            return SignalsNames.IsGarvevanSupported(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }

        public bool IsChanMaskSupported()
        {
            return SignalsNames.IsChanMaskSupported(this.TargetIndex, GetNodeNum(), GetWaveformType());
        }
        
        //---------------------------------------------------------------------------------------------

        public void MinimizeButtonMovement(int oldButtonTop)
        {
            // The old top is given to AshUtil.MinMaxInt, with the row top as the lower bound and
            // the row bottom minus the button height as the upper bound, so the button stays
            // inside its row.
            int newTop = GetTop();
            int newBtm = GetBtm() - this.Height;
            int btnY = AshUtil.MinMaxInt(newTop, oldButtonTop, newBtm);
            Top = btnY;
        }

        public Point CenterMouseInButton(TabPage tabPage)
        {
            // The button's centre in its parent's coordinates is converted through tabPage to
            // screen coordinates, because Cursor.Position works in screen space.
            int x = (Left + Right) / 2;
            int y = Top + Height / 2;
            Point p = new Point(x, y);

            p = tabPage.PointToScreen(p);
            // Moves the actual mouse pointer, and returns the screen point it was moved to.
            Cursor.Position = p;

            return p;
        }

        //---------------------------------------------------------------------------------------------
    }
}

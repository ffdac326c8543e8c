/*
 * Builds one button per scope channel, placed beside its trace, with two labels showing the
 * channel's top and bottom values. Owner code creates it with the parent control and window, fills
 * its properties, calls SetNodeName for caption and tooltip, then MoveWindow to lay it out.
 * MoveWindow stores the vertical span that IsYInChan and GetValFromY later read. GetRange picks
 * the override range when one is set and the defaults otherwise, and both the labels and the
 * Y-to-value mapping go through it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace DevTool
{
    /// <summary>
    /// The parameterless constructor leaves the labels and tooltip null, so Reset, SetNodeName and
    /// UpdateRangeLabels only work on instances built with the three-argument constructor.
    /// </summary>
    public class Scope_Chan_List: Button
    {
        /// <summary>
        /// Fixed pixel height of the button; MoveWindow centres it on the channel's vertical span.
        /// </summary>
        private const int CHAN_BUTTON_HEIGHT = 25;

        private LogicAnalyzerWindow _law;
        private Int32 _scopeNum;

        /// <summary>
        /// Passed to Gasket.GetTarget and GetETpuChannelName when the tooltip is built; 0 after
        /// Reset.
        /// </summary>
        private Int32 _targetIndex;

        private bool _isAnalog;
        private bool _isDiscrete;

        private string _rawName;
        private string _alias;
        private ToolTip _fullChanName;

        private bool _unavailable;
        
        private DISCRETE_NODE_DATA_TYPES _dataType;
        
        private string _baseName;
        private Int32 _channelHint;
        /// <summary>
        /// CopyDataTo gives the copy its own list, so later edits to one path do not reach the
        /// other.
        /// </summary>
        private List<int> _symPath;

        /// <summary>
        /// 128 after Reset; this class only stores and copies it.
        /// </summary>
        private Int32 _nodeNum;

        /// <summary>
        /// Pixel geometry from the last MoveWindow: _top and _btm bound the trace, while _x and
        /// _width place the range labels to the right of the button.
        /// </summary>
        private Int32 _x,_top,_btm,_width;
        private Int32 _minHeight;

        private string _unitName;
        private float _defaultMinValue, _defaultMaxValue;

        /// <summary>
        /// When true, GetRange returns the override pair instead of the defaults.
        /// </summary>
        private bool _overrideRange;
        private float _overrideMinValue, _overrideMaxValue;

        private bool _garvevanEnable;
        /// <summary>
        /// 0xff after Reset; this class only stores and copies it.
        /// </summary>
        private UInt32 _chanStateMask;

        // The label which specifies the max value of this channel
        private Label _maxValLabel;

        // The label which specifies the min value of this channel
        private Label _minValLabel;

		public Scope_Chan_List()
		{
		}

        /// <summary>
        /// Adds the button and both labels to ctrl, so they share its coordinate space. Mouse moves
        /// over a label go straight to the window's handler, and presses are translated first by
        /// RangeLabelMouseDown.
        /// </summary>
        public Scope_Chan_List(Control ctrl, Int32 instNum, LogicAnalyzerWindow law)
        {
            _law = law;
            _scopeNum = instNum;
            ctrl.Controls.Add(this);

            _maxValLabel = new Label();
            _minValLabel = new Label();

            _maxValLabel.MouseMove += new MouseEventHandler(_law.EvMouseMove);
            _minValLabel.MouseMove += new MouseEventHandler(_law.EvMouseMove);
            _maxValLabel.MouseDown += new MouseEventHandler(RangeLabelMouseDown);
            _minValLabel.MouseDown += new MouseEventHandler(RangeLabelMouseDown);
            
            ctrl.Controls.Add(_maxValLabel);
            ctrl.Controls.Add(_minValLabel);
            
            _fullChanName = new ToolTip();

            // Must come after the labels and tooltip are created, because Reset writes to both.
            Reset();
        }

        private void RangeLabelMouseDown(Object sender, MouseEventArgs ea)
        {
            // Converts the press from label coordinates to tab-page coordinates through screen
            // coordinates, then replays it as a press on the tab page itself; e.g. (3,4) on a
            // label whose corner sits at (200,50) on the tab page becomes (203,54).
            Point absScreenCoords = ((Label)sender).PointToScreen(ea.Location);
            Point subCClient = _law._tabPage.PointToClient(absScreenCoords);
            MouseEventArgs ea2 = new MouseEventArgs(ea.Button, ea.Clicks, subCClient.X, subCClient.Y, ea.Delta);

            this._law.EvMouseDown(_law._tabPage, ea2);
        }

        /// <summary>
        /// Returns the channel to its unassigned state: neither analog nor discrete, labels hidden,
        /// no override, and caption "[OFF]". Default range and unit name are left unchanged.
        /// </summary>
        public void Reset()
        {
            _targetIndex = 0;
            _isAnalog = false;
            _isDiscrete = false;
            _unavailable = true;

            _dataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
            _baseName = null;
            _channelHint = -1;
            _symPath = null;

            _nodeNum = 128;

            _garvevanEnable = true;
            _chanStateMask = 0xff;
            SetNodeName("[OFF]", "[OFF]");

            _maxValLabel.Visible = false;
            _minValLabel.Visible = false;
            _maxValLabel.BackColor = Color.Transparent;
            _minValLabel.BackColor = Color.Transparent;
            // One font line plus 2 pixels; GetMaxRangeLabelBottomEdge depends on this height.
            _maxValLabel.Height = _maxValLabel.Font.Height + 2;
            _minValLabel.Height = _minValLabel.Font.Height + 2;
            
            _overrideRange = false;
            _minHeight = 31;
        }

        /// <summary>
        /// Copies every setting into sc, whose labels must already exist. Caption and tooltip are
        /// not rebuilt, and the button's position does not move. IsDiscrete is set after IsAnalog,
        /// and both setters change label visibility, so an analog source leaves sc's labels hidden
        /// until UpdateRangeLabels runs.
        /// </summary>
        public void CopyDataTo(Scope_Chan_List sc)
        {
            sc._scopeNum = _scopeNum;
            
            sc.TargetIndex = _targetIndex;
            sc.IsAnalog = _isAnalog;
            sc.IsDiscrete = _isDiscrete;
            sc.RawName = _rawName;
            sc.Alias = _alias;
            sc.Unavailable = _unavailable;
            sc.DataType = _dataType;
            sc.SymbolBaseName = _baseName;
            sc.SymbolChannelHint = _channelHint;

            // A null path stays null; otherwise sc gets a fresh list holding the same values in
            // the same order.
            if (_symPath == null)
            {
                sc._symPath = null;
            }
            else
            {
                sc._symPath = new List<int>();

                foreach (int x in _symPath)
                {
                    sc._symPath.Add(x);
                }
            }

            sc.UnitName = _unitName;
            sc.DefaultMinValue = _defaultMinValue;
            sc.DefaultMaxValue = _defaultMaxValue;
            sc.OverrideRange = _overrideRange;
            // Override values are copied only while the override is on; SetOverrideRange takes the
            // maximum first.
            if (_overrideRange)
            {
                sc.SetOverrideRange(_overrideMaxValue, _overrideMinValue);
            }
            
            sc.SetNodeNum(_nodeNum);

            sc._x = _x;
            sc._top = _top;
            sc._btm = _btm;
            sc._width = _width;
            sc.MinHeight = _minHeight;
            sc.GarvevanEnable = _garvevanEnable;
            sc.ChanStateMask = _chanStateMask;
        }

        /// <summary>
        /// "[OFF]" is shown as is, with an empty tooltip. Otherwise the caption is the alias and
        /// the tooltip is a dotted path, so kind, target index and channel hint must be set before
        /// this call.
        /// </summary>
        public void SetNodeName(string rawname, string alias)
        {
            _rawName = rawname;
            _alias = alias;

            if (rawname == "[OFF]")
            {
                Text = rawname;
                _fullChanName.SetToolTip(this, "");
                return;
            }

            Text = alias;

            string chan = "";
            string name = "";

            GasketTargetType gtType = GasketTargetType.GTT_INVALID;
            // The target name becomes the first segment only when GetTarget returns 0; otherwise
            // the path starts at the kind.
            if (Gasket.GetTarget(_targetIndex, ref name, ref gtType) == 0)
            {
                chan += name + ".";
            }

            // Analog takes precedence when both flags are set.
            if (_isAnalog)
            {
                chan += "analog.";
            }
            else if (_isDiscrete)
            {
                chan += "discrete.";
            }
            else
            {
                chan += "digital.";
            }

            // A hint of -1, as after Reset, adds no channel segment; e.g. a discrete channel with
            // hint 3 gives target.discrete.channelname.rawname.
            if (_isDiscrete && _channelHint >= 0)
            {
                string eTpuChannelName = _law.GetETpuChannelName(_targetIndex, _channelHint);

                chan += eTpuChannelName + ".";
            }

            chan += rawname;

            _fullChanName.SetToolTip(this, chan);
        }

        public Int32 TargetIndex
        {
            get
            {
                return _targetIndex;
            }
            set
            {
                _targetIndex = value;
            }
        }

        public Int32 GetNodeNum()
        {
            return _nodeNum;
        }
        public void SetNodeNum(Int32 n)
        {
            _nodeNum = n;
        }

        public Int32 GetScopeNum()
        {
            return _scopeNum;
        }
        
        public String RawName
        {
            get
            {
                return _rawName;
            }
            set
            {
                _rawName = value;
            }
        }

        public String Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
            }
        }
        
        public Int32 GetTop()
        {
            return _top;
        }

        public Int32 GetBtm()
        {
            return _btm;
        }

        /// <summary>
        /// Both ends are inclusive.
        /// </summary>
        public bool IsYInChan(Int32 y)
        {
            return ((y >= _top) && (y <= _btm));
        }

        /// <summary>
        /// Maps a pixel row to a value by linear interpolation over the current range; val is left
        /// untouched on failure. Example: _top 100, _btm 200, range 0 to 5: y 150 gives fraction
        /// 0.5 and value 2.5, and y 200 gives 0.
        /// </summary>
        public PASSFAIL GetValFromY(Int32 y, ref float val)
        {
            float maxv, minv;
                
            if (!IsAnalog)
                return PASSFAIL.FAIL;

            if (!IsYInChan(y))
                return PASSFAIL.FAIL;

            // 'y' is between the top and bottom
            float deltaY = _btm - _top;
            // Stops a division by zero when top equals bottom.
            if (deltaY < 1)
                return PASSFAIL.FAIL;

            // Normalize (0 at bottom of chan, 1. at top)
            float yNorm = _btm - y;
            float fraction = yNorm / deltaY;

            GetRange(out maxv, out minv);
            val = minv + (fraction * (maxv - minv));

            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Setting this also shows or hides both range labels, and IsDiscrete does the same, so
        /// whichever setter runs last decides their visibility.
        /// </summary>
        public bool IsAnalog
        {
            get
            {
                return _isAnalog;
            }
            set
            {
                _isAnalog = value;
                if (_maxValLabel != null)
                {
                    _maxValLabel.Visible = _minValLabel.Visible = value;
                }
            }
        }

        public bool IsDiscrete
        {
            get
            {
                return _isDiscrete;
            }
            set
            {
                _isDiscrete = value;
                if (_maxValLabel != null)
                {
                    _maxValLabel.Visible = _minValLabel.Visible = value;
                }
            }
        }

        public bool Unavailable
        {
            get
            {
                return _unavailable;
            }
            set
            {
                _unavailable = value;
            }
        }

        public DISCRETE_NODE_DATA_TYPES DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        public string SymbolBaseName
        {
            get
            {
                return _baseName;
            }
            set
            {
                _baseName = value;
            }
        }

        public List<int> SymbolSymPath
        {
            get
            {
                return _symPath;
            }
            set
            {
                _symPath = value;
            }
        }

        public int SymbolChannelHint
        {
            get
            {
                return _channelHint;
            }
            set
            {
                _channelHint = value;
            }
        }

        public float DefaultMinValue
        {
            get
            {
                return _defaultMinValue;
            }
            set
            {
                _defaultMinValue = value;
            }
        }

        public float DefaultMaxValue
        {
            get
            {
                return _defaultMaxValue;
            }
            set
            {
                _defaultMaxValue = value;
            }
        }

        public bool OverrideRange
        {
            get
            {
                return _overrideRange;
            }
            set
            {
                _overrideRange = value;
            }
        }

        public float OverrideMinValue
        {
            get
            {
                return _overrideMinValue;
            }
            set
            {
                _overrideMinValue = value;
            }
        }

        public float OverrideMaxValue
        {
            get
            {
                return _overrideMaxValue;
            }
            set
            {
                _overrideMaxValue = value;
            }
        }
        
        public string UnitName
        {
            get
            {
                return _unitName;
            }
            set
            {
                _unitName = value;
            }
        }

        public int MinHeight
        {
            get
            {
                return _minHeight;
            }

            set
            {
                _minHeight = value;
            }
        }

        public bool GarvevanEnable
        {
            get
            {
                return _garvevanEnable;
            }

            set
            {
                _garvevanEnable = value;
            }
        }


        public UInt32 ChanStateMask
        {
            get
            {
                return _chanStateMask;
            }
            set
            {
                _chanStateMask = value;
            }
        }

        /// <summary>
        /// Stores the span, then centres the button on it; e.g. top 100 and btm 160 put the button
        /// at y 130 - 12 = 118. Always returns true.
        /// </summary>
        public bool MoveWindow(Int32 x, Int32 top, Int32 w, Int32 btm, Rectangle scopeRect)
        {
            _x = x;
            _top = top;
            _btm = btm;
            _width = w;

            Location = new Point(x, (top + btm) / 2 - CHAN_BUTTON_HEIGHT / 2);
            Size = new Size(w, CHAN_BUTTON_HEIGHT);

            // Only the button is hidden when its bottom would pass the scope area; the labels are
            // still refreshed below.
            if (Location.Y + CHAN_BUTTON_HEIGHT > scopeRect.Bottom)
            {
                Visible = false;
            }
            else
            {
                Visible = true;
            }

            UpdateRangeLabels();

            return true;
        }

        /// <summary>
        /// Places the max label 10 px right of the button at _top + 2, and the min label so that
        /// its top sits 2 px plus one font height above _btm. Channels that are neither analog nor
        /// discrete leave the labels as they were.
        /// </summary>
        public void UpdateRangeLabels()
        {
            if (_isAnalog)
            {
                float maxv, minv;

                GetRange(out maxv, out minv);
                // Analog values always show two decimals and the unit name.
                _maxValLabel.Text = maxv.ToString("F2") + " " + _unitName;
                _maxValLabel.Location = new Point(_x + _width + 10, _top + 2);
                _maxValLabel.Visible = true;
                _minValLabel.Text = minv.ToString("F2") + " " + _unitName;
                _minValLabel.Location = new Point(_x + _width + 10, _btm - 2 - _minValLabel.Font.Height);
                _minValLabel.Visible = true;
            }
            else if (_isDiscrete)
            {
                float maxv, minv;

                GetRange(out maxv, out minv);

                if (_dataType == DISCRETE_NODE_DATA_TYPES.DN_Float)
                {
                    _maxValLabel.Text = maxv.ToString("F2");
                }
                else
                {
                    // Non-float discrete values are cast, which truncates toward zero: 3.9 shows
                    // as 3, and -3.9 as -3.
                    _maxValLabel.Text = ((Int32)maxv).ToString();
                }

                _maxValLabel.Location = new Point(_x + _width + 10, _top + 2);
                _maxValLabel.Visible = true;


                if (_dataType == DISCRETE_NODE_DATA_TYPES.DN_Float)
                {
                    _minValLabel.Text = minv.ToString("F2");
                }
                else
                {
                    _minValLabel.Text = ((Int32)minv).ToString();
                }

                _minValLabel.Location = new Point(_x + _width + 10, _btm - 2 - _minValLabel.Font.Height);
                _minValLabel.Visible = true;

            }
        }

        public void HideRangeValues()
        {
            _maxValLabel.Visible = false;
            _minValLabel.Visible = false;
        }

        /// <summary>
        /// Both edge getters read label positions in the parent's coordinates, so they are only
        /// current after UpdateRangeLabels has placed the labels.
        /// </summary>
        public Int32 GetMinRangeLabelTopEdge()
        {
            return _minValLabel.Location.Y;
        }

        public Int32 GetMaxRangeLabelBottomEdge()
        {
            return _maxValLabel.Location.Y + _maxValLabel.Height;
        }

        public void GetRange(out float maxv, out float minv)
        {
            if (_overrideRange)
            {
                maxv = _overrideMaxValue;
                minv = _overrideMinValue;
                return;
            }

            maxv = _defaultMaxValue;
            minv = _defaultMinValue;
        }

        /// <summary>
        /// Takes the maximum first, and switching the override on makes GetRange use these values
        /// from then on.
        /// </summary>
        public void SetOverrideRange(float maxv, float minv)
        {
            _overrideMinValue = minv;
            _overrideMaxValue = maxv;
            _overrideRange = true;
        }

        /// <summary>
        /// Returns the stored pair even while the override is off.
        /// </summary>
        public void GetOverrideRange(out float maxv, out float minv)
        {
            minv = _overrideMinValue;
            maxv = _overrideMaxValue;
        }
    }
}

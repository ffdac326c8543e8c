/*
 * Holds one signal in the waveform tree: its target and node number, waveform type, names, value
 * range, eTPU channel mask and display flags, all fixed at construction and partly changeable
 * through setters. Display text comes from SetText, which chooses between the scope name, the
 * vector name and the raw name, and runs again whenever SetNewScopeName or RemoveAlias changes the
 * scope name. The type checks hand WaveformType to SignalsNames, and the constructor uses the same
 * checks once to choose the tree image. The IsOverriden methods compare current values with fixed
 * values or SignalsNames defaults, so callers can tell which settings differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevTool
{
    [Serializable]
    public class WaveformTreeNode : TreeNode
    {
        public WaveformTreeNode(int targetIndex,
                                GasketTargetType targetType,
                                int nodeNum,
                                int instance,
                                WAVEFORM_TYPE type,
                                string rawName,
                                string scopeName,
                                string vectorName,
                                string varBaseName,
                                List<int> varSymIndexList,
                                float min,
                                float max,
                                uint eTpuChanStateMask,
                                bool isSnapToETpuChanFlags,
                                bool isShowGarvevan,
                                bool isShowGridLines,
                                bool isShowHorizontalCursors ) : base(rawName)
        {
            if (nodeNum == 45)
            {
                _dbgWaveformTreeNode = this;
                _bkpnt++;
            }

            _targetIndex = targetIndex;
            _targetType = targetType;
            NodeNum = nodeNum;
            Instance = instance;
            _rawName = rawName;
            _scopeName = scopeName;
            _vectorName = vectorName;
            _varBaseName = varBaseName;
            _varSymIndexList = varSymIndexList;
            WaveformType = type;

            _min = min;
            _max = max;

            _eTpuChanStateMask = eTpuChanStateMask;
            _isSnapToETpuChanFlags = isSnapToETpuChanFlags;

            _isShowGarvevan = isShowGarvevan;
            _isShowGridLines = isShowGridLines;
            _isShowHorizontalCursors = isShowHorizontalCursors;

            // SetText must run after all three names are stored, since it reads each of them; the
            // back colour prefers a scope name over a vector name and stays unchanged when neither
            // is valid.
            SetText();
            if( AshUtil.IsValidStr( scopeName ) )
                BackColor = Lookup.ColorWaveformSignalUsed;
            else if( AshUtil.IsValidStr( vectorName ) )
                BackColor = Lookup.ColorWaveformSignalVector;

            // The first matching test wins, so an off waveform gets the off image whatever else it
            // matches. Script and normal variables share one image, and state-machine and internal
            // variables share another.
            WaveformTreeNodeImage image = IsOff ? WaveformTreeNodeImage.OFF :
                                          IsAnalogCurrent ? WaveformTreeNodeImage.Current :
                                          IsAnalogVoltage ? WaveformTreeNodeImage.Voltage :
                                          IsAnalogAngle ? WaveformTreeNodeImage.Angle :
                                          IsDigital ? WaveformTreeNodeImage.Digital :
                                          IsVariableNormal ? WaveformTreeNodeImage.Watch :
                                          IsVariableScript ? WaveformTreeNodeImage.Watch :
                                          IsVariableStateMachine ? WaveformTreeNodeImage.stateMachine :
                                          IsVariableInternal ? WaveformTreeNodeImage.stateMachine :
                                          WaveformTreeNodeImage.Invalid;
            // A type that matches none of the tests is reported through Gasket.Bug and still gets
            // the Invalid image index.
            if( image == WaveformTreeNodeImage.Invalid )
                Gasket.Bug( "unsupported image for a waveform type" );
            ImageIndex = (int)image;
            SelectedImageIndex = (int)image;
        }

        /// <summary>
        /// The form the logic-analyzer channel dialog builds its tree with: a name shown as is and
        /// a node number (-1 for group nodes); the dialog sets the flags below itself.
        /// </summary>
        public WaveformTreeNode(string name, int nodeNum) : base(name)
        {
            _rawName = name;
            _userName = name;
            NodeNum = nodeNum;
        }

        public bool _nonSelectable;
        public bool _isETpuIONode;
        public bool _isAnalog;
        public bool _isDiscrete;
        public bool _vectorOverride;
        public bool _userOverride;
        public string _userName;

        protected WaveformTreeNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {

        }

        static int _bkpnt = 0;
        private readonly int _targetIndex;
        public GasketTargetType _targetType;
        public int TargetIndex { get { return _targetIndex; } }

        public int NodeNum { get; }
        /// <summary>
        /// Both views reinterpret the same NodeNum; the digital one is only used below when
        /// IsDigital holds, and the analog one when asking SignalsNames for a unit.
        /// </summary>
        public NODE_NUM DigitalNodeNum {  get { return (NODE_NUM)NodeNum; } }
        public ANALOG_NODE_NUM AnalogNodeNum { get { return (ANALOG_NODE_NUM)NodeNum; } }
        public int Instance { get; }
        public string _rawName;
        public string RawName { get { return _rawName; } }
        private string _scopeName;
        public string ScopeName { get { return _scopeName; } }
        /// <summary>
        /// Write-only and does not refresh Text, unlike SetNewScopeName, so the shown label keeps
        /// its previous value.
        /// </summary>
        public string SetTempScopeName { set { _scopeName = value; } }
        public bool IsScopeNameValid() { return AshUtil.IsValidStr( _scopeName ); }


        /// <summary>
        /// Comparisons ignore case, e.g. raw 'PIN3', vector 'INJ1': scope 'Injector1' is aliased,
        /// but scope 'inj1' or 'pin3' is not.
        /// </summary>
        public bool IsAliased()
        {
            return AshUtil.IsValidStr( _scopeName) && 
                    !AshUtil.StrEqualsCaseIgnore( _scopeName, _vectorName) && 
                    !AshUtil.StrEqualsCaseIgnore( _scopeName, _rawName);
        }

        /// <summary>
        /// Falls back to the vector name when one exists, else to the raw name, then refreshes
        /// Text; a node that is not aliased is left untouched.
        /// </summary>
        public void RemoveAlias()
        {
            if( IsAliased() )
            {
                if( IsVectorOverrideAvailable() )
                    _scopeName = _vectorName;
                else
                    _scopeName = _rawName;

                SetText();
            }
        }

        private readonly string _vectorName;
        public string VectorName { get { return _vectorName; } }
        /// <summary>
        /// Case-sensitive, unlike IsAliased, so a scope name that differs from the vector name only
        /// in case is neither an alias nor the vector override.
        /// </summary>
        public bool IsVectorOverrideUsed() { return AshUtil.StrEqualsCaseSensitive( _vectorName, _scopeName ); }
        public bool IsVectorOverrideAvailable() { return AshUtil.IsValidStr( _vectorName ); }

        private readonly string _varBaseName;
        public string VarBaseName { get { return _varBaseName; } }
        private readonly List<int> _varSymIndexList;
        public List<int> VarSymIndexList { get { return _varSymIndexList; } }

        public WAVEFORM_TYPE WaveformType { get; }

        private float _min;
        private float _max;
        public float Min { get { return _min; } }
        public float Max { get { return _max; } }
        /// <summary>
        /// Stores both limits as given; IsOverridenMinMax later compares them with the SignalsNames
        /// defaults.
        /// </summary>
        public void SetMinMax( bool isOverrideMinMax, float min, float max )
        {
            _min = min;
            _max = max;
        }

        private uint _eTpuChanStateMask;
        public uint ETpuChanStateMask { get { return _eTpuChanStateMask; } }
        public void SetETpuChanStateMask(uint val ) {  _eTpuChanStateMask = val; }

        private bool _isSnapToETpuChanFlags;
        public bool IsSnapToETpuChanFlags { get { return _isSnapToETpuChanFlags; } }
        public void SetSnapToETpuChanFlags(bool isEnabled) { _isSnapToETpuChanFlags = isEnabled; }

        private bool _isShowGarvevan;
        public bool IsShowGarvevan  { get { return _isShowGarvevan; } }
        public void SetShowGarvevan(bool isEnabled) { _isShowGarvevan = isEnabled; }

        private bool _isShowGridLines;
        public bool IsShowGridlines { get { return _isShowGridLines; } }
        public void SetShowGridlines(bool isEnabled) { _isShowGridLines = isEnabled; }

        private bool _isShowHorizontalCursors;
        public bool IsShowHorizontalCursors { get { return _isShowHorizontalCursors; } }
        public void SetShowHorizontalCursors(bool isEnabled) { _isShowHorizontalCursors = isEnabled; }

        public bool IsDigital { get { return SignalsNames.IsDigitalWaveform( WaveformType ); } }
        public bool IsAnalog { get { return SignalsNames.IsAnalogWaveform( WaveformType ); } }
        public bool IsAnalogVoltage { get { return SignalsNames.IsAnalogVoltageWaveform( WaveformType ); } }
        public bool IsAnalogCurrent { get { return SignalsNames.IsAnalogCurrentWaveform( WaveformType ); } }
        public bool IsAnalogAngle { get { return SignalsNames.IsAnalogAngleWaveform( WaveformType ); } }
        public bool IsVariable { get { return SignalsNames.IsVariableWaveform( WaveformType ); } }
        public bool IsVariableNormal { get { return SignalsNames.IsVariableNormalWaveform( WaveformType ); } }
        public bool IsVariableStateMachine { get { return SignalsNames.IsVariableStateMachineWaveform( WaveformType ); } }
        public bool IsVariableScript { get { return SignalsNames.IsVariableScriptWaveform( WaveformType ); } }
        public bool IsVariableInternal { get { return SignalsNames.IsVariableInternalWaveform( WaveformType ); } }
        public bool IsOff { get { return SignalsNames.IsOffWaveform( WaveformType ); } }

        public bool IsMinMaxSupported { get { return IsAnalog || IsVariable; } }

        /// <summary>
        /// Case-sensitive, so scope 'pin3' with raw 'PIN3' counts as overridden here while
        /// IsAliased reports false.
        /// </summary>
        public bool IsOverridenScopeName { get { return AshUtil.IsValidStr( _scopeName ) && !AshUtil.StrEqualsCaseSensitive( RawName, ScopeName ); } }

        public void SetNewScopeName( string newScopeName )
        {
            _scopeName = newScopeName;
            SetText();
        }

        /// <summary>
        /// Priority: the vector name when it is the one in use, then any valid scope name, then a
        /// valid vector name. With none of these, Text keeps its earlier value, the raw name at
        /// first.
        /// </summary>
        private void SetText()
        {
            if( IsVectorOverrideUsed() )
                Text = _vectorName;
            else if( AshUtil.IsValidStr( _scopeName) )
                Text = _scopeName;
            else if( AshUtil.IsValidStr( _vectorName ))
                Text = _vectorName;

            // Non-variable signals show the raw name in brackets when it differs from the label,
            // e.g. scope 'Injector1' with raw 'PIN3' shows 'Injector1 [PIN3]'.
            if( !IsVariable && !AshUtil.StrEqualsCaseSensitive( Text, _rawName ) && !IsVariable )
                Text = Text + " [" + _rawName + "]";
        }

        public bool IsOverridenMinMax()
        {
            bool is_overriden = false;
            // Only analog and variable signals can report an override; all other types return
            // false without asking SignalsNames.
            if( IsAnalog || IsVariable )
            {
                SignalsNames.GetDefaultMinMaxValues( TargetIndex, NodeNum, WaveformType, out float def_min, out float def_max );
                // Exact float comparison, so any stored value other than the default bits, however
                // close, counts as overridden.
                is_overriden = (_min != def_min) || (_max != def_max);
            }
            return is_overriden;
        }
        public bool IsOverridenETpuChanMask()
        {
            // The mask counts as overridden unless it holds one of these two fixed values.
            return _eTpuChanStateMask != 0xBAD1BAD1u && _eTpuChanStateMask != 0xFFu;
        }
        /// <summary>
        /// Showing GARVEVAN is the state that is not overridden, so only a cleared flag reports an
        /// override.
        /// </summary>
        public bool IsOverridenViewGarvevan() { return !_isShowGarvevan; }

        public bool IsAvailable() { return SignalsNames.IsAvailable( TargetIndex, NodeNum, WaveformType ); }

        /// <summary>
        /// Non-digital signals return false without consulting the options dialog's pin test.
        /// </summary>
        public bool IsETpuIONodeNotIncludingTcr2() { return IsDigital && WaveformSignalOptionsDlg.IsETpuInputOrOutputPin( _targetType, DigitalNodeNum, false ); }
        public int GetETpuChanNumOfVariable() { return SignalsNames.GetWaveformVariablesETpuChanNum( TargetIndex, NodeNum, WaveformType ); }
        /// <summary>
        /// Passes NodeNum as an analog node number whatever the waveform type, together with the
        /// type itself.
        /// </summary>
        public ANALOG_UNIT GetUnit() { return SignalsNames.GetUnit( TargetIndex, AnalogNodeNum, WaveformType ); }

        public static WaveformTreeNode _dbgWaveformTreeNode;
    }
}

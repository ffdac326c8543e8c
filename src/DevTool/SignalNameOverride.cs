/*
 * Holds one user-assigned replacement name for a signal: it pairs the raw name with the override
 * and records the target index, the node number and the analog and discrete flags. The constructor
 * copies each argument into its matching public field without any checks.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    public class SignalNameOverride
    {
        public String  _rawName;          // name as in debug file or header file
        public String  _overrideName;     // Override name user assigns
        public int     _targetIndex;      // AnalogTargetIndex or DiscreteTargetIndex

        public int     _nodeNum;          // From node debug file
        /// <summary>
        /// _isAnalog and _isDiscrete are separate fields, and nothing here requires exactly one of
        /// them to be set.
        /// </summary>
        public bool    _isAnalog;         // Analog from node debug file
        public bool    _isDiscrete;       // Discrete from node debug file

        public SignalNameOverride(String rawName, String overrideName, int targetIndex, int nodeNum, bool isAnalog, bool isDiscrete)
        {
            _rawName = rawName;
            _overrideName = overrideName;
            _targetIndex = targetIndex;
            _nodeNum = nodeNum;
            _isAnalog = isAnalog;
            _isDiscrete = isDiscrete;
        }
    }
}

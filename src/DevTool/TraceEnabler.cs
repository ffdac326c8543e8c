/*
 * Keeps per-target trace filter settings. There is one TargetInfo per simulated target, created in
 * index order, and each holds an optional target checkbox, a list of disabled trace types and a
 * 32-bit channel mask. The settings start from IsDefaultDisabled and change through the Set and
 * Enable methods. SaveProject writes them as one XML element per target, RestoreProject reads them
 * back, and CopySettingsFrom copies them between instances. MakeAllEnabledLogListOfType applies
 * them to the lists from TraceBuffer and looks up each list's target by its TargetIndex, so buffer
 * target indices must match the order in which the targets were created.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;

namespace DevTool
{
    /// <summary>
    /// A target's TargetIndex is also its position in _allTargetInfoList. Most methods that take an
    /// index catch an out-of-range index, report it through Gasket.Bug and then treat the setting
    /// as enabled.
    /// </summary>
    public class TraceEnabler
    {


        /// <summary>
        /// Settings for one target. A whole target can be disabled only through its checkbox;
        /// without one, TargetDisabled is always false and setting it does nothing.
        /// </summary>
        private class TargetInfo
        {
            private CheckBox _targetCheckBox = null;
            private int _targetIndex = -1;
            private string _targetNameStr = null;

            public const uint DEFAULT_CHANNEL_MASK = 0xFFFFFFFF;

            public int TargetIndex { get { return _targetIndex; } }
            public string TargetName { get { return _targetNameStr; } }

            public bool TargetDisabled   // returns false if not disabled or if target selection checkbox is not supported
            {
                // An unchecked box means disabled. Checked is read live, so this value always
                // follows the checkbox on screen.
                get { if (_targetCheckBox == null) return false; return (_targetCheckBox.Checked == false); }
                
                set { if (_targetCheckBox != null)  _targetCheckBox.Checked = !value; }
            }

            public bool TargetDisableSupported   // returns false if not not supported
            {
                get { return (_targetCheckBox != null); }
            }

            /// <summary>
            /// Passing true grays the checkbox out (Enabled becomes false) so the user cannot
            /// toggle it; a target without a checkbox is ignored.
            /// </summary>
            public void MakeGray(bool isMakeGray)
            {
                if (_targetCheckBox != null)
                    _targetCheckBox.Enabled = isMakeGray == false;
            }

            /// <summary>
            /// A type counts as disabled exactly when it is in this list. SetDisabledSetting adds
            /// or removes only on a real change, so no type appears twice.
            /// </summary>
            private List<TraceType> _disabledList = new List<TraceType>();            // true if user disabled this trace type
            /// <summary>
            /// All bits set means every channel from 0 to 31 is enabled. RestoreProject and
            /// CopySettingsFrom overwrite this field directly.
            /// </summary>
            public uint _channelMask = 0xFFFFFFFF;     // channel mask value,  one bit for each channel

            public TargetInfo(CheckBox targetCheckBox, int targetIndex, string targetNameStr)
            {
                _targetCheckBox = targetCheckBox;
                _targetIndex = targetIndex;
                _targetNameStr = targetNameStr;

                // Each new target starts with the default-disabled types, the same defaults that
                // SaveProject and RestoreProject compare against.
                foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
                {
                    if (TraceEnabler.IsDefaultDisabled(traceType))
                        SetDisabledSetting(traceType, true);
                }
            }

            public override string ToString()
            {
                return "ChannelMask: " + _channelMask.ToString("X");
            }

            /// <summary>
            /// Needs a target checkbox, because it writes Checked directly. It toggles the whole
            /// target, not the individual trace-type flags.
            /// </summary>
            public bool EnableDisableAllTraceTypes(bool isEnable)
            {
                // returns true if the button state was changed (i.e. not already in the specifed state)
                bool isChanged = _targetCheckBox.Checked != isEnable;
                _targetCheckBox.Checked = isEnable;
                return isChanged;
            }

            /// <summary>
            /// Combines both levels: a disabled target hides every type, and otherwise the per-type
            /// flag decides. GetDisabledSetting on its own ignores the target checkbox.
            /// </summary>
            public bool IsTraceTypeDisabled(TraceType traceType)
            {
                if (TargetDisabled)
                    return true;

                return GetDisabledSetting(traceType);
            }

            public bool GetDisabledSetting(TraceType traceType)
            {
                if (_disabledList.IndexOf(traceType) >= 0)
                    return true;

                return false;
            }

            public bool IsChanEnabled(int chanNum)
            {
                // Example: with mask 0xFFFFFFF7, channel 3 gives (mask >> 3) & 1 = 0, so it is
                // disabled, while channel 4 gives 1. chanNum is meant to be 0 to 31, matching the
                // channels of a 32-entry TraceTypeList.
                return (((_channelMask >> chanNum) & (uint)1) != 0);
            }

            public void SetChanEnablment(int chanNum, bool isEnable)
            {
                // Example: disabling channel 3 on 0xFFFFFFFF clears bit 0x8 and leaves 0xFFFFFFF7;
                // enabling it again ORs the bit back in.
                uint bitMask = ((uint)1 << chanNum);
                if (isEnable)
                    _channelMask |= bitMask;
                else
                    _channelMask &= ~bitMask;
            }

            public void SetDisabledSetting(TraceType traceType, bool isDisable)
            {
                bool isCurrentlyDisabled = GetDisabledSetting(traceType);
                if (isCurrentlyDisabled && isDisable == false)      // if a change is necessary
                    _disabledList.Remove(traceType);
                else if (isCurrentlyDisabled == false && isDisable != false)      // if a change is necessary
                    _disabledList.Add(traceType);
            }

            /// <summary>
            /// SaveProject writes a ChannelMask only for eTPU targets, which matches
            /// IsChannelSupported allowing channels only for that target type.
            /// </summary>
            public bool IsETpuTarget()
            {
                return ProjectFile.GetTargetType(_targetIndex) == GasketTargetType.GTT_SIM_ETPU;
            }


        }

        //========================================================================================

        public class EnabledInfo
        {
            private int _targetIndex;
            private TraceType _traceType;
            private bool _isEnabled;
            private uint _chanMask;

            public int TargetIndex { get { return _targetIndex; } }
            public TraceType TraceType { get { return _traceType; } }
            public bool IsEnabled { get { return _isEnabled; } }
            public uint ChanMask { get { return _chanMask; } }

            public EnabledInfo(int targetIndex, TraceType traceType, bool isEnabled, uint chanMask)
            {
                _targetIndex = targetIndex;
                _traceType = traceType;
                _isEnabled = isEnabled;
                _chanMask = chanMask;
            }
        }
        //-----------------------------------------------------------------------------------------------

        private List<TargetInfo> _allTargetInfoList = new List<TargetInfo>();

        /// <summary>
        /// Each target takes its index from list order and its name from the checkbox text.
        /// RestoreProject matches saved elements against that name.
        /// </summary>
        public TraceEnabler(List<CheckBox> targetBtnList)
        {
            int targetIndex = 0;

            foreach (CheckBox checkBox in targetBtnList)
            {
                _allTargetInfoList.Add(new TargetInfo(checkBox, targetIndex++, checkBox.Text));
            }
        }

        /// <summary>
        /// These targets come from the project's target names and have no checkboxes, so none of
        /// them can be disabled as a whole.
        /// </summary>
        public TraceEnabler()
        {
            int targetIndex = 0;

            foreach (string targetNameStr in ProjectFile.GetTargetNameList())
            {
                _allTargetInfoList.Add(new TargetInfo(null, targetIndex++, targetNameStr));
            }
        }


        public override string ToString()
        {
            // Lists only each target's channel mask in hex, separated by commas.
            string resultStr = "";

            foreach (TargetInfo target in _allTargetInfoList)
            {
                resultStr += target.ToString() + ", ";
            }

            return resultStr;
        }

        public void MakeTargetCheckboxesGray(bool isMakeGray)
        {
            foreach (TargetInfo target in _allTargetInfoList)
            {
                target.MakeGray(isMakeGray);
            }
        }

        // --------------------------------------------------------------------

        public static bool IsDefaultDisabled(TraceType traceType)
        {
            // some trace types are disabled by default because of performance issues with AP Monitor
            // or because not of interest and only clutter the display
            // the user can enable them from the Trace Panel GUI
             return (
                    (traceType == TraceType.TRACE_DIVIDER) ||
                    (traceType == TraceType.TRACE_OPCODE_FETCH) ||
                    (traceType == TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE) ||
                    (traceType == TraceType.TRACE_TPU_TCR2_COUNTER_CHANGE)
                    );
        }

        /// <summary>
        /// Only eTPU targets split traces by channel, and even there three TPU types keep a single
        /// list. Example: an eTPU target with TRACE_OPCODE_FETCH gives true, with
        /// TRACE_TPU_NEGATE_SGL gives false, and any type on another target type gives false.
        /// </summary>
        public static bool IsChannelSupported(GasketTargetType targetType, TraceType traceType)
        {
            bool isSupported = false; // default is not supported

            if (targetType == GasketTargetType.GTT_SIM_ETPU)  // true for eTPU type only
            {
                isSupported = (
                        (traceType != TraceType.TRACE_TPU_NEGATE_SGL) &&
                        (traceType != TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE) &&
                        (traceType != TraceType.TRACE_TPU_TCR2_COUNTER_CHANGE)
                    );
            }

            return isSupported;
        }

        public bool IsTargetEnabled(int targetIndex)
        {
            // An index outside the target list throws; the catch reports it to Gasket.Bug and the
            // target is treated as enabled.
            try
            {
                return _allTargetInfoList[targetIndex].TargetDisabled == false;
            }
            catch
            {
                Gasket.Bug("TraceLogEnabler.IsTargetEnabled()");
            }

            return true;
        }

        public void SaveProject(XmlTextWriter writer, XmlType xmlType, bool saveTargetBtnsStates)
        {
            // Only project XML gets these settings; any other XmlType writes nothing.
            if (xmlType == XmlType.Project)
            {
                foreach (TargetInfo target in _allTargetInfoList)
                {
                    int checkTargetIndex = target.TargetIndex;

                    string targetNameStr = null;
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    // A target that Gasket cannot resolve is left out of the file. The element
                    // name is Gasket's name for the target, which RestoreProject compares
                    // case-insensitively with TargetName.
                    if (Gasket.GetTarget(checkTargetIndex, ref targetNameStr, ref targetType) == PASSFAIL.PASS)
                    {
                        writer.WriteStartElement(targetNameStr);

                        if (target.IsETpuTarget())
                            ProjectFile.SaveXmlNonDefaultUint(writer, "ChannelMask", TargetInfo.DEFAULT_CHANNEL_MASK, target._channelMask);

                        // The checkbox state is written only when the caller asks for it and the
                        // target has a checkbox, with false as its default.
                        if (saveTargetBtnsStates && target.TargetDisableSupported)
                            ProjectFile.SaveXmlNonDefaultBool(writer, "target_disabled", target.TargetDisabled, false);

                        foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
                        {
                            bool isTraceTypeDisabled = target.GetDisabledSetting(traceType);
                            bool isDefaultDisabled = TraceEnabler.IsDefaultDisabled(traceType);
                            // Each type is written with its IsDefaultDisabled value as the
                            // default, the same default RestoreProject passes when it reads the
                            // type back.
                            ProjectFile.SaveXmlNonDefaultBool(writer, traceType.ToString(), isTraceTypeDisabled, isDefaultDisabled);
                        }

                        writer.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Expects the reader on the element whose children are the per-target elements, and leaves
        /// it past that element's end tag.
        /// </summary>
        public void RestoreProject(XmlReader reader)
        {
            reader.MoveToContent();

            // An empty element has no children and no separate end tag, so a single Read moves
            // past it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;                                              // --- exit if this is an empty Element ---
            }

            reader.Read();

            while (reader.EOF == false)
            {
                // IsStartElement moves over whitespace to the next content node, so this loop
                // visits each child element in turn and stops at the parent's end tag.
                while (reader.IsStartElement()) // this starts the "subcourse element" which is the target name for example
                {
                    foreach (TargetInfo target in _allTargetInfoList)
                    {
                        // A child with no matching target is skipped without error. For a matched
                        // target, each value is read with the same default that SaveProject used.
                        if (AshUtil.StrEqualsCaseIgnore(target.TargetName, reader.Name))
                        {
                            target._channelMask = ProjectFile.ReadXmlUint(reader, TargetInfo.DEFAULT_CHANNEL_MASK, "ChannelMask");

                            if (target.TargetDisableSupported)
                            {
                                bool isTargetDisabled = ProjectFile.ReadXmlBool(reader, false, "target_disabled");
                                target.TargetDisabled = isTargetDisabled;
                            }

                            foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
                            {
                                bool isDefaultDisabled = TraceEnabler.IsDefaultDisabled(traceType);
                                bool isTraceTypeDisabled = ProjectFile.ReadXmlBool(reader, isDefaultDisabled, traceType.ToString());
                                target.SetDisabledSetting(traceType, isTraceTypeDisabled);
                            }
                        }
                    }

                    // Skip moves past the whole child element, including any part the reads did
                    // not consume, to its next sibling.
                    reader.Skip();
                }

                // Consumes the parent's end tag, so the outer loop body runs only once.
                reader.Read();
                return;                  // --- exit if this is the end Element ---
            }
        }


        // *********************************************************************
        // filtered entry logs
        public List<TraceChannelList> MakeAllEnabledLogList()
        {
            // Passing TRACE_INVALID turns off the type match and leaves only the target, type and
            // channel enable filters.
            return MakeAllEnabledLogListOfType(TraceType.TRACE_INVALID);
        }

        public List<TraceChannelList> MakeAllEnabledAndNotEmptyLogListOfType(TraceType traceType)
        {
            // returns subset of MakeAllEnabledLogListOfType()   (is also enabled and not empty)
            List<TraceChannelList> allEnabledTraceList = MakeAllEnabledLogListOfType(traceType);

            List<TraceChannelList> enabledAndNotEmptyTraceList = new List<TraceChannelList>();

            // Drops lists with a Count of 0 after the enable filters, keeping the order that
            // TraceBuffer gave.
            foreach (TraceChannelList traceList in allEnabledTraceList)
                if (traceList.Count > 0)
                    enabledAndNotEmptyTraceList.Add(traceList);

            return enabledAndNotEmptyTraceList;
        }

        // selecting TRACE_INVALID returns the enabled log lists of all types
        public List<TraceChannelList> MakeAllEnabledLogListOfType(TraceType traceType)
        {
            List<TraceChannelList> allTraceList = TraceBuffer.MakeAllLogList();

            // find disabled entries
            List<TraceChannelList> filterOutChanList = new List<TraceChannelList>();       // allowed to grow on this one only, other list just for checking
            foreach (TraceChannelList traceList in allTraceList)           // make two lists - one allowed to grow and other empty
            {
                int targetIndex = traceList.TargetIndex;
                // The list's TargetIndex is used directly as a position in _allTargetInfoList, so
                // a buffer target beyond the known targets throws here.
                TargetInfo target = _allTargetInfoList[targetIndex];

                TraceType checkTraceType = traceList.TraceType;
                bool isChanSupported = traceList.IsChannelSupported();

                // Three tests run in order. Example: on an eTPU target with channel 3 cleared, a
                // channel-3 TRACE_OPCODE_FETCH list is dropped by the first test while that type
                // stays default-disabled, and by the channel test once the type is enabled. A list
                // whose type has no channels ignores the mask entirely.
                if (target.IsTraceTypeDisabled(traceList.TraceType) == true)    // record trace type disabled
                    filterOutChanList.Add(traceList);
                else if (isChanSupported && target.IsChanEnabled(traceList.ChanNum) == false)            // record channel disabled
                    filterOutChanList.Add(traceList);
                else if (traceType != TraceType.TRACE_INVALID && traceType != traceList.TraceType)        // record requested trace type type not selected
                    filterOutChanList.Add(traceList);
            }

            // remove them from all list
            foreach (TraceChannelList traceList in filterOutChanList)
            {
                // Removal happens after the loop because changing a List while enumerating it
                // throws InvalidOperationException.
                allTraceList.Remove(traceList);		// remove it from the returned list
            }

            return allTraceList;
        }


        /// <summary>
        /// Reads only the checkboxes, so when there are no checkboxes every target index is
        /// returned.
        /// </summary>
        public List<int> GetEnabledTargetIndexList()
        {
            List<int> enabledIndexList = new List<int>();

            foreach (TargetInfo target in _allTargetInfoList)
            {
                if (target.TargetDisabled == false)
                    enabledIndexList.Add(target.TargetIndex);
            }

            return enabledIndexList;
        }


        public bool IsTraceTypeEnabled(int targetIndex, TraceType traceType)
        {
            try
            {
                // Reads only the per-type flag. A target disabled by its checkbox still reports
                // its types as enabled here, unlike the filter in MakeAllEnabledLogListOfType.
                return _allTargetInfoList[targetIndex].GetDisabledSetting(traceType) == false;

            }
            catch
            {
                Gasket.Bug("TraceLogEnabler.IsTraceTypeEnabled()");
            }
            return true;
        }

        public bool IsTraceChanEnabled(int targetIndex, int chanNum)
        {
            try
            {
                // An out-of-range target index is reported to Gasket.Bug and the channel is
                // treated as enabled.
                return _allTargetInfoList[targetIndex].IsChanEnabled(chanNum);

            }
            catch
            {
                Gasket.Bug("TraceLogEnabler.IsTraceChanEnabled()");
            }
            return true;
        }

        public void SetTraceTypeEnabled(int targetIndex, TraceType traceType, bool isEnabled)
        {
            try
            {
                // The flag is stored inverted: enabling a type removes it from the disabled list.
                _allTargetInfoList[targetIndex].SetDisabledSetting(traceType, isEnabled == false);
            }
            catch
            {
                Gasket.Bug("TraceLogEnabler.SetTargetEnabled()");
            }

        }

        public void SetChanEnablment(int targetIndex, int chanNum, bool isEnabled)
        {
            try
            {
                _allTargetInfoList[targetIndex].SetChanEnablment(chanNum, isEnabled);
            }
            catch
            {
                Gasket.Bug("TraceLogEnabler.SetChanEnablment()");
            }

        }

        public bool EnableActiveTarget()
        {
            // Checks the box of the target whose index equals Gasket's active target and unchecks
            // all the others. Example: with three targets and active index 1, the boxes end
            // unchecked, checked, unchecked. The result is true if any box changed.
            int activeTargetIndex = Gasket.GetActiveTarget();

            bool isChanged = false;
            foreach (TargetInfo toInfo in _allTargetInfoList)
            {

                bool isEnabled = toInfo.TargetIndex == activeTargetIndex;
                if (toInfo.EnableDisableAllTraceTypes(isEnabled))
                    isChanged = true;
            }

            return isChanged;
        }

        public void EnableDisableAllTargetTraceTypes(int targetIndex, bool isEnable)
        {
            // Unlike the other setters that take an index, this one has no try/catch, so an
            // out-of-range index throws to the caller.
            _allTargetInfoList[targetIndex].EnableDisableAllTraceTypes(isEnable);
        }

        public List<EnabledInfo> GetEnabledList()
        {
            // Builds one entry per target for every TraceType value, including TRACE_INVALID.
            // IsEnabled reflects only the per-type flag, and each entry carries the target's whole
            // channel mask.
            List<EnabledInfo> entryList = new List<EnabledInfo>();
            foreach (TargetInfo targetInfo in _allTargetInfoList)
            {
                uint chanMask = targetInfo._channelMask;

                foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
                {
                    int targetIndex = targetInfo.TargetIndex;
                    bool isEnabled = targetInfo.GetDisabledSetting(traceType) == false;

                    EnabledInfo entry = new EnabledInfo(targetIndex, traceType, isEnabled, chanMask);

                    entryList.Add(entry);
                }
            }
            return entryList;
        }

        public void CopySettingsFrom(TraceEnabler source)
        {
            // Each side is indexed by the other's target indices, so both instances need matching
            // targets. Checkbox states are not copied.
            foreach (EnabledInfo entry in source.GetEnabledList())
            {
                int targetIndex = entry.TargetIndex;
                _allTargetInfoList[targetIndex].SetDisabledSetting(entry.TraceType, entry.IsEnabled == false);
            }

            foreach (TargetInfo targetInfo in _allTargetInfoList)
            {
                int targetIndex = targetInfo.TargetIndex;
                // Channel masks are copied per target index after the type flags.
                uint chanMask = source._allTargetInfoList[targetIndex]._channelMask;
                targetInfo._channelMask = chanMask;
            }

        }


    }

}

/*
 * Builds, once, the whole catalogue of chip settings the tool shows, and answers questions about
 * those settings by their setting type. The static constructor creates one WinElement per setting,
 * passes each the shared _elementList, collects the elements into one ordered array per circuit
 * block, and appends each array to _groups under a caption. The lookup methods (IsWriteable,
 * GetElementType, GetElementToolTip, GetValueStrList) search _elementList linearly for a matching
 * SettingType. Each Get/Set method asks Gasket for the active target, wraps the option and value
 * in a fresh RegAccessDataHolder, and makes a single read or write through Gasket.SettingAccess.
 * Every one of them fails at once, without touching the target, when no target is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevTool
{
/// <summary>
/// All state in this class is static, so the element catalogue, the block arrays and _groups are
/// shared by the whole process. The class declares a static constructor, so the runtime runs it
/// exactly once, before the first access to any member. Whoever first calls a lookup, getter or
/// setter, or first reads _groups, pays for building every element in every group.
/// </summary>
static class WinElementMgr
{
    /// <summary>
    /// The flat list that is passed as the first argument to every WinElement constructor below.
    /// The lookups search only this list and never the block arrays or _groups, so a setting is
    /// known to them only if its element ended up in this list. Its field initializer runs before
    /// the static constructor body, which is why the list already exists when the first element is
    /// built.
    /// </summary>
    static List<WinElement> _elementList = new List<WinElement>();
    /// <summary>
    /// Each block array below starts null and is assigned exactly once in the static constructor,
    /// just before it is wrapped in a OneElementGroup. Code outside the class can never see the
    /// null values, because the static constructor completes before any member is reached from
    /// outside. Inside the constructor, though, a block must not read the array of a block that has
    /// not run yet.
    /// </summary>
    static WinElement[] _hsDriverPoints = null;
    static WinElement[] _lsDriverPoints = null;
    /// <summary>
    /// This array ends with the shortcut element built just before its block, so the shortcut row
    /// is always the last row of the Current Sense Block group.
    /// </summary>
    static WinElement[] _currentSensePoints = null;
    /// <summary>
    /// Holds two element instances that _dcDcConverterArray also holds: the boost capacitor
    /// capacitance and the Sense4 resistor resistance. Both arrays refer to the same objects, so a
    /// field set on one of them, such as _width, shows in both groups.
    /// </summary>
    static WinElement[] _commonPoints = null;
    /// <summary>
    /// _dacArray, _amplifierArray and _thresholdArray hold only string readouts: three, four and
    /// three entries. Every one is built with false and with no label list.
    /// </summary>
    static WinElement[] _dacArray = null;
    static WinElement[] _amplifierArray = null;
    static WinElement[] _thresholdArray = null;
    /// <summary>
    /// The largest block. Besides the converter's own readings, it holds the full comparator and
    /// DAC chain for DAC 4-Low, 4-High and 4-Negative and for the boost DAC. The initializer
    /// comment below describes the layout.
    /// </summary>
    static WinElement[] _dcDcConverterArray = null;
    static WinElement[] _injectorArray = null;
    /// <summary>
    /// Lists four drivers in the same fixed order in every sub-block, so related rows line up from
    /// one sub-block to the next.
    /// </summary>
    static WinElement[] _hBridgeArray = null;
    /// <summary>
    /// _loadHsArray and _loadLsArray share one layout for the gate, bias, pin, supply, load and
    /// current sense rows. The high side array also has a Vsrc command, threshold and comparator
    /// that the low side array does not have. Its supply rows also carry longer tooltips.
    /// </summary>
    static WinElement[] _loadHsArray = null;
    static WinElement[] _loadLsArray = null;
    /// <summary>
    /// Built from Str entries only, and every one is created with false as its second argument. No
    /// row in the Motor Model group carries a label list.
    /// </summary>
    static WinElement[] _motorModelArray = null;
    /// <summary>
    /// Two labels for the DC/DC control mode, whose element has type U1. A one-bit field holds two
    /// values, so the list has exactly two entries, in the order they are written here.
    /// </summary>
    static readonly string[] _dcDcModeStrList = new string[] { "synch, DC/DC is controlled by the core", "ASYNCH, DC/DC in hardware current control mode" };
    /// <summary>
    /// Plain '0' and '1' labels, shared by most one-bit entries: both the writable commands and the
    /// read-only comparator and interrupt outputs. readonly fixes only the array reference. The
    /// array contents can still be changed, and every element given this array shares it, so
    /// changing an entry would change the labels of all those rows at once.
    /// </summary>
    static readonly string[] _u1DefaultStrList = new string[] { "0", "1" };
    static readonly string[] _intrNoIntrStr = new string[] { "no_intr", "intr" };
    static readonly string[] _disEnStr = new string[] { "dis", "en" };
    static readonly string[] _insSenseStr = new string[] { "ins", "sense" };
    /// <summary>
    /// Eight labels, '0' to '7', one for each value of a three-bit field. The Vds and Vsrc
    /// threshold commands use it, and their tooltips state the same 'U3, 0-7' range.
    /// </summary>
    static readonly string[] _u3DefaultStrList = new string[] { "0", "1", "2", "3", "4", "5", "6", "7" };
    static readonly string[] _u3LowSideDACStrList = new string[] { "0.0 V", "0.5 V", "1.0 V", "1.5 V", "2.0 V", "2.5 V", "3.0 V", "3.5 V" };
    /// <summary>
    /// Four gain labels, matching the four values of the two-bit (U2) gain fields. The same list is
    /// given to the DC-DC, injector, H-bridge, both load groups and the current sense gain entries,
    /// so the choice labels agree across all blocks.
    /// </summary>
    static readonly string[] _opAmpGains = new string[] { "5.8 Volts/Volt", "8.7 Volts/Volt", "12.6 Volts/Volt", "19.3 Volts/Volt" };
    /// <summary>
    /// Four bias labels for the two-bit bias entries: the high side drivers, the injector high side
    /// supplies, the H-bridge VCC side and 'to 5V' entries, and the load gate bias entries.
    /// </summary>
    static readonly string[] _driverBiasU2 = new string[] { "Off", "Normal", "Strong", "Both" };
    /// <summary>
    /// Two bias labels for bias entries that are one bit wide: the injector low side, the H-bridge
    /// GND side 'to GND' entries and the low side driver. The element type (U1 or U2) and the list
    /// length must match, so a bias row that changes width must also change lists.
    /// </summary>
    static readonly string[] _driverBiasU1 = new string[] { "Off", "On" };
    /// <summary>
    /// Two labels for the VBoost monitor divider, used only by the U1 divider entry at the end of
    /// the DC DC Converter group.
    /// </summary>
    static readonly string[] _vBoostMonitorDivide = new string[] { "1/32", "1/4" };
    /// <summary>
    /// Two labels for the Vds and Vsrc error table bits in both driver groups. Each of those bits
    /// picks whether one combination of command state and comparator level raises a diagnostic
    /// interrupt.
    /// </summary>
    static readonly string[] _noYesIntrList = new string[] { "no", "YES" };
    /// <summary>
    /// Two labels for the access bits, with 'BLOCKED' first and 'allowed' second. The DC-DC DAC,
    /// boost, driver and current sense access rows all share this list.
    /// </summary>
    static readonly string[] _blockAllowStrList = new string[] { "BLOCKED", "allowed" };
    /// <summary>
    /// Labels for the two-bit slew settings, listed in descending order '3', '2', '1', '0', so the
    /// label at position 0 reads '3'. The high side slew, low side slew and LS7 rising slew entries
    /// all use this one list.
    /// </summary>
    static readonly string[] _highSideSlewrateList = new string[] { "3", "2", "1", "0" };
    /// <summary>
    /// Appended to the tooltip of every per-core Vds and Vsrc interrupt row in the two driver
    /// groups. It starts with Environment.NewLine, so the note begins on a new line after the row's
    /// own label, and each of its sentences also starts on a new line.
    /// </summary>
    static readonly string intrNote = Environment.NewLine + "Note that each core has only a SINGLE diagnostic interrupt!" + Environment.NewLine + "Each core's diagnostic interrupt is the logic 'ORing'" + Environment.NewLine + "of the combination of all Vds and Vsrc diagnostic interrupts" + Environment.NewLine + "of all high side and low side drivers." + Environment.NewLine + "In order to isolate the specific interrupting source," + Environment.NewLine + "the 'Err_ucXchX' can be examined.";
    /// <summary>
    /// Appended to the tooltip of every bias row in every group. The leading Environment.NewLine
    /// puts the note under the label, and the register reference in the label stays on the first
    /// line.
    /// </summary>
    static readonly string biasNote = Environment.NewLine + "Note the bias value read is not necessary the value written!" + Environment.NewLine + "the read value may be filtered and masked by the startup logic";
        /// <summary>
        /// Captions and their arrays, in the order the static constructor adds them: Common Points,
        /// DC DC Converter, Injector, H-Bridge, the high and low side load groups, DAC's,
        /// Amplifiers, DAC Thresholds, High Side Driver, Low Side Driver, Current Sense Block, and
        /// Motor Model. It is public and mutable, so other code can reorder or clear it. The
        /// lookups read _elementList instead, so such changes do not affect them.
        /// </summary>
        public static System.Collections.Generic.List<OneElementGroup> _groups = new System.Collections.Generic.List<OneElementGroup>();
    /// <summary>
    /// Builds every group in a fixed order, one brace block per group. All static field
    /// initializers above run before this body, so the label arrays, notes, _elementList and
    /// _groups are already set when the first element is built. Elements that must appear in two
    /// groups, or that need a custom width, are first built into locals. They are then placed into
    /// the arrays by reference.
    /// </summary>
    static WinElementMgr()
    {
        // Built once and placed in both Common Points and DC DC Converter. Only one constructor
        // call is made with this setting type, so _elementList receives one element for it even
        // though two groups show it. IsWriteable therefore finds no duplicate for it.
        WinElement boostCapacitorCapacitance = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_CAPACITANCE, "Boost Capacitor capacitance", null);
        // Shared the same way as the boost capacitance: it sits at the end of Common Points and
        // again after the boost capacitance in the DC DC Converter group. Building it a second
        // time instead of reusing it would add a second element with the same setting type.
        WinElement sense4ResistorResistance = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SENSE4_RESISTOR, "Sense4 Resistor Resistance", null);
        // The { _width = 135 } object initializer assigns _width on the new instance after its
        // constructor returns. The same instance is the one placed near the end of the Injector
        // array, so the width set here is the width that row carries.
        WinElement injectorState = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_STATE, "Injector State", null) { _width = 135 };
        // Gets a narrow width of 50 through the same object initializer. It is placed among the
        // injector pin names, after the two high side source pin rows.
        WinElement injectorDrain = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_DRAIN_PIN_NAME, "Injector LS Drain Pin Name", null) { _width = 50 };
        // ******************
        // Common Element List
        // ******************
        {
            // Seven read-only string rows. All are built with false and a null label list, and two
            // of them are the shared instances built above. The // SPLIT lines inside the
            // initializer are plain source comments: they add no entries and no separators to the
            // array.
            _commonPoints = new WinElement[] { 
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BATTERY_VOLTAGE, "Battery Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_VOLTAGE, "Boost Voltage", null),
                boostCapacitorCapacitance,
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SENSE1_RESISTOR, "Sense1 Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SENSE2_RESISTOR, "Sense2 Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SENSE3_RESISTOR, "Sense3 Resistor Resistance", null),
                sense4ResistorResistance };
            // Each group is added immediately after its array is complete, so the order of _groups
            // follows the order of the blocks in this constructor. Moving a whole block moves its
            // group. Adding a group before its array is assigned would pass null to
            // OneElementGroup.
            _groups.Add(new OneElementGroup("Common Points",
                                             _commonPoints));
        }
        // ******************
        // DC DC CONVERTER
        // ******************
        {
            // Order: the mode and LS7 gate commands, then one run each for DAC 4-Low, 4-High and
            // 4-Negative. Each run has a U8 value (U4 for 4-Negative), the threshold current and
            // voltage, the unfiltered and filtered comparator outputs, a U5 filter value with its
            // total and remaining times, and a U6 settling value with its times and done flag. The
            // 4-Low and 4-High runs end with four per-channel, per-core access bits. The boost run
            // has a U12 filter value. The gain and inductor readings close the array.
            _dcDcConverterArray = new WinElement[] {
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_MODE, "DC DC Converter Control Mode", _dcDcModeStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_G_LS7, "Low Side Driver 7 Gate Output Pin", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS7_RDS_ON, "Low Side Driver 7 'RDS' On Resistance", null),
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_VAL, "DAC 4-Low Value, (0x1A1)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_CURRENT_THRESHOLD, "DAC 4-Low Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_DAC_OUTPUT_VOLTAGE, "DAC 4-Low Voltage", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_COMP_UNFILTERED, "Current 4-Low Feedback Comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_COMP_FILTERED, "Current 4-Low Feedback Comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U5, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_FILTER_VAL, "Current 4-Low Feedback Comparator Filter Value, (0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_FILTER_TOTAL_TIME, "Current 4-Low feedback comparator total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_FILTER_FILTER_CURRENT_TIME, "Current 4-Low feedback comparator remaining for filtration to complete", null),
                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_DAC_SETTLING_VAL, "Global DAC settling value. Effective value (--> time) is a combination of this universal value PLUS DAC4Low's filter time. (0x1A9 + 0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_DAC_SETTLING_TOTAL_TIME, "Global DAC settling time. Actual time is a combination of this universal value PLUS DAC4Low's filter time. (0x1A9 + 0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_DAC_SETTLING_CURRENT_TIME, "Remaining 'DAC-4L Settling' time in which 'jocr <dst> _cur4l, ocur, etc' will never take the branch and 'wait' on cur4l, ocur, etc will not leave the wait.", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4LOW_DAC_SETTLING_DONE, "When '1', 'jocr <dst> cur4l' will never take the branch and 'wait' on cur4l, ocur, etc will not leave the wait.", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_ACCESS_CH1_CORE0, "Access 'allowed' or 'blocked', Channel 1 Core 0 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_ACCESS_CH1_CORE1, "Access 'allowed' or 'blocked', Channel 1 Core 1 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_ACCESS_CH2_CORE0, "Access 'allowed' or 'blocked', Channel 2 Core 0 current sense block (0x189)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_ACCESS_CH2_CORE1, "Access 'allowed' or 'blocked', Channel 2 Core 1 current sense block (0x189)", _blockAllowStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_VAL, "DAC 4-High Value, (0x1A2)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_CURRENT_THRESHOLD, "DAC 4-High Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_DAC_OUTPUT_VOLTAGE, "DAC 4-High Voltage", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_COMP_UNFILTERED, "Current 4-High Feedback Comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_COMP_FILTERED, "Current 4-High Feedback Comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U5, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_FILTER_VAL, "Current 4-High Feedback Comparator Filter Value, (0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_FILTER_TOTAL_TIME, "Current 4-High feedback comparator total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_FILTER_FILTER_CURRENT_TIME, "Current 4-High feedback comparator remaining for filtration to complete", null),
                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_DAC_SETTLING_VAL, "Global DAC settling value. Effective value (--> time) is a combination of this universal value PLUS DAC4High's filter time. (0x1A9 + 0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_DAC_SETTLING_TOTAL_TIME, "Global DAC settling time. Actual time is a combination of this universal value PLUS DAC4High's filter time. (0x1A9 + 0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_DAC_SETTLING_CURRENT_TIME, "Remaining 'DAC-4H Settling' time in which 'jocr <dst> _cur4h' will never take the branch and 'wait' on cur4h or _cur4h will not leave the wait.", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4HIGH_DAC_SETTLING_DONE, "When '1', 'jocr <dst> cur4h' will never take the branch and 'wait' on cur4h or _cur4h will not leave the wait.", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_ACCESS_CH1_CORE0, "DAC-4H/4Neg access 'allowed' or 'blocked', Channel 1 Core 0 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_ACCESS_CH1_CORE1, "DAC-4H/4Neg access 'allowed' or 'blocked', Channel 1 Core 1 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_ACCESS_CH2_CORE0, "DAC-4H/4Neg access 'allowed' or 'blocked', Channel 2 Core 0 current sense block (0x189)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_ACCESS_CH2_CORE1, "DAC-4H/4Neg access 'allowed' or 'blocked', Channel 2 Core 1 current sense block (0x189)", _blockAllowStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U4, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_VAL, "DAC 4-Negative Value, (0x1A3)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_CURRENT_THRESHOLD, "DAC 4-Negative Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_DAC_OUTPUT_VOLTAGE, "DAC 4-Negative Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_AMPLIFIER_VOLTAGE, "Current 4-Negative Amplifier Voltage", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_COMP_UNFILTERED, "Current 4-Negative Feedback Comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_COMP_FILTERED, "Current 4-Negative Feedback Comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U5, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_FILTER_VAL, "Current 4-Negative Feedback Comparator Filter Value, (0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_FILTER_TOTAL_TIME, "Current 4-Negative feedback comparator total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_FILTER_FILTER_CURRENT_TIME, "Current 4-Negative feedback comparator remaining for filtration to complete", null),
                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_DAC_SETTLING_VAL, "Global DAC settling value. Effective value (--> time) is a combination of this universal value PLUS DAC4Neg's filter time. (0x1A9 + 0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_DAC_SETTLING_TOTAL_TIME, "Global DAC settling time. Actual time is a combination of this universal value PLUS DAC4Neg's filter time. (0x1A9 + 0x19A)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_DAC_SETTLING_CURRENT_TIME, "Remaining 'DAC-4-Neg Settling' time in which 'jocr <dst> cur4n or _cur4n' will never take the branch and 'wait' on cur4n or _cur4n will not leave the wait.", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CUR4NEG_DAC_SETTLING_DONE, "When '1', 'jocr <dst> cur4n or _cur4n' will never take the branch and 'wait' on cur4n or _cur4n will not leave the wait.", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_VAL, "Boost DAC Value, (0x19B)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_DAC_OUTPUT_VOLTAGE, "Boost DAC Voltage taking into account the DAC slew rate", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_DAC_THRESHOLD_VOLTAGE, "VBoost DAC Equivalent Threshold Voltage", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_COMP_UNFILTERED, "Boost Voltage Feedback Comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_COMP_FILTERED, "Boost Voltage Feedback Comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U12, SETTING_ACCESS_DATA_TYPE.REG_MC33861_BOOST_COMP_FILTER_VAL, "Boost Filter Value, (0x19D)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_BOOST_COMP_FILTER_TOTAL_TIME, "Boost comparator filter total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_BOOST_COMP_COMP_FILTER_CURRENT_TIME, "Boost comparator filter time remaining for filtration to complete (0x19D)", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_ACCESS_CH1_CORE0, "Boost access 'allowed' or 'blocked', Channel 1 Core 0 current sense block (0x19C)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_ACCESS_CH1_CORE1, "Boost access 'allowed' or 'blocked', Channel 1 Core 1 current sense block (0x19C)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_ACCESS_CH2_CORE0, "Boost access 'allowed' or 'blocked', Channel 2 Core 0 current sense block (0x19C)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_ACCESS_CH2_CORE1, "Boost access 'allowed' or 'blocked', Channel 2 Core 1 current sense block (0x19C)", _blockAllowStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AMPLIFIER_GAIN, "Op Amp Gain", _opAmpGains),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_INDUCTOR_CURRENT, "Inductor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_INDUCTANCE, "Inductor Inductance", null),
                boostCapacitorCapacitance,
                sense4ResistorResistance,
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_I_R_SENSE_VOLTAGE, "Resistor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_V_R_SENSE_VOLTAGE, "Resistor Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_LOAD_CURRENT, "Load Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_DIVIDE_VOLTAGE, "VBoost Voltage Divider Voltage (0x1C5)", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_DIVIDE_DIVIDER, "VBoost Voltage Divider Divide, see Driver_config Register.vboost_mon_en (0x1C5)", _vBoostMonitorDivide) };
            // Adds the converter group second, directly after Common Points, so both groups that
            // share the boost capacitance and Sense4 resistance rows are listed one after the
            // other.
            _groups.Add(new OneElementGroup("DC DC Converter",
                                             _dcDcConverterArray));
        }
        // ******************
        // INJECTOR
        // ******************
        {
            // Order: the injector's electrical readings; the boost, battery and low side gate
            // pins, each followed by its writable command; the sense resistor and op amp chain
            // with a U2 gain and a U8 DAC value; then five U3 threshold commands. The voltages and
            // comparators after them follow the same five-entry order: boost Vds, boost Vsrc,
            // battery Vds, battery Vsrc, low side Vds. Bias rows carry biasNote, and the pre-built
            // drain and state instances sit among the pin and state rows at the end.
            _injectorArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_INDUCTANCE, "Injector Inductance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_RESISTANCE, "Injector Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CURRENT, "Injector Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_VOLTAGE_A, "Injector Voltage 'A'", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_VOLTAGE_B, "Injector Voltage 'B'", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_BATT_DIODE_VOLTAGE, "Injector Battery Diode Voltage", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_PIN, "Injector VBoost Gate Driver Pin", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_CMD, "Injector VBoost Gate Command", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBAT_PIN, "Injector Battery Gate Driver Pin", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBAT_CMD, "Injector Battery Gate Command", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_PIN, "Injector Low Side Gate Driver Pin", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_CMD, "Injector Low Side Gate Command", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_R_RESISTANCE, "Injector Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_R_CURRENT, "Injector Resistor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_R_VOLTAGE, "Injector Resistor Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_PIN, "Injector Current Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_OPAMP_OUTPUT, "Injector Opamp Output Voltage", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_GAIN, "Injector Current Sense Op Amp Gain", _opAmpGains),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_COMPARATOR, "Injector Current Feedback Comparator", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_DAC_VAL, "Injector Current Sense DAC Value", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_DAC_VOLTAGE, "Injector Current Sense DAC Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_CUR_THRESHOLD_CURRENT, "Injector Current Sense DAC Equivalent Threshold Current", null),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VDS_DAC_CMD, "Injector HS Vboost Vds Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VSRC_DAC_CMD, "Injector HS Vboost Vsrc Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VDS_DAC_CMD, "Injector HS Vbatt Vds Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VSRC_DAC_CMD, "Injector HS Vbatt Vsrc Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_VDS_DAC_CMD, "Injector LS Vds Dac Command (0x18C, 0x18D)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VDS_VOLT_THRESHOLD, "Injector HS Vboost Vds Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VSRC_VOLT_THRESHOLD, "Injector HS Vboost Vsrc Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VDS_VOLT_THRESHOLD, "Injector HS Vbatt Vds Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VSRC_VOLT_THRESHOLD, "Injector HS Vbatt Vsrc Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_VDS_VOLT_THRESHOLD, "Injector LS Vds Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VDS_COMPARATOR, "Injector HS Vboost Vds Comparator", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_VSRC_COMPARATOR, "Injector HS Vboost Vsrc Comparator", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VDS_COMPARATOR, "Injector HS Vbatt Vds Comparator", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_VSRC_COMPARATOR, "Injector HS Vbatt Vsrc Comparator", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_VDS_COMPARATOR, "Injector LS Vds Comparator", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_BIAS, "Injector HS Vboost Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_BIAS, "Injector HS Vbatt Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_BIAS, "Injector LS Bias Current (0x1A4)" + biasNote, _driverBiasU1),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS24_THRESHOLD_SUPPLY_NAME, "Injector Vboost Supply Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS24_THRESHOLD_SUPPLY_VOLTAGE, "Injector Vboost Supply Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_SOURCE_PIN_NAME, "Injector HS Vboost Source Pin Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_SOURCE_PIN_NAME, "Injector HS Vbatt Source Pin Name", null),
                injectorDrain,
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_CURRENT, "Injector HS Vboost Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_CURRENT, "Injector HS Vbatt Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_CURRENT, "Injector LS Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_DRIVER_ON_RESISTANCE, "Injector HS Vboost Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_DRIVER_ON_RESISTANCE, "Injector HS Vbatt Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_DRIVER_ON_RESISTANCE, "Injector LS Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_DRIVER_STATE, "Injector HS Vboost Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBATT_DRIVER_STATE, "Injector HS Vbatt Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_LS_DRIVER_STATE, "Injector LS Driver State", null),
                injectorState,
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_BANK, "Injector Bank Designator", null)
            };
            // Adds the injector group third. Its shared drain-pin and state instances appear only
            // in this group, so each of their setting types comes from a single constructor call.
            _groups.Add(new OneElementGroup("Injector",
                                             _injectorArray));
        }
        // ******************
        // H Bridge
        // ******************
        {
            // Covers four drivers: positive VCC side, positive GND side, negative VCC side and
            // negative GND side. They are listed in that order in the command, pin, DAC command,
            // threshold, comparator, current, on-resistance and state sub-blocks, so row n of one
            // sub-block matches row n of the next. Each GND side bias is split into a one-bit 'to
            // GND' row with _driverBiasU1 and a two-bit 'to 5V' row with _driverBiasU2.
            _hBridgeArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_STATE, "HBridge State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CURRENT, "HBridge Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_INDUCTANCE, "HBridge Inductance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_RESISTANCE, "HBridge Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_VOLTAGE_A, "HBridge Voltage 'A'", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_VOLTAGE_B, "HBridge Voltage 'B'", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_RESISTOR_OHMS, "HBridge Current Sense Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_RESISTOR_AMPS, "HBridge Current Sense Resistor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_RESISTOR_VOLTS, "HBridge Current Sense Resistor Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_PIN_NAME, "HBridge Current Pin", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_GAIN, "HBridge Current Sense Op Amp Gain", _opAmpGains),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_OPAMP_OUTPUT, "HBridge Opamp Output Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_THRESHOLD_CURRENT, "HBridge Current Sense DAC Equivalent Threshold Current", null),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_CMD, "HBridge Positive VCC Side Driver Command", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_CMD, "HBridge Positive GND Side Driver Command", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_CMD, "HBridge Negative VCC Side Driver Command", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_CMD, "HBridge Negative GND Side Driver Command", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_GATE_PIN_NAME, "HBridge Positive VCC Side Gate Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_GATE_PIN_NAME, "HBridge Positive GND Side Gate Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_GATE_PIN_NAME, "HBridge Negative VCC Side Gate Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_GATE_PIN_NAME, "HBridge Negative GND Side Gate Driver Pin", null),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VDS_DAC_CMD, "HBridge Positive VCC Side Vds  Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VSRC_DAC_CMD, "HBridge Positive VCC Side Vsrc Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_VCC_DAC_CMD, "HBridge Positive GND Side VCC  Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_GND_DAC_CMD, "HBridge Positive GND Side GND  Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VDS_DAC_CMD, "HBridge Negative VCC Side Vds  Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VSRC_DAC_CMD, "HBridge Negative VCC Side Vsrc Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_VCC_DAC_CMD, "HBridge Negative GND Side VCC  Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_GND_DAC_CMD, "HBridge Negative GND Side GND  Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_DAC_CMD, "HBridge Current Sense DAC Value", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VDS_VOLT_THRESHOLD, "HBridge Positive VCC Side Vds  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VSRC_VOLT_THRESHOLD, "HBridge Positive VCC Side Vsrc Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_VCC_VOLT_THRESHOLD, "HBridge Positive GND Side VCC  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_GND_VOLT_THRESHOLD, "HBridge Positive GND Side GND  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VDS_VOLT_THRESHOLD, "HBridge Negative VCC Side Vds  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VSRC_VOLT_THRESHOLD, "HBridge Negative VCC Side Vsrc Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_VCC_VOLT_THRESHOLD, "HBridge Negative GND Side VCC  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_GND_VOLT_THRESHOLD, "HBridge Negative GND Side GND  Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_DAC_VOLTAGE, "HBridge Current Sense DAC Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VDS_COMPARATOR, "HBridge Positive VCC Side Vds  Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_VSRC_COMPARATOR, "HBridge Positive VCC Side Vsrc Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_VCC_COMPARATOR, "HBridge Positive GND Side VCC Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_GND_COMPARATOR, "HBridge Positive GND Side GND Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VDS_COMPARATOR, "HBridge Negative VCC Side Vds  Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_VSRC_COMPARATOR, "HBridge Negative VCC Side Vsrc Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_VCC_COMPARATOR, "HBridge Negative GND Side VCC Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_GND_COMPARATOR, "HBridge Negative GND Side GND Comparator Output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_CUR_COMPARATOR, "HBridge Current Sense Comparator Output", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_BIAS, "HBridge Positive VCC Side Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_BIAS_TO_GND, "HBridge Positive GND Side Bias (to GND) Current (0x1A4)" + biasNote, _driverBiasU1),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_BIAS_TO_5V, "HBridge Positive GND Side Bias (to 5V)  Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_BIAS, "HBridge Negative VCC Side Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_BIAS_TO_GND, "HBridge Negative GND Side Bias (to GND) Current (0x1A4)" + biasNote, _driverBiasU1),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_BIAS_TO_5V, "HBridge Negative GND Side Bias (to 5V)  Current (0x1A4)" + biasNote, _driverBiasU2),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_SOURCE_PIN_NAME, "HBridge Positive VCC Side Source Pin Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_DRAIN_PIN_NAME, "HBridge Positive GND Side Drain Pin Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_SOURCE_PIN_NAME, "HBridge Negative VCC Side Source Pin Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_DRAIN_PIN_NAME, "HBridge Negative GND Side Drain Pin Name", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_CURRENT, "HBridge Positive VCC Side Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_CURRENT, "HBridge Positive GND Side Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_CURRENT, "HBridge Negative VCC Side Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_CURRENT, "HBridge Negative GND Side Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_SUPPLY_TYPE, "HBridge VCC-Side Positive Vds Supply Type, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_SUPPLY_TYPE, "HBridge VCC-Side Negative Vds Supply Type, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_SUPPLY_VOLTAGE, "HBridge VCC-Side Positive Vds Supply Voltage, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_SUPPLY_VOLTAGE, "HBridge VCC-Side Negative Vds Supply Voltage, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_SUPPLY_VOLTAGE, "HBridge GND-Side Positive Vds Supply Voltage, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_SUPPLY_VOLTAGE, "HBridge GND-Side Negative Vds Supply Voltage, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 are set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_DRIVER_ON_RESISTANCE, "HBridge Positive VCC Side Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_DRIVER_ON_RESISTANCE, "HBridge Positive GND Side Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_DRIVER_ON_RESISTANCE, "HBridge Negative VCC Side Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_DRIVER_ON_RESISTANCE, "HBridge Negative GND Side Driver 'ON' Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_VCC_SIDE_DRIVER_STATE, "HBridge Positive VCC Side Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_POS_GND_SIDE_DRIVER_STATE, "HBridge Positive GND Side Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_VCC_SIDE_DRIVER_STATE, "HBridge Negative VCC Side Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HBRIDGE_NEG_GND_SIDE_DRIVER_STATE, "HBridge Negative GND Side Driver State", null)
            };
            // Adds the H-Bridge group after Injector. It holds the most read-only rows of any
            // group: pin names, supply types and voltages, currents, on-resistances and states.
            _groups.Add(new OneElementGroup("H-Bridge",
                                             _hBridgeArray));
        }
        // ******************
        // High Side LOAD
        // ******************
        {
            // Starts with the writable gate command and the two-bit bias, then the driver
            // readings, the load readings, the Vds and Vsrc command, threshold and comparator
            // rows, and finally the current sense chain with a U2 gain and a U8 DAC value. The
            // supply rows' tooltips name which high side outputs the Vds comparator needs on
            // battery.
            _loadHsArray = new WinElement[]
            {
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CMD, "Gate Command", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_BIAS,  "Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_GATE_PIN_NAME, "Gate Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_SOURCE_PIN_NAME, "Source Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_DRIVER_SUPPLY_TYPE, "Driver Supply Type, either Boost or Battery.  For the VDS comparator to work HS1, HS3, HS5 should use Battery.  HS2 and HS4 are configurable.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_DRIVER_SUPPLY_VOLTAGE, "Driver Supply Voltage, either VBoost or VBatt.  For the VDS comparator to work HS1, HS3, HS5 should use Battery.  HS2 and HS4 are configurable.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_DRIVER_STATE, "Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_DRIVER_CURRENT, "Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_DRIVER_ON_RESISTANCE, "Driver 'ON' Resistance", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VOLTAGE, "Load Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_STATE, "Load State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CURRENT, "Load Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_INDUCTANCE, "Load Inductance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_RESISTANCE, "Load Resistance", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VDS_SUPPLY_TYPE, "Vds Supply Type, either Boost or Battery.  Note that HS1, HS3, HS5 use Battery.  HS2 and HS4 can be set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VDS_SUPPLY_VOLTAGE, "Vds Supply Voltage, either VBoost or VBattery.  Note that HS1, HS3, HS5 use Battery.  HS2 and HS4 can be set by instruction 'slfbk'.", null),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VDS_DAC_CMD, "Vds Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VDS_VOLT_THRESHOLD, "Vds Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VDS_COMPARATOR, "Vds Comparator", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VSRC_DAC_CMD, "Vsrc Dac Command (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VSRC_VOLT_THRESHOLD, "Vsrc Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_VSRC_COMPARATOR, "Vsrc Comparator", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_SENSE_RESISTANCE, "Current Sense Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_SENSE_AMPS, "Current Sense Resistor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_SENSE_VOLTS, "Current Sense Resistor Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_PIN, "Current Sense Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_OPAMP_OUTPUT, "Current Sense Opamp Output Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_THRESHOLD_CURRENT, "Current Sense DAC Equivalent Threshold Current", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_GAIN, "Current Sense Opamp Gain", _opAmpGains),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_COMPARATOR, "Current Sense Feedback Comparator", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_DAC_VAL, "Current Sense DAC Value", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_HS_CUR_DAC_VOLTAGE, "Current Sense DAC Voltage", null)
            };
            // Adds the high side load group. Its captions are short, such as "Gate Command",
            // because the group caption already names the block.
            _groups.Add(new OneElementGroup("Load, High Side",
                                             _loadHsArray));
        }
        // ******************
        // LOW Side LOAD
        // ******************
        {
            // Mirrors the high side load layout row for row, except that the Vds sub-block has
            // only the U3 command, the threshold and the comparator, with no Vsrc rows. The bias
            // here is still two bits wide and uses _driverBiasU2, unlike the one-bit bias of the
            // low side driver group.
            _loadLsArray = new WinElement[]
            {
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CMD, "Gate Command", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_BIAS,  "Bias Current (0x1A4)" + biasNote, _driverBiasU2),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_GATE_PIN_NAME, "Gate Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_SOURCE_PIN_NAME, "Source Driver Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_DRIVER_SUPPLY_TYPE, "Load Supply Type, either Boost or Battery.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_DRIVER_SUPPLY_VOLTAGE, "Load Supply Voltage, either VBoost or VBatt.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_DRIVER_STATE, "Driver State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_DRIVER_CURRENT, "Driver Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_DRIVER_ON_RESISTANCE, "Driver 'ON' Resistance", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_VOLTAGE, "Load Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_STATE, "Load State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CURRENT, "Load Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_INDUCTANCE, "Load Inductance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_RESISTANCE, "Load Resistance", null),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_VDS_DAC_CMD, "Vds Dac Command (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_VDS_VOLT_THRESHOLD, "Vds Voltage Threshold", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_VDS_COMPARATOR, "Vds Comparator", _u1DefaultStrList),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_SENSE_RESISTANCE, "Current Sense Resistor Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_SENSE_AMPS, "Current Sense Resistor Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_SENSE_VOLTS, "Current Sense Resistor Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_PIN, "Current Sense Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_OPAMP_OUTPUT, "Current Sense Opamp Output Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_THRESHOLD_CURRENT, "Current Sense DAC Equivalent Threshold Current", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_GAIN, "Current Sense Opamp Gain", _opAmpGains),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_COMPARATOR, "Current Sense Feedback Comparator", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_DAC_VAL, "Current Sense DAC Value", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LOAD_LS_CUR_DAC_VOLTAGE, "Current Sense DAC Voltage", null)
            };
            // Adds the low side load group directly after the high side one, so the two groups
            // with matching layouts are listed next to each other.
            _groups.Add(new OneElementGroup("Load, Low Side",
                                             _loadLsArray));
        }
        // ******************
        // DACs
        // ******************
        {
            // Three read-only voltage rows. The comma after the last element is allowed in a C#
            // array initializer and adds no entry, so the array length is three.
            _dacArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_VOLTAGE, "DAC 1 Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_VOLTAGE, "DAC 2 Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_VOLTAGE, "DAC 3 Voltage", null),
                }; 
            // Adds the DAC voltage group. The caption keeps its apostrophe as written.
            _groups.Add(new OneElementGroup("DAC's",
                                             _dacArray));
        }
        // ******************
        // AMPLIFIERS
        // ******************
        {
            // Four read-only amplifier voltage rows, one per amplifier, with no label lists.
            _amplifierArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AMPLIFIER1_VOLTAGE, "Amplifier 1 Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AMPLIFIER2_VOLTAGE, "Amplifier 2 Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AMPLIFIER3_VOLTAGE, "Amplifier 3 Voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AMPLIFIER4_VOLTAGE, "Amplifier 4 Voltage", null)
                }; 
            // Adds the Amplifiers group between the DAC voltages and the DAC thresholds.
            _groups.Add(new OneElementGroup("Amplifiers",
                                             _amplifierArray));
        }

        // ******************
        // THRESHOLDS
        // ******************
        {
            // Three read-only threshold-current rows matching the three DAC voltage rows. The
            // group is added on the same line as the closing brace of the initializer, but it
            // still runs only after the array is complete.
            _thresholdArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_CURRENT_THRESHOLD, "DAC1 Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_CURRENT_THRESHOLD, "DAC2 Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_CURRENT_THRESHOLD, "DAC3 Equivalent Threshold Current", null),
            }; _groups.Add(new OneElementGroup("DAC Thresholds",
                                               _thresholdArray));
        }
        // ******************
        // HS DRIVER
        // ******************
        {
            // Built into a local with a width of 500 so that the array initializer can place it
            // after the four access bits, in the middle of the group. Its caption names the
            // shortcuts that control the driver.
            WinElement shortcutArray = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_OUTPUT_SHORTCUTS, "Lists of shortcut(s) controlling this High Side Driver", null) { _width = 500 };
            // Order: the supply type and voltage; the driver voltage, current, resistance and
            // state; a U2 bias; three slew rows (fast, a U2 setting that uses
            // _highSideSlewrateList, effective); four access bits, the shortcuts and the gate
            // drive. Then come the Vds and Vsrc U3 commands, thresholds and comparators, a U6
            // filter value with its times, and a U7 disable window. Each error table has four bits
            // named by command state and comparator level (for example 10 means commanded ON with
            // the comparator LOW) plus an output row. The group ends with sensitivity bits,
            // enablement, and eight interrupt rows that carry intrNote.
            _hsDriverPoints = new WinElement[]
            {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_SUPPLY_TYPE, "Vds Supply Type, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 is set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_SUPPLY_VOLTAGE, "Vds Supply Voltage, either VBoost or VBatt.  Note that HS1, HS3, HS5 use VBatt.  HS2 and HS4 is set by instruction 'slfbk'.", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DRIVER_VOLTAGE, "High Side Driver's source voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DRIVER_CURRENT, "High Side Driver's source current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DRIVER_RESISTANCE, "High Side Driver's 'on' resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DRIVER_FAULT_STATE, "High Side Driver's state, 'on', 'off' or fault description", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_BIAS_CURRENT, "Bias Current (0x1A4)" + biasNote, _driverBiasU2),

                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_SLEW_FAST, "The 'FAST' slew rate overrides the slew rate set by the Hs_slewrate register (0x18E). It is set by instruction 'stslew'.", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_SLEW_SETTING, "This is the setting from this drivers setting in the Hs_slewrate register (0x18E) It may or may not be effective depending on the 'stslew' instruction", _highSideSlewrateList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_SLEW_EFFECTIVE, "Effective slew rate. Depends on both execution of the 'stslew' instruction for this driver and the Hs_slewrate register (0x18E)", null),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_OUTPUT_ACCESS_CH1_CORE0, "Channel 1 Core 0 access 'allowed' or 'blocked', to this High Side Driver (0x184)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_OUTPUT_ACCESS_CH1_CORE1, "Channel 1 Core 1 access 'allowed' or 'blocked', to this High Side Driver (0x185)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_OUTPUT_ACCESS_CH2_CORE0, "Channel 2 Core 0 access 'allowed' or 'blocked', to this High Side Driver (0x186)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_OUTPUT_ACCESS_CH2_CORE1, "Channel 2 Core 1 access 'allowed' or 'blocked', to this High Side Driver (0x187)", _blockAllowStrList),
                shortcutArray,
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_GATE_DRIVE, "Driver's output gate drive, high side driver", _u1DefaultStrList),

                // SPLIT
                new WinElement(_elementList, false, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VDS_THRESHOLD_CMD, "Programmable threshold value, Vds_threshold_hs, U3, 0-7, (0x18A)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VDS_THRESHOLD_VOLTS, "Drain-Source Voltage (Vds) Threshold, High Side Driver", null),
                new WinElement(_elementList, false, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VSRC_THRESHOLD_CMD, "Programmable threshold value, Vsrc_threshold_hs, U3, 0-7, (0x18B)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VSRC_THRESHOLD_VOLTS, "Source Voltage (Vsrc) Threshold, High Side Driver", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VDS_DIAG_COMP_OUT_UNFILTERED, "Vds diagnostics comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VDS_DIAG_COMP_OUT_FILTERED, "Vds diagnostics comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VSRC_DIAG_COMP_OUT_UNFILTERED, "Vsrc diagnostics comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VSRC_DIAG_COMP_OUT_FILTERED, "Vsrc diagnostics comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DIAG_COMP_FILTER_VAL, "Vds and Vsrc diagnostics comparators filter value (0x153, 0x156, ...)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DIAG_COMP_FILTER_TOTAL_TIME, "Vds and Vsrc diagnostics comparators total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VDS_DIAG_COMP_FILTER_CURRENT_TIME, "Vds diagnostics comparator filter time remaining for filtration to complete", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_VSRC_DIAG_COMP_FILTER_CURRENT_TIME, "Vsrc diagnostics comparator filter time remaining for filtration to complete", null),

                new WinElement(_elementList, true, ElementType.U7, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DISABLE_WINDOW_VAL, "'Disable Window' value sets the amount of time that the diagnostic interrupt is disabled after the gate drive signal is changed, (0x153, 0x156, ...)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DISABLE_WINDOW_CURRENT_TIME, "'Disable Window' time remaining for diagnostic interrupt to be no longer disabled", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DISABLE_WINDOW_TOTAL_TIME, "'Disable Window' total 'disabled' time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_HS_DISABLE_WINDOW_TOTAL_OUT, "'Disable Window' indicator, diagnostic interrupt are disabled when signal is low", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_ERROR_TABLE_00, "Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'LOW' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_ERROR_TABLE_01, "Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'HIGH' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_ERROR_TABLE_10, "Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'LOW' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_ERROR_TABLE_11, "Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'HIGH' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_ERROR_TABLE_OUT, "Vds's Error Table output. Indicates if a diagnostic interrupt is being generated by the Error Table.", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_ERROR_TABLE_00, "Vsrc's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'LOW' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_ERROR_TABLE_01, "Vsrc's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'HIGH' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_ERROR_TABLE_10, "Vsrc's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'LOW' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_ERROR_TABLE_11, "Vsrc's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'HIGH' (0x154, 0x157, ...)", _noYesIntrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_ERROR_TABLE_OUT, "Vsrc's Error Table output. Indicates if a diagnostic interrupt is being generated by the Error Table.", _u1DefaultStrList),

                // SPLIT
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VDS_SNSVTY_CH1_CORE0, "Channel 1, Core 0's Sensitivy to a Diagnostic interrupt from the Vds Error Table (0x180)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VDS_SNSVTY_CH1_CORE1, "Channel 1, Core 1's Sensitivy to a Diagnostic interrupt from the Vds Error Table (0x181)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VDS_SNSVTY_CH2_CORE0, "Channel 2, Core 0's Sensitivy to a Diagnostic interrupt from the Vds Error Table (0x182)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VDS_SNSVTY_CH2_CORE1, "Channel 2, Core 1's Sensitivy to a Diagnostic interrupt from the Vds Error Table (0x183)", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VSRC_SNSVTY_CH1_CORE0, "Channel 1, Core 0's Sensitivy to a Diagnostic interrupt from the Vsrc Error Table (0x180)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VSRC_SNSVTY_CH1_CORE1, "Channel 1, Core 1's Sensitivy to a Diagnostic interrupt from the Vsrc Error Table (0x182)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VSRC_SNSVTY_CH2_CORE0, "Channel 2, Core 0's Sensitivy to a Diagnostic interrupt from the Vsrc Error Table (0x183)", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VSRC_SNSVTY_CH2_CORE1, "Channel 2, Core 1's Sensitivy to a Diagnostic interrupt from the Vsrc Error Table (0x184)", _u1DefaultStrList),

                // SPLIT
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VDS_ENABLEMENT, "Core Enablement (instr 'endiag') to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_CORE_VSRC_ENABLEMENT, "Core Enablement (instr 'endiag') to a Diagnostic interrupt from the Vsrc Error Table.", _u1DefaultStrList),

                // SPLIT
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_INTR_CH1_CORE0, "Channel 1, Core 0's high side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_INTR_CH1_CORE1, "Channel 1, Core 1's high side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_INTR_CH2_CORE0, "Channel 2, Core 0's high side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VDS_INTR_CH2_CORE1, "Channel 2, Core 1's high side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_INTR_CH1_CORE0, "Channel 1, Core 0's high side Vsrc diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_INTR_CH1_CORE1, "Channel 1, Core 1's high side Vsrc diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_INTR_CH2_CORE0, "Channel 2, Core 0's high side Vsrc diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_HS_VSRC_INTR_CH2_CORE1, "Channel 2, Core 1's high side Vsrc diagnostic interrupt." + intrNote, _u1DefaultStrList)
            }; _groups.Add(new OneElementGroup("High Side Driver",
                                               _hsDriverPoints));
        }
        // ******************
        // LS DRIVER
        // ******************
        {
            // Built into a local with a width of 500 for the same reason as the high side
            // shortcuts. It is placed after the low side access bits.
            WinElement shortcutArrayLs = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_OUTPUT_SHORTCUTS, "List of shortcuts controlling this Low Side Driver", null) { _width = 500 };
            // Follows the high side driver shape but has no supply type rows and no Vsrc rows. It
            // adds two LS7 rising-slew rows after the common slew rows, both using
            // _highSideSlewrateList. It has one error table, four sensitivity bits, one enablement
            // row and four interrupt rows with intrNote. The bias row is one bit wide with
            // _driverBiasU1.
            _lsDriverPoints = new WinElement[]
            {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DRIVER_VOLTAGE, "Low Side Driver's source voltage", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DRIVER_CURRENT, "Low Side Driver's source current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DRIVER_RESISTANCE, "Low Side Driver's 'on' resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DRIVER_FAULT_STATE, "Low Side Driver's state, 'on', 'off' or fault description", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_BIAS_CURRENT, "Low Side Driver Bias Current (0x1A4)" + biasNote, _driverBiasU1),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_SLEW_FAST, "The 'FAST' slew rate overrides the slew rate set by the Ls_slewrate register (0x18F). It is set by instruction 'stslew'.", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_SLEW_SETTING, "This is the setting from this drivers setting in the Ls_slewrate register (0x18F) It may or may not be effective depending on the 'stslew' instruction", _highSideSlewrateList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_SLEW_EFFECTIVE, "Effective slew rate in V/US. Depends on both execution of the 'stslew' instruction for this driver and the Ls_slewrate register (0x18F)", null),

                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS7_RISING_SLEW_SETTING, "This is LS7's rising slew rate in V/US.  LS7 has separate settings for rising/falling slew rate", _highSideSlewrateList),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS7_RISING_SLEW_EFFECTIVE, "Effective LS7 rising slew ratein V/US. Depends on both execution of the 'stslew' instruction for this driver and the Ls_slewrate register (0x18F)", null),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_OUTPUT_ACCESS_CH1_CORE0, "Low Side Driver Channel 1 Core 0 access 'allowed' or 'blocked', to this High Side Driver (0x184)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_OUTPUT_ACCESS_CH1_CORE1, "Low Side Driver Channel 1 Core 1 access 'allowed' or 'blocked', to this High Side Driver (0x185)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_OUTPUT_ACCESS_CH2_CORE0, "Low Side Driver Channel 2 Core 0 access 'allowed' or 'blocked', to this High Side Driver (0x186)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_OUTPUT_ACCESS_CH2_CORE1, "Low Side Driver Channel 2 Core 1 access 'allowed' or 'blocked', to this High Side Driver (0x187)", _blockAllowStrList),
                shortcutArrayLs,
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_VDS_THRESHOLD_VOLTS, "Drain-Source Threshold Voltage (Vds), Low Side Driver", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_GATE_DRIVE, "Gate drive, low side driver", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U3, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_VDS_THRESHOLD_CMD, "Vds Threshold U3 value, low side driver, (0x18C, 0x18D)", _u3DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_VDS_DIAG_COMP_OUT_UNFILTERED, "Low Side Vds diagnostics comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_VDS_DIAG_COMP_OUT_FILTERED, "Low Side Vds diagnostics comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DIAG_COMP_FILTER_VAL, "Low Side Vds diagnostics comparator filter value (0x140, 0x143, ...)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DIAG_COMP_FILTER_TOTAL_TIME, "Low Side Vds diagnostics comparator total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_VDS_DIAG_COMP_FILTER_CURRENT_TIME, "Low Side Vds diagnostics comparator filter time remaining for filtration to complete", null),
                new WinElement(_elementList, true, ElementType.U7, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DISABLE_WINDOW_VAL, "'Disable Window' value sets the amount of time that the diagnostic interrupt is disabled after the gate drive signal is changed, (0x140, 0x143, ...)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DISABLE_WINDOW_CURRENT_TIME, "'Disable Window' time remaining for diagnostic interrupt to be no longer disabled", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DISABLE_WINDOW_TOTAL_TIME, "'Disable Window' total 'disabled' time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_LS_DISABLE_WINDOW_TOTAL_OUT, "'Disable Window' indicator, diagnostic interrupt are disabled when signal is low", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_ERROR_TABLE_00, "Low Side Driver Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'LOW' (0x141, 0x144, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_ERROR_TABLE_01, "Low Side Driver Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'OFF' and the Vds Feedback comparator is 'HIGH' (0x141, 0x144, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_ERROR_TABLE_10, "Low Side Driver Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'LOW' (0x141, 0x144, ...)", _noYesIntrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_ERROR_TABLE_11, "Low Side Driver Vds's Error Table, determines if a diagnostic interrupt occurs when the driver is commanded 'ON' and the Vds Feedback comparator is 'HIGH' (0x141, 0x144, ...)", _noYesIntrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_ERROR_TABLE_OUT, "Low Side Driver Vds's Error Table output. Indicates if a diagnostic interrupt is being generated by the Error Table.", _u1DefaultStrList),

                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_CORE_VDS_SNSVTY_CH1_CORE0, "Low Side Driver's Channel 1, Core 0's Sensitivy to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_CORE_VDS_SNSVTY_CH1_CORE1, "Low Side Driver's Channel 1, Core 1's Sensitivy to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_CORE_VDS_SNSVTY_CH2_CORE0, "Low Side Driver's Channel 2, Core 0's Sensitivy to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_CORE_VDS_SNSVTY_CH2_CORE1, "Low Side Driver's Channel 2, Core 1's Sensitivy to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),

                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_CORE_VDS_ENABLEMENT, "Low Side Core Enablement (instr 'endiag') to a Diagnostic interrupt from the Vds Error Table.", _u1DefaultStrList),

                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_INTR_CH1_CORE0, "Channel 1, Core 0's low side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_INTR_CH1_CORE1, "Channel 1, Core 1's low side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_INTR_CH2_CORE0, "Channel 2, Core 0's low side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LS_VDS_INTR_CH2_CORE1, "Channel 2, Core 1's low side Vds diagnostic interrupt." + intrNote, _u1DefaultStrList)
            }; _groups.Add(new OneElementGroup("Low Side Driver",
                                               _lsDriverPoints));
        }
        // ******************
        // CURRENT SENSE
        // ******************
        WinElement shortcutArrayCs = new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_SHORTCUTS, "List of shortcuts for this current sense block", null) { _width = 500 };
        {
            // The shortcut local for this group is declared outside the brace block, in the
            // constructor's outer scope, and is placed as the last array entry. In between are the
            // resistor readings, four access bits, the U8 DAC value with its voltage, threshold
            // and slewing rows, the U6 settling value with its times and done flag, the
            // calibration state, and the op amp and comparator chain with a U5 filter value.
            _currentSensePoints = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_RESISTANCE_OHMS, "Current sense resistor resistance, Current Sense Block", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_RESISTOR_AMPS, "Current through the current sense resistor, Current Sense Block", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_RESISTOR_VOLTS, "Voltage acrosse the current sense resistor, Current Sense Block", null),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_ACCESS_CH1_CORE0, "Access 'allowed' or 'blocked', Channel 1 Core 0 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_ACCESS_CH1_CORE1, "Access 'allowed' or 'blocked', Channel 1 Core 1 current sense block (0x188)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_ACCESS_CH2_CORE0, "Access 'allowed' or 'blocked', Channel 2 Core 0 current sense block (0x189)", _blockAllowStrList),
                new WinElement(_elementList, true, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_ACCESS_CH2_CORE1, "Access 'allowed' or 'blocked', Channel 2 Core 1 current sense block (0x189)", _blockAllowStrList),
                // SPLIT
                new WinElement(_elementList, true, ElementType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_VAL, "Current Sense DAC Value (0x19E, 0x19F, ...)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_VOLTAGE, "DAC Voltage, Current Sense Block", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_DAC_THRESHOLD_CURRENT, "Current Sense DAC Equivalent Threshold Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_DAC_SLEWING, "Indicates if the DAC just changed such that the DAC output is slewing to it's new value", null),

                new WinElement(_elementList, true, ElementType.U6, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_SETTLING_VAL, "Global DAC settling value. Effective value (--> time) is a combination of this universal value PLUS each DAC's filter time. (0x1A9 + 0x198 or 0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_SETTLING_TOTAL_TIME, "Global DAC settling time. Actual time is a combination of this universal value PLUS each DAC's filter time. (0x1A9 + 0x198 or 0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_SETTLING_CURRENT_TIME, "Remaining 'DAC Settling' time in which 'jocr <dst> _occur' will never take the branch and 'wait' on _occur, occur, dacx, etc will not leave the wait.", null),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_DAC_SETTLING_DONE, "When '1', 'jocr <dst> _occur' will never take the branch and 'wait' on _occur, occur, dacx, etc will not leave the wait.", _u1DefaultStrList),

                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_DAC_CALIBRATION, "Current sense DAC zero-offset compensation calibration state.", null),
                // SPLIT
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_OPAMP_VOLTS, "Opamp output voltage, Current Sense Block", null),
                new WinElement(_elementList, true, ElementType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_OPAMP_GAIN, "Op Amp Gain, Current Sense Block", _opAmpGains),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_COMP_OUT_UNFILTERED, "Current sense comparator, unfiltered output", _u1DefaultStrList),
                new WinElement(_elementList, false, ElementType.U1, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_COMP_OUT_FILTERED, "Current sense comparator, filtered output", _u1DefaultStrList),
                new WinElement(_elementList, true, ElementType.U5, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_FILTER_VAL, "Current sense comparator filter value (0x198, 0x199)", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_FILTER_TOTAL_TIME, "Current sense comparator total filtration time from beginning to end", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33861_CURRENT_SENSE_FILTER_CURRENT_TIME, "Current sense comparator filter time remaining for filtration to complete", null),
                shortcutArrayCs };
            // Adds the current sense group after both driver groups and before Motor Model, which
            // is the last group added.
            _groups.Add(new OneElementGroup("Current Sense Block",
                                             _currentSensePoints));
        }
        // ******************
        // ETPU MOTOR MODEL
        // ******************
        {
            // Seventeen read-only rows: the motor state, coil inductance and resistance, six phase
            // currents, the angle and angular velocity, and six PWM pin names. The phases are
            // listed in the order A, A bar, B, B bar, C, C bar in both the current and the pin
            // sub-blocks.
            _motorModelArray = new WinElement[] {
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_STATE, "Motor State", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_COIL_INDUCTANCE, "Motor Coil Inductance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_COIL_RESISTANCE, "Motor Coil Resistance", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_A, "Motor Phase A Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_A_BAR, "Motor Phase A Bar Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_B, "Motor Phase B Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_B_BAR, "Motor Phase B Bar Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_C, "Motor Phase C Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_CURRENT_C_BAR, "Motor Phase C Bar Current", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_ANGLE, "Motor Angle", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_ANGULAR_VELOCITY, "Motor Angular Velocity", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_A_PWM_PIN, "Motor Phase A PWM Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_A_BAR_PWM_PIN, "Motor Phase A Bar PWM Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_B_PWM_PIN, "Motor Phase B PWM Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_B_BAR_PWM_PIN, "Motor Phase B Bar PWM Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_C_PWM_PIN, "Motor Phase C PWM Pin", null),
                new WinElement(_elementList, false, ElementType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_MOTOR_PHASE_C_BAR_PWM_PIN, "Motor Phase C Bar PWM Pin", null)
                }; _groups.Add(new OneElementGroup("Motor Model",
                                                   _motorModelArray));
        }
    }
    /// <summary>
    /// Answers whether a setting type is marked writable by scanning all of _elementList without
    /// stopping at the first match, so that a second match can be reported. When a type matches
    /// twice, the flag of the last match is returned. When a type matches nothing, Gasket.Bug is
    /// called and false is returned. Example: the boost capacitance type is passed to only one
    /// constructor, so the scan finds one match, and that element's IsWriteable value is the
    /// result.
    /// </summary>
    public static bool IsWriteable(SETTING_ACCESS_DATA_TYPE settingType)
    {
        // Records that a match has already been seen, so the next match with the same type
        // triggers the duplicate report.
        bool found = false;
        // Starts false, so a type with no matching element returns false.
        bool readWrite = false;
        foreach (WinElement elem in _elementList)
        {
            // Compares the setting type of each element in _elementList. The cost grows with the
            // length of the list, since every call visits every element.
            if ( elem.SettingType == settingType )
            {
                // Assigned on every match before the duplicate check, so when there are two
                // matches the later element's flag overwrites the earlier one and is the one
                // returned.
                readWrite = elem.IsWriteable;
                // True only from the second match onwards, so a single match never reports.
                if (found)
                {
                    // The call sits inside the loop and the scan goes on after it, so if
                    // Gasket.Bug returns, a third match for the same type reports again.
                    Gasket.Bug("Duplicate winElement " + settingType.ToString());
                }
                found = true;
            }
        }
        // Reached only after the whole list has been scanned with no match.
        if ( !found )
        {
            // Names the setting type in the report through its enum ToString, so the text shows
            // the member name rather than a number.
            Gasket.Bug("Unable to find winElement " + settingType.ToString());
        }
        return readWrite;
    }
    /// <summary>
    /// Reads a string setting from the active target. A fresh holder carries option to
    /// SettingAccess, and on success the holder's _string and _isActiveRow are copied out. pnt is
    /// passed by ref, so when the read fails, or no target is active, the caller's string keeps its
    /// previous value. isActiveRow is then false. The return value tells the caller which case
    /// happened.
    /// </summary>
    public static PASSFAIL GetSettingStr( SETTING_ACCESS_DATA_TYPE settingType, int option, ref string pnt, out bool isActiveRow )
    {
        // Starts as FAIL, so every path that does not reach the success branch, including the
        // early return, reports failure.
        PASSFAIL status = PASSFAIL.FAIL;
        // An out parameter must be assigned on every path. Clearing it before any return means
        // callers always see false unless a read succeeds.
        isActiveRow = false;
        // A negative target number means no target is active. With -1, for example, the method
        // returns FAIL without calling SettingAccess.
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        // A new holder is built on every call with option passed to its constructor, so nothing
        // from an earlier read carries into this one.
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        // The holder is passed by ref, so whatever SettingAccess stores in it is what the next
        // lines copy out. SettingAccess's result is cast to int, and only zero counts as success
        // here.
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copied only inside the success branch, so a failed read never overwrites the
            // caller's string.
            pnt = holder._string;
            // Copied from the same holder as the value, so the flag always belongs to the read
            // that produced the returned value.
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Same flow as the string read, but copies holder.data_1, the one-bit field. Elements of type
    /// U1 carry two-entry label lists, such as _u1DefaultStrList or _blockAllowStrList, one label
    /// per value.
    /// </summary>
    public static PASSFAIL GetSettingU1(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_1, out bool isActiveRow)
    {
        // Starts as FAIL so the early return and a non-zero SettingAccess result both report
        // failure.
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        // Checked before any holder is built, so when no target is active the cost is one call to
        // Gasket.
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Only data_1 is read back. Other holder fields that SettingAccess may have set are
            // ignored.
            data_1 = holder.data_1;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a one-bit value through a fresh holder. Only data_1 is set, and the other fields keep
    /// whatever the holder constructor gives them. Unlike the getters, it returns SettingAccess's
    /// result unchanged instead of mapping zero to PASS. Nothing here checks that data_1 is 0 or 1;
    /// a value such as 2 is passed on as given.
    /// </summary>
    public static PASSFAIL SetSettingU1(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_1)
    {
        // The same active-target check as the reads. A failed check returns FAIL without building
        // a holder or writing anything.
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        // option goes into the holder through its constructor, exactly as in the matching getter,
        // so a read and a write with the same option address the same setting instance.
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        // Only this field carries the value to write. Setting it after the constructor means the
        // constructor cannot overwrite it.
        holder.data_1 = data_1;
        // One write call. Its result is the method's result, so any failure code from the access
        // layer reaches the caller unchanged.
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a two-bit field, such as a gain, bias or slew setting, into data_2. A failed read
    /// leaves the caller's data_2 as it was. Example: the Op Amp Gain element carries the four
    /// labels of _opAmpGains, one for each of the values 0 to 3 that a two-bit field holds.
    /// </summary>
    public static PASSFAIL GetSettingU2(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_2, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        // No target active means FAIL and no access call, as in every method here.
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        // A fresh holder per call means a read never sees a value left from an earlier write.
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Only data_2 is taken from the holder. The narrower and wider data fields are not
            // read.
            data_2 = holder.data_2;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a two-bit value. Nothing here limits data_2 to the range 0 to 3: a value such as 5 is
    /// handed to SettingAccess as given, so any range check lies outside this method.
    /// </summary>
    public static PASSFAIL SetSettingU2(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_2)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        // Sets data_2 alone. A value meant for a different width must go through the setter for
        // that width, because each setter fills only its own holder field.
        holder.data_2 = data_2;
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a three-bit field, such as a Vds or Vsrc threshold command. The eight entries of
    /// _u3DefaultStrList and the tooltips' 'U3, 0-7' give a range of 0 to 7. A read that fails or
    /// finds no active target leaves data_3 unchanged and returns FAIL.
    /// </summary>
    public static PASSFAIL GetSettingU3(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_3, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        // Same rule as the other reads: only a zero result from SettingAccess leads to the copy
        // below.
        if ((int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copies data_3 only. A row of type U3 expects its value here rather than in data_2 or
            // data_4.
            data_3 = holder.data_3;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a three-bit threshold command. Example: writing 7, the top value of
    /// _u3DefaultStrList's range, sets data_3 to 7 and makes one write call. Nothing here stops a
    /// value of 8 or more from being passed on.
    /// </summary>
    public static PASSFAIL SetSettingU3(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_3)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_3 = data_3;
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a four-bit field into data_4. In the catalogue, DAC 4-Negative Value is the one
    /// element declared U4. Four bits give 16 values, 0 to 15.
    /// </summary>
    public static PASSFAIL GetSettingU4(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_4, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copies data_4 only. A caller that passes the wrong width's getter gets the data_4
            // field, whatever SettingAccess placed there.
            data_4 = holder.data_4;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a four-bit value, stored in data_4 alone. The range of 0 to 15 is not checked here.
    /// </summary>
    public static PASSFAIL SetSettingU4(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_4)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_4 = data_4;
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a five-bit field into data_5. The comparator filter values in the DC-DC and current
    /// sense groups are declared U5, so they hold 32 values, 0 to 31.
    /// </summary>
    public static PASSFAIL GetSettingU5(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_5, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copied only after a zero result, so a failed read leaves the caller's data_5 as it
            // was.
            data_5 = holder.data_5;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a five-bit filter value through data_5. Example: writing 31, the largest five-bit
    /// value, makes one write call with data_5 set to 31.
    /// </summary>
    public static PASSFAIL SetSettingU5(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_5)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_5 = data_5;
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a six-bit field into data_6. The global DAC settling values and the driver diagnostic
    /// filter values are declared U6, so they hold 64 values, 0 to 63.
    /// </summary>
    public static PASSFAIL GetSettingU6(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_6, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        // The holder carries option into SettingAccess, and the cast result is compared with zero
        // exactly as in the other reads.
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copies data_6 and, on the next line, the active-row flag from the same holder.
            data_6 = holder.data_6;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a six-bit settling or filter value through data_6. The method returns what
    /// SettingAccess returns, without translating it.
    /// </summary>
    public static PASSFAIL SetSettingU6(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_6)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_6 = data_6;
        return Gasket.SettingAccess(activeTarget, settingType,
                                 REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads a seven-bit field into data_7. The high and low side disable window values are
    /// declared U7, so they hold 128 values, 0 to 127.
    /// </summary>
    public static PASSFAIL GetSettingU7(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_7, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copied only on success. On failure data_7 and the caller's copy stay as they were.
            data_7 = holder.data_7;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a seven-bit disable window value through data_7. Example: 127 is the largest value
    /// that fits seven bits; nothing here refuses 128.
    /// </summary>
    public static PASSFAIL SetSettingU7(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_7)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_7 = data_7;
        return Gasket.SettingAccess(activeTarget, settingType,
                                     REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads an eight-bit field into data_8. The DAC values in the DC-DC, injector, H-bridge, load
    /// and current sense groups are declared U8, so they hold 256 values, 0 to 255. Those rows
    /// carry no label list, so the number itself is the value shown.
    /// </summary>
    public static PASSFAIL GetSettingU8(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_8, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // Copies data_8 only, together with the active-row flag on the next line.
            data_8 = holder.data_8;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes an eight-bit DAC value through data_8. Example: writing 255 sets data_8 to 255 and
    /// makes one write call; a larger uint is passed on as given.
    /// </summary>
    public static PASSFAIL SetSettingU8(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_8)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_8 = data_8;
        return Gasket.SettingAccess(activeTarget, settingType,
                                 REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Reads the widest field, data_32, with the same active-target check, fresh holder and
    /// zero-means-success rule as the narrower reads.
    /// </summary>
    public static PASSFAIL GetSettingU32(SETTING_ACCESS_DATA_TYPE settingType, int option, ref uint data_32, out bool isActiveRow)
    {
        PASSFAIL status = PASSFAIL.FAIL;
        isActiveRow = false;
        int activeTarget = Gasket.GetActiveTarget();
        if ( activeTarget < 0 )
        {
            return status;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder( option );
        if ( (int)Gasket.SettingAccess( activeTarget, settingType,
                                         REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder )
                == 0 )
        {
            // The whole 32-bit field is copied as it is; no bits are masked here.
            data_32 = holder.data_32;
            isActiveRow = holder._isActiveRow;
            status = PASSFAIL.PASS;
        }
        return status;
    }
    /// <summary>
    /// Writes a full 32-bit value through data_32. The result of SettingAccess is returned
    /// unchanged.
    /// </summary>
    public static PASSFAIL SetSettingU32(SETTING_ACCESS_DATA_TYPE settingType, int option, uint data_32)
    {
        int activeTarget = Gasket.GetActiveTarget();
        if (activeTarget < 0)
        {
            return PASSFAIL.FAIL;
        }
        Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(option);
        holder.data_32 = data_32;
        return Gasket.SettingAccess(activeTarget, settingType,
                                 REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder);
    }
    /// <summary>
    /// Returns the element type of the first element whose setting type matches. It returns at
    /// once, so unlike IsWriteable it never notices a duplicate. An unknown type gives
    /// ElementType.Invalid instead of a call to Gasket.Bug, so callers must check for Invalid
    /// themselves.
    /// </summary>
    public static ElementType GetElementType(SETTING_ACCESS_DATA_TYPE type)
    {
        foreach (WinElement elem in _elementList)
        {
            if (elem.SettingType == type)
            {
                // The early return means that with two matching elements, the first one in list
                // order decides the type.
                return elem.ElementType;
            }
        }
        // Reached only after the whole list has been scanned with no match.
        return ElementType.Invalid;
    }
    /// <summary>
    /// Returns the tooltip of the first matching element. For bias and interrupt rows this includes
    /// the appended biasNote or intrNote with its line breaks. An unknown type returns a fixed
    /// placeholder string rather than null, so callers can always display the result.
    /// </summary>
    public static string GetElementToolTip(SETTING_ACCESS_DATA_TYPE type)
    {
        foreach (WinElement elem in _elementList)
        {
            if (elem.SettingType == type)
            {
                // First match wins, so a duplicate element's tooltip would never be returned.
                return elem.ToolTip;
            }
        }
        // The placeholder marks an unknown setting type; it is never the text of a real row.
        return "??? Tool Tip ???";
    }
    /// <summary>
    /// Returns the choice labels of the first matching element, such as _opAmpGains for a gain row.
    /// Str rows in the catalogue were built with null as their label list argument. An unknown type
    /// returns a new two-entry placeholder array on every call.
    /// </summary>
    public static string[] GetValueStrList(SETTING_ACCESS_DATA_TYPE type)
    {
        foreach (WinElement elem in _elementList)
        {
            if (elem.SettingType == type)
            {
                // Returns whatever the element holds as its label list. Many rows were given the
                // same shared array, such as _u1DefaultStrList or _blockAllowStrList.
                return elem.ValueStrList;
            }
        }
        // A new array is built on each call with an unknown type, so two such calls never return
        // the same array.
        return new string[] { "?1?", "?2?" };
    }
}
}

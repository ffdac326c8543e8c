/*
 * Writes the waveform viewer's tab state into an XML project file and reads it back. SaveProject
 * emits a fixed run of sibling elements: ScopeSettings, ScopeTimes, ClocksTimeOptions,
 * TimeDisplayOptions and ThreadGroups, then ScopeChannels only when at least one waveform is on.
 * RestoreProject walks those siblings by name in any order and skips names it does not know.
 * Attribute names and default values must match on both sides, because the reader looks attributes
 * up by name and falls back to the same defaults that SaveProject passes to the SaveXmlNonDefault
 * helpers. Restore resets every displayed waveform slot first, fills fields and buttons from the
 * file, and calls Reset and BuildWindow once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

//
// This file contains many of the methods for the WaveformWindow class.
//
namespace DevTool
{
    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        /// \brief Save current configuration to XML (project) file.
        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            // Only the tab-info pass writes anything. For any other XmlType the writer is left
            // untouched, so nothing of this window appears in that section.
            if (xmlType == XmlType.XML_TAB_INFO)
            {
                writer.WriteStartElement("ScopeSettings");
                // The raw selected index is written unchanged. RestoreProject clamps it to 0..29
                // when it reads it back, so a larger saved value does not survive a round trip.
                writer.WriteAttributeString("selected_channel", _selWaveformIndex.ToString());
                // The cursor is stored as 0 for the left cursor and 1 for anything else. On
                // restore, 0 maps back to left and every other number maps to right.
                Int32 cursor_val = (_selVerticalCursor == VerticalCursor.LEFT_CURSOR) ? 0 : 1;
                writer.WriteAttributeString("selected_cursor", cursor_val.ToString());
                writer.WriteAttributeString("auto_scroll", _autoScrollCheckBox.Checked.ToString());
                // first_chan records the top visible waveform, so restore can scroll back to it
                // through SetFirstChan.
                writer.WriteAttributeString("first_chan", GetTopVisibleWaveformIndex().ToString());
                writer.WriteAttributeString("width", _chan_width.ToString());
                // Only _chan_width is written. This comparison only reports, through Gasket.Bug, a
                // state where it differs from the scope rectangle's left edge.
                if (_chan_width != _scopeRect.Left)
                {
                    Gasket.Bug("_chan_width !=  _scopeRect.Left");
                }
                writer.WriteEndElement();

                // ScopeTimes wraps four children, and each one is a time split into three UInt32
                // words: word_a is Most, word_b is Middle and word_c is Least. RestoreProject
                // passes them to the BrateRen.U96 constructor in that same order, so the
                // attribute-to-word mapping must stay aligned on both sides.
                writer.WriteStartElement("ScopeTimes");

                writer.WriteStartElement("LeftSide");
                writer.WriteAttributeString("word_a", _lftSideTime.Most.ToString());
                writer.WriteAttributeString("word_b", _lftSideTime.Middle.ToString());
                writer.WriteAttributeString("word_c", _lftSideTime.Least.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Width");
                writer.WriteAttributeString("word_a", _timeWidth.Most.ToString());
                writer.WriteAttributeString("word_b", _timeWidth.Middle.ToString());
                writer.WriteAttributeString("word_c", _timeWidth.Least.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("LeftCursor");
                writer.WriteAttributeString("word_a", _lftCursorTime.Most.ToString());
                writer.WriteAttributeString("word_b", _lftCursorTime.Middle.ToString());
                writer.WriteAttributeString("word_c", _lftCursorTime.Least.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("RightCursor");
                writer.WriteAttributeString("word_a", _rhtCursorTime.Most.ToString());
                writer.WriteAttributeString("word_b", _rhtCursorTime.Middle.ToString());
                writer.WriteAttributeString("word_c", _rhtCursorTime.Least.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();

                // save state of the clock
                writer.WriteStartElement("ClocksTimeOptions");
                // DisplayClocks is stored as 1 or 0 under select. The default 0 here must equal
                // the 0 given to ReadXmlInt on restore, where only 1 counts as true.
                ProjectFile.SaveXmlNonDefaultInt(writer, "select", 0, WaveformWindow.DisplayClocks ? 1 : 0);
                // clk_target uses default 0, which is the same fallback RestoreProject uses when
                // the attribute is absent.
                ProjectFile.SaveXmlNonDefaultInt(writer, "clk_target", 0, WaveformWindow.ClkTargetIndex);
                writer.WriteEndElement();

                // save time unit display options
                writer.WriteStartElement("TimeDisplayOptions");
                // TimeUnitSelect is written as its integer enum value and cast back to TimeUnits
                // on restore, so reordering that enum changes the meaning of saved files. The
                // defaults 0, 1 and 3 mirror the ReadXmlInt defaults in RestoreProject.
                ProjectFile.SaveXmlNonDefaultInt(writer, "select", 0, (Int32)WaveformWindow.TimeUnitSelect);
                ProjectFile.SaveXmlNonDefaultInt(writer, "leading_digits", 1, WaveformWindow.TimeLeadingDigits);
                ProjectFile.SaveXmlNonDefaultInt(writer, "trailing_digits", 3, WaveformWindow.TimeTrailingDigits);
                writer.WriteEndElement();

                // Save thread group masks of each target
                writer.WriteStartElement("ThreadGroups");
                // Targets are probed by index until Gasket.GetTarget returns anything other than
                // GR_OK, with 100 as a hard upper bound. For example, if indexes 0 and 1 succeed
                // and 2 fails, exactly two child elements are written.
                for (Int32 targIndex = 0; targIndex < 100; targIndex++)
                {
                    String targetName = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    PASSFAIL gasketResult = Gasket.GetTarget(targIndex, ref targetName, ref targetType);

                    if (gasketResult != PASSFAIL.PASS)
                    {
                        break;
                    }

                    // The element is named after the target. RestoreProject ignores that name and
                    // keys every mask off the index attribute.
                    writer.WriteStartElement(targetName);
                    writer.WriteAttributeString("index", targIndex.ToString());

                    UInt32 groupMask;
                    // Each of the eight groups A to H is fetched with GetThreadGroupMask and
                    // written as a decimal UInt32 in group_a to group_h. Restore applies each mask
                    // only if it parses.
                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_A, out groupMask);
                    writer.WriteAttributeString("group_a", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_B, out groupMask);
                    writer.WriteAttributeString("group_b", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_C, out groupMask);
                    writer.WriteAttributeString("group_c", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_D, out groupMask);
                    writer.WriteAttributeString("group_d", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_E, out groupMask);
                    writer.WriteAttributeString("group_e", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_F, out groupMask);
                    writer.WriteAttributeString("group_f", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_G, out groupMask);
                    writer.WriteAttributeString("group_g", groupMask.ToString());

                    GetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_H, out groupMask);
                    writer.WriteAttributeString("group_h", groupMask.ToString());

                    writer.WriteEndElement();
                }
                writer.WriteEndElement(); // End ThreadGroups

                //
                // Save the list of waveforms that were enabled so we can restore them for the next invocation of Cobra.
                // Each of the things in the list gets saved to an "element".  Each of the elements essentially looks
                // something like this:
                //
                // <Element_Name attrib1_name="attrib1_value ...
                //
                // where "Element_Name" is often the same for all the entries in the list, but we need the attribute values
                // to differentiate them.
                //

                bool atLeastOne = false;

                // Hidden waveforms are included, so buttons outside the displayed slots are saved
                // as well. Any button that reports IsOff is skipped entirely.
                var waveformNameList = GetWaveformNameList(IncludeHiddenWaveforms.Yes);
                foreach (WaveformWindowButton wfButton in waveformNameList)
                {
                    if (wfButton.IsOff) continue;
                    // ScopeChannels is opened lazily on the first enabled button. When every
                    // button is off the element is absent, and restore then leaves all displayed
                    // slots in their reset state.
                    if (!atLeastOne)
                    {
                        writer.WriteStartElement("ScopeChannels");
                        atLeastOne = true;
                    }

                    writer.WriteStartElement("ScopeChan");
                    // On restore, a non-negative index fills that displayed slot directly. A
                    // negative index with a resolvable node number instead yields a new hidden
                    // button.
                    int index = GetWaveformIndex(wfButton);

                    writer.WriteAttributeString("index", index.ToString());
                    writer.WriteAttributeString("name", wfButton.RawName);
                    // Variables are written without an alias. On restore, a missing alias defaults
                    // to the converted name.
                    if (!wfButton.IsVariable)
                    {
                        writer.WriteAttributeString("alias", wfButton.GetAlias());
                    }
                    // The attributes that follow depend on the button's kind, and RestoreProject
                    // supplies a default for each absent one. Any attribute added here therefore
                    // needs a matching read with the same default.
                    writer.WriteAttributeString("target_index", wfButton.TargetIndex.ToString());
                    if (wfButton.IsDigital)
                    {
                        // The SaveXmlNonDefaultBool defaults are false for vector_override and
                        // snap_chan_flags and true for garvevan, gridlines and horz_cursors. They match
                        // the ReadXmlBool defaults used on restore, so an omitted attribute reads
                        // back as the saved value.
                        ProjectFile.SaveXmlNonDefaultBool(writer, "vector_override", wfButton.VectorOverride, false);
                    }
                    if (wfButton.IsGarvevanSupported())
                    {
                        ProjectFile.SaveXmlNonDefaultBool(writer, "garvevan", wfButton.IsShowBehaviorVerification, true);
                    }
                    writer.WriteAttributeString("height", wfButton.WaveformHeight.ToString());
                    if (wfButton.IsChanMaskSupported())
                    {
                        // chan_state_mask is written whenever a channel mask is supported. The
                        // restore default of 255 applies only when the attribute is missing.
                        writer.WriteAttributeString("chan_state_mask", wfButton.ETpuChanStateMask.ToString());
                        ProjectFile.SaveXmlNonDefaultBool(writer, "snap_chan_flags", wfButton.IsSnapToETpuChanFlags, false);
                    }
                    if (wfButton.IsAnalog)
                    {
                        writer.WriteAttributeString("is_analog", true.ToString());
                    }
                    if (wfButton.IsStateMachineVariable())
                    {
                        writer.WriteAttributeString("is_state_machine", true.ToString());
                    }
                    if (wfButton.IsInternalVariable())
                    {
                        writer.WriteAttributeString("is_internal", true.ToString());
                    }
                    // is_discrete marks a variable. Restore reads it into isVariable, which
                    // selects the SetToVariable path.
                    if (wfButton.IsVariable)
                    {
                        writer.WriteAttributeString("is_discrete", true.ToString());
                        if (wfButton.IsScriptVariable())
                        {
                            writer.WriteAttributeString("sym_is_script", true.ToString());
                        }

                        // A negative channel number means there is no hint, and nothing is
                        // written. Restore then reads -1 for sym_chan_hint.
                        int channumHint = wfButton.GetETpuChanNumOfVariable();
                        if (channumHint >= 0)
                        {
                            writer.WriteAttributeString("sym_chan_hint", channumHint.ToString());
                        }
                        // sym_base_name is written only when it is valid and differs from RawName.
                        // Restore falls back to the name when it is absent, which gives the same
                        // base name either way.
                        if (wfButton.RawName != wfButton.VarBaseName && AshUtil.IsValidStr(wfButton.VarBaseName))
                        {
                            writer.WriteAttributeString("sym_base_name", wfButton.VarBaseName);
                        }
                        // The child path is comma-joined and written only when it has more than
                        // one entry. For example, [2, 0, 5] becomes 2,0,5, and restore splits that
                        // back into the same list.
                        if (wfButton.VarSymIndexList != null && wfButton.VarSymIndexList.Count > 1)
                        {
                            String s = wfButton.VarSymIndexList[0].ToString();
                            for (int i = 1; i < wfButton.VarSymIndexList.Count; i++)
                            {
                                s += "," + wfButton.VarSymIndexList[i].ToString();
                            }
                            writer.WriteAttributeString("sym_child_path", s);
                        }
                    }
                    // Min and max are written only when GetEffectiveMinMax reports them enabled.
                    // Restore enables min/max only when both attributes parse, so both must always
                    // be written together.
                    if (wfButton.IsMinMaxSupported)
                    {
                        bool isEnabled;
                        float minVal;
                        float maxVal;
                        wfButton.GridLines.GetEffectiveMinMax(out isEnabled, out minVal, out maxVal);

                        if (isEnabled)
                        {
                            writer.WriteAttributeString("min_value", minVal.ToString());
                            writer.WriteAttributeString("max_value", maxVal.ToString());
                        }
                        ProjectFile.SaveXmlNonDefaultBool(writer, "gridlines", wfButton.IsShowGridlines, true);
                        ProjectFile.SaveXmlNonDefaultBool(writer, "horz_cursors", wfButton.IsShowHorizontalCursors, true);
                    }
                    writer.WriteEndElement();
                }

                // ScopeChannels is closed only if it was opened above, which keeps the writer's
                // element nesting balanced when no waveform was on.
                if (atLeastOne) writer.WriteEndElement();
            }
        }

        /// \brief Restore current configuration
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            // Only the tab-info pass reads anything, and the reader is expected to sit on this
            // tab's element.
            if (xmlType == XmlType.XML_TAB_INFO)
            {
                // Every displayed slot is reset first. Slots the file does not mention end up
                // empty rather than keeping their earlier configuration.
                for (int i = 0; i < NUM_WAVEFORMS; i++)
                {
                    _displayedWaveforms[i].Reset();
                }

                // An empty tab element has no children, so it is consumed and the method returns
                // without calling Reset or BuildWindow. Otherwise Read steps into the first child.
                reader.MoveToContent();
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }
                reader.Read();

                //
                // Loop through the XML file and find any attribute values for this window's elements.  We
                // loop until we hit a node that is not a start element, which ends this tab.
                //

                while (!reader.EOF)
                {
                    // Each child element is dispatched by name and then skipped as a whole at the
                    // bottom of the loop. The first non-start node, normally the tab's end tag, is
                    // consumed and ends the loop.
                    if (reader.IsStartElement())
                    {
                        String elementName = reader.Name;
                        switch (elementName)
                        {
                            case "ScopeSettings":
                                // All ScopeSettings attributes share one try block. Int32.Parse
                                // and Boolean.Parse throw on a missing or malformed value, so the
                                // first bad attribute leaves it and every later field in this
                                // block unchanged, and the exception is swallowed.
                                try
                                {
                                    _selWaveformIndex = Int32.Parse(reader.GetAttribute("selected_channel"));
                                    // The index is clamped into 0..29, so a saved 42 becomes 29
                                    // and -3 becomes 0.
                                    _selWaveformIndex = AshUtil.MinMaxInt(0, _selWaveformIndex, 29);
                                    int cursorVal = Int32.Parse(reader.GetAttribute("selected_cursor"));
                                    _selVerticalCursor = (cursorVal == 0) ? VerticalCursor.LEFT_CURSOR : VerticalCursor.RIGHT_CURSOR;
                                    _autoScrollCheckBox.Checked = Boolean.Parse(reader.GetAttribute("auto_scroll"));
                                    SetFirstChan(Int32.Parse(reader.GetAttribute("first_chan")));
                                    int chan_width_temp;
                                    // width uses TryParse, so a missing or bad value keeps the
                                    // current _chan_width instead of leaving the block.
                                    if (Int32.TryParse(reader.GetAttribute("width"), out chan_width_temp))
                                    {
                                        _chan_width = chan_width_temp;
                                    }
                                }
                                catch
                                {
                                }
                                break;

                            case "ScopeTimes":
                                // ScopeTimes is walked child by child. Unknown child names fall
                                // through the switch and are skipped, and the first non-start
                                // node, the ScopeTimes end tag, is consumed before the inner loop
                                // ends.
                                reader.MoveToContent();
                                if (reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    return;
                                }
                                reader.Read();

                                while (!reader.EOF)
                                {
                                    if (reader.IsStartElement())
                                    {
                                        // Each time is rebuilt from word_a, word_b and word_c, in
                                        // the order SaveProject wrote Most, Middle and Least.
                                        UInt32 w1, w2, w3;

                                        switch (reader.Name)
                                        {
                                            case "LeftSide":
                                                w1 = UInt32.Parse(reader.GetAttribute("word_a"));
                                                w2 = UInt32.Parse(reader.GetAttribute("word_b"));
                                                w3 = UInt32.Parse(reader.GetAttribute("word_c"));
                                                _lftSideTime = new BrateRen.U96(w1, w2, w3);
                                                break;

                                            case "Width":
                                                w1 = UInt32.Parse(reader.GetAttribute("word_a"));
                                                w2 = UInt32.Parse(reader.GetAttribute("word_b"));
                                                w3 = UInt32.Parse(reader.GetAttribute("word_c"));
                                                _timeWidth = new BrateRen.U96(w1, w2, w3);
                                                break;

                                            case "LeftCursor":
                                                w1 = UInt32.Parse(reader.GetAttribute("word_a"));
                                                w2 = UInt32.Parse(reader.GetAttribute("word_b"));
                                                w3 = UInt32.Parse(reader.GetAttribute("word_c"));
                                                _lftCursorTime = new BrateRen.U96(w1, w2, w3);
                                                break;

                                            case "RightCursor":
                                                w1 = UInt32.Parse(reader.GetAttribute("word_a"));
                                                w2 = UInt32.Parse(reader.GetAttribute("word_b"));
                                                w3 = UInt32.Parse(reader.GetAttribute("word_c"));
                                                _rhtCursorTime = new BrateRen.U96(w1, w2, w3);
                                                break;
                                        }
                                        // Skip moves past the child just read so the next
                                        // iteration lands on its sibling.
                                        reader.Skip();
                                    }
                                    else
                                    {
                                        reader.Read();
                                        break;
                                    }
                                }
                                break;

                            case "ClocksTimeOptions":
                                {
                                    // Only a stored 1 turns DisplayClocks on, and any other number
                                    // reads as off. An absent attribute falls back to 0, matching
                                    // the writer's default. These setters change static state
                                    // shared by every window.
                                    WaveformWindow.DisplayClocks = ProjectFile.ReadXmlInt(reader, 0, "select") == 1;
                                    WaveformWindow.ClkTargetIndex = ProjectFile.ReadXmlInt(reader, 0, "clk_target");
                                }
                                break;

                            case "TimeDisplayOptions":
                                {
                                    // The stored integer is cast straight to TimeUnits. Defaults
                                    // 0, 1 and 3 match the ones SaveProject passes for the same
                                    // attributes.
                                    WaveformWindow.TimeUnitSelect = (TimeUnits)ProjectFile.ReadXmlInt(reader, 0, "select");
                                    WaveformWindow.TimeLeadingDigits = ProjectFile.ReadXmlInt(reader, 1, "leading_digits");
                                    WaveformWindow.TimeTrailingDigits = ProjectFile.ReadXmlInt(reader, 3, "trailing_digits");
                                }
                                break;

                            case "ThreadGroups":
                                {
                                    // ThreadGroups follows the same child-walking pattern as
                                    // ScopeTimes. Each child is one target, identified by its
                                    // index attribute rather than by its element name.
                                    reader.MoveToContent();
                                    if (reader.IsEmptyElement)
                                    {
                                        reader.Read();
                                        return;
                                    }
                                    reader.Read();

                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            Int32 targIndex = Int32.Parse(reader.GetAttribute("index"));
                                            UInt32 groupMask;

                                            // Each mask is applied only when its attribute parses,
                                            // so a missing group attribute leaves that target's
                                            // current mask as it is.
                                            if (UInt32.TryParse(reader.GetAttribute("group_a"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_A, groupMask);
                                            }
                                            if (UInt32.TryParse(reader.GetAttribute("group_b"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_B, groupMask);
                                            }
                                            if (UInt32.TryParse(reader.GetAttribute("group_c"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_C, groupMask);
                                            }

                                            if (UInt32.TryParse(reader.GetAttribute("group_d"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_D, groupMask);
                                            }

                                            if (UInt32.TryParse(reader.GetAttribute("group_e"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_E, groupMask);
                                            }

                                            if (UInt32.TryParse(reader.GetAttribute("group_f"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_F, groupMask);
                                            }

                                            if (UInt32.TryParse(reader.GetAttribute("group_g"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_G, groupMask);
                                            }

                                            if (UInt32.TryParse(reader.GetAttribute("group_h"), out groupMask))
                                            {
                                                SetThreadGroupMask(targIndex, THREAD_GROUP.THREAD_GROUP_H, groupMask);
                                            }
                                            reader.Skip();
                                        }
                                        else
                                        {
                                            reader.Read();
                                            break;
                                        }
                                    }
                                }
                                break;

                            // SignalNameOverrides is consumed without any of its content being
                            // read.
                            case "SignalNameOverrides":
                                reader.MoveToContent();
                                reader.Skip();
                                break;

                            case "ScopeChannels":
                                {
                                    reader.MoveToContent();
                                    if (reader.IsEmptyElement)
                                    {
                                        reader.Read();
                                        return;
                                    }
                                    // foundModeAnalog records that one legacy mode signal has
                                    // already been turned into the internal variable. removeList
                                    // collects the file indexes of later mode signals, which are
                                    // dropped.
                                    bool foundModeAnalog = false;
                                    var removeList = new List<int>();
                                    reader.Read();

                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            try
                                            {
                                                if (reader.Name == "ScopeChan")
                                                {
                                                    // Absent attributes default to -1 for index,
                                                    // node_num, sym_chan_hint and height, and to 0 for
                                                    // target_index. SaveProject never writes node_num,
                                                    // so for its files the node-number fallback used
                                                    // below is always -1.
                                                    Int32 index = ProjectFile.ReadXmlInt(reader, -1, "index");
                                                    Int32 targetIndex = ProjectFile.ReadXmlInt(reader, 0, "target_index");
                                                    Int32 nodenum_HINT = ProjectFile.ReadXmlInt(reader, -1, "node_num");
                                                    int channum_HINT = ProjectFile.ReadXmlInt(reader, -1, "sym_chan_hint");
                                                    Int32 height = ProjectFile.ReadXmlInt(reader, -1, "height");
                                                    bool isAnalog = ProjectFile.ReadXmlBool(reader, false, "is_analog");
                                                    bool isVariable = ProjectFile.ReadXmlBool(reader, false, "is_discrete");
                                                    bool isStateMachine = ProjectFile.ReadXmlBool(reader, false, "is_state_machine");
                                                    bool isInternal = ProjectFile.ReadXmlBool(reader, false, "is_internal");
                                                    bool snapToChanFlags = ProjectFile.ReadXmlBool(reader, false, "snap_chan_flags");
                                                    bool isShowBehaviorVerify = ProjectFile.ReadXmlBool(reader, true, "garvevan");
                                                    bool showGrid = ProjectFile.ReadXmlBool(reader, true, "gridlines");
                                                    bool showHCursors = ProjectFile.ReadXmlBool(reader, true, "horz_cursors");
                                                    bool vectorOverride = ProjectFile.ReadXmlBool(reader, false, "vector_override");

                                                    string name = reader.GetAttribute("name");
                                                    string alias = reader.GetAttribute("alias");
                                                    // 255 is used only when chan_state_mask is absent,
                                                    // which in files from SaveProject means the button
                                                    // had no channel mask support.
                                                    uint chanStateMask = (uint)ProjectFile.ReadXmlInt(reader, 255, "chan_state_mask");
                                                    bool isScript = ProjectFile.ReadXmlBool(reader, false, "sym_is_script");

                                                    // Legacy mode signals are recognised only by these
                                                    // three exact names, and only when the alias equals
                                                    // the name and none of the kind flags are set.
                                                    List<string> modeNameList = new List<string>();
                                                    modeNameList.Add("_HighRateMode");
                                                    modeNameList.Add("_NormalMode");
                                                    modeNameList.Add("_HaltMode");

                                                    //
                                                    // Check if we have found silly outdated variables representing the normal/halt/hightrate
                                                    // modes.  If we have, then replace them by the single internal mode variable.
                                                    //
                                                    if (modeNameList.Contains(name) && (name == alias) && !isAnalog && !isVariable && !isStateMachine && !isInternal)
                                                    {
                                                        // Only the first legacy mode signal is converted,
                                                        // and each later one is recorded in removeList and
                                                        // dropped. Its Skip runs here because continue
                                                        // bypasses the Skip after the catch, and without it
                                                        // the reader would revisit the same element.
                                                        if (foundModeAnalog)
                                                        {
                                                            removeList.Add(index);
                                                            reader.Skip();
                                                            continue;
                                                        }

                                                        // The first match is rewritten as an internal
                                                        // variable named __ANGLE_MODE with no alias, so it
                                                        // takes the variable path below. Its height is
                                                        // raised to at least NUM_WAVEFORMS.
                                                        isVariable = isInternal = true;
                                                        isAnalog = isStateMachine = false;
                                                        name = "__ANGLE_MODE";
                                                        alias = null;
                                                        height = Math.Max(height, WaveformWindow.NUM_WAVEFORMS);
                                                        foundModeAnalog = true;
                                                    }

                                                    //
                                                    // Correct the waveform index accounting for missing waveforms removed in the above step
                                                    //
                                                    {
                                                        // Later entries shift down by one for each dropped
                                                        // index below theirs. For example, with mode signals
                                                        // at 2, 3 and 4 and another waveform at 6, index 2
                                                        // is converted, 3 and 4 are dropped, and 6 becomes
                                                        // 4. Only removals seen earlier in the file are
                                                        // counted.
                                                        int indexCopy = index;
                                                        foreach (int r in removeList)
                                                        {
                                                            if (indexCopy > r) index--;
                                                        }
                                                    }

                                                    // SYMTAB

                                                    // Restore symbo data
                                                    string varBaseName = reader.GetAttribute("sym_base_name");
                                                    // This mirrors SaveProject, which omits
                                                    // sym_base_name when it equals the name.
                                                    if (!AshUtil.IsValidStr(varBaseName))
                                                    {
                                                        varBaseName = name;
                                                    }

                                                    // symChildPath;
                                                    List<Int32> symChildPath = new List<Int32>();

                                                    // A saved path is split on commas and parsed entry
                                                    // by entry, so 2,0,5 gives [2, 0, 5]. Without the
                                                    // attribute, the path is the single entry [-1].
                                                    if (reader.GetAttribute("sym_child_path") != null)
                                                    {
                                                        string[] strArray = reader.GetAttribute("sym_child_path").Split(',');
                                                        if (strArray.Length > 0)
                                                        {
                                                            symChildPath = new List<int>();
                                                            foreach (string astr in strArray)
                                                            {
                                                                symChildPath.Add(Int32.Parse(astr));
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        symChildPath.Add(-1);
                                                    }

                                                    //
                                                    // Read min max values
                                                    //
                                                    float minVal, maxVal;
                                                    // Min/max is enabled only when both values parse.
                                                    // RationalizeMinMax receives both by ref, so the
                                                    // values after the call are the ones used. A result
                                                    // other than NO_ERROR only logs an info message.
                                                    bool minValStatus = Single.TryParse(reader.GetAttribute("min_value"), out minVal);
                                                    bool maxValStatus = Single.TryParse(reader.GetAttribute("max_value"), out maxVal);
                                                    bool isEnabled = minValStatus && maxValStatus;
                                                    if (isEnabled && AshUtil.RationalizeMinMax(false, true, ref minVal, ref maxVal) != PASSFAIL.PASS)
                                                    {
                                                        Gasket.Info("Suspicious min/max values found in environment file, fixing ...");
                                                    }

                                                    //
                                                    // Handle backward compatibility issues here
                                                    //
                                                    name = SignalsNames.ConvertObsoletName(name, targetIndex, isVariable, isAnalog);

                                                    // An empty or absent alias takes the name, which is
                                                    // always the case for variables because SaveProject
                                                    // writes no alias for them.
                                                    if (!AshUtil.IsValidStr(alias))
                                                    {
                                                        alias = name;
                                                    }

                                                    //
                                                    // Find the actual node number from the name; if that fails, fall back
                                                    // to the node num hint.
                                                    //
                                                    Int32 nodenum;          // Sanifized version of the node number, as needed if it is enabled
                                                    int chanNum;
                                                    // The node number comes from the name lookup when
                                                    // that succeeds. Otherwise the node_num fallback is
                                                    // used with channel 0. A negative result prevents a
                                                    // hidden entry with index < 0 from being restored at
                                                    // all.
                                                    if (SignalsNames.GetTargetsNodeNumFromName(targetIndex, name, isVariable, isAnalog, out nodenum, out chanNum) != PASSFAIL.PASS)
                                                    {
                                                        nodenum = nodenum_HINT;
                                                        chanNum = 0;
                                                    }

                                                    //
                                                    // Set up the waveform so that it can be used.  The waveform may be
                                                    // present, in which case we need to disable it before reconfiguring,
                                                    // or we need to find (or create) a button to enable.
                                                    //
                                                    bool receiveWaveform = (index >= 0) && (targetIndex >= 0) && (height > 0);
                                                    bool restoreWaveform = (nodenum >= 0) && (index < 0);

                                                    if (receiveWaveform || restoreWaveform)
                                                    {
                                                        WaveformWindowButton wfButton;
                                                        if (receiveWaveform)
                                                        {
                                                            wfButton = _displayedWaveforms[index];
                                                        }
                                                        else
                                                        {
                                                            wfButton = new WaveformWindowButton();
                                                            _hiddenWaveforms.Add(wfButton);
                                                        }

                                                        // For each waveform to be restored or added, setup the waveform in the waveform window.
                                                        if (isVariable)
                                                        {
                                                            // Only displayed variables are registered through
                                                            // Gasket.AddWaveformVariable, and its out nodenum
                                                            // replaces the one from the name lookup. Hidden
                                                            // variables keep the looked-up node number.
                                                            if (receiveWaveform)
                                                            {
                                                                bool isSync = true;
                                                                bool isComputeTag = false;
                                                                bool isSnapTagToLocalETpuChanFlags;
                                                                Gasket.AddWaveformVariable(targetIndex, varBaseName, name, symChildPath, ref channum_HINT, isScript, isStateMachine, isInternal, isSync, isComputeTag, out nodenum, out isSnapTagToLocalETpuChanFlags);
                                                            }

                                                            wfButton.SetToVariable(targetIndex, nodenum, varBaseName, name, symChildPath,
                                                                                isScript, isStateMachine, isInternal, isEnabled,
                                                                                minVal, maxVal, showGrid, showHCursors);
                                                        }
                                                        else if (isAnalog)
                                                        {
                                                            // The resolved node number is cast to the analog
                                                            // enum here and to NODE_NUM in the digital branch.
                                                            // chanNum is 0 when the lookup failed.
                                                            ANALOG_NODE_NUM analogNum = (ANALOG_NODE_NUM)nodenum;
                                                            wfButton.SetToAnalog(targetIndex, analogNum, chanNum, name, alias,
                                                                                isEnabled, minVal, maxVal,
                                                                                showGrid, showHCursors);
                                                        }
                                                        else
                                                        {
                                                            wfButton.SetToDigital(targetIndex, (NODE_NUM)nodenum, name, alias, chanStateMask, snapToChanFlags, isShowBehaviorVerify);
                                                            // The saved vector override is applied to the button
                                                            // only after SetToDigital has configured it.
                                                            if (vectorOverride)
                                                            {
                                                                wfButton.ForceVectorOverride();
                                                            }
                                                        }
                                                        // Height is applied last for every kind. For a
                                                        // hidden entry without a height attribute it is
                                                        // still -1 here.
                                                        wfButton.SetWaveformHeight(height);
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            // An exception while handling one entry abandons only
                                            // that entry. Skip then moves the reader to the next
                                            // sibling.
                                            reader.Skip();
                                        }
                                        else
                                        {
                                            reader.Read();
                                            break;
                                        }
                                    }
                                }
                                break;

                            default:    // Unknown element, skip it
                                break;
                        }
                        // Skip moves past the whole element just handled, including any children
                        // the matching case did not read.
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        break;  // We're done with this tab
                    }
                }
                // This runs once after every element has been read, so Reset and BuildWindow work
                // from the fully restored fields and buttons.
                Reset();
                BuildWindow(-1, false);
            }
        }

        //
        // Properties
        public static System.Windows.Forms.ToolTip MyToolTip
        {
            // Returns the single static tooltip object, which is shared by all instances.
            get
            {
                return WaveformWindow._toolTip;
            }
        }
        private int VerticalCursorTop
        {
            get
            {
                // Vertical cursors start 2 units above the top edge of _scopeRect.
                return _scopeRect.Top - 2;
            }
        }

        /// <summary>
        /// These static properties back the clock and time-unit options. SaveProject and
        /// RestoreProject use them through the class name, so one window's restore changes them for
        /// every WaveformWindow.
        /// </summary>
        public static bool DisplayClocks
        {
            get { return _isDisplayClocks; }
            set { _isDisplayClocks = value; }
        }

        public static Int32 ClkTargetIndex
        {
            get { return _clkTargetIndex; }
            set { _clkTargetIndex = value; }
        }

        public static TimeUnits TimeUnitSelect
        {
            get { return _timeUnitSelect; }
            set { _timeUnitSelect = value; }
        }

        public static Int32 TimeLeadingDigits
        {
            get { return _timeLeadingDigits; }
            set { _timeLeadingDigits = value; }
        }

        public static Int32 TimeTrailingDigits
        {
            get { return _timeTrailingDigits; }
            set { _timeTrailingDigits = value; }
        }
    }
}

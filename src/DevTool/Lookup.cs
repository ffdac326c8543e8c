/*
 * Holds the colours used by the editor, register, memory, trace and state-machine windows as
 * read-only Color properties, so that rendering code builds its own pens and brushes from them.
 * Several public colours forward to private shared ones, so related windows change together. The
 * static constructor fills a fixed order of TraceType values, which GetTraceTypeSortIndex turns
 * into positions, and checks that every enum member is listed. TabString reads the project's
 * editor settings on each access and returns either a tab or a run of spaces. Three predicates
 * sort a WindowSelect value into target, cluster and channel groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevTool;

namespace DevTool {
  /// <summary>
  /// Static class, so its static constructor runs once before the first use of any member. Any
  /// property read can trigger that constructor, so nothing here may be touched before
  /// MainForm.Form is set.
  /// </summary>
  static class Lookup {
    /// <summary>
    /// Lists every TraceType in display order, and a value's sort key is its index here. Only the
    /// static constructor fills it, and nothing changes it afterwards, so it stays empty if that
    /// constructor returns early.
    /// </summary>
    private static List<TraceType> _traceTypesSorted = new List<TraceType>();
    /// <summary>
    /// Backing field for ColorInactivePanel, the one colour here that callers can change at run
    /// time; it starts as SteelBlue.
    /// </summary>
    private static Color _inactivePanelColor = Color.SteelBlue;

    //
    // returns -1 if not found. Should never happen.
    //
    public static int GetTraceTypeSortIndex(TraceType traceType) {
      // IndexOf searches the list in order and returns the first match, so TRACE_STEP gives 0 and
      // TRACE_MEM_WR gives 3. If the constructor bailed out, the list is empty and every call
      // returns -1.
      return _traceTypesSorted.IndexOf(traceType);
    }

    //
    // Try to do everything in terms of colors, then pens and brushes are created in the code that actually renders
    // the GUI, completely separating the answer to the question about what colors function X uses from the actual 
    // process of rendering the GUI.
    //
    static Color ColorContext { get { return Color.Yellow; } }
    /// <summary>
    /// The private colours from ColorContext down to here are shared: memory and trace window
    /// properties below return them, so changing one recolours both windows together.
    /// </summary>
    static Color ColorMarkersBackground { get { return Color.LightPink; } }
    static Color ColorBookmark { get { return Color.Blue; } }
    static Color ColorBookmarkBackground { get { return Color.LightSkyBlue; } }
    static Color ColorMultiSelectColor { get { return Color.SandyBrown; } } 
    static Color ColorMarkersCurrentView { get { return Color.White; } }

    /// <summary>
    /// Error and warning backgrounds differ from the info colour, which is the same yellow as
    /// ColorContext.
    /// </summary>
    public static Color ColorError { get { return Color.LightPink; } }
    public static Color ColorWarning { get { return Color.Gold; } }
    public static Color ColorInfo { get { return Color.Yellow; } }

    /// <summary>
    /// Breakpoint and current-line colours; the state-machine active line below reuses
    /// ColorCurrentLine.
    /// </summary>
    public static Color ColorBkpnt { get { return Color.Lime; } }
    public static Color ColorCurrentLine { get { return Color.Red; } }

    /// <summary>
    /// Read-only text uses a grey background, and the yellow one is for read-only text that is
    /// selected.
    /// </summary>
    public static Color ColorSelReadOnly { get { return Color.LightYellow; } }
    public static Color ColorReadOnly { get { return Color.LightGray; } }

    public static Color ColorNode { get { return Color.Firebrick; } }
    public static Color ColorPreProc { get { return Color.DarkOrange; } }
    public static Color ColorPreProcDead { get { return Color.DarkGray; } }
    public static Color ColorCommment { get { return Color.Green; } }
    public static Color ColorKeyword { get { return Color.Blue; } }
    public static Color ColorSymbol { get { return Color.DarkSlateGray; } }
    public static Color ColorMixedAsm { get { return Color.DarkGray; } }

    public static Color ColorActivePanel { get { return Color.BurlyWood; } }
    /// <summary>
    /// The only settable colour. The backing field is static, so a new value is seen by every later
    /// reader across the application.
    /// </summary>
    public static Color ColorInactivePanel { get { return _inactivePanelColor; } set { _inactivePanelColor = value; } }
    public static Color ColorMouseOverCell { get { return Color.Lavender; } }

    public static Color ColorNonDefaultText { get { return Color.Red; } }
    public static Color ColorDefaultText { get { return Color.Black; } }

    public static Color ColorLabelDef { get { return Color.Magenta; } }
    /// <summary>
    /// Returns ColorLabelDef, so label uses and label definitions always share one colour.
    /// </summary>
    public static Color ColorLabelUse { get { return ColorLabelDef; } }

    public static Color ColorActiveTargetInProject { get { return Color.Yellow; } }
    /// <summary>
    /// Returns the private ColorContext, the same yellow the trace window uses for its context
    /// colours.
    /// </summary>
    public static Color ColorProjectContext { get { return ColorContext; } }

    public static Color ColorWaveformSignalUsed { get { return Color.PowderBlue; } }
    public static Color ColorWaveformSignalVector { get { return Color.LemonChiffon; } }
    public static Color ColorWaveformSignalRenamed { get { return Color.Aquamarine; } }

    /// <summary>
    /// Uses the state-machine window's also-selected background, so changing that colour changes
    /// circuit selection too.
    /// </summary>
    public static Color ColorCircuitSelected { get { return Lookup.Color_SM_Win_AlsoSelectedStateBkgnd; } }
    public static Color ColorCircuitActiveRow { get { return Color.Yellow; } }


    // Const window
    public static Color ColorRegWinForegroundFieldSim             { get { return Color.DarkBlue; } }
    /// <summary>
    /// Changed fields are drawn red, the same as changed data and addresses in the memory window.
    /// </summary>
    public static Color ColorRegWinForegroundFieldChanged         { get { return Color.Red; } }
    public static Color ColorRegWinForegroundFieldStatic          { get { return Color.Gray; } }
    public static Color ColorRegWinForegroundFieldFocussed        { get { return Color.White; } }
    public static Color ColorRegWinForegroundConstStatic          { get { return Color.Black; } }
    public static Color ColorRegWinForegroundConstEdit            { get { return Color.DarkBlue; } }

    public static Color ColorRegWinBackgroundFieldUns             { get { return Color.LightSkyBlue; } }
    public static Color ColorRegWinBackgroundFieldEditable        { get { return Color.White; } }
    /// <summary>
    /// Color.FromArgb with three arguments gives a fully opaque colour from explicit red, green and
    /// blue components.
    /// </summary>
    public static Color ColorRegWinBackgroundFieldStatic          { get { return Color.FromArgb(230, 230, 230); } }
    public static Color ColorRegWinBackgroundFieldFocussed        { get { return Color.DarkGray; } }
    public static Color ColorRegWinBackgroundMainBuildMode        { get { return Color.LightGray; } }
    public static Color ColorRegWinBackgroundConstSimMode         { get { return Color.Bisque; } }
    public static Color ColorRegWinBackgroundConstBuildMode       { get { return Color.White; } }


    // Memory window
    public static Color ColorMemWinMainBackgroundColor            { get { return Color.White; } }
    public static Color ColorMemWinActiveBoxBackground            { get { return Color.Yellow; } }
    /// <summary>
    /// Markers, multi-select, bookmark and unselected-address colours forward to the private shared
    /// colours, keeping the memory and trace windows alike.
    /// </summary>
    public static Color ColorMemWinMarkersCurrentView             { get { return Lookup.ColorMarkersCurrentView; } }
    public static Color ColorMemWinMultiSelectColor               { get { return Lookup.ColorMultiSelectColor; } }
    public static Color ColorMemWinSelectedBackground             { get { return Color.Linen; } }
    public static Color ColorMemWinBookmarkAndActiveBackground    { get { return Color.Cyan; } }
    public static Color ColorMemWinBookmarkBackground             { get { return Lookup.ColorBookmarkBackground; } }
    public static Color ColorMemWinUnselectedDataBackground       { get { return Color.White; } }
    public static Color ColorMemWinUnselectedAddressBackground    { get { return Lookup.ColorMarkersBackground; } }
    public static Color ColorMemWinUnselectedTextBackground       { get { return Color.LightGray; } }
    public static Color ColorMemWinDataUnchanged                  { get { return Color.Black; } }
    public static Color ColorMemWinDataChanged                    { get { return Color.Red; } }
    public static Color ColorMemWinDataUnknown                    { get { return Color.Gray; } }
    public static Color ColorMemWinAddressChanged                 { get { return Color.Red; } }
    public static Color ColorMemWinBookmark                       { get { return Lookup.ColorBookmark; } }
    public static Color ColorMemWinHashMajor                      { get { return Color.Red; } }
    public static Color ColorMemWinHashMinor                      { get { return Color.HotPink; } }

    /// <summary>
    /// Trace window colours; several forward to the same private shared colours as the memory
    /// window.
    /// </summary>
    public static Color ColorTraceBackgroundColor                 { get { return Color.White; } }
    public static Color ColorTraceForegroundColor                 { get { return Color.Black; } }
    public static Color ColorTraceNotAvailableText                { get { return Color.DarkGray; } }
    public static Color ColorTraceMultiSelectBkgnd                { get { return Color.Gray; } }
    public static Color ColorTraceThreadText                      { get { return Color.Red; } }
    public static Color ColorTraceMemRdText                       { get { return Color.DarkViolet; } }
    public static Color ColorTraceMemWrText                       { get { return Color.DeepPink; } }
    public static Color ColorTraceEventText                       { get { return Color.DarkBlue; } }
    public static Color ColorTraceErrorText                       { get { return Color.Red; } }
    public static Color ColorTraceActiveTarget                    { get { return Color.Linen; } }
    public static Color ColorTraceHashPen                         { get { return Color.Pink; } }
    /// <summary>
    /// Both context properties return ColorContext, so the trace line and its marker always match.
    /// </summary>
    public static Color ColorTraceContext                         { get { return Lookup.ColorContext; } }
    public static Color ColorTraceMarkersContext                  { get { return Lookup.ColorContext; } }
    public static Color ColorTraceCurrentWinLine                  { get { return Color.YellowGreen; } }
    public static Color ColorTraceMarkersCurrentView              { get { return Lookup.ColorMarkersCurrentView; } }
    public static Color ColorTraceSameTime                        { get { return Color.YellowGreen; } }
    public static Color ColorTraceBackground                      { get { return Lookup.ColorMarkersBackground; } }
    public static Color ColorTraceBookmark                        { get { return Lookup.ColorBookmark; } }
    public static Color ColorTraceBookmarkLine                    { get { return Color.DeepSkyBlue; } }
    public static Color ColorTraceBookmarkTime                    { get { return Lookup.ColorBookmarkBackground; } }
    public static Color ColorTraceMultiSelectColor                { get { return Lookup.ColorMultiSelectColor; } }
    /// <summary>
    /// The progress indicator is green while not full and red once full.
    /// </summary>
    public static Color ColorTraceProgressNotFull                 { get { return Color.Green; } }
    public static Color ColorTraceProgressYesFull                 { get { return Color.Red; } }
    
    /// <summary>
    /// Four separate colours for the trace dialog's target, display, store-and-hide and don't-store
    /// entries.
    /// </summary>
    public static Color ColorTraceDlgTarget                       { get { return Color.White; } }
    public static Color ColorTraceDlgDisplay                      { get { return Color.Lime; } }
    public static Color ColorTraceDlgStoreHide                    { get { return Color.Yellow; } }
    public static Color ColorTraceDlgDontStore                    { get { return Color.Crimson; } }
 
     
    /// <summary>
    /// State-machine window colours; the three-argument FromArgb values are opaque, like the one in
    /// the register window.
    /// </summary>
    public static Color Color_SM_Win_Background                   { get { return Color.FromArgb(208, 240, 224); } }
    public static Color Color_SM_Win_ActiveRegion                 { get { return Color.FromArgb(240, 248, 240); } }
    public static Color Color_SM_Win_DefaultStateBkgnd            { get { return Color.White; } }
    public static Color Color_SM_Win_SelectedStateBkgnd           { get { return Color.Blue; } }
    /// <summary>
    /// ColorCircuitSelected also returns this value.
    /// </summary>
    public static Color Color_SM_Win_AlsoSelectedStateBkgnd       { get { return Color.FromArgb(192, 240, 255); } }
    public static Color Color_SM_Win_ActiveStateBkgnd             { get { return Color.Red; } }
    public static Color Color_SM_Win_DefaultTransitionBackground  { get { return Color.Bisque; } }
    public static Color Color_SM_Win_SelectedLine                 { get { return Color.Blue; } }
    public static Color Color_SM_Win_DefaultLine                  { get { return Color.Black; } }
    /// <summary>
    /// Follows ColorCurrentLine, so the active transition line matches the editor's current-line
    /// red.
    /// </summary>
    public static Color Color_SM_Win_ActiveLine                   { get { return Lookup.ColorCurrentLine; } }
    

    /// <summary>
    /// Fixed string returned on every read, with no leading dot.
    /// </summary>
    public static string StateMachineExt { get { return "ETpuStateMachine"; } }




    /// <summary>
    /// Runs once, on first access to any Lookup member, and C# never runs it again. If
    /// MainForm.Form is null at that moment, the sort list stays empty for the rest of the run.
    /// </summary>
    static Lookup() {
      //
      // First a sanity check to ensure that MainForm.Form is set, which it will not be if the
      // compiler or environment decides to be too helpful to the programmers.
      //
      if (MainForm.Form == null) {
        // Shows a modal box and returns instead of throwing. An exception here would become a
        // TypeInitializationException and leave every Lookup member unusable.
        MessageBox.Show("Fatal Error, Lookup class's initializer called before MainForm is valid", "FATAL ERROR!");
        return;
      }

      //
      // Populate this list of TraceTypes. Yes, it is basically a big 
      // enumerations.cs pasted in here computationally. But the downside is 
      // that these values are controled by IxlaRex.xml and could be changed
      // from underneath us. The good news is that our Lookup tables are 
      // constructed after it is read in, so any updates to it should be 
      // reflected in this arrangement. 
      //
      _traceTypesSorted.Add(TraceType.TRACE_STEP);
      _traceTypesSorted.Add(TraceType.TRACE_EXCEPTION);
      _traceTypesSorted.Add(TraceType.TRACE_OPCODE_FETCH);
      _traceTypesSorted.Add(TraceType.TRACE_MEM_WR);
      _traceTypesSorted.Add(TraceType.TRACE_MEM_RD);
      _traceTypesSorted.Add(TraceType.TRACE_DIVIDER);
      _traceTypesSorted.Add(TraceType.TRACE_PRINT);
      _traceTypesSorted.Add(TraceType.TRACE_ERROR);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_PIN_TOGGLE);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_THREAD_START);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_THREAD_END);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_EVENT_ARM);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_EVENT_SET);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_EVENT_CLR);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_CAPTURE);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_NEGATE_SGL);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE);
      _traceTypesSorted.Add(TraceType.TRACE_TPU_TCR2_COUNTER_CHANGE);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_TERMINAL_COUNTER);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_WAIT);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_PINS);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_LS_HS_GATE_DRIVE);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_CURRENT_FEEDBACK);
      _traceTypesSorted.Add(TraceType.TRACE_MC33816_FLAGS);
      _traceTypesSorted.Add(TraceType.TRACE_GTM_ARU);		// 24
      _traceTypesSorted.Add(TraceType.TRACE_GTM_WURM);		// 25
      _traceTypesSorted.Add(TraceType.TRACE_FREE_RUN);      // 26
      // The count sentinel and the invalid marker are added last, so they sort after every real
      // type and the completeness check below finds them.
      _traceTypesSorted.Add(TraceType.GENERIC_TRACE_NUM_TYPES);
      _traceTypesSorted.Add(TraceType.TRACE_INVALID);

      //
      // just to sanity-check this list, the assertion below just checks to see
      // if every element of this tracetype has been added to _traceTypesSorted
      //
      foreach (TraceType x in Enum.GetValues(typeof(TraceType))) {
        if (_traceTypesSorted.IndexOf(x) < 0) {
          // Reports the missing type and keeps going, so the other types still sort, and the
          // missing one gets -1 from GetTraceTypeSortIndex.
          Gasket.Bug("Missing trace type in Lookup() diagnostics: " + x.ToString());
        }
      }
    } // Lookup constructor


    //
    // Target related stuff
    //

    //
    // Just a Tab or SpacesPerTab chars based on user preferences
    //
    public static string TabString {
      // Evaluated on every read with no caching, so a change to the project's editor settings
      // shows on the next access.
      get {
        string ws;
        if (ProjectFile.EditorUseTabChar) {
          ws  = "\t";
        } else {
          // For example, EditorSpacesPerTab of 4 gives four spaces.
          ws  = SpacesPerTabStr(ProjectFile.EditorSpacesPerTab);
        }
        return ws;
      }
    }

    public static string SpacesPerTabStr(int spacesPerTab) {
      // n is compared with the input below, and any difference is reported before the switch picks
      // the string from n.
      int n = AshUtil.MinMaxInt(2, spacesPerTab, 8);
      if (n != spacesPerTab) {
        Gasket.Bug("Out of range 'spaces per tabs' encountered");
      }
      // Each case returns exactly n spaces. 8 and every unlisted value fall to the default of
      // eight spaces, so an n of 0 or 12 would also give eight.
      switch (n) {
        case 7:   return "       ";
        case 6:   return "      ";
        case 5:   return "     ";
        case 4:   return "    ";
        case 3:   return "   ";
        case 2:   return "  ";
        case 8:
        default:  return "        ";
      }
    }

    /// <summary>
    /// True for both target variants, with or without a channel; cluster selections give false.
    /// </summary>
    public static bool IsTargetSelect(WindowSelect winSel) {
      return winSel == WindowSelect.TargetAndChan_ || winSel == WindowSelect.TargetNoChan__;
    }

    /// <summary>
    /// True for both cluster variants, with or without a channel; target selections give false.
    /// </summary>
    public static bool IsClusterSelect(WindowSelect winSel) {
      return winSel == WindowSelect.ClusterAndChan || winSel == WindowSelect.ClusterNoChan_;
    }

    /// <summary>
    /// Cuts across the two predicates above: it is true whenever a channel is included, so
    /// ClusterAndChan is true here and in IsClusterSelect but false in IsTargetSelect.
    /// </summary>
    public static bool IsChanSelect(WindowSelect winSel) {
      return winSel == WindowSelect.TargetAndChan_ || winSel == WindowSelect.ClusterAndChan;
    }

  } // Lookup class
} // namespace DevTool

/*
 * Holds one row per View menu item, recording the window type it opens, the selection mode that
 * decides target and channel selection, and which of four target types it supports. The static
 * constructor fills the table from MainForm.Form's menu items, so MainForm.Form must be set before
 * any member of this class is first touched. It then runs RunTableDiagnostics, which calls
 * Gasket.FatalBug for a menu item listed zero or several times and for a window type not listed
 * exactly once. IsVisible, AllowTargetSelect, AllowChannelSelect and WindowType all answer by a
 * linear search over that one list.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;

namespace DevTool
{
    // For the other five Menu tables, the windows types are defined in the various
    // lookup tables. But these 5 tables are defined differently because the windows
    // don't correspond enum that is used elsewhere. (All the other tables
    // specified the window type as the FAST_TEXT_WIN_TYPE enum).

    //---------------------------------------------------------------------------
    static class ViewMenuLookup
    {
        // instance variables
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Filled only by Add inside the static constructor and left unchanged afterwards; row
        /// order matters because GetMenuItemInfo returns the first row whose window type matches.
        /// </summary>
        private static List<MenuItemInfo>   _viewMenuItems = new List<MenuItemInfo>();


        //
        //  CONSTRUCTOR  
        //
        //      For keeping all the target specific code out of the ViewMenu list...
        //      920 this must be set before any of the lookup tables are checked.
        static ViewMenuLookup()
        {
            // If the form is still null, the constructor shows a message and returns with the
            // table empty, so later IsVisible lookups reach FatalBug and GetMenuItemInfo returns
            // null.
            MainForm form = MainForm.Form;
            if( form == null )
            {
                MessageBox.Show( "Fatal Error, Lookup class's initializer called before MainForm is valid", "FATAL ERROR!" );
                return;
            }
            // The first row, which has a null menu item and FTWT_INVALID, comes before every other
            // FTWT_INVALID row, so once the table is built GetMenuItemInfo(FTWT_INVALID) returns
            // it; all four of its support columns are No_, so AllowTargetSelect on FTWT_INVALID is
            // false for every target.
            int     divider = 1;
            // showComplexBkpnts feeds the eTPU column of the ComplexBkpnts row, whose other
            // columns are also No_, so with this value that item is hidden on every target.
            IsETpu_ showComplexBkpnts = IsETpu_.No_;

            //  Enable   Target                 
            //   /        /
            //       Show in  Window:     TYPE        Support:   Target:  Channel:      
            //        /
            Add( IsETpu_.No_,    Is33816.No_,  IsCpu32.No_,  IsGtm__.No_,    null,                                    WindowSelect.NoSelection___,FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            
            // This list should sorted by column #1 then column #2
            //      TARGET    --------YES--------    -----------NO----------
            //                 Sim8  SimMc SimC32 GTM   33816  Cpu32  Gtm  
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____________Source,              WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____________Script,              WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            // Worked example: the Vector row reads Yes, Yes, No_, Yes in the order eTPU, 33816,
            // Cpu32, Gtm, so SupportTarget returns true for GTT_SIM_ETPU, GTT_MC33816 and GTT_GTM
            // and false for GTT_SIM32, which hides the item on that target.
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.No_, IsGtm__.Yes,  form.appMenuView____________Vector,              WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_______AutoGenFile,              WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            // A row with a real FAST_TEXT_WIN_TYPE must use a type no other row uses, or the
            // second diagnostics pass fails; rows whose windows fall outside that enum use
            // FTWT_INVALID, which may repeat.
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____________Config,              WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_CONFIG );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_________Registers,              WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_REGISTER );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____________Memory,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____LocalVariables,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView___ScriptVariables,             WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView______ChannelFrame,               WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_____________Watch,                   WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.Yes, IsGtm__.No_,  form.appMenuView_________CallStack,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_______Breakpoints,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_____________Trace,                   WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            // Every support column of the Timers row is No_, so IsVisible returns false for it on
            // all four targets; the row must still exist because the diagnostics require both the
            // menu item and FTWT_TIMERS to appear once.
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView____________Timers,                  WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_TIMERS );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView___HostIFRegisters,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_HOST_INTERFACE );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView_________Scheduler,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_SCHEDULER );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView___ChannelHardware,                 WindowSelect.TargetAndChan_,    FAST_TEXT_WIN_TYPE.FTWT_CHANNEL );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView____GlobalCounters,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_COUNTERS );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuViewPerformanceMonitor,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_PERFORMANCE_MONITOR );
            Add( IsETpu_.Yes,   Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView________MotorModel,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.No_, IsGtm__.Yes,  form.appMenuView_______GtmTopLevel,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_GTM_TOP_LEVEL );
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.No_, IsGtm__.Yes,  form.appMenuView___________McsCtrl,                 WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_MCS_CTRL );
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.No_, IsGtm__.Yes,  form.appMenuView___________GtmAtom,                 WindowSelect.TargetAndChan_,    FAST_TEXT_WIN_TYPE.FTWT_GTM_ATOM );
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.No_, IsGtm__.Yes,  form.appMenuView____________GtmTom,                 WindowSelect.TargetAndChan_,    FAST_TEXT_WIN_TYPE.FTWT_GTM_TOM );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView_____WaitTableRows,        WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_WAIT_ROWS );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView_____DcDcConverter,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView__________Injector,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView___________HBridge,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView___LoadMenu,                        WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView__________HsDriver,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView__________LsDriver,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView______CurrentSense,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.No_,   Is33816.No_, IsCpu32.Yes, IsGtm__.No_,  form.appMenuView____________Busses,                  WindowSelect.TargetNoChan__,    FAST_TEXT_WIN_TYPE.FTWT_BUSSES );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView____________IoPins,                  WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_IO_PINS );
            Add( IsETpu_.No_,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView______________Dacs,                  WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_DACS );
            // The eTPU column of the Threads row is the IsETpu_ value cast from divider, so the
            // item shows on GTT_SIM_ETPU only if that value equals IsETpu_.Yes; its other columns
            // are No_.
            Add( (IsETpu_)divider, Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView___________Threads,               WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );

            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_____LogicAnalyzer,                WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( showComplexBkpnts, Is33816.No_, IsCpu32.No_, IsGtm__.No_,  form.appMenuView_____ComplexBkpnts,              WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView___________Project,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView__________Settings,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.No_, IsGtm__.No_,  form.appMenuView__StateMachToolbox,                WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView____________Output,                 WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.appMenuView_UserDefinedWindow,            WindowSelect.TargetAndChan_,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );

            // Every ToolStripMenuItem in the View drop-down, this help entry included, needs a
            // row, or the first diagnostics pass reports it as missing.
            Add( IsETpu_.Yes,   Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes,  form.helpViewMenuItem,                            WindowSelect.NoSelection___,    FAST_TEXT_WIN_TYPE.FTWT_INVALID );

            // Runs after the last Add, so it checks the finished table.
            RunTableDiagnostics();

        }

        //
        //  Help identify view menu items which are missing from the local lookup table.
        // 
        private static void RunTableDiagnostics()
        {
            // First, make sure that each Menu Item appears only once in the table.
            //
            foreach( object menuObj in MainForm.Form.appMenuView.DropDownItems )
            {
                // Drop-down entries that are not a ToolStripMenuItem, such as separators, give
                // null from the as-cast and are skipped, so they need no row.
                ToolStripMenuItem menuItem = menuObj as ToolStripMenuItem;
                if( menuItem != null )
                {
                    int count = 0;
                    foreach( MenuItemInfo info in _viewMenuItems )
                    {
                        // Compares by reference, so the row must hold the same menu item instance
                        // that appears in the drop-down.
                        if( info.MenuItem == menuItem )
                        {
                            count++;
                        }
                    }
                    // A count of zero means the item has no row; more than one means duplicate
                    // rows, and the first-match lookups would never reach the later ones.
                    if( count < 1 )
                    {
                        Gasket.FatalBug( "The following 'View Menu' item is missing from the table: " + menuItem.ToString() );
                    }
                    else if( count > 1 )
                    {
                        Gasket.FatalBug( "The following 'View Menu' item is in the table multiple times: " + menuItem.ToString() );
                    }
                }
            }

            // Second, make sure each View Window appears in the table.
            //
            foreach( FAST_TEXT_WIN_TYPE windowType in Enum.GetValues( typeof( FAST_TEXT_WIN_TYPE ) ) )
            {
                int count = 0;
                foreach( MenuItemInfo info in _viewMenuItems )
                {
                    if( info.Type == windowType )
                    {
                        count++;
                    }
                }
                // every window other than invalid must appear once and only once
                if( count != 1 && windowType != FAST_TEXT_WIN_TYPE.FTWT_INVALID )
                {
                    // Reached whenever a real window type has zero rows or two or more;
                    // FTWT_INVALID is exempt because many rows share it.
                    Gasket.FatalBug( "The following 'FAST_TEXT_WIN_TYPE' is missing from the table: " + windowType.ToString() );
                }
                foreach( GasketTargetType targetType in Enum.GetValues( typeof( GasketTargetType ) ) )
                {
                    if( targetType != GasketTargetType.GTT_INVALID )
                    {
                        // The result is discarded: the call runs SupportTarget for every valid
                        // target and window type, so a target type that SupportTarget has no
                        // branch for reaches FatalBug at startup.
                        AllowTargetSelect( targetType, windowType );
                    }
                }
            }
        }
        
        
        // 
        //  Lookup
        //
        //      Given a "current target" setting, (sim because of current state in Ide variables), 
        //      Return the correct value for a MenuItem's visible field
        //
        public static bool IsVisible( ToolStripMenuItem chkMenuItem, GasketTargetType targetType )
        {
            // Short-circuits before the table is consulted, so no menu item shows while there is
            // no valid target.
            if( targetType == GasketTargetType.GTT_INVALID )
            {
                return false;
            }
            // Items tagged with a RegisterWindow.MenuInfo are shown on every valid target without
            // a table lookup.
            if( chkMenuItem.Tag is RegisterWindow.MenuInfo )
            {
                return true;
            }

            // The first row holding the same menu item object decides; an item with no row falls
            // through to FatalBug.
            foreach( MenuItemInfo item in _viewMenuItems )
            {
                if( item.MenuItem == chkMenuItem )
                {
                    return item.SupportTarget( targetType );
                }
            }
            Gasket.FatalBug( "Missing View Menu Item, IsVisible()" );
            return false; // to make the compiler happy
        }

        //
        //  Lookup
        //
        //      For "resizing windows to fit snaped view", need corespondence between 
        //      a WinTypeLookup FAST_TEXT_WIN_TYPE and a ViewMenuLookup MenuInfo struct, so
        //      it can be determined which view menu window should be resized
        //
        public static MenuItemInfo GetMenuItemInfo( FAST_TEXT_WIN_TYPE winType )
        {
            // Stays null when no row matches, so callers that dereference the result need the type
            // to have a row.
            MenuItemInfo ret = null;
            foreach( MenuItemInfo info in _viewMenuItems )
            {
                if( info.Type == winType )
                {
                    ret = info;
                    break;
                }
            }
            return ret;
        }

        //
        //  Lookup
        //
        //      Given a target type, return whether the window type is supported on it
        //
        public static bool AllowTargetSelect( GasketTargetType targetType, FAST_TEXT_WIN_TYPE winType )
        {
            // Dereferences the lookup result without a check, so winType must have a row. Example:
            // GTT_GTM with FTWT_GTM_ATOM finds the GtmAtom row, whose Gtm column is Yes, and
            // returns true.
            return GetMenuItemInfo( winType ).SupportTarget( targetType );
        }

        //
        //  Lookup
        //
        //      Given a window type, return whether it allows a channel to be selected
        //
        public static bool AllowChannelSelect( FAST_TEXT_WIN_TYPE winType )
        {
            // Uses the same first-match row but ignores the target; the answer comes only from the
            // row's WindowSelect, TargetAndChan_ for FTWT_GTM_ATOM.
            return GetMenuItemInfo( winType ).AllowChannelSelect;
        }

        //
        //  Lookup
        //
        //      Given the menu item object (which should be windows), return the type
        //
        public static FAST_TEXT_WIN_TYPE WindowType( object viewMenuItem )
        {
            // A menu item with no row and a row whose type is FTWT_INVALID both give FTWT_INVALID,
            // so callers cannot tell the two apart from the result.
            foreach( MenuItemInfo info in _viewMenuItems )
            {
                if( info.MenuItem == viewMenuItem )
                {
                    return info.Type;
                }
            }
            return FAST_TEXT_WIN_TYPE.FTWT_INVALID;
        }

        //
        //  Lookup - PRIVATE
        //
        //      Helper function for the constructor
        // 
        private static void Add( IsETpu_ supportETpu, Is33816 supportMc33816, IsCpu32 supportCpu32, IsGtm__ supportGtm, object menuItem, WindowSelect windowSelect, FAST_TEXT_WIN_TYPE winType )
        {
            // Passes the arguments to MenuItemInfo in a different order: window type, menu item
            // and selection mode first, then the support flags in the same eTPU, 33816, Cpu32, Gtm
            // order.
            _viewMenuItems.Add( new MenuItemInfo( winType, menuItem, windowSelect, supportETpu, supportMc33816, supportCpu32, supportGtm ) );
        }


        //
        //  local Class, and enum
        // instance variables
        //      
        public class MenuItemInfo
        {
            /// <summary>
            /// All fields are readonly and set once in the constructor, so a row cannot change
            /// after the table is built.
            /// </summary>
            private readonly FAST_TEXT_WIN_TYPE _winType;
            private readonly object _menuItem;
            private readonly WindowSelect _windowSelect;
            private readonly IsETpu_    _supportETpu;
            private readonly IsCpu32     _supportCpu32;
            private readonly Is33816     _supportMc33816;
            private readonly IsGtm__    _supportGtm;


            public FAST_TEXT_WIN_TYPE Type { get { return _winType; } }
            public object MenuItem { get { return _menuItem; } }

            /// <summary>
            /// Both flags come from _windowSelect through the Lookup helpers; this
            /// AllowTargetSelect property is separate from the static
            /// ViewMenuLookup.AllowTargetSelect, which checks target support instead.
            /// </summary>
            public bool AllowTargetSelect { get { return Lookup.IsTargetSelect( _windowSelect ); } }
            public bool AllowChannelSelect { get { return Lookup.IsChanSelect( _windowSelect ); } }

            public bool SupportTarget( GasketTargetType targetType )
            {
                // Each valid target type maps to one support column, and only an exact match with
                // Yes counts, so any other value, including one produced by a cast, means
                // unsupported.
                if( targetType == GasketTargetType.GTT_SIM_ETPU )
                {
                    return _supportETpu == IsETpu_.Yes;
                }
                else if( targetType == GasketTargetType.GTT_SIM32 )
                {
                    return _supportCpu32 == IsCpu32.Yes;
                }
                else if( targetType == GasketTargetType.GTT_MC33816 )
                {
                    return _supportMc33816 == Is33816.Yes;
                }
                else if( targetType == GasketTargetType.GTT_GTM )
                {
                    return _supportGtm == IsGtm__.Yes;
                }
                // Reached for GTT_INVALID and for any target type without a branch above;
                // RunTableDiagnostics passes every member except GTT_INVALID, so a new target type
                // lands here at startup.
                Gasket.FatalBug( "Unsupported target type, MenuItemInfo.SupportTarget()" );
                return false;
            }

            
            public MenuItemInfo( FAST_TEXT_WIN_TYPE winType, object menuItem, WindowSelect windowSelect, IsETpu_ supportETpu, Is33816 supportMc33816, IsCpu32 supportCpu32, IsGtm__ supportGtm )
            {
                _winType = winType;
                _menuItem = menuItem;
                _windowSelect = windowSelect;
                _supportETpu = supportETpu;
                _supportMc33816 = supportMc33816;
                _supportCpu32 = supportCpu32;
                _supportGtm = supportGtm;
            }
        }
    }
}

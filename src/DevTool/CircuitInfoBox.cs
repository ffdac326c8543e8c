/*
 * Base class for the read-only value boxes on a circuit window. It attaches the shared popup menu,
 * tooltip, focus colors and dragging, and keeps the setting type the box shows. Subclasses read
 * their setting in AshRefresh and may override SetValue and Modify. Those default to FAIL, so the
 * popup hides the value and modify items. GetOption finds the owning window's selected option
 * through the parent tab page, and the background rules let the active-row color win over focus
 * colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    abstract public class CircuitInfoBox : ZoomTextBox
    {
        private readonly SETTING_ACCESS_DATA_TYPE _type;

        /// <summary>
        /// Counts every box created in the process, giving each one a distinct Name.
        /// </summary>
        private static int _nameCount;

        public abstract void AshRefresh() ;

        private  void CustomTextBox_MouseDown( object sender, MouseEventArgs e)
        {
            // Suppress the flashing cursor . . . 
            SafeNativeMethods.HideCaret(Handle);
        }

        protected string[] _valueStrList;
        public string[] ValuesList
        {
            get { return _valueStrList; }
        }

        public SETTING_ACCESS_DATA_TYPE Type
        {
            get { return _type; }
        }

        protected GetNumber.NumStyle _modifyNumStyle = GetNumber.NumStyle.PreferHex;
        /// <summary>
        /// Baseline text for ColorText. It starts empty, so until MarkInitialText runs, any box
        /// showing text is drawn red.
        /// </summary>
        private string _initialText = "";

        public CircuitInfoBox(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText, SETTING_ACCESS_DATA_TYPE type, Point anchorPoint, HorizontalAlignment align) : base( zoomTabPage, "TBD", anchorPoint, align)
        {
            ContextMenuStrip                = MainForm.Form.CircuitWinPopupMenu;
            Enter                          += new EventHandler( HandleEnter);
            Leave                          += new EventHandler( HandleLeave);
            this.MouseDown                 += new MouseEventHandler(HandleMouseDown);

            Name         = "CircuitElement" + _nameCount++;    // Just need a name.
            MainForm.Form.toolTip1.SetToolTip(this, toolTipText);

            _type = type;

            bool isBelreza;
            Gasket.EnableBelreZaOnlyFeatures(out isBelreza);
            // Dragging is set up only when EnableBelreZaOnlyFeatures reports true.
            if ( isBelreza )
                Gui.ControlMover.Init(MainForm.Form, this, circuitWin);

            ReadOnly = true;
            BackColor = Color.White;
            ForeColor = Color.Blue ;

            // A hand cursor marks the boxes the user can change.
            if ( WinElementMgr.IsWriteable(type) )
            {
                Cursor = System.Windows.Forms.Cursors.Hand;
            }
        }

        public void MarkInitialText()
        {
            _initialText = Text;
        }

        public void ColorText()
        {
            // The comparison ignores case, so a value that changes only in case stays blue.
            bool isInitial = AshUtil.StrEqualsCaseIgnore(_initialText, Text);
            ForeColor = isInitial ? Color.Blue : Color.Red;
        }

        public virtual PASSFAIL Modify( bool isSkipModify)
        {
            return PASSFAIL.FAIL;
        }

        public virtual PASSFAIL SetValue(int option, uint value, bool isSkipSet)
        {
            return PASSFAIL.FAIL;
        }

        private void HandleEnter( Object sender, EventArgs e)
        {
            // On focus, a writable box turns the selected color and a read-only box turns light
            // gray. An active-row color is left alone, and HandleLeave likewise resets only a
            // non-active-row color.
            if ( BackColor != Lookup.ColorCircuitActiveRow )
            {
                if ( WinElementMgr.IsWriteable(Type) )
                {
                    BackColor = Lookup.ColorCircuitSelected ;
                }
                else
                {
                    BackColor = Color.LightGray;
                }
            }
        }

        private void HandleLeave( Object sender, EventArgs e)
        {
            if ( BackColor != Lookup.ColorCircuitActiveRow )
            {
                BackColor = Color.White;
            }
        }

        public void HandleMouseDown( Object sender, MouseEventArgs e)
        {
            Focus(); 

            // Suppress the flashing cursor . . . 
            // they can't type in nuttin' anyway!!
            if ( ! WinElementMgr.IsWriteable(Type) )
               SafeNativeMethods.HideCaret(Handle);
        }

        /// <summary>
        /// Sizes the box to the widest and tallest value string, never below 20 by 13 pixels.
        /// Example: if Off measures 22 wide and On 19, the width becomes 22.
        /// </summary>
        protected void AdjustSize(string[] valueStrArray)
        {
            const int borderSize = 20  ;
            const int heightMin = 13;
            int w = borderSize;
            int h = heightMin ;

            foreach( string str in valueStrArray )
            {
                Size size = TextRenderer.MeasureText(str, Font);
                if ( size.Width > w )
                    w = size.Width;

                if ( size.Height > h )
                    h = size.Height;
            }

            Width  = w ;
            Height = h ;
        }
     
        /// <summary>
        /// Returns -1 when the box is not directly on a tab page or that page does not belong to a
        /// CircuitWin.
        /// </summary>
        protected int GetOption()
        {
            int option = -1;
            TabPage tabPage = (Parent as TabPage);
            if ( tabPage != null )
            {
                TabPageInfo tpInfo = TabPageMgr.FindTabPageInfo(tabPage) ;
                if ( tpInfo != null )
                {
                    CircuitWin cWin = tpInfo as CircuitWin ;
                    if ( cWin != null )
                        option = cWin.Option;
                }
            }

            return option;
        }

        /// <summary>
        /// An active row forces the active-row color. Otherwise only a yellow background is reset:
        /// to the selected color if the box has focus, or to the page color if not. Any other color
        /// is kept.
        /// </summary>
        protected void SetBackColor(bool isActiveRow)
        {
            if ( isActiveRow )
            {
                BackColor = Lookup.ColorCircuitActiveRow ;
            }
            else
            {
                if ( BackColor == Color.Yellow )
                {
                    if ( ContainsFocus )
                        this.BackColor = Lookup.ColorCircuitSelected;
                    else
                    {
                        TabPage tabPage = (Parent as TabPage);
                        if ( tabPage != null )
                            this.BackColor = tabPage.BackColor;
                    }
                }
            }

        }
    }
}

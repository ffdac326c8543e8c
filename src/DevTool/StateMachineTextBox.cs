/*
 * Read-only, centred text box for one state or transition on a zoomable state-machine page, using
 * the main form's state-machine context menu.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    public class StateMachineTextBox : ZoomTextBox
    {
        public StateMachineTextBox(ZoomTabPage par, string text,
                                   Point absoluteAnchorPoint, Color myBackgroundColor) : base(par, text, absoluteAnchorPoint, HorizontalAlignment.Center)
        {
            ReadOnly = true;
            BackColor = myBackgroundColor;
        
            ContextMenuStrip = MainForm.Form.StateMachinePopupMenu;
        }

        //======================================================= SetColors
        // Set the color for this state or transition, the text color
        //
        public void SetColors(bool isExecuting, bool isSelected, bool isAlsoSelected, bool isState)
        {
            // Priority runs executing, then selected, then also-selected, then the state or
            // transition default. White text follows selection alone, so a box that is both
            // executing and selected gets the active background with white text.
            BackColor = isExecuting ? Lookup.Color_SM_Win_ActiveStateBkgnd :
                        isSelected ? Lookup.Color_SM_Win_SelectedStateBkgnd :
                        isAlsoSelected ? Lookup.Color_SM_Win_AlsoSelectedStateBkgnd :
                        isState ? Lookup.Color_SM_Win_DefaultStateBkgnd : Lookup.Color_SM_Win_DefaultTransitionBackground;

            ForeColor = isSelected ? Color.White : Color.Black;
        }
    }
}

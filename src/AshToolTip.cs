/*
 * Tooltip that switches itself off and on each time the pointer enters a control with a non-empty
 * caption, so the tip shows again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public class AshToolTip : ToolTip
{
    public AshToolTip() {}
    public AshToolTip(IContainer components) : base(components) {}
    public new void   SetToolTip(Control ctl,string caption)
    {
        // Removing first prevents a duplicate handler.
        ctl.MouseEnter -= ToolTip_MouseEnter;
        base.SetToolTip(ctl,caption);
        if (caption != string.Empty) ctl.MouseEnter += ToolTip_MouseEnter;
    }
    private void ToolTip_MouseEnter(Object sender,EventArgs e)
    {
        // https://stackoverflow.com/questions/491486/standard-tooltip-appears-when-opening-tooltip-with-delay/496339#496339
        Active = false;
        Active = true;
    }
}

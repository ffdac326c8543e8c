/*
 * Defines the message-setting check boxes for a messages dialog, each tied to one warning
 * suppression id and one IDE setting. Each box adds itself to the tab page it is given. It also
 * sets its tooltip through the dialog's shared static instance, so that dialog must exist before
 * any box is made.
 */
using System.Drawing;
using System.Windows.Forms;
using BrateRen;

namespace DevTool
{
    public enum SubFileType
    {
        Invalid,
        SourceCETec,
        SourceCLegacy,
        SourceAsmBelreZa,
        SourceAsmFreescale,
        ProjectDevTool,
        ProjectLegacy
    }

    //
    // A one-selection-per-row class.
    //
    class OneSetting : CheckBox
    {
        /// <summary>
        /// Shared by all instances, so names run checkBox0, checkBox1 and so on across every page.
        /// </summary>
        static int _cnt = 0;

        public IDE_IS_SETTINGS  _ideIsSetting;
        /// <summary>
        /// Stays -1 only if never set; the constructor always overwrites it.
        /// </summary>
        public int              _warningSuppressionId = -1;

        // create a message setting for warning conditions (-ws id),
        public OneSetting(TabPage parent, int warningSuppressionId, IDE_IS_SETTINGS oneSetting, string str)
        {
            _ideIsSetting = oneSetting;
            _warningSuppressionId = warningSuppressionId;
            this.AutoSize = true;
            this.Name = "checkBox" + _cnt++;
            this.Size = new System.Drawing.Size(80, 17);
            // The id is shown in brackets after the text; for id 12 the label ends with "  (12)".
            this.Text = str + "  (" + warningSuppressionId + ")";
            this.UseVisualStyleBackColor = true;

            // add the check box to the tab page
            parent.Controls.Add(this);

            // Uses the static MessagesDlg.Dlg, which must already be assigned, or this call fails.
            MessagesDlg.Dlg.toolTip1.SetToolTip(this, "This message can also be disabled on the command line using the option '-ws=" + warningSuppressionId + "'");
        }
    }
}

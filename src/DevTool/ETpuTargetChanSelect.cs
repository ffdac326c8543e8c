/*
 * Puts a label and a drop-down side by side on a parent control's top row, sizing each label to
 * its measured text and centring it against the taller drop-down. The target drop-down lists
 * "[ACTIVE]" and then each simulated eTPU target that Gasket.GetTarget reports, while the channel
 * drop-down starts empty. Both methods grow bottomEdge and rightEdge, and the channel pair starts
 * at rightEdge, so it lands to the right of a target pair created first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class ETpuTargetChanSelect
    {
        #region create & remove target select
        public static void CreateTargetSelect(Control p, int xoffset, int selectedTarget, ref Label label, ref ComboBox cbox, ref int bottomEdge, ref int rightEdge)
        {
            label = new Label();
            p.Controls.Add(label);
            label.Name = "TargetLabel";
            label.Text = "Target";

            int labelH = label.Height;
            using (Graphics dc = label.CreateGraphics())
            {
                SizeF size = dc.MeasureString(label.Text, label.Font, 495);
                // The text is measured with a 495-pixel wrap width, then padded by 5 pixels in
                // width and 1 pixel in the height used later for centring.
                label.Width = (int)size.Width + 5;
                labelH = (int)size.Height + 1;
            }

            label.Location = new Point(xoffset, 0);
            label.Anchor = (AnchorStyles.Top | AnchorStyles.Left);

            // bottomEdge only grows, so the caller may pass in the height already used by earlier
            // controls.
            bottomEdge = Math.Max(label.Bottom, bottomEdge);

            cbox = new ComboBox();
            p.Controls.Add(cbox);
            cbox.Name = "TargetComboBox";
            cbox.Location = new Point(label.Right, 0);
            cbox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            cbox.Items.Add("[ACTIVE]");
            // With -1 the active entry is selected. Any other index is selected only if it turns
            // up below as a simulated eTPU target; otherwise nothing is selected.
            if (selectedTarget == -1)
            {
                cbox.SelectedIndex = 0;  // "Active"
            }

            //find all available eTPU targets
            for (int ti = 0; ti < 100; ++ti)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                // Target indexes are probed from 0, and the first nonzero status ends the scan, so
                // at most 100 indexes are tried.
                if ((int)Gasket.GetTarget(ti, ref targetName, ref targetType) != 0)
                    break;

                if (targetType == GasketTargetType.GTT_SIM_ETPU)
                {
                    // Combo positions differ from target indexes because the active entry sits
                    // first and other target types are skipped.
                    int newItem = cbox.Items.Add(targetName);
                    if (ti == selectedTarget)
                        cbox.SelectedIndex = newItem;
                }
            }

            bottomEdge = Math.Max(cbox.Bottom, bottomEdge);

            if (labelH < bottomEdge)
            {
                // For example, a bottomEdge of 21 and a labelH of 15 give a top of 3.
                label.Top = (bottomEdge - labelH) / 2;
            }

            rightEdge = cbox.Right + 10;
        }

        public static void CreateChannelSelect(Control p, int xoffset, ref Label label, ref ComboBox cbox, ref int bottomEdge, ref int rightEdge)
        {
            label = new Label();
            p.Controls.Add(label);
            label.Name = "ChannelLabel";
            label.Text = "Channel";

            int labelH = label.Height;
            using (Graphics dc = label.CreateGraphics())
            {
                SizeF size = dc.MeasureString(label.Text, label.Font, 495);
                label.Width = (int)size.Width + 5;
                labelH = (int)size.Height + 1;
            }

            label.Location = new Point(rightEdge, 0);
            label.Anchor = (AnchorStyles.Top | AnchorStyles.Left);

            bottomEdge = Math.Max(label.Bottom, bottomEdge);

            cbox = new ComboBox();
            p.Controls.Add(cbox);
            cbox.Name = "ChannelComboBox";
            cbox.Location = new Point(label.Right, 0);
            cbox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            bottomEdge = Math.Max(cbox.Bottom, bottomEdge);

            if (labelH < bottomEdge)
            {
                label.Top = (bottomEdge - labelH) / 2;
            }

            rightEdge = cbox.Right + 10;
        }
        #endregion
    }
}

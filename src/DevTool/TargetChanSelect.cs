/*
 * Builds the Target and Channel pickers that dialogs place along the top row of a parent control,
 * each one a label sized to its text followed by a combo box. CreateTargetSelect runs first and
 * returns rightEdge, which CreateChannelSelect uses as the left edge of the Channel label.
 * bottomEdge grows to the tallest control so that each label can be centred against it.
 * RemoveOtherTargetTypes later trims the target list down to one type, and ConfigureChannelSelect
 * refills the channel list for a chosen target. In both pickers the "[ACTIVE]" item stands for a
 * selection index of -1.
 */
namespace DevTool {
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections.Generic;
    using System;

    internal class TargetChanSelect {
        /// <summary>
        /// Item text for "use the active one"; a selection index of -1 selects it, and
        /// RemoveOtherTargetTypes always keeps it.
        /// </summary>
        const string ACTIVE_ITEM_STR = "[ACTIVE]";
        /// <summary>
        /// Create combobox controls
        /// </summary>
        /// <param name="p">The parent control or window</param>
        /// <param name="xoffset">The horizontal position of the target combo box</param>
        /// <param name="selectedTarget">The index of the selected target from the parameters dialog</param>
        /// <param name="supportedTargetTypes">List of supported target types</param>
        /// <param name="bottomEdge">The bottom of the combobox</param>
        /// <param name="rightEdge">The right of the combobox</param>
        public static void CreateTargetSelect(Control p, int xoffset, ref int selectedTarget, List<GasketTargetType> supportedTargetTypes, bool noActive, ref Label label, ref ComboBox cbox, ref int bottomEdge, ref int rightEdge) {
            // label stays null unless the picker is actually shown, so callers can test it after
            // the early return below.
            label = null;
            cbox = new ComboBox() { Name = "TargetComboBox", Anchor = AnchorStyles.Top | AnchorStyles.Left };
            // With noActive set there is no "[ACTIVE]" entry, and a selectedTarget of -1 then
            // leaves nothing selected.
            if (!noActive) {
                cbox.Items.Add(ACTIVE_ITEM_STR);
                if (selectedTarget == -1) {
                    cbox.SelectedIndex = 0;
                }
            }

            // Ends as the project-list index of the last supported target, or -1 if there is none;
            // it becomes the result when the picker is skipped.
            int positionOfLastTargetForVerificationBuild = -1;
            // Add the target names
            List<string> targets = ProjectFile.GetTargetNameList();
            foreach (var targetName in targets) {
                GasketTargetType targetType = ProjectFile.GetTargetTypeFromName(targetName);
                // This is the position in the full project list, which is what selectedTarget
                // refers to; IndexOf returns the first match for a repeated name.
                int idx = targets.IndexOf(targetName);
                if (supportedTargetTypes.Contains(targetType)) {
                    positionOfLastTargetForVerificationBuild = idx;
                    int itemIdx = cbox.Items.Add(targetName);
                    // idx and itemIdx differ whenever targets are filtered out or "[ACTIVE]" is
                    // present. For example, with the list [A(hardware), B(sim)], only sim
                    // supported and no "[ACTIVE]", B has idx 1 but itemIdx 0.
                    if (idx == selectedTarget) {
                        cbox.SelectedIndex = itemIdx;
                    }
                }
            }

            // Set the combobox max width so you can read it
            int maxwidth = 0;
            // The drop-down list is made as wide as the longest item text so that every name can
            // be read.
            foreach (object tt in cbox.Items) {
                int w = TextRenderer.MeasureText(tt.ToString(), cbox.Font).Width;
                if (w > maxwidth)
                    maxwidth = w;
            }

            cbox.DropDownWidth = maxwidth;
            // The closed box width is the longest text plus 18 pixels, passed to AshUtil.MinMaxInt
            // with bounds 100 and 200.
            cbox.Width = AshUtil.MinMaxInt(100, maxwidth + 18, 200);
            // The threshold counts the "[ACTIVE]" entry when it exists, so the picker is skipped
            // whenever there is at most one supported target.
            int ttsTargets = noActive ? 1 : 2;
            // Example: with noActive false and only target 0 supported, the items are ["[ACTIVE]",
            // name0]. The count 2 is not above 2, so selectedTarget becomes 0, no controls are
            // added, and rightEdge is left unchanged.
            if (cbox.Items.Count <= ttsTargets) {
                selectedTarget = positionOfLastTargetForVerificationBuild;
                cbox = null;
                return;
            }

            // Create the label
            label = new Label {
                Name = "TargetLabel",
                Text = "Target",
                Location = new Point(xoffset, 0),
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
            };
            p.Controls.Add(label);

            // Calculate and set the label width to match the text 
            int labHeight = label.Height;
            using (var g = label.CreateGraphics()) {
                // The text is measured with a wrap width of 495. The label gets the text width
                // plus 5, and labHeight gets the text height plus 1, which is used for centring
                // below.
                SizeF s = g.MeasureString(label.Text, label.Font, 495);
                label.Width = (int)s.Width + 5;
                labHeight = (int)s.Height + 1; // The Text Height
            }

            // Set the vertical bottom position.
            bottomEdge = Math.Max(label.Bottom, bottomEdge);

            // Add the combobox
            p.Controls.Add(cbox);
            // The combo sits directly right of the label, whose width was just fitted to its text.
            cbox.Location = new Point(label.Right, 0);

            string unUsedTargetName = "";
            GasketTargetType unusedTargetType = GasketTargetType.GTT_INVALID;
            Gasket.GetTarget(selectedTarget, ref unUsedTargetName, ref unusedTargetType);

            // Set the vertical bottom position.
            bottomEdge = Math.Max(cbox.Bottom, bottomEdge);
            // Centres the label within the row. Example: with a combo Bottom of 21 and a labHeight
            // of 14, the label Top becomes 3.
            if (labHeight < bottomEdge) {
                // Center the label with the combo box.
                label.Top = (bottomEdge - labHeight) / 2;
            }

            // Return the position to the right of the combobox
            rightEdge = cbox.Right + 10;
        }

        /// <summary>
        /// Drops every target item whose type differs from keepTargetType. A null box, as left when
        /// CreateTargetSelect skipped the picker, is ignored.
        /// </summary>
        public static void RemoveOtherTargetTypes(GasketTargetType keepTargetType, ComboBox targetComboBox) {
            if (targetComboBox == null)
                return;

            // Removals are collected first because removing items inside the foreach would change
            // the collection being enumerated.
            List<object> removeTargetInstance = new List<object>();

            foreach (var item in targetComboBox.Items) {
                var str = item.ToString();
                if (str == ACTIVE_ITEM_STR)
                    continue;

                if (ProjectFile.GetTargetTypeFromName(str) != keepTargetType) {
                    removeTargetInstance.Add(item);
                }
            }

            foreach (var item in removeTargetInstance) {
                targetComboBox.Items.Remove(item);
            }
        }

        /// <summary>
        /// Lays out the same way as the target picker, starting at the rightEdge it returned. The
        /// combo is left empty for ConfigureChannelSelect to fill.
        /// </summary>
        public static void CreateChannelSelect(Control p, int xoffset, ref Label label, ref ComboBox cbox, ref int bottomEdge, ref int rightEdge) {
            // Create the label
            label = new Label() {
                Name = "ChannelLabel",
                Text = "Channel",
                Location = new Point(rightEdge, 0),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            p.Controls.Add(label);

            // Calculate and set the label width to match the text 
            int labHeight = label.Height;
            using (var g = label.CreateGraphics()) {
                SizeF s = g.MeasureString(label.Text, label.Font, 495);
                label.Width = (int)s.Width + 5;
                labHeight = (int)s.Height + 1; // The Text Height
            }

            // Set the endpoint
            bottomEdge = Math.Max(label.Bottom, bottomEdge);

            // Add the combobox
            cbox = new ComboBox() {
                Name = "ChannelComboBox",
                Location = new Point(label.Right, 0),
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                MaxDropDownItems = 33,
            };
            p.Controls.Add(cbox);

            // Set the vertical position based on the combobox height
            bottomEdge = Math.Max(cbox.Bottom, bottomEdge);
            // Same centring as the target label: (bottomEdge - labHeight) / 2.
            if (labHeight < bottomEdge) {
                label.Top = (bottomEdge - labHeight) / 2;
            }

            // Return the position to the right of the combobox
            rightEdge = cbox.Right + 10;
        }


        /// <summary>
        /// Rebuilds the channel list. A selectedChannelIndex of -1 selects "[ACTIVE]" and also
        /// replaces targetIndex with the active target.
        /// </summary>
        public static void ConfigureChannelSelect(int targetIndex, int selectedChannelIndex, ComboBox comboBox) {
            // Clear any previous entries
            comboBox.Items.Clear();

            // Add Items
            comboBox.Items.Add(ACTIVE_ITEM_STR);
            if (selectedChannelIndex == -1) {
                comboBox.SelectedIndex = 0;
                targetIndex = Gasket.GetActiveTarget();
            }

            // Double check that the indicated target is a simulation
            if (targetIndex < 0) {
                // A negative target index falls back to the active target. If that target is not
                // GTT_SIM_ETPU, the last simulation target in the project is used instead, or -1
                // if there is none.
                targetIndex = Gasket.GetActiveTarget();
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref targetType);

                if (targetType != GasketTargetType.GTT_SIM_ETPU) {
                    //  see if there's a sim target
                    targetIndex = -1;
                    List<int> allTargetIndexes = ProjectFile.GetTargetIntList();
                    foreach (var tidx in allTargetIndexes) {
                        var result = Gasket.GetTarget(tidx, ref targetName, ref targetType);
                        // Only successful lookups count. The loop keeps overwriting, so with
                        // simulation targets at indexes 1 and 3 the result is 3.
                        if ((result == PASSFAIL.PASS) && (targetType == GasketTargetType.GTT_SIM_ETPU)) {
                            targetIndex = tidx;
                        }
                    }
                }
            }

            // Add channel names
            var chanNameList = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);
            for (int i = 0; i < chanNameList.Count; i++) {
                int itemidx = comboBox.Items.Add(chanNameList[i]);
                // "[ACTIVE]" is item 0, so channel i lands at item i + 1; the comparison therefore
                // uses i rather than itemidx.
                if (i == selectedChannelIndex) {
                    comboBox.SelectedIndex = itemidx;
                }
            }

            // Set combox width to be at least the combo list length
            AshUtil.ResizeComboBox(comboBox);
        }
    }
}

/*
 * Toolbar button standing for one workshop. It carries the project target it is bound to and an
 * enabled flag that WorkshopMgr uses to decide visibility. Instances come only from
 * CreateWorkShopButton, which inserts them into the main toolbar and wires their Click to
 * WorkshopMgr.WorkshopBtnClicked. Configure renames and shows or hides free buttons, and is
 * refused for 'All' and target-bound ones.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    public class WorkShopButton : ToolStripButton
    {
        /// <summary>
        /// -1 means not bound to a target; 0 and above is a project target index.
        /// </summary>
        private int _targetIndex = -1;
        /// <summary>
        /// Separate from ToolStripItem.Enabled: it records whether the workshop is in use, and
        /// WorkshopMgr shows the button only when this flag and the manager's flag are both set.
        /// </summary>
        private bool _isEnabled;

        private WorkShopButton()
        {
        }

        //======================================================== TargetIndex
        // Property
        //
        public int TargetIndex
        {
            get
            {
                return _targetIndex;
            }
        }

        public bool IsTarget
        {
            get
            {
                return _targetIndex >= 0;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
        }

        //=======================================================================
        // Factory method to give us buttons especially tailored to the toolStrip
        //
        public static WorkShopButton CreateWorkShopButton(int index)
        {
            // Index 0 ('All') gets a wider left margin, setting the workshop group apart from the
            // buttons before it.
            int ml = (index == 0) ? 20 : 2;
            string name = (index == 0) ? WorkshopMgr.ALL_WORKSHOP_STR : "NoName" + index.ToString();
            // Only 'All' starts enabled, and every button starts checked.
            WorkShopButton wsb =
            new WorkShopButton()
            {
                Name = name,
                _isEnabled = index == 0,
                Checked = true,
                CheckOnClick = true,
                CheckState = System.Windows.Forms.CheckState.Checked,
                DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text,
                Margin = new System.Windows.Forms.Padding(ml, 1, 0, 2),
                Padding = new System.Windows.Forms.Padding(2),
                Size = new System.Drawing.Size(26, 22),
                Text = name,
            };

            {
                wsb.Click += new EventHandler(WorkshopMgr.WorkshopBtnClicked);
            }

            // Each button goes just before the toolbar's last item, so successive calls keep
            // creation order. Example: [Open, Help] becomes [Open, All, Help], then [Open, All,
            // NoName1, Help].
            int index_to_use = MainForm.Form.toolStrip1.Items.Count;
            if (index_to_use > 0)
            {
                // insert before help button
                index_to_use--;
            }

            MainForm.Form.toolStrip1.Items.Insert(index_to_use, wsb);
            return wsb;
        }

        //=================================================================== SetTargetIndex
        public void SetTargetIndex(int targetIndex)
        {
            _targetIndex = targetIndex;
            // A negative index unbinds the button but leaves _isEnabled as it was.
            if (targetIndex >= 0)
            {
                _isEnabled = true;
            }
        }

        //===================================================================== Configure
        // Assumes config set, need data to work on this
        //
        public void Configure(string name, bool isVisible, bool isEnabled)
        {
            // Checks Name, which is fixed at creation, rather than Text, which this method
            // changes.
            if (IsTarget || AshUtil.StrEqualsCaseIgnore(WorkshopMgr.ALL_WORKSHOP_STR, Name))
            {
                Gasket.Bug("Attempt to configure the 'All' workshop or a target-associated workshop");
                return;
            }

            Text = name;
            Visible = isVisible;
            _isEnabled = isEnabled;

            SetToolTipText(name);
        }

        //============================================================= SetToolTipText
        public void SetToolTipText(string name)
        {
            if (name == null || name.Length <= 0)
                return;

            if (AshUtil.StrEqualsCaseIgnore(WorkshopMgr.ALL_WORKSHOP_STR, name))
            {
                ToolTipText = "Activate the 'All' workshop, making All windows visible";
            }
            else
            {
                ToolTipText = "Make All Windows in Workshop  '" + name + "'  Visible, Hiding the Rest";
                // The prefix depends on _targetIndex at call time, so a tooltip set before
                // SetTargetIndex has no target wording.
                if (_targetIndex >= 0)
                {
                    ToolTipText = "Activate the  '" + name + "'  Target and " + ToolTipText;
                }
            }
        }
    }
}

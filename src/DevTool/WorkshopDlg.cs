/*
 * The dialog copies the state of sixteen workshop buttons from WorkshopMgr into paired check boxes
 * and text boxes. It writes them back only in OkBtn_Click, so closing with Cancel changes nothing.
 * The constructor fills _workshops in control order, so list position i always stands for button
 * index i in WorkshopMgr, and both 16-step loops rely on that. The enable and disable radio
 * buttons drive namesGroupBox.Enabled. That one flag is what Explain reads and what OkBtn_Click
 * stores as WorkshopMgr.IsEnabled.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace DevTool {
    public partial class WorkshopDlg : TopDialog {
        #region Constructor

        /// <summary>
        /// Because the field is static, every instance of the dialog hands the same saved location
        /// and size to TopDialog through GetSavedLocatonAndSize.
        /// </summary>
        private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

        public class OneWorkshop {
            private CheckBox _checkBox;
            private TextBox _textBox;
            public bool _isHardcoded;
            /// <summary>
            /// Stays -1 until the constructor copies the button's TargetIndex. OkBtn_Click writes
            /// back only rows where it is still negative, so rows tied to a target keep the name
            /// and state WorkshopMgr already has.
            /// </summary>
            public int _targetIndex = -1;

            public CheckBox CheckBox {
                get { return _checkBox; }
            }

            public TextBox TextBox {
                get { return _textBox; }
            }

            public OneWorkshop(CheckBox cb, TextBox tb, bool isHardcoded) {
                _checkBox = cb;
                _textBox = tb;
                _isHardcoded = isHardcoded;
            }
        }

        private readonly List<OneWorkshop> _workshops = new List<OneWorkshop>();

        public WorkshopDlg() {
            InitializeComponent();
            SetInitialLocation();

            // Row 0 is the 'All' row. Any reordering here would pair text boxes with the wrong
            // button index.
            _workshops.Add(new OneWorkshop(checkBoxWorkshop0, textBoxWorkshop0, true));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop1, textBoxWorkshop1, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop2, textBoxWorkshop2, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop3, textBoxWorkshop3, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop4, textBoxWorkshop4, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop5, textBoxWorkshop5, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop6, textBoxWorkshop6, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop7, textBoxWorkshop7, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop8, textBoxWorkshop8, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop9, textBoxWorkshop9, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop10, textBoxWorkshop10, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop11, textBoxWorkshop11, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop12, textBoxWorkshop12, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop13, textBoxWorkshop13, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop14, textBoxWorkshop14, false));
            _workshops.Add(new OneWorkshop(checkBoxWorkshop15, textBoxWorkshop15, false));

            // namesGroupBox.Enabled acts as the dialog's working copy of the enabled flag until OK
            // is pressed.
            if (WorkshopMgr.IsEnabled) {
                enableRadioBtn.Checked = true;
                enableRadioBtn.Select();
                namesGroupBox.Enabled = true;
            } else {
                disableRadioBtn.Checked = true;
                disableRadioBtn.Select();
                namesGroupBox.Enabled = false;
            }

            // Greying out enableDisableGroupBox removes the user's only way to switch workshops
            // off.
            if (ProjectFile.IsMultiTarget()) {
                // you cannot disable workshops in a multi-target environment
                enableRadioBtn.Checked = true;
                enableRadioBtn.Select();        // always leave it enabled
                enableDisableGroupBox.Enabled = false;
            }

            // The bound of 16 must match the number of rows added to _workshops above, or indexing
            // fails.
            for (int idx = 0; idx < 16; ++idx) {
                WorkShopButton wsBtn = WorkshopMgr.GetWorkshopBtn(idx);
                OneWorkshop ws = _workshops[idx];
                ws.TextBox.Text = wsBtn.Text;
                bool c0 = (idx == 0);
                bool c1 = wsBtn.IsTarget;
                // Row 0 and target rows always show checked and are locked. For example, idx 3
                // with IsTarget true is checked, and both of its controls are disabled whatever
                // IsEnabled says.
                ws.CheckBox.Checked = c0 || c1 || wsBtn.IsEnabled;
                bool editable = !c0 && !c1;
                ws.CheckBox.Enabled = editable;
                ws.TextBox.Enabled = editable;
                ws._targetIndex = wsBtn.TargetIndex;
                toolTip1.SetToolTip(ws.TextBox,
                    "Enter your own workshop name");
                toolTip1.SetToolTip(ws.CheckBox,
                    "Enables display of workshop button in the toolbar");
            }

            // Runs last so the text matches the final namesGroupBox state.
            Explain();
        }
        #endregion

        #region Public

        protected override void
        GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize) {
            savedLocatonAndSize = _savedLocatonAndSize;
        }
        #endregion

        #region Events

        /// <summary>
        /// Both radio buttons share this handler. The group box state follows which button raised
        /// the event, not that button's Checked value.
        /// </summary>
        private void RadioButton1_CheckedChanged(object sender, EventArgs e) {
            namesGroupBox.Enabled = (sender == enableRadioBtn);
            Explain();
        }
        #endregion

        #region Private

        /// <summary>
        /// The first line assigns rather than appends, so each call replaces the old text. nl puts
        /// a blank line between paragraphs.
        /// </summary>
        private void Explain() {
            string nl = "\r\n\r\n";

            if (namesGroupBox.Enabled) {
                explanationTextBox.Text = "Each window is assigned to one or more Workshops." + nl;
                explanationTextBox.Text += "Only one Workshop is active at a time." + nl;
                explanationTextBox.Text += "Only those windows assigned to the active Workshop are visible, ";
                explanationTextBox.Text += "all other windows are hidden." + nl;
                explanationTextBox.Text += "Each workshop has a button. ";
                explanationTextBox.Text += "To change the active workshop, click on it's button. ";
                explanationTextBox.Text += "This changes which windows are visible and hidden." + nl;
                explanationTextBox.Text += "All windows are visible in the 'All' workshop." + nl;
                explanationTextBox.Text += "In a multi-target environment, each target get's it's own workshop. ";
                explanationTextBox.Text += "When a target stops (for example when a breakpoint is hit) that ";
                explanationTextBox.Text += "target's workshop is automatically activated and it's associated windows ";
                explanationTextBox.Text += "are made visible." + nl;
            } else {
                explanationTextBox.Text = "Workshops are disabled" + nl;
                explanationTextBox.Text += "All windows are always visible";
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// okBtn carries DialogResult.OK, so the dialog closes after this handler returns.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e) {
            // Disallow blank names
            for (int x1 = 0; x1 < _workshops.Count; ++x1) {
                OneWorkshop ws1 = _workshops[x1];
                if (ws1.TextBox.Text.Length <= 0) {
                    // An empty row is named from its index, so row 4 left blank becomes "WS4".
                    ws1.TextBox.Text = "WS" + x1;
                }

                string str1 = ws1.TextBox.Text;
                // Each other row whose name matches row x1, ignoring case, gets x1 appended. If
                // rows 2 and 5 are both "Build", row 5 becomes "Build2" at x1 = 2. At x1 = 5,
                // "Build2" no longer matches "Build".
                foreach (OneWorkshop ws2 in _workshops) {
                    string str2 = ws2.TextBox.Text;
                    if (ws1 != ws2 && AshUtil.StrEqualsCaseIgnore(str1, str2)) {
                        ws2.TextBox.Text += x1;
                    }
                }
            }

            // Saved from the group box state rather than the radio buttons, matching what Explain
            // showed.
            WorkshopMgr.IsEnabled = namesGroupBox.Enabled;
            for (int idx = 0; idx < 16; ++idx) {
                // The 'All' workshop is never reconfigured.
                if (idx == 0) {
                    continue;
                }
                OneWorkshop ws = _workshops[idx];
                if (ws._targetIndex < 0) {
                    string wsName = ws.TextBox.Text;
                    bool wsEnable = ws.CheckBox.Checked;
                    WorkshopMgr.ConfigureOneButton(idx, wsName, wsEnable);
                }
            }
        }

        private void HelpBtn_Click(object sender, EventArgs e) {
            // Opens the help section keyed by this dialog's topic name.
            MainForm.Form.OpenHelp2(sender, "HELP_DLG_WORKSHOP_OPTIONS", "");
        }
        #endregion
    }
}

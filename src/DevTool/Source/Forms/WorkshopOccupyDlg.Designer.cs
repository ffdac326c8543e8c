using System.Windows.Forms;

namespace DevTool.Source.Forms
{
    public partial class WorkshopOccupyDlg : TopDialog
    {
        private System.ComponentModel.IContainer components;
        private GroupBox namesGroupBox;
        private CheckBox checkBoxWorkshop15;
        private CheckBox checkBoxWorkshop14;
        private CheckBox checkBoxWorkshop13;
        private CheckBox checkBoxWorkshop0;
        private CheckBox checkBoxWorkshop12;
        private CheckBox checkBoxWorkshop1;
        private CheckBox checkBoxWorkshop11;
        private CheckBox checkBoxWorkshop2;
        private CheckBox checkBoxWorkshop10;
        private CheckBox checkBoxWorkshop3;
        private CheckBox checkBoxWorkshop9;
        private CheckBox checkBoxWorkshop4;
        private CheckBox checkBoxWorkshop8;
        private CheckBox checkBoxWorkshop5;
        private CheckBox checkBoxWorkshop7;
        private CheckBox checkBoxWorkshop6;

        private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);
        private Button cancelBtn;
        private Button helpBtn;
        private Button okBtn;
        private Button leaveAllBtn;
        private Button occupyAllBtn;
        private ToolTip toolTip1;
        private Button optionsBtn;
        private System.Collections.Generic.List<CheckBox> _workshops = new System.Collections.Generic.List<CheckBox>();

        public WorkshopOccupyDlg(int mask)
        {
            if ((mask & 1) != 1)
            {
                mask |= 1;      // at least 'ALL' workshop must be occupied
                Gasket.Bug("Warning, the window is not visible in the 'ALL' workshop");
            }
            InitializeComponent();
            SetInitialLocation();
            _workshops.Add(checkBoxWorkshop0);
            _workshops.Add(checkBoxWorkshop1);
            _workshops.Add(checkBoxWorkshop2);
            _workshops.Add(checkBoxWorkshop3);
            _workshops.Add(checkBoxWorkshop4);
            _workshops.Add(checkBoxWorkshop5);
            _workshops.Add(checkBoxWorkshop6);
            _workshops.Add(checkBoxWorkshop7);
            _workshops.Add(checkBoxWorkshop8);
            _workshops.Add(checkBoxWorkshop9);
            _workshops.Add(checkBoxWorkshop10);
            _workshops.Add(checkBoxWorkshop11);
            _workshops.Add(checkBoxWorkshop12);
            _workshops.Add(checkBoxWorkshop13);
            _workshops.Add(checkBoxWorkshop14);
            _workshops.Add(checkBoxWorkshop15);
            Redraw(mask);
        }

        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        public int GetMask()
        {
            int mask = 0;
            for (int i = 0; i < 16; i++)
            {
                if (_workshops[i].Checked)
                    mask |= 1 << i;
            }
            return mask;
        }

        private void HandleOccupyLeaveAll(object sender, System.EventArgs e)
        {
            for (int i = 0; i < 16; i++)
            {
                if (sender == occupyAllBtn)
                {
                    _workshops[i].Checked = true;
                }
                else if (sender == leaveAllBtn && i > 0)    // skip the ALL checkbox
                {
                    _workshops[i].Checked = false;
                }
            }
        }

        private void OptionsBtn_Click(object sender, System.EventArgs e)
        {
            WorkshopDlg dlg = new WorkshopDlg();
            dlg.ShowTopDialog(UnMinimizeMainForm.No);
            // this updates the labels
            int mask = GetMask();   // but as we just call this to get the labels, the mask is unchanged
            Redraw(mask);
        }

        private void Redraw(int mask)
        {
            for (int i = 0; i < 16; i++)
            {
                WorkShopButton btn = WorkshopMgr.GetWorkshopBtn(i);
                _workshops[i].Text = btn.Text;
                bool check = (mask & (1 << i)) != 0;
                _workshops[i].Checked = check;
            }
        }

        private void HelpBtn_Click(object sender, System.EventArgs e)
        {
            MainForm.Form.OpenHelp2(sender, "HELP_DLG_WORKSHOP_OCCUPY", "");
        }
    }
}

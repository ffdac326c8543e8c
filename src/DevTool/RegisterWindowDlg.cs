/*
 * Runs a modal dialog that collects a register window's name and hover text and, for a new window,
 * builds an unused definition file path. DoShow fills the fields, shows the dialog and copies the
 * results back through its ref parameters. While the name is edited, WindowName_TextChanged runs
 * GetWindowName and then MakeFileName. It shows the first error in the red alert box and disables
 * Ok until the name passes both checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevTool
{
    public partial class RegisterWindowDlg : TopDialog
    {
        /// <summary>
        /// Static, so every instance of this dialog hands the same saved placement object to the
        /// base class.
        /// </summary>
        private static SavedLocatonAndSize _savedLocatonAndSize =
          new SavedLocatonAndSize(SaveSize.Yes);

        /// <summary>
        /// True while the constructor runs, so TextChanged events raised by InitializeComponent are
        /// ignored before _fromScratch and the name list are set.
        /// </summary>
        private bool _inInit = false;
        private List<string> _existingWindowNames;
        private GasketTargetType _targetType;
        private FromScratch _fromScratch;


        public static PASSFAIL DoShow(FromScratch fromScratch, ref string titleStr, ref string toolTipStr, ref FileName fileName, GasketTargetType targetType)
        {
            PASSFAIL retval = PASSFAIL.FAIL;
            // The caller's file name is always replaced, and only receives a built path when a new
            // or duplicate window is made and Ok is pressed.
            fileName = new FileName();
            RegisterWindowDlg form = new RegisterWindowDlg(targetType, fromScratch);
            if (fromScratch == FromScratch.Modify)
            {
                form.windowNameTextBox.Text = titleStr;
                form.toolTipTextBox.Text = toolTipStr;
                form.fileNameGroupBox.Visible = false;
            }
            else
            {
                // Setting the text here runs WindowName_TextChanged with _inInit already false, so
                // the default name is validated and the file name label filled before the dialog
                // appears.
                form.windowNameTextBox.Text = "My Window";
                form.toolTipTextBox.Text = "Description of my window (once upon a time in a land far, far away ...)";
                form.fileNameGroupBox.Visible = true;
            }

            if (form.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
            {
                retval = PASSFAIL.PASS;
                // Title and hover text are returned whenever Ok is pressed, even if building the
                // file name below then turns the result into FAIL.
                titleStr = form.windowNameTextBox.Text;
                toolTipStr = form.toolTipTextBox.Text;

                string errorStr;
                if (fromScratch != FromScratch.Modify)
                {
                    // The error message is discarded here, so the caller sees only the FAIL.
                    if (form.MakeFileName(out fileName, out errorStr) == PASSFAIL.FAIL)
                    {
                        retval = PASSFAIL.FAIL;
                    }
                }
            }

            return retval;
        }

        private RegisterWindowDlg(GasketTargetType targetType, FromScratch fromScratch)
        {
            _inInit = true; // ////////////////////////////////////////////////////////////////// _inInit Turned ON ///////////////////////
            InitializeComponent();
            SetInitialLocation();
            _fromScratch = fromScratch;
            _targetType = targetType;
            _existingWindowNames = RegisterWindow.GetRegisterWindowNames(_targetType);
            alertTextBox.Visible = false;

            SetInitialLocation();

            _inInit = false; // ///////////////////////////////////////////////////////////////// _inInit Turned OFF  ///////////////////////
        }
        // End Constructor

        #region Interface

        protected override void GetSavedLocatonAndSize(out TopDialog.SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
        }

        private void HelpBtn_Click(object sender, EventArgs e)
        {
        }

        private void WindowName_TextChanged(object sender, EventArgs e)
        {
            // Editing an existing window derives no file name, so no checks run and Ok stays
            // enabled.
            if (_inInit) return;
            if (_fromScratch == FromScratch.Modify) return;

            FileName fileName = new FileName();
            // Cleared first because GetWindowName runs its duplicate check only while the alert
            // text is empty, and an empty alert text afterwards is what marks the name as
            // acceptable.
            alertTextBox.Text = "";
            string windowName;
            string errorStr;
            if (GetWindowName(out windowName, out errorStr) == PASSFAIL.FAIL)
            {
                alertTextBox.Text = errorStr;
            }
            else if (MakeFileName(out fileName, out errorStr) == PASSFAIL.FAIL)
            {
                alertTextBox.Text = errorStr;
            }
            fileNameLabel.Text = fileName.Read();
            bool isOk = alertTextBox.Text.Length == 0;
            alertTextBox.Visible = !isOk;
            okBtn.Enabled = isOk;
        }

        private PASSFAIL GetWindowName(out string windowName, out string errorStr)
        {
            errorStr = "";
            windowName = windowNameTextBox.Text;
            if (windowName.Length <= 0) errorStr = "There must be a window name!";
            if (alertTextBox.Text.Length == 0)
            {
                bool isDuplicateName = false;
                // The comparison ignores case, so with "Port Regs" registered, typing "port regs"
                // fails.
                foreach (string name in _existingWindowNames)
                {
                    if (AshUtil.StrEqualsCaseIgnore(name, windowName))
                    {
                        isDuplicateName = true;
                    }
                }
                if (isDuplicateName) errorStr = "This window name already exists!";
            }
            return (errorStr.Length <= 0) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }

        private PASSFAIL MakeFileName(out FileName fileName, out string errorStr)
        {
            // Starts as an error, so an empty name or a failed MakeNewFilename returns FAIL with
            // this message; only a built path with no existing file clears it.
            errorStr = "Unknown file name error";
            string filenameLead = "";
            if (windowNameTextBox.Text.Length > 0)
            {
                // For "my  cool-win" the words "my", "" and "cool-win" give "MyCool-win"; the
                // empty piece adds nothing, and the filter below drops the hyphen to leave
                // "MyCoolwin" before the target's tag is put in front.
                string[] words = windowNameTextBox.Text.Split(' ');

                foreach (string word in words)
                {
                    if (word != null && word.Length > 0) filenameLead += word.Substring(0, 1).ToUpper();
                    if (word != null && word.Length > 1) filenameLead += word.Substring(1).ToLower();
                }
                filenameLead = new string (filenameLead.Where(c => Char.IsWhiteSpace(c) || Char.IsLetterOrDigit(c) || (c=='_')).ToArray());
                filenameLead = LookupTargetInfo.GetTargetTagStr(_targetType) + filenameLead;
            }

            fileName = FileName.DevToolUserWindowsDir;
            fileName.AddTrailingSlash();
            string dotExt = ".WinDef";
            if (filenameLead.Length > 0)
            {
                if (fileName.MakeNewFilename(fileName, filenameLead + dotExt) == PASSFAIL.PASS)
                {
                    if (fileName.IsExist)
                    {
                        errorStr = "A User-Defined Window with file name  '" + fileName.Name + "'  already exists!";
                    }
                    else
                    {
                        errorStr = "";
                    }
                }
            }

            return (errorStr.Length <= 0) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }

        private void TrailingDigitsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_inInit) return;
        }

        #endregion Interface
    }
}

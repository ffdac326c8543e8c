/*
 * Asks which changed files to save before closing, and narrows the caller's FileName list in place
 * to the files chosen. ShowManyFiles uses a plain message box for a single file. For several files
 * it fills a checked list with every file ticked and shows the dialog, after which ButtonClick
 * sets _result and rewrites the shared list before closing. The caller reads both the returned
 * Result and the list it passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DevTool {
    public partial class YesNoAllDialog : TopDialog {
        /// <summary>
        /// Holds the caller's list so ButtonClick can rewrite it; it stays null until a call with
        /// more than one file.
        /// </summary>
        List<FileName> _fileNameList = null;
        public enum Result {Ok, Cancel, Invalid};
        /// <summary>
        /// Stays Cancel unless ButtonClick sets it, and it is what the multi-file path returns.
        /// </summary>
        public Result _result = Result.Cancel;
        CancelAllowed _cancelAllowed;

        public YesNoAllDialog(CancelAllowed cancelAllowed) {
            InitializeComponent();
            _cancelAllowed = cancelAllowed;
            SetInitialLocation();
        }


        /// <summary>
        /// One static object is handed to the base for every instance of this dialog.
        /// </summary>
        static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);
        protected override void GetSavedLocatonAndSize(out TopDialog.SavedLocatonAndSize savedLocatonAndSize) {
            savedLocatonAndSize = _savedLocatonAndSize;
        }


        /// <summary>
        /// On return, fileNameList holds only the files to save, so Ok with an empty list means
        /// close without saving. Example: with YesNoCancel buttons, No gives Ok and an empty list,
        /// and Cancel gives Cancel and an empty list.
        /// </summary>
        public Result ShowManyFiles(List<FileName> fileNameList) {
            Result result;
            if (fileNameList.Count == 1) {
                MessageBoxButtons buttons;
                if (_cancelAllowed == CancelAllowed.No) {
                    buttons = MessageBoxButtons.YesNo;
                } else {
                    buttons = MessageBoxButtons.YesNoCancel;
                }
                FileName fileName = fileNameList[0];
                DialogResult dr = MessageBox.Show(String.Format("The following file has changed.  Save it before closing?\n\n    {0}", fileName.Read()), "Save file?", buttons);
                // Only Yes keeps the single entry; No and Cancel both empty the list.
                if (dr != DialogResult.Yes) {
                    fileNameList.Clear();
                }
                if (dr != DialogResult.Cancel) {
                    result = Result.Ok;
                } else { 
                    result = Result.Cancel;
                }
            } else {
                // With no Cancel button, the user must pick Ok, Yes to All or No to All.
                if (_cancelAllowed == CancelAllowed.No) {
                    cancelBtn.Visible = false;
                }

                _fileNameList = fileNameList;
                this.Text = "Save file before closing?";
                fileCheckboxList.Items.Clear();
                foreach (FileName fileName in fileNameList) {
                    fileCheckboxList.Items.Add(fileName.Read());
                }
                // Every item starts ticked, so pressing Ok without changes saves every file.
                for (int ix = 0; ix < fileCheckboxList.Items.Count;ix++ ) {
                    fileCheckboxList.SetItemChecked(ix, true);
                }

                fileCheckboxList.Visible = true;
                ShowTopDialog(UnMinimizeMainForm.Yes);

                result = _result;
            }
            return result;
        }


        private void ButtonClick(object sender, EventArgs e) {
            // Every button except Cancel yields Ok, and the list alone decides what is saved.
            _result = (sender == okBtn) ? Result.Ok : (sender == YesAllBtn) ? Result.Ok : (sender == NoAllBtn) ? Result.Ok : Result.Cancel;

            // Yes to All matches neither branch and leaves the caller's list whole.
            if (sender == NoAllBtn || sender == cancelBtn) {
                _fileNameList.Clear();
            } else if (sender == okBtn) {
                // The list is rebuilt from the ticked display strings, so it holds new FileName
                // objects in list order rather than the originals.
                _fileNameList.Clear();
                for (int ix = 0; ix < fileCheckboxList.Items.Count; ix++) {
                    if (fileCheckboxList.GetItemChecked(ix)) {
                        string path = fileCheckboxList.Items[ix].ToString();
                        FileName fileName = new FileName(path);
                        _fileNameList.Add(fileName);
                    }
                }
            }
            Close();
        }
    }
}

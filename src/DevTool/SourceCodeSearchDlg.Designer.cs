using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Media;

namespace DevTool
{
    public class SourceCodeSearchDlg : TopDialog
    {
        private static SearchPath _copySearchPath = null;
        private static FileName _lastDir = new FileName();
        private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);
        public static int _lastSplitterDistance = -1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox oneTargetGroupBox;
        private System.Windows.Forms.Button deleteBtnTarget;
        private System.Windows.Forms.Button modifyBtnTarget;
        private System.Windows.Forms.Button addBtnTarget;
        private System.Windows.Forms.CheckBox retainFullPathChkBoxTarget;
        private System.Windows.Forms.Button moveDownBtnTarget;
        private System.Windows.Forms.Button moveUpBtnTarget;
        private System.Windows.Forms.Button cutBtnTarget;
        private System.Windows.Forms.Button copyBtnTarget;
        private System.Windows.Forms.Button pasteBtnTarget;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox searchPathsAll;
        private System.Windows.Forms.Button cutBtnAll;
        private System.Windows.Forms.Button copyBtnAll;
        private System.Windows.Forms.Button pasteBtnAll;
        private System.Windows.Forms.Button moveUpBtnAll;
        private System.Windows.Forms.Button moveDownBtnAll;
        private System.Windows.Forms.CheckBox retainFullPathChkBoxAll;
        private System.Windows.Forms.Button deleteBtnAll;
        private System.Windows.Forms.Button modifyBtnAll;
        private System.Windows.Forms.Button addBtnAll;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button helpBtn;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox projectFileChkBoxTarget;
        private System.Windows.Forms.CheckBox projectFileChkBoxAll;
        private System.Windows.Forms.TabControl targetsTabControl;
        private System.Windows.Forms.SplitContainer splitContainer1;

        public SourceCodeSearchDlg()
        {
            this.InitializeComponent();

            this.SetInitialLocation();

            // Set the splitter.
            try
            {
                if (_lastSplitterDistance > 100)
                {
                    this.splitContainer1.SplitterDistance = _lastSplitterDistance;
                }
            }
            catch
            {
                // Do nothing.
            }

            if (!_lastDir.IsDirExist)
            {
                _lastDir = ProjectFile.RemoveProjectRelative("temp.text");
                _lastDir.StripToDir();
                _lastDir.AddTrailingSlash();
            }

            // Create a tabPage for each target.
            foreach (string targetName in ProjectFile.GetTargetNameList())
            {
                TabPage tabPage = new TabPage()
                {
                    Name = targetName,
                    Padding = new System.Windows.Forms.Padding(3),
                    Size = new System.Drawing.Size(274, 140),
                    TabIndex = 0,
                    Text = targetName,
                    UseVisualStyleBackColor = true,
                };

                this.targetsTabControl.Controls.Add(tabPage);

                // Create a ListBox for each tabPage (Target).
                ListBox listBox = new ListBox()
                   {
                       Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right,
                       FormattingEnabled = true,
                       Location = new System.Drawing.Point(0, 5),
                       Name = targetName,
                       Size = new System.Drawing.Size(tabPage.Size.Width - 5, tabPage.Size.Height - 5),
                       TabIndex = 0,
                   };

                tabPage.Controls.Add(listBox);
            }

            // Add a listbox item for each search path.
            List<SearchPath> searchPathList = GetSearchPathListFromDll();

            foreach (SearchPath searchPath in searchPathList)
            {
                string targetName = searchPath.GetTargetName();
                ListBox listBox = GetOrAddTargetListBox(targetName);
                int index = listBox.Items.Add(searchPath);
                listBox.SelectedIndex = index;
            }

            var gasketTargetIndex = Gasket.GetActiveTarget();
            this.targetsTabControl.SelectedIndex = gasketTargetIndex;
        }

        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        private SearchPath GetSelectedSearchPath(string targetName)
        {
            SearchPath searchPath = null;
            ListBox listBox = this.GetOrAddTargetListBox(targetName);

            if (listBox != null)
            {
                searchPath = listBox.SelectedItem as SearchPath;
            }

            return searchPath;
        }

        private ListBox GetSelectedTargetListbox()
        {
            ListBox listbox = null;
            TabPage tabPage = this.targetsTabControl.SelectedTab;

            if (tabPage != null)
            {
                foreach (Control control in tabPage.Controls)
                {
                    listbox = control as ListBox;

                    if (listbox != null)
                    {
                        break;
                    }
                }
            }

            return listbox;
        }

        private ListBox GetOrAddTargetListBox(string targetName)
        {
            ListBox retval = null;

            if (!targetName.IsValidStr())
            {
                // This is the Global listbox
                retval = this.searchPathsAll;
            }
            else
            {
                foreach (TabPage tabPage in this.targetsTabControl.TabPages)
                {
                    if (tabPage.Name.StrEqualsCaseSensitive(targetName))
                    {
                        foreach (Control control in tabPage.Controls)
                        {
                            ListBox listBox = control as ListBox;
                            if (listBox != null)
                            {
                                retval = listBox;
                            }
                        }
                    }
                }
            }

            return retval;
        }

        public static List<SearchPath> GetSearchPathListFromDll()
        {
            List<SearchPath> searchPathList = new List<SearchPath>();
            bool globalSearchPathsRetrieved = false;

            for (int gasketTargetIndex = 0; gasketTargetIndex < 100; gasketTargetIndex++)
            {
                string targetName = "";
                GasketTargetType gasketType = GasketTargetType.GTT_INVALID;
                PASSFAIL gasketStatus = Gasket.GetTarget(gasketTargetIndex, ref targetName, ref gasketType);

                if (gasketStatus != PASSFAIL.PASS)
                {
                    break;
                }

                int index = 0;

                for (int searchOrderIndex = 0; searchOrderIndex < 100; searchOrderIndex++)
                {
                    string fileName = null;
                    int ignoredSearchIndex = -1;
                    bool ignoredIsProject = true;

                    // Once we reach the first <globabl> entry, it finds
                    // the <globabl>  entries for all additional targets.
                    // We already have our <globabl> entries, so only
                    // request them the first time through.
                    string localTargetName = globalSearchPathsRetrieved ? targetName : null;
                    gasketStatus = Gasket.DoSourceCodeSearch(localTargetName, ref fileName, GasketFileAction.GFA_GetName, index, ref ignoredSearchIndex, ref ignoredIsProject);

                    if (gasketStatus == PASSFAIL.PASS)
                    {
                        searchPathList.Add(new SearchPath(localTargetName, fileName, ignoredSearchIndex, ignoredIsProject));
                        index++;
                    }
                    else
                    {
                        if (globalSearchPathsRetrieved)
                        {
                            // We've already iterated through the global paths.
                            break;
                        }
                        else
                        {
                            // Iterate again, but this time through target-specific search paths.
                            globalSearchPathsRetrieved = true;
                            index = 0;
                        }
                    }
                }
            }

            return searchPathList;
        }

        public static PASSFAIL SetDllSearchPathFromList(List<SearchPath> searchPathList)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            foreach (SearchPath searchPath in searchPathList)
            {
                int searchOrder = searchPath.GetSearchOrder();
                bool isProject = searchPath.IsProject();
                string fileName = searchPath.GetPath();

                Gasket.DoSourceCodeSearch(searchPath.GetTargetName(), ref fileName, GasketFileAction.GFA_Save, -1, ref searchOrder, ref isProject);
            }

            return passFail;
        }

        #region Event Handlers
        private void HandleSourceCodeSearchDlgShow(object sender, EventArgs e)
        {
            if (ProjectFile.CheckLoadAndWarn() == PASSFAIL.FAIL)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void HandleTargetChanged(object sender, EventArgs e)
        {
            TabPage tabPage = this.targetsTabControl.SelectedTab;

            if (tabPage != null)
            {
                string targetName = tabPage.Name;

                ListBox listBox = this.GetOrAddTargetListBox(targetName);
                SearchPath searchPath = this.GetSelectedSearchPath(targetName);

                this.retainFullPathChkBoxTarget.Enabled = searchPath != null;
                this.projectFileChkBoxTarget.Enabled = searchPath != null;

                if (searchPath != null)
                {
                    FileName fileName = new FileName(searchPath.GetPath());
                    this.retainFullPathChkBoxTarget.Checked = fileName.IsFullPathIncluded();
                    this.projectFileChkBoxTarget.Checked = searchPath.IsProject();
                }
            }
        }

        private void HandleMoveUpOrDownClick(object sender, EventArgs e)
        {
            // Move the selected item up or down.
            ListBox listBox = this.GetListBox(sender);
            int direction = sender == this.moveUpBtnTarget || sender == this.moveUpBtnAll ? -1 : sender == this.moveDownBtnTarget || sender == this.moveDownBtnAll ? 1 : 10000;
            if (direction == 0)
            {
                // Bad sender
                Gasket.Bug("Bad sender, SourceCodeSearchDlg::HandleMoveUpOrDownClick()");
                return;
            }

            int index = listBox.SelectedIndex + direction;
            
            if (index != AshUtil.MinMaxInt(0, index, listBox.Items.Count - 1))
            {
                SystemSounds.Beep.Play();
                return;
            }

            SearchPath searchPath = listBox.SelectedItem as SearchPath;

            if (searchPath == null)
            {
                Gasket.Bug("Bad listBox object, HandleMoveUpOrDownClick();");
                return;
            }

            listBox.Items.RemoveAt(listBox.SelectedIndex);
            listBox.Items.Insert(index, searchPath);
            listBox.SelectedIndex = index;
        }

        private bool IsAlreadyInListBox(string newFileNameStr, ListBox listBox, bool isAdd)
        {
            foreach (var item in listBox.Items)
            {
                if (item != null)
                {
                    FileName itemFileName = new FileName(item.ToString());
                    FileName fileName = new FileName(newFileNameStr);

                    if (itemFileName.IsSameName(fileName))
                    {
                        MessageBox.Show("This is a duplicate path");
                        return true;
                    }
                }
            }

            return false;
        }

        private void AddAtIndex(string targetName, string pathStr, bool isProject, ListBox listBox)
        {
            SearchPath newItem = new SearchPath(targetName, pathStr, -1, isProject);
            int index = listBox.SelectedIndex;

            if (index > 0)
            {
                index++;
            }

            index = AshUtil.MinMaxInt(0, index, listBox.Items.Count);
            listBox.Items.Insert(index, newItem);
            listBox.SelectedIndex = index;
        }

        private void HandleAddAndModifyClick(object sender, EventArgs e)
        {
            // Add a new item to the list box.
            string targetName = GetTargetName(sender);
            ListBox listBox = this.GetListBox(sender);
            
            FileName baseFileName = new FileName(this.GetBaseFileName(sender).Read());
            
            // start from the project file, add or modify relative to the project file.
            baseFileName.StripToDir();

            bool isAdd = (sender == this.addBtnTarget || sender == this.addBtnAll);

            if (listBox.Items.Count <= 0)
            {
                isAdd = true;
            }

            bool isModify = !isAdd;

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                SelectedPath = _lastDir.Read(),
                Description = (isAdd ? "Add" : "Modify") + " Source Code Search Directory",
            };

            int index = -1;

            if (isModify)
            {
                // Find the old path, if used at all.
                index = GetAndCheckSelectedIndex(listBox);
                if (index < 0)
                {
                    return;
                }

                SearchPath searchPath = listBox.Items[index] as SearchPath;

                if (searchPath == null)
                {
                    Gasket.Bug("Bad listBox object, HandleAddAndModifyClick();");
                }
                else
                {
                    FileName oldPath = new FileName(searchPath.GetPath());
                    oldPath.RemoveRelativePath(baseFileName, oldPath);

                    if (oldPath.IsDirExist)
                    {
                         folderBrowserDialog.SelectedPath = Path.GetFullPath(oldPath.Read());
                    }
                    else
                    {
                        folderBrowserDialog.SelectedPath = Path.GetFullPath(baseFileName.Read());
                    }
                }
            }

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string entryPath = folderBrowserDialog.SelectedPath;

                if (entryPath.Length > 0)
                {
                    char ch = entryPath[entryPath.Length - 1];

                    if (ch != '\\' && ch != '/')
                    {
                        entryPath += Path.DirectorySeparatorChar;
                    }

                    _lastDir.Open(entryPath);
                    baseFileName.MakeRelativePath(baseFileName, _lastDir);

                    if (this.IsAlreadyInListBox(baseFileName.Read(), listBox, isAdd))
                    {
                        return;
                    }

                    bool isProject = true;
                    string pathStr = baseFileName.Read();

                    if (pathStr == "")
                    {
                        pathStr = ".";
                    }

                    if (isAdd)
                    {
                        // Add a new search path.
                        this.AddAtIndex(targetName, pathStr, isProject, listBox);
                    }
                    else
                    {
                        // Modify the existing search path.
                        SearchPath searchPath = listBox.SelectedItem as SearchPath;

                        if (searchPath != null)
                        {
                            searchPath.SetPath(pathStr);
                            listBox.Items[index] = searchPath;
                        }
                    }
                }
            }
        }

        private void HandleCutAndDeleteClick(object sender, EventArgs e)
        {
            // Remove this list box item.
            ListBox listBox = this.GetListBox(sender);
            int index = GetAndCheckSelectedIndex(listBox);
            if (index < 0)
            {
                return;
            }

            if (sender == this.cutBtnTarget || sender == this.cutBtnAll)
            {
                _copySearchPath = listBox.SelectedItem as SearchPath;
            }

            listBox.Items.RemoveAt(index);
            int newIndex = AshUtil.MinMaxInt(0, index, listBox.Items.Count - 1);
            listBox.SelectedIndex = newIndex;
        }

        private void HandleCopyClick(object sender, EventArgs e)
        {
            // Copy the selected item.
            ListBox listBox = this.GetListBox(sender);
            int index = GetAndCheckSelectedIndex(listBox);
            if (index < 0)
            {
                return;
            }

            _copySearchPath = listBox.SelectedItem as SearchPath;
        }

        private void HandlePasteClick(object sender, EventArgs e)
        {
            // Paste the item that was cut or copied.
            if (_copySearchPath == null)
            {
                SystemSounds.Beep.Play();
                return;
            }

            ListBox listBox = this.GetListBox(sender);
            string targetName = this.GetTargetName(sender);
            this.AddAtIndex(targetName, _copySearchPath.GetPath(), _copySearchPath.IsProject(), listBox);
        }

        private void HandleFullyQualifiedPathChanged(object sender, EventArgs e)
        {
            FileName basePath = this.GetBaseFileName(sender);
            ListBox listBox = this.GetListBox(sender);
            SearchPath searchPath = listBox.SelectedItem as SearchPath;
            if (searchPath == null)
            {
                Gasket.Bug("Bad listBox object, HandleFullyQualifiedPathChanged();");
                return;
            }

            FileName searchFileName = new FileName(searchPath.GetPath());

            if (((CheckBox)sender).Checked)
            {
                searchFileName.RemoveRelativePath(basePath, searchFileName);
            }
            else
            {
                searchFileName.MakeRelativePath(basePath, searchFileName);
            }

            searchPath.SetPath(searchFileName.Read());

            this.RefreshSelectedItem(listBox);
        }

        private void RefreshSelectedItem(ListBox listBox)
        {
            int index = listBox.SelectedIndex;
            object selectedItem = listBox.SelectedItem;
            listBox.Items.RemoveAt(index);
            listBox.Items.Insert(index, selectedItem);
            listBox.SelectedIndex = index;
        }

        private void HandleSaveInProjectFileChanged(object sender, EventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;

            if (checkbox != null)
            {
                ListBox listBox = this.GetListBox(sender);

                if (listBox != null)
                {
                    SearchPath path = listBox.SelectedItem as SearchPath;

                    if (path != null)
                    {
                        bool isProject = checkbox.Checked;
                        path.SetProject(isProject);
                    }
                }
            }
        }

        private void HandleSearchSelectionChanged(object sender, EventArgs e)
        {
            ListBox listBox = (ListBox)sender;

            if (listBox.Items.Count <= 0)
            {
                return;
            }

            if (listBox.SelectedIndex < 0)
            {
                return;
            }

            SearchPath searchPath = listBox.SelectedItem as SearchPath;

            if (searchPath == null)
            {
                Gasket.Bug("Bad listBox object, HandleSearchSelectionChanged();");
                return;
            }

            FileName fileName = new FileName(searchPath.GetPath());
            CheckBox retainFullPathChkBox = (listBox == this.searchPathsAll) ? this.retainFullPathChkBoxAll : this.retainFullPathChkBoxTarget;
            CheckBox projectFileChkBox = (listBox == this.searchPathsAll) ? this.projectFileChkBoxAll : this.projectFileChkBoxTarget;

            retainFullPathChkBox.Checked = fileName.IsFullPathIncluded();
            projectFileChkBox.Checked = searchPath.IsProject();
        }
        #endregion

        #region OK/Cancel/Help Buttons
        private List<SearchPath> GetSearchPathListFromDialog()
        {
            List<SearchPath> searchPathList = new List<SearchPath>();

            // Global search paths first
            AddListBoxSearchPaths(searchPathsAll, searchPathList);

            // Now target specific search paths
            foreach (TabPage tabPage in targetsTabControl.TabPages)
            {
                foreach (Control control in tabPage.Controls)
                {
                    ListBox listBox = control as ListBox;
                    AddListBoxSearchPaths(listBox, searchPathList);
                }
            }

            return searchPathList;
        }

        private void AddListBoxSearchPaths(ListBox listBox, List<SearchPath> searchPathList)
        {
            if (listBox != null)
            {
                int index = 0;

                foreach (var item in listBox.Items)
                {
                    SearchPath searchPath = item as SearchPath;

                    if (searchPath != null)
                    {
                        searchPath.SetSearchOrder(index++);
                        searchPathList.Add(searchPath);
                    }
                }
            }
        }

        private void HandleOkClick(object sender, EventArgs e)
        {
            ClearPreviousSourceSearchPaths();

            List<SearchPath> searchPathList = GetSearchPathListFromDialog();

            foreach (SearchPath searchPath in searchPathList)
            {
                InjectSourceCodePath(searchPath.GetTargetName(), searchPath.GetPath(), searchPath.GetSearchOrder(), searchPath.IsProject());
            }

            MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes); // Mark the project file dirty.
            ProjectFile.SourceCodeSearchChanged();
        }

        public static void InjectSourceCodePath(string targetName, string fileNameStr, int searchOrder, bool isProject)
        {
            Gasket.DoSourceCodeSearch(targetName, ref fileNameStr, GasketFileAction.GFA_Save, -1, ref searchOrder, ref isProject);
        }

        private ListBox GetListBox(object sender)
        {
            ListBox listBox = this.IsAllTargets(sender) ? this.searchPathsAll : this.GetSelectedTargetListbox();
            return listBox;
        }

        private string GetTargetName(object sender)
        {
            string targetName = null;

            if (!this.IsAllTargets(sender))
            {
                TabPage tabPage = this.targetsTabControl.SelectedTab;
                if (tabPage != null)
                {
                    targetName = tabPage.Name;
                }
            }

            return targetName;
        }

        private FileName GetBaseFileName(object sender)
        {
            FileName baseFileName;

            if (this.IsAllTargets(sender))
            {
                baseFileName = ProjectFile.GetProjectFileName();
            }
            else
            {
                UniversalFileType fileType;
                bool ignored;
                ProjectFile.GetExeInfo(this.targetsTabControl.SelectedTab.Name, out baseFileName, out fileType, out ignored);
            }

            return baseFileName;
        }

        private bool IsAllTargets(object sender)
        {
            return sender == this.retainFullPathChkBoxAll || sender == this.projectFileChkBoxAll || sender == this.addBtnAll || sender == this.modifyBtnAll || sender == this.deleteBtnAll || sender == this.cutBtnAll || sender == this.copyBtnAll || sender == this.pasteBtnAll || sender == this.moveUpBtnAll || sender == this.moveDownBtnAll;
        }

        private int GetAndCheckSelectedIndex(ListBox listBox)
        {
            int index = listBox.SelectedIndex;

            if (index != AshUtil.MinMaxInt(0, index, listBox.Items.Count - 1))
            {
                SystemSounds.Beep.Play();
                return -1;
            }

            return index;
        }

        public static void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            List<SearchPath> searchPathList = SourceCodeSearchDlg.GetSearchPathListFromDll();

            foreach (SearchPath searchPath in searchPathList)
            {
                if ((searchPath.IsProject() && xmlType == XmlType.Proj) || (!searchPath.IsProject() && xmlType == XmlType.Env))
                {
                    string targetName = searchPath.GetTargetName();
                    bool targetNameExplicitlySet = targetName.IsValidStr();
                                    
                    writer.WriteStartElement("dir");
                   
                    if (targetNameExplicitlySet)
                    {
                        writer.WriteAttributeString("target", targetName);
                    }

                    writer.WriteAttributeString("location", searchPath.GetPath());
                    int order = searchPath.GetSearchOrder();
                    writer.WriteAttributeString("search_order", order.ToString());
                    writer.WriteEndElement();
                }
            }
        }

        public static void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            List<SearchPath> searchPathList = SourceCodeSearchDlg.GetSearchPathListFromDll();

            // Remove any current source search paths before inserting new ones.
            ClearPreviousSourceSearchPaths();

            bool isProject = xmlType == XmlType.Proj;
            reader.MoveToContent();

            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.Read();

                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        try
                        {
                            string targetName = reader.GetAttribute("target");
                            string pathStr = reader.GetAttribute("location");
                            int searchOrder = ProjectFile.ReadXmlInt(reader, 0, "search_order");
                            searchPathList.Add(new SearchPath(targetName, pathStr, searchOrder, isProject));
                        }
                        catch
                        {
                            Gasket.Bug("Unable to set the Source Code Search Path");
                        }
                        reader.Skip(); // Skips the contents of the current element.
                    }
                    else
                    {
                        reader.Read();
                        break;
                    }
                }
            }

            // Ensure that the list is sorted before adding to dll.
            searchPathList.Sort((p1, p2) => p1.GetSearchOrder().CompareTo(p2.GetSearchOrder()));
            SetDllSearchPathFromList(searchPathList);
        }

        public static void ClearPreviousSourceSearchPaths()
        {
            bool ignoredIsProject = true;
            string ignoredStr = null;
            int ignoredIndex = -1;
            Gasket.DoSourceCodeSearch(null, ref ignoredStr, GasketFileAction.GFA_Save, -1, ref ignoredIndex, ref ignoredIsProject); // Set order to -1, which tells the DLL to remove all search paths.
        }

        private void HelpBtn_Click(object sender, EventArgs e)
        {
            MainForm.Form.OpenHelp2(this.searchPathsAll, "HELP_DLG_SOURCE_SEARCH", "");
        }
        #endregion

        private void SplitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitContainer splitter = sender as SplitContainer;

            if (splitter != null)
            {
                _lastSplitterDistance = splitter.SplitterDistance;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceCodeSearchDlg));
            this.oneTargetGroupBox = new System.Windows.Forms.GroupBox();
            this.targetsTabControl = new System.Windows.Forms.TabControl();
            this.projectFileChkBoxTarget = new System.Windows.Forms.CheckBox();
            this.cutBtnTarget = new System.Windows.Forms.Button();
            this.copyBtnTarget = new System.Windows.Forms.Button();
            this.pasteBtnTarget = new System.Windows.Forms.Button();
            this.moveUpBtnTarget = new System.Windows.Forms.Button();
            this.moveDownBtnTarget = new System.Windows.Forms.Button();
            this.retainFullPathChkBoxTarget = new System.Windows.Forms.CheckBox();
            this.deleteBtnTarget = new System.Windows.Forms.Button();
            this.modifyBtnTarget = new System.Windows.Forms.Button();
            this.addBtnTarget = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.projectFileChkBoxAll = new System.Windows.Forms.CheckBox();
            this.searchPathsAll = new System.Windows.Forms.ListBox();
            this.cutBtnAll = new System.Windows.Forms.Button();
            this.copyBtnAll = new System.Windows.Forms.Button();
            this.pasteBtnAll = new System.Windows.Forms.Button();
            this.moveUpBtnAll = new System.Windows.Forms.Button();
            this.moveDownBtnAll = new System.Windows.Forms.Button();
            this.retainFullPathChkBoxAll = new System.Windows.Forms.CheckBox();
            this.deleteBtnAll = new System.Windows.Forms.Button();
            this.modifyBtnAll = new System.Windows.Forms.Button();
            this.addBtnAll = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.oneTargetGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // oneTargetGroupBox
            // 
            this.oneTargetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oneTargetGroupBox.Controls.Add(this.targetsTabControl);
            this.oneTargetGroupBox.Controls.Add(this.projectFileChkBoxTarget);
            this.oneTargetGroupBox.Controls.Add(this.cutBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.copyBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.pasteBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.moveUpBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.moveDownBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.retainFullPathChkBoxTarget);
            this.oneTargetGroupBox.Controls.Add(this.deleteBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.modifyBtnTarget);
            this.oneTargetGroupBox.Controls.Add(this.addBtnTarget);
            this.oneTargetGroupBox.Location = new System.Drawing.Point(3, 3);
            this.oneTargetGroupBox.Name = "oneTargetGroupBox";
            this.oneTargetGroupBox.Size = new System.Drawing.Size(836, 227);
            this.oneTargetGroupBox.TabIndex = 1;
            this.oneTargetGroupBox.TabStop = false;
            this.oneTargetGroupBox.Text = "Target Specific";
            // 
            // targetsTabControl
            // 
            this.targetsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.targetsTabControl.Location = new System.Drawing.Point(6, 17);
            this.targetsTabControl.Name = "targetsTabControl";
            this.targetsTabControl.SelectedIndex = 0;
            this.targetsTabControl.Size = new System.Drawing.Size(767, 174);
            this.targetsTabControl.TabIndex = 7;
            this.targetsTabControl.SelectedIndexChanged += new System.EventHandler(this.HandleTargetChanged);
            // 
            // projectFileChkBoxTarget
            // 
            this.projectFileChkBoxTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.projectFileChkBoxTarget.AutoSize = true;
            this.projectFileChkBoxTarget.Location = new System.Drawing.Point(165, 202);
            this.projectFileChkBoxTarget.Name = "projectFileChkBoxTarget";
            this.projectFileChkBoxTarget.Size = new System.Drawing.Size(117, 17);
            this.projectFileChkBoxTarget.TabIndex = 12;
            this.projectFileChkBoxTarget.Text = "Save in Project File";
            this.toolTip1.SetToolTip(this.projectFileChkBoxTarget, resources.GetString("projectFileChkBoxTarget.ToolTip"));
            this.projectFileChkBoxTarget.UseVisualStyleBackColor = true;
            this.projectFileChkBoxTarget.CheckedChanged += new System.EventHandler(this.HandleSaveInProjectFileChanged);
            // 
            // cutBtnTarget
            // 
            this.cutBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cutBtnTarget.Location = new System.Drawing.Point(540, 197);
            this.cutBtnTarget.Name = "cutBtnTarget";
            this.cutBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.cutBtnTarget.TabIndex = 10;
            this.cutBtnTarget.Text = "Cut";
            this.cutBtnTarget.UseVisualStyleBackColor = true;
            this.cutBtnTarget.Click += new System.EventHandler(this.HandleCutAndDeleteClick);
            // 
            // copyBtnTarget
            // 
            this.copyBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.copyBtnTarget.Location = new System.Drawing.Point(617, 197);
            this.copyBtnTarget.Name = "copyBtnTarget";
            this.copyBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.copyBtnTarget.TabIndex = 9;
            this.copyBtnTarget.Text = "Copy";
            this.copyBtnTarget.UseVisualStyleBackColor = true;
            this.copyBtnTarget.Click += new System.EventHandler(this.HandleCopyClick);
            // 
            // pasteBtnTarget
            // 
            this.pasteBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pasteBtnTarget.Location = new System.Drawing.Point(694, 197);
            this.pasteBtnTarget.Name = "pasteBtnTarget";
            this.pasteBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.pasteBtnTarget.TabIndex = 8;
            this.pasteBtnTarget.Text = "Paste";
            this.pasteBtnTarget.UseVisualStyleBackColor = true;
            this.pasteBtnTarget.Click += new System.EventHandler(this.HandlePasteClick);
            // 
            // moveUpBtnTarget
            // 
            this.moveUpBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpBtnTarget.AutoSize = true;
            this.moveUpBtnTarget.Image = global::DevTool.Properties.Resources.GoUp;
            this.moveUpBtnTarget.Location = new System.Drawing.Point(784, 18);
            this.moveUpBtnTarget.Name = "moveUpBtnTarget";
            this.moveUpBtnTarget.Size = new System.Drawing.Size(46, 48);
            this.moveUpBtnTarget.TabIndex = 7;
            this.toolTip1.SetToolTip(this.moveUpBtnTarget, "Move the selected path up, thereby causing a file to be found if it here instead of at lower-listed paths");
            this.moveUpBtnTarget.UseVisualStyleBackColor = true;
            this.moveUpBtnTarget.Click += new System.EventHandler(this.HandleMoveUpOrDownClick);
            // 
            // moveDownBtnTarget
            // 
            this.moveDownBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownBtnTarget.AutoSize = true;
            this.moveDownBtnTarget.Image = global::DevTool.Properties.Resources.GoDown;
            this.moveDownBtnTarget.Location = new System.Drawing.Point(784, 92);
            this.moveDownBtnTarget.Name = "moveDownBtnTarget";
            this.moveDownBtnTarget.Size = new System.Drawing.Size(46, 48);
            this.moveDownBtnTarget.TabIndex = 6;
            this.toolTip1.SetToolTip(this.moveDownBtnTarget, "Move the selected path down, thereby causing a file at this path only if it is NOT at one of the above paths");
            this.moveDownBtnTarget.UseVisualStyleBackColor = true;
            this.moveDownBtnTarget.Click += new System.EventHandler(this.HandleMoveUpOrDownClick);
            // 
            // retainFullPathChkBoxTarget
            // 
            this.retainFullPathChkBoxTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.retainFullPathChkBoxTarget.AutoSize = true;
            this.retainFullPathChkBoxTarget.Location = new System.Drawing.Point(9, 202);
            this.retainFullPathChkBoxTarget.Name = "retainFullPathChkBoxTarget";
            this.retainFullPathChkBoxTarget.Size = new System.Drawing.Size(150, 17);
            this.retainFullPathChkBoxTarget.TabIndex = 5;
            this.retainFullPathChkBoxTarget.Text = "Retain Fully-Qualified Path";
            this.retainFullPathChkBoxTarget.UseVisualStyleBackColor = true;
            this.retainFullPathChkBoxTarget.CheckedChanged += new System.EventHandler(this.HandleFullyQualifiedPathChanged);
            // 
            // deleteBtnTarget
            // 
            this.deleteBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteBtnTarget.Location = new System.Drawing.Point(463, 197);
            this.deleteBtnTarget.Name = "deleteBtnTarget";
            this.deleteBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.deleteBtnTarget.TabIndex = 4;
            this.deleteBtnTarget.Text = "Delete";
            this.deleteBtnTarget.UseVisualStyleBackColor = true;
            this.deleteBtnTarget.Click += new System.EventHandler(this.HandleCutAndDeleteClick);
            // 
            // modifyBtnTarget
            // 
            this.modifyBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.modifyBtnTarget.Location = new System.Drawing.Point(386, 197);
            this.modifyBtnTarget.Name = "modifyBtnTarget";
            this.modifyBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.modifyBtnTarget.TabIndex = 3;
            this.modifyBtnTarget.Text = "Modify ...";
            this.modifyBtnTarget.UseVisualStyleBackColor = true;
            this.modifyBtnTarget.Click += new System.EventHandler(this.HandleAddAndModifyClick);
            // 
            // addBtnTarget
            // 
            this.addBtnTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addBtnTarget.Location = new System.Drawing.Point(309, 197);
            this.addBtnTarget.Name = "addBtnTarget";
            this.addBtnTarget.Size = new System.Drawing.Size(60, 23);
            this.addBtnTarget.TabIndex = 2;
            this.addBtnTarget.Text = "Add ...";
            this.addBtnTarget.UseVisualStyleBackColor = true;
            this.addBtnTarget.Click += new System.EventHandler(this.HandleAddAndModifyClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.projectFileChkBoxAll);
            this.groupBox1.Controls.Add(this.searchPathsAll);
            this.groupBox1.Controls.Add(this.cutBtnAll);
            this.groupBox1.Controls.Add(this.copyBtnAll);
            this.groupBox1.Controls.Add(this.pasteBtnAll);
            this.groupBox1.Controls.Add(this.moveUpBtnAll);
            this.groupBox1.Controls.Add(this.moveDownBtnAll);
            this.groupBox1.Controls.Add(this.retainFullPathChkBoxAll);
            this.groupBox1.Controls.Add(this.deleteBtnAll);
            this.groupBox1.Controls.Add(this.modifyBtnAll);
            this.groupBox1.Controls.Add(this.addBtnAll);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(836, 205);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "All Targets";
            // 
            // projectFileChkBoxAll
            // 
            this.projectFileChkBoxAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.projectFileChkBoxAll.AutoSize = true;
            this.projectFileChkBoxAll.Location = new System.Drawing.Point(165, 180);
            this.projectFileChkBoxAll.Name = "projectFileChkBoxAll";
            this.projectFileChkBoxAll.Size = new System.Drawing.Size(117, 17);
            this.projectFileChkBoxAll.TabIndex = 13;
            this.projectFileChkBoxAll.Text = "Save in Project File";
            this.toolTip1.SetToolTip(this.projectFileChkBoxAll, resources.GetString("projectFileChkBoxAll.ToolTip"));
            this.projectFileChkBoxAll.UseVisualStyleBackColor = true;
            this.projectFileChkBoxAll.CheckedChanged += new System.EventHandler(this.HandleSaveInProjectFileChanged);
            // 
            // searchPathsAll
            // 
            this.searchPathsAll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.searchPathsAll.FormattingEnabled = true;
            this.searchPathsAll.Location = new System.Drawing.Point(9, 19);
            this.searchPathsAll.Name = "searchPathsAll";
            this.searchPathsAll.Size = new System.Drawing.Size(769, 147);
            this.searchPathsAll.TabIndex = 11;
            this.searchPathsAll.SelectedIndexChanged += new System.EventHandler(this.HandleSearchSelectionChanged);
            // 
            // cutBtnAll
            // 
            this.cutBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cutBtnAll.Location = new System.Drawing.Point(540, 176);
            this.cutBtnAll.Name = "cutBtnAll";
            this.cutBtnAll.Size = new System.Drawing.Size(60, 23);
            this.cutBtnAll.TabIndex = 10;
            this.cutBtnAll.Text = "Cut";
            this.cutBtnAll.UseVisualStyleBackColor = true;
            this.cutBtnAll.Click += new System.EventHandler(this.HandleCutAndDeleteClick);
            // 
            // copyBtnAll
            // 
            this.copyBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.copyBtnAll.Location = new System.Drawing.Point(617, 176);
            this.copyBtnAll.Name = "copyBtnAll";
            this.copyBtnAll.Size = new System.Drawing.Size(60, 23);
            this.copyBtnAll.TabIndex = 9;
            this.copyBtnAll.Text = "Copy";
            this.copyBtnAll.UseVisualStyleBackColor = true;
            this.copyBtnAll.Click += new System.EventHandler(this.HandleCopyClick);
            // 
            // pasteBtnAll
            // 
            this.pasteBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pasteBtnAll.Location = new System.Drawing.Point(694, 176);
            this.pasteBtnAll.Name = "pasteBtnAll";
            this.pasteBtnAll.Size = new System.Drawing.Size(60, 23);
            this.pasteBtnAll.TabIndex = 8;
            this.pasteBtnAll.Text = "Paste";
            this.pasteBtnAll.UseVisualStyleBackColor = true;
            this.pasteBtnAll.Click += new System.EventHandler(this.HandlePasteClick);
            // 
            // moveUpBtnAll
            // 
            this.moveUpBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpBtnAll.AutoSize = true;
            this.moveUpBtnAll.Image = global::DevTool.Properties.Resources.GoUp;
            this.moveUpBtnAll.Location = new System.Drawing.Point(784, 18);
            this.moveUpBtnAll.Name = "moveUpBtnAll";
            this.moveUpBtnAll.Size = new System.Drawing.Size(46, 48);
            this.moveUpBtnAll.TabIndex = 7;
            this.toolTip1.SetToolTip(this.moveUpBtnAll, "Move the selected path up, thereby causing a file to be found if it here instead of at lower-listed paths");
            this.moveUpBtnAll.UseVisualStyleBackColor = true;
            this.moveUpBtnAll.Click += new System.EventHandler(this.HandleMoveUpOrDownClick);
            // 
            // moveDownBtnAll
            // 
            this.moveDownBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownBtnAll.AutoSize = true;
            this.moveDownBtnAll.Image = global::DevTool.Properties.Resources.GoDown;
            this.moveDownBtnAll.Location = new System.Drawing.Point(784, 92);
            this.moveDownBtnAll.Name = "moveDownBtnAll";
            this.moveDownBtnAll.Size = new System.Drawing.Size(46, 48);
            this.moveDownBtnAll.TabIndex = 6;
            this.toolTip1.SetToolTip(this.moveDownBtnAll, "Move the selected path down, thereby causing a file at this path only if it is NOT at one of the above paths");
            this.moveDownBtnAll.UseVisualStyleBackColor = true;
            this.moveDownBtnAll.Click += new System.EventHandler(this.HandleMoveUpOrDownClick);
            // 
            // retainFullPathChkBoxAll
            // 
            this.retainFullPathChkBoxAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.retainFullPathChkBoxAll.AutoSize = true;
            this.retainFullPathChkBoxAll.Location = new System.Drawing.Point(9, 180);
            this.retainFullPathChkBoxAll.Name = "retainFullPathChkBoxAll";
            this.retainFullPathChkBoxAll.Size = new System.Drawing.Size(150, 17);
            this.retainFullPathChkBoxAll.TabIndex = 5;
            this.retainFullPathChkBoxAll.Text = "Retain Fully-Qualified Path";
            this.retainFullPathChkBoxAll.UseVisualStyleBackColor = true;
            this.retainFullPathChkBoxAll.CheckedChanged += new System.EventHandler(this.HandleFullyQualifiedPathChanged);
            // 
            // deleteBtnAll
            // 
            this.deleteBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteBtnAll.Location = new System.Drawing.Point(463, 176);
            this.deleteBtnAll.Name = "deleteBtnAll";
            this.deleteBtnAll.Size = new System.Drawing.Size(60, 23);
            this.deleteBtnAll.TabIndex = 4;
            this.deleteBtnAll.Text = "Delete";
            this.deleteBtnAll.UseVisualStyleBackColor = true;
            this.deleteBtnAll.Click += new System.EventHandler(this.HandleCutAndDeleteClick);
            // 
            // modifyBtnAll
            // 
            this.modifyBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.modifyBtnAll.Location = new System.Drawing.Point(386, 176);
            this.modifyBtnAll.Name = "modifyBtnAll";
            this.modifyBtnAll.Size = new System.Drawing.Size(60, 23);
            this.modifyBtnAll.TabIndex = 3;
            this.modifyBtnAll.Text = "Modify ...";
            this.modifyBtnAll.UseVisualStyleBackColor = true;
            this.modifyBtnAll.Click += new System.EventHandler(this.HandleAddAndModifyClick);
            // 
            // addBtnAll
            // 
            this.addBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addBtnAll.Location = new System.Drawing.Point(309, 176);
            this.addBtnAll.Name = "addBtnAll";
            this.addBtnAll.Size = new System.Drawing.Size(60, 23);
            this.addBtnAll.TabIndex = 2;
            this.addBtnAll.Text = "Add ...";
            this.addBtnAll.UseVisualStyleBackColor = true;
            this.addBtnAll.Click += new System.EventHandler(this.HandleAddAndModifyClick);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(59, 523);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(104, 29);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.HandleOkClick);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(184, 523);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(104, 29);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpBtn.Location = new System.Drawing.Point(309, 523);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(104, 29);
            this.helpBtn.TabIndex = 5;
            this.helpBtn.Text = "&Help";
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBox1.Location = new System.Drawing.Point(483, 451);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(282, 179);
            this.textBox1.TabIndex = 6;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.toolTip1.SetToolTip(this.textBox1, "Click the 'Help' button for a complete description of the algorithm used to locate source code files");
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.oneTargetGroupBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(842, 642);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 7;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainer1_SplitterMoved);
            // 
            // SourceCodeSearchDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(842, 642);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "SourceCodeSearchDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Source Code Search Options";
            this.Shown += new System.EventHandler(this.HandleSourceCodeSearchDlgShow);
            this.oneTargetGroupBox.ResumeLayout(false);
            this.oneTargetGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

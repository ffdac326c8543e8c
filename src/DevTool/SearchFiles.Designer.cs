namespace DevTool
{
    partial class SearchFiles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchFiles));
            this.findComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.replaceLabel = new System.Windows.Forms.Label();
            this.replaceComboBox = new System.Windows.Forms.ComboBox();
            this.caseSensitiveChkBox = new System.Windows.Forms.CheckBox();
            this.wholeWordChkBox = new System.Windows.Forms.CheckBox();
            this.regularExpressionChkBox = new System.Windows.Forms.CheckBox();
            this.smartReplaceChkBox = new System.Windows.Forms.CheckBox();
            this.nextBtn = new System.Windows.Forms.Button();
            this.replaceBtn = new System.Windows.Forms.Button();
            this.replaceAllBtn = new System.Windows.Forms.Button();
            this.directoryBtn = new System.Windows.Forms.Button();
            this.hideBtn = new System.Windows.Forms.Button();
            this.scopeGroupBox = new System.Windows.Forms.GroupBox();
            this.filesInDirectoryBtn = new System.Windows.Forms.RadioButton();
            this.openFilesBtn = new System.Windows.Forms.RadioButton();
            this.filesInProjectBtn = new System.Windows.Forms.RadioButton();
            this.currentFileBtn = new System.Windows.Forms.RadioButton();
            this.includedFilesChkbox = new System.Windows.Forms.CheckBox();
            this.directoryComboBox = new System.Windows.Forms.ComboBox();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.vectorsChkBox = new System.Windows.Forms.CheckBox();
            this.scriptsChkBox = new System.Windows.Forms.CheckBox();
            this.refFolderChkBox = new System.Windows.Forms.CheckBox();
            this.subDirectoriesChkBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fileTypesComboBox = new System.Windows.Forms.ComboBox();
            this.findAllBtn = new System.Windows.Forms.Button();
            this.fileTypesLabel = new System.Windows.Forms.Label();
            this.listNoneFoundChkBox = new System.Windows.Forms.CheckBox();
            this.scopeGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // findComboBox
            // 
            this.findComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.findComboBox.FormattingEnabled = true;
            this.findComboBox.Location = new System.Drawing.Point(77, 12);
            this.findComboBox.MaxDropDownItems = 21;
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Size = new System.Drawing.Size(388, 21);
            this.findComboBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.findComboBox, "The text to search for");
            this.findComboBox.SelectedIndexChanged += new System.EventHandler(this.HandleFindComboBoxSelChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Find this:";
            // 
            // replaceLabel
            // 
            this.replaceLabel.AutoSize = true;
            this.replaceLabel.Location = new System.Drawing.Point(3, 42);
            this.replaceLabel.Name = "replaceLabel";
            this.replaceLabel.Size = new System.Drawing.Size(73, 13);
            this.replaceLabel.TabIndex = 2;
            this.replaceLabel.Text = "Replacement:";
            // 
            // replaceComboBox
            // 
            this.replaceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceComboBox.FormattingEnabled = true;
            this.replaceComboBox.Location = new System.Drawing.Point(77, 39);
            this.replaceComboBox.MaxDropDownItems = 21;
            this.replaceComboBox.Name = "replaceComboBox";
            this.replaceComboBox.Size = new System.Drawing.Size(388, 21);
            this.replaceComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.replaceComboBox, "The replacement text");
            // 
            // caseSensitiveChkBox
            // 
            this.caseSensitiveChkBox.AutoSize = true;
            this.caseSensitiveChkBox.Location = new System.Drawing.Point(18, 20);
            this.caseSensitiveChkBox.Name = "caseSensitiveChkBox";
            this.caseSensitiveChkBox.Size = new System.Drawing.Size(96, 17);
            this.caseSensitiveChkBox.TabIndex = 6;
            this.caseSensitiveChkBox.Text = "Case Sensitive";
            this.toolTip1.SetToolTip(this.caseSensitiveChkBox, "Specifies if match should occur exact case match");
            this.caseSensitiveChkBox.UseVisualStyleBackColor = true;
            // 
            // wholeWordChkBox
            // 
            this.wholeWordChkBox.AutoSize = true;
            this.wholeWordChkBox.Location = new System.Drawing.Point(18, 42);
            this.wholeWordChkBox.Name = "wholeWordChkBox";
            this.wholeWordChkBox.Size = new System.Drawing.Size(86, 17);
            this.wholeWordChkBox.TabIndex = 7;
            this.wholeWordChkBox.Text = "Whole Word";
            this.toolTip1.SetToolTip(this.wholeWordChkBox, "Determines if match should occur only a whole words");
            this.wholeWordChkBox.UseVisualStyleBackColor = true;
            // 
            // regularExpressionChkBox
            // 
            this.regularExpressionChkBox.AutoSize = true;
            this.regularExpressionChkBox.Location = new System.Drawing.Point(18, 64);
            this.regularExpressionChkBox.Name = "regularExpressionChkBox";
            this.regularExpressionChkBox.Size = new System.Drawing.Size(117, 17);
            this.regularExpressionChkBox.TabIndex = 8;
            this.regularExpressionChkBox.Text = "Regular Expression";
            this.toolTip1.SetToolTip(this.regularExpressionChkBox, "Determines if the search text should be treated as 'Regular Expressions'.  Also dDetermines if /t /r and /n in the replacement text are 'Tab' and 'Carriage Return' and 'New Line' characters.");
            this.regularExpressionChkBox.UseVisualStyleBackColor = true;
            // 
            // smartReplaceChkBox
            // 
            this.smartReplaceChkBox.AutoSize = true;
            this.smartReplaceChkBox.Location = new System.Drawing.Point(18, 86);
            this.smartReplaceChkBox.Name = "smartReplaceChkBox";
            this.smartReplaceChkBox.Size = new System.Drawing.Size(119, 17);
            this.smartReplaceChkBox.TabIndex = 8;
            this.smartReplaceChkBox.Text = "Smart Replacement";
            this.toolTip1.SetToolTip(this.smartReplaceChkBox, "Determines if the replacement text should convert '\\t' to TAB and '\\n' to NEWLINE characters (either \\r\\n or \\n as appropriate)");
            this.smartReplaceChkBox.UseVisualStyleBackColor = true;
            // 
            // nextBtn
            // 
            this.nextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nextBtn.Location = new System.Drawing.Point(330, 213);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(135, 23);
            this.nextBtn.TabIndex = 10;
            this.nextBtn.Text = "Next";
            this.toolTip1.SetToolTip(this.nextBtn, "Find the next text, skipping any replacement");
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // replaceBtn
            // 
            this.replaceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceBtn.Location = new System.Drawing.Point(330, 242);
            this.replaceBtn.Name = "replaceBtn";
            this.replaceBtn.Size = new System.Drawing.Size(135, 23);
            this.replaceBtn.TabIndex = 11;
            this.replaceBtn.Text = "Replace";
            this.toolTip1.SetToolTip(this.replaceBtn, "Replace the last-found text with the replacement text and find the next instance of the search text");
            this.replaceBtn.UseVisualStyleBackColor = true;
            this.replaceBtn.Click += new System.EventHandler(this.HandleReplaceBtnClick);
            // 
            // replaceAllBtn
            // 
            this.replaceAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceAllBtn.Location = new System.Drawing.Point(330, 271);
            this.replaceAllBtn.Name = "replaceAllBtn";
            this.replaceAllBtn.Size = new System.Drawing.Size(135, 23);
            this.replaceAllBtn.TabIndex = 12;
            this.replaceAllBtn.Text = "Replace All";
            this.toolTip1.SetToolTip(this.replaceAllBtn, "Replace all instances of the Search text with the Replacement text");
            this.replaceAllBtn.UseVisualStyleBackColor = true;
            this.replaceAllBtn.Click += new System.EventHandler(this.HandleReplaceAllClick);
            // 
            // directoryBtn
            // 
            this.directoryBtn.Location = new System.Drawing.Point(12, 120);
            this.directoryBtn.Name = "directoryBtn";
            this.directoryBtn.Size = new System.Drawing.Size(64, 23);
            this.directoryBtn.TabIndex = 13;
            this.directoryBtn.Text = "Directory";
            this.toolTip1.SetToolTip(this.directoryBtn, "Open the 'Directories' dialog box");
            this.directoryBtn.UseVisualStyleBackColor = true;
            this.directoryBtn.Click += new System.EventHandler(this.HandleDirectoryBtnClick);
            // 
            // hideBtn
            // 
            this.hideBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hideBtn.Location = new System.Drawing.Point(330, 300);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.Size = new System.Drawing.Size(135, 23);
            this.hideBtn.TabIndex = 14;
            this.hideBtn.Text = "Hide";
            this.toolTip1.SetToolTip(this.hideBtn, "Hide (close) this Search Files dialog");
            this.hideBtn.UseVisualStyleBackColor = true;
            this.hideBtn.Click += new System.EventHandler(this.HideButtonClick);
            // 
            // scopeGroupBox
            // 
            this.scopeGroupBox.Controls.Add(this.filesInDirectoryBtn);
            this.scopeGroupBox.Controls.Add(this.openFilesBtn);
            this.scopeGroupBox.Controls.Add(this.filesInProjectBtn);
            this.scopeGroupBox.Controls.Add(this.currentFileBtn);
            this.scopeGroupBox.Location = new System.Drawing.Point(12, 66);
            this.scopeGroupBox.Name = "scopeGroupBox";
            this.scopeGroupBox.Size = new System.Drawing.Size(453, 45);
            this.scopeGroupBox.TabIndex = 15;
            this.scopeGroupBox.TabStop = false;
            this.scopeGroupBox.Text = "Scope";
            // 
            // filesInDirectoryBtn
            // 
            this.filesInDirectoryBtn.AutoSize = true;
            this.filesInDirectoryBtn.Location = new System.Drawing.Point(335, 18);
            this.filesInDirectoryBtn.Name = "filesInDirectoryBtn";
            this.filesInDirectoryBtn.Size = new System.Drawing.Size(102, 17);
            this.filesInDirectoryBtn.TabIndex = 3;
            this.filesInDirectoryBtn.Text = "Files in Directory";
            this.toolTip1.SetToolTip(this.filesInDirectoryBtn, "Specifies that all files in a directory get searched");
            this.filesInDirectoryBtn.UseVisualStyleBackColor = true;
            this.filesInDirectoryBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // openFilesBtn
            // 
            this.openFilesBtn.AutoSize = true;
            this.openFilesBtn.Location = new System.Drawing.Point(238, 18);
            this.openFilesBtn.Name = "openFilesBtn";
            this.openFilesBtn.Size = new System.Drawing.Size(75, 17);
            this.openFilesBtn.TabIndex = 2;
            this.openFilesBtn.Text = "Open Files";
            this.toolTip1.SetToolTip(this.openFilesBtn, "Specifies that all files that are currently open in the IDE get searched");
            this.openFilesBtn.UseVisualStyleBackColor = true;
            this.openFilesBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // filesInProjectBtn
            // 
            this.filesInProjectBtn.AutoSize = true;
            this.filesInProjectBtn.Location = new System.Drawing.Point(124, 18);
            this.filesInProjectBtn.Name = "filesInProjectBtn";
            this.filesInProjectBtn.Size = new System.Drawing.Size(92, 17);
            this.filesInProjectBtn.TabIndex = 1;
            this.filesInProjectBtn.Text = "Files in project";
            this.toolTip1.SetToolTip(this.filesInProjectBtn, "Specifies that all 'Source Code', 'Vector', and 'Script' files in the project get searched");
            this.filesInProjectBtn.UseVisualStyleBackColor = true;
            this.filesInProjectBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // currentFileBtn
            // 
            this.currentFileBtn.AutoSize = true;
            this.currentFileBtn.Checked = true;
            this.currentFileBtn.Location = new System.Drawing.Point(24, 18);
            this.currentFileBtn.Name = "currentFileBtn";
            this.currentFileBtn.Size = new System.Drawing.Size(78, 17);
            this.currentFileBtn.TabIndex = 0;
            this.currentFileBtn.TabStop = true;
            this.currentFileBtn.Text = "Current File";
            this.toolTip1.SetToolTip(this.currentFileBtn, "Specifies that only the currently-active file get searched");
            this.currentFileBtn.UseVisualStyleBackColor = true;
            this.currentFileBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // includedFilesChkbox
            // 
            this.includedFilesChkbox.AutoSize = true;
            this.includedFilesChkbox.Location = new System.Drawing.Point(157, 42);
            this.includedFilesChkbox.Name = "includedFilesChkbox";
            this.includedFilesChkbox.Size = new System.Drawing.Size(128, 17);
            this.includedFilesChkbox.TabIndex = 16;
            this.includedFilesChkbox.Text = "Search Included Files";
            this.toolTip1.SetToolTip(this.includedFilesChkbox, "Determines files included in the files being searched also get searched (think #include <FileName>) Note that only files with recognized suffixes get searched.");
            this.includedFilesChkbox.UseVisualStyleBackColor = true;
            // 
            // directoryComboBox
            // 
            this.directoryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.directoryComboBox.DropDownWidth = 303;
            this.directoryComboBox.FormattingEnabled = true;
            this.directoryComboBox.Location = new System.Drawing.Point(82, 122);
            this.directoryComboBox.MaxDropDownItems = 21;
            this.directoryComboBox.Name = "directoryComboBox";
            this.directoryComboBox.Size = new System.Drawing.Size(383, 21);
            this.directoryComboBox.TabIndex = 17;
            this.toolTip1.SetToolTip(this.directoryComboBox, "Include sub-directories in the directory search");
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroupBox.Controls.Add(this.listNoneFoundChkBox);
            this.optionsGroupBox.Controls.Add(this.vectorsChkBox);
            this.optionsGroupBox.Controls.Add(this.scriptsChkBox);
            this.optionsGroupBox.Controls.Add(this.refFolderChkBox);
            this.optionsGroupBox.Controls.Add(this.subDirectoriesChkBox);
            this.optionsGroupBox.Controls.Add(this.caseSensitiveChkBox);
            this.optionsGroupBox.Controls.Add(this.wholeWordChkBox);
            this.optionsGroupBox.Controls.Add(this.includedFilesChkbox);
            this.optionsGroupBox.Controls.Add(this.regularExpressionChkBox);
            this.optionsGroupBox.Controls.Add(this.smartReplaceChkBox);
            this.optionsGroupBox.Location = new System.Drawing.Point(12, 176);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(304, 152);
            this.optionsGroupBox.TabIndex = 18;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Options";
            // 
            // vectorsChkBox
            // 
            this.vectorsChkBox.AutoSize = true;
            this.vectorsChkBox.Location = new System.Drawing.Point(157, 108);
            this.vectorsChkBox.Name = "vectorsChkBox";
            this.vectorsChkBox.Size = new System.Drawing.Size(99, 17);
            this.vectorsChkBox.TabIndex = 21;
            this.vectorsChkBox.Text = "Search Vectors";
            this.toolTip1.SetToolTip(this.vectorsChkBox, "Determines if a project's vector files get searched");
            this.vectorsChkBox.UseVisualStyleBackColor = true;
            // 
            // scriptsChkBox
            // 
            this.scriptsChkBox.AutoSize = true;
            this.scriptsChkBox.Location = new System.Drawing.Point(157, 86);
            this.scriptsChkBox.Name = "scriptsChkBox";
            this.scriptsChkBox.Size = new System.Drawing.Size(95, 17);
            this.scriptsChkBox.TabIndex = 19;
            this.scriptsChkBox.Text = "Search Scripts";
            this.toolTip1.SetToolTip(this.scriptsChkBox, "Determines if a project's script files get searched");
            this.scriptsChkBox.UseVisualStyleBackColor = true;
            // 
            // refFolderChkBox
            // 
            this.refFolderChkBox.AutoSize = true;
            this.refFolderChkBox.Location = new System.Drawing.Point(157, 64);
            this.refFolderChkBox.Name = "refFolderChkBox";
            this.refFolderChkBox.Size = new System.Drawing.Size(145, 17);
            this.refFolderChkBox.TabIndex = 18;
            this.refFolderChkBox.Text = "Search Reference Folder";
            this.toolTip1.SetToolTip(this.refFolderChkBox, "Determines if files in the reference folder get searched");
            this.refFolderChkBox.UseVisualStyleBackColor = true;
            // 
            // subDirectoriesChkBox
            // 
            this.subDirectoriesChkBox.AutoSize = true;
            this.subDirectoriesChkBox.Location = new System.Drawing.Point(157, 20);
            this.subDirectoriesChkBox.Name = "subDirectoriesChkBox";
            this.subDirectoriesChkBox.Size = new System.Drawing.Size(135, 17);
            this.subDirectoriesChkBox.TabIndex = 17;
            this.subDirectoriesChkBox.Text = "Search Sub Directories";
            this.toolTip1.SetToolTip(this.subDirectoriesChkBox, "Determines if files in subdirectories also get searched");
            this.subDirectoriesChkBox.UseVisualStyleBackColor = true;
            // 
            // fileTypesComboBox
            // 
            this.fileTypesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileTypesComboBox.FormattingEnabled = true;
            this.fileTypesComboBox.Location = new System.Drawing.Point(82, 149);
            this.fileTypesComboBox.MaxDropDownItems = 21;
            this.fileTypesComboBox.Name = "fileTypesComboBox";
            this.fileTypesComboBox.Size = new System.Drawing.Size(383, 21);
            this.fileTypesComboBox.TabIndex = 19;
            this.toolTip1.SetToolTip(this.fileTypesComboBox, "Specify file suffixes to search. Example: *.c,*.h searches all C and Header files");
            // 
            // findAllBtn
            // 
            this.findAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.findAllBtn.Location = new System.Drawing.Point(330, 182);
            this.findAllBtn.Name = "findAllBtn";
            this.findAllBtn.Size = new System.Drawing.Size(135, 23);
            this.findAllBtn.TabIndex = 21;
            this.findAllBtn.Text = "Find All";
            this.toolTip1.SetToolTip(this.findAllBtn, "Find all instances of the search text, placing the results in the output window");
            this.findAllBtn.UseVisualStyleBackColor = true;
            this.findAllBtn.Click += new System.EventHandler(this.HandleFindAllBtn);
            // 
            // fileTypesLabel
            // 
            this.fileTypesLabel.AutoSize = true;
            this.fileTypesLabel.Location = new System.Drawing.Point(21, 152);
            this.fileTypesLabel.Name = "fileTypesLabel";
            this.fileTypesLabel.Size = new System.Drawing.Size(55, 13);
            this.fileTypesLabel.TabIndex = 20;
            this.fileTypesLabel.Text = "File Types";
            // 
            // listNoneFoundChkBox
            // 
            this.listNoneFoundChkBox.AutoSize = true;
            this.listNoneFoundChkBox.Location = new System.Drawing.Point(157, 130);
            this.listNoneFoundChkBox.Name = "listNoneFoundChkBox";
            this.listNoneFoundChkBox.Size = new System.Drawing.Size(108, 17);
            this.listNoneFoundChkBox.TabIndex = 22;
            this.listNoneFoundChkBox.Text = "List 'None Found'";
            this.toolTip1.SetToolTip(this.listNoneFoundChkBox, "Determines if a project's vector files get searched");
            this.listNoneFoundChkBox.UseVisualStyleBackColor = true;
            // 
            // SearchFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 340);
            this.Controls.Add(this.findAllBtn);
            this.Controls.Add(this.fileTypesLabel);
            this.Controls.Add(this.fileTypesComboBox);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.directoryComboBox);
            this.Controls.Add(this.scopeGroupBox);
            this.Controls.Add(this.hideBtn);
            this.Controls.Add(this.directoryBtn);
            this.Controls.Add(this.replaceAllBtn);
            this.Controls.Add(this.replaceBtn);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.replaceComboBox);
            this.Controls.Add(this.replaceLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.findComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchFiles";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Search Files";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SearchFile_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchFile_KeyDown);
            this.scopeGroupBox.ResumeLayout(false);
            this.scopeGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox findComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label replaceLabel;
        private System.Windows.Forms.ComboBox replaceComboBox;
        private System.Windows.Forms.CheckBox caseSensitiveChkBox;
        private System.Windows.Forms.CheckBox wholeWordChkBox;
        private System.Windows.Forms.CheckBox regularExpressionChkBox;
        private System.Windows.Forms.CheckBox smartReplaceChkBox;
        private System.Windows.Forms.Button nextBtn;
        private System.Windows.Forms.Button replaceBtn;
        private System.Windows.Forms.Button replaceAllBtn;
        private System.Windows.Forms.Button directoryBtn;
        private System.Windows.Forms.Button hideBtn;
        private System.Windows.Forms.GroupBox scopeGroupBox;
        private System.Windows.Forms.RadioButton filesInDirectoryBtn;
        private System.Windows.Forms.RadioButton openFilesBtn;
        private System.Windows.Forms.RadioButton filesInProjectBtn;
        private System.Windows.Forms.RadioButton currentFileBtn;
        private System.Windows.Forms.CheckBox includedFilesChkbox;
        private System.Windows.Forms.ComboBox directoryComboBox;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox fileTypesComboBox;
        private System.Windows.Forms.Label fileTypesLabel;
        private System.Windows.Forms.CheckBox subDirectoriesChkBox;
        private System.Windows.Forms.CheckBox scriptsChkBox;
        private System.Windows.Forms.CheckBox refFolderChkBox;
        private System.Windows.Forms.CheckBox vectorsChkBox;
        private System.Windows.Forms.Button findAllBtn;
        private System.Windows.Forms.CheckBox listNoneFoundChkBox;
    }
}

/*
 * Lays out the dialog: the signal tree with its image list on the left; on the right, the group
 * boxes for alias name, thread group, channel overlays, options, range, remove variable and turn
 * off; and OK, Cancel and Help. The designer positions of the right-hand boxes are only starting
 * points, since ShowHideRepositionGroupBoxes hides and restacks them at run time. OK and Cancel
 * close the dialog with their DialogResult.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DevTool
{
	partial class WaveformSignalOptionsDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Frees the tooltip and image list, which were created inside components.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.signalTreeView = new System.Windows.Forms.TreeView();
            this.WaveformImageList = new System.Windows.Forms.ImageList(this.components);
            this.showGarvevanChkBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chanNodeListBox = new System.Windows.Forms.CheckedListBox();
            this.ExplicitOk = new System.Windows.Forms.Button();
            this.ExplicitCancel = new System.Windows.Forms.Button();
            this.ExplicitHelp = new System.Windows.Forms.Button();
            this.maxValueTextBox = new System.Windows.Forms.TextBox();
            this.minValueTextBox = new System.Windows.Forms.TextBox();
            this.maxValueLabel = new System.Windows.Forms.Label();
            this.minValueLabel = new System.Windows.Forms.Label();
            this.autoRangeViewBtn = new System.Windows.Forms.Button();
            this.autoRangeBufferBtn = new System.Windows.Forms.Button();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.aliasNameGroupBox = new System.Windows.Forms.GroupBox();
            this.useBuiltInNameBtn = new System.Windows.Forms.Button();
            this.useVectorNameBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chanStateGroupBox = new System.Windows.Forms.GroupBox();
            this.clrAllBtn = new System.Windows.Forms.Button();
            this.setAllBtn = new System.Windows.Forms.Button();
            this.minMaxGroupBox = new System.Windows.Forms.GroupBox();
            this.setToDefaultRangeBtn = new System.Windows.Forms.Button();
            this.configureThreadGroupBtn = new System.Windows.Forms.Button();
            this.showGridLinesChkBox = new System.Windows.Forms.CheckBox();
            this.showHorizontalCursorsChkBox = new System.Windows.Forms.CheckBox();
            this.snapToChanFlagsChkBox = new System.Windows.Forms.CheckBox();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.removeVariableBtn = new System.Windows.Forms.Button();
            this.turnOffBtn = new System.Windows.Forms.Button();
            this.configureThreadGroupBox = new System.Windows.Forms.GroupBox();
            this.removeVariableGroupBox = new System.Windows.Forms.GroupBox();
            this.turnOffGroupBox = new System.Windows.Forms.GroupBox();
            this.aliasNameGroupBox.SuspendLayout();
            this.chanStateGroupBox.SuspendLayout();
            this.minMaxGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.configureThreadGroupBox.SuspendLayout();
            this.removeVariableGroupBox.SuspendLayout();
            this.turnOffGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // signalTreeView
            // 
            this.signalTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.signalTreeView.HideSelection = false;
            this.signalTreeView.ImageIndex = 0;
            this.signalTreeView.ImageList = this.WaveformImageList;
            this.signalTreeView.Location = new System.Drawing.Point(12, 25);
            this.signalTreeView.Name = "signalTreeView";
            this.signalTreeView.SelectedImageIndex = 0;
            this.signalTreeView.Size = new System.Drawing.Size(293, 660);
            this.signalTreeView.TabIndex = 0;
            this.signalTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView1_DoubleClick);
            this.signalTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.SignalTreeView_BeforeSelect);
            this.signalTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterSelect);
            // 
            // WaveformImageList
            // 
            this.WaveformImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.WaveformImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.WaveformImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // showGarvevanChkBox
            // 
            this.showGarvevanChkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showGarvevanChkBox.AutoSize = true;
            this.showGarvevanChkBox.Location = new System.Drawing.Point(14, 42);
            this.showGarvevanChkBox.Name = "showGarvevanChkBox";
            this.showGarvevanChkBox.Size = new System.Drawing.Size(192, 17);
            this.showGarvevanChkBox.TabIndex = 1;
            this.showGarvevanChkBox.Text = "Show Behavior Verification Overlay";
            this.toolTip1.SetToolTip(this.showGarvevanChkBox, "Displays previously-saved behavior verification pin data from the behavior verific" +
        "ation file as a yellow line overlaid on the waveform (if available)");
            this.showGarvevanChkBox.UseVisualStyleBackColor = true;
            this.showGarvevanChkBox.CheckedChanged += new System.EventHandler(this.HandleOptionsCheckBoxChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Node Selection";
            // 
            // chanNodeListBox
            // 
            this.chanNodeListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chanNodeListBox.CheckOnClick = true;
            this.chanNodeListBox.FormattingEnabled = true;
            this.chanNodeListBox.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8"});
            this.chanNodeListBox.Location = new System.Drawing.Point(20, 19);
            this.chanNodeListBox.Name = "chanNodeListBox";
            this.chanNodeListBox.Size = new System.Drawing.Size(179, 124);
            this.chanNodeListBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.chanNodeListBox, "Selected nodes get overlayed on the waveform. When set, signals appear as horizon" +
        "tal color-coded lines.");
            this.chanNodeListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ChanNodeListBox_ItemCheck);
            // 
            // ExplicitOk
            // 
            this.ExplicitOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ExplicitOk.Location = new System.Drawing.Point(78, 697);
            this.ExplicitOk.Name = "ExplicitOk";
            this.ExplicitOk.Size = new System.Drawing.Size(75, 23);
            this.ExplicitOk.TabIndex = 5;
            this.ExplicitOk.Text = "Ok";
            this.toolTip1.SetToolTip(this.ExplicitOk, "Close this dialog, saving any changes");
            this.ExplicitOk.UseVisualStyleBackColor = true;
            // 
            // ExplicitCancel
            // 
            this.ExplicitCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExplicitCancel.Location = new System.Drawing.Point(204, 697);
            this.ExplicitCancel.Name = "ExplicitCancel";
            this.ExplicitCancel.Size = new System.Drawing.Size(75, 23);
            this.ExplicitCancel.TabIndex = 6;
            this.ExplicitCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.ExplicitCancel, "Close this dialog, discarding any changes");
            this.ExplicitCancel.UseVisualStyleBackColor = true;
            this.ExplicitCancel.Click += new System.EventHandler(this.ExplicitCancel_Click);
            // 
            // ExplicitHelp
            // 
            this.ExplicitHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitHelp.Location = new System.Drawing.Point(322, 697);
            this.ExplicitHelp.Name = "ExplicitHelp";
            this.ExplicitHelp.Size = new System.Drawing.Size(75, 23);
            this.ExplicitHelp.TabIndex = 7;
            this.ExplicitHelp.Text = "Help";
            this.toolTip1.SetToolTip(this.ExplicitHelp, "Open the help manual section that covers this dialog");
            this.ExplicitHelp.UseVisualStyleBackColor = true;
            this.ExplicitHelp.Click += new System.EventHandler(this.ExplicitHelp_Click);
            // 
            // maxValueTextBox
            // 
            this.maxValueTextBox.Location = new System.Drawing.Point(20, 24);
            this.maxValueTextBox.Name = "maxValueTextBox";
            this.maxValueTextBox.Size = new System.Drawing.Size(75, 20);
            this.maxValueTextBox.TabIndex = 8;
            this.toolTip1.SetToolTip(this.maxValueTextBox, "Manually set waveforms upper visible bounds");
            this.maxValueTextBox.TextChanged += new System.EventHandler(this.MinMaxValueTextBox_Changed);
            // 
            // minValueTextBox
            // 
            this.minValueTextBox.Location = new System.Drawing.Point(20, 52);
            this.minValueTextBox.Name = "minValueTextBox";
            this.minValueTextBox.Size = new System.Drawing.Size(75, 20);
            this.minValueTextBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.minValueTextBox, "Manually set waveforms lower visible bounds");
            this.minValueTextBox.TextChanged += new System.EventHandler(this.MinMaxValueTextBox_Changed);
            // 
            // maxValueLabel
            // 
            this.maxValueLabel.AutoSize = true;
            this.maxValueLabel.Location = new System.Drawing.Point(101, 27);
            this.maxValueLabel.Name = "maxValueLabel";
            this.maxValueLabel.Size = new System.Drawing.Size(57, 13);
            this.maxValueLabel.TabIndex = 11;
            this.maxValueLabel.Text = "Max Value";
            // 
            // minValueLabel
            // 
            this.minValueLabel.AutoSize = true;
            this.minValueLabel.Location = new System.Drawing.Point(101, 55);
            this.minValueLabel.Name = "minValueLabel";
            this.minValueLabel.Size = new System.Drawing.Size(54, 13);
            this.minValueLabel.TabIndex = 12;
            this.minValueLabel.Text = "Min Value";
            // 
            // autoRangeViewBtn
            // 
            this.autoRangeViewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.autoRangeViewBtn.Location = new System.Drawing.Point(7, 78);
            this.autoRangeViewBtn.Name = "autoRangeViewBtn";
            this.autoRangeViewBtn.Size = new System.Drawing.Size(198, 23);
            this.autoRangeViewBtn.TabIndex = 13;
            this.autoRangeViewBtn.Text = "auto_range_view";
            this.toolTip1.SetToolTip(this.autoRangeViewBtn, "Auto range analog signals such that the VISIBLE portion of the signal fits vertici" +
        "ally within the waveform bounds");
            this.autoRangeViewBtn.UseVisualStyleBackColor = true;
            this.autoRangeViewBtn.Click += new System.EventHandler(this.AutoRangeViewBtn_Click);
            // 
            // autoRangeBufferBtn
            // 
            this.autoRangeBufferBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.autoRangeBufferBtn.Location = new System.Drawing.Point(7, 107);
            this.autoRangeBufferBtn.Name = "autoRangeBufferBtn";
            this.autoRangeBufferBtn.Size = new System.Drawing.Size(198, 23);
            this.autoRangeBufferBtn.TabIndex = 14;
            this.autoRangeBufferBtn.Text = "auto_range_buffer";
            this.toolTip1.SetToolTip(this.autoRangeBufferBtn, "Auto range analog signals such that the all saved data fit verticially within the" +
        " waveform bounds");
            this.autoRangeBufferBtn.UseVisualStyleBackColor = true;
            this.autoRangeBufferBtn.Click += new System.EventHandler(this.AutoRangeBufferBtn_Click);
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(6, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(198, 20);
            this.nameTextBox.TabIndex = 15;
            this.toolTip1.SetToolTip(this.nameTextBox, "Override the default signal name, thereby making it more intuitive and applicatio" +
        "n relevant");
            this.nameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
            // 
            // aliasNameGroupBox
            // 
            this.aliasNameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.aliasNameGroupBox.Controls.Add(this.useBuiltInNameBtn);
            this.aliasNameGroupBox.Controls.Add(this.useVectorNameBtn);
            this.aliasNameGroupBox.Controls.Add(this.nameTextBox);
            this.aliasNameGroupBox.Location = new System.Drawing.Point(323, -2);
            this.aliasNameGroupBox.Name = "aliasNameGroupBox";
            this.aliasNameGroupBox.Size = new System.Drawing.Size(210, 100);
            this.aliasNameGroupBox.TabIndex = 16;
            this.aliasNameGroupBox.TabStop = false;
            this.aliasNameGroupBox.Text = "Alias Name";
            this.toolTip1.SetToolTip(this.aliasNameGroupBox, "Name displayed on the waveform button.");
            // 
            // useBuiltInNameBtn
            // 
            this.useBuiltInNameBtn.Location = new System.Drawing.Point(6, 42);
            this.useBuiltInNameBtn.Name = "useBuiltInNameBtn";
            this.useBuiltInNameBtn.Size = new System.Drawing.Size(198, 23);
            this.useBuiltInNameBtn.TabIndex = 17;
            this.useBuiltInNameBtn.Text = "Use Built-In Name";
            this.toolTip1.SetToolTip(this.useBuiltInNameBtn, "Select the built-in (default) name");
            this.useBuiltInNameBtn.UseVisualStyleBackColor = true;
            this.useBuiltInNameBtn.Click += new System.EventHandler(this.UseBuiltInNameBtn_Click);
            // 
            // useVectorNameBtn
            // 
            this.useVectorNameBtn.Location = new System.Drawing.Point(6, 71);
            this.useVectorNameBtn.Name = "useVectorNameBtn";
            this.useVectorNameBtn.Size = new System.Drawing.Size(198, 23);
            this.useVectorNameBtn.TabIndex = 16;
            this.useVectorNameBtn.Text = "Use Name From Vector File";
            this.toolTip1.SetToolTip(this.useVectorNameBtn, "Select the name set in the Vector file\'s \'node\' command");
            this.useVectorNameBtn.UseVisualStyleBackColor = true;
            this.useVectorNameBtn.Click += new System.EventHandler(this.UseVectorNameBtn_Click);
            // 
            // chanStateGroupBox
            // 
            this.chanStateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chanStateGroupBox.Controls.Add(this.clrAllBtn);
            this.chanStateGroupBox.Controls.Add(this.setAllBtn);
            this.chanStateGroupBox.Controls.Add(this.chanNodeListBox);
            this.chanStateGroupBox.Location = new System.Drawing.Point(323, 155);
            this.chanStateGroupBox.Name = "chanStateGroupBox";
            this.chanStateGroupBox.Size = new System.Drawing.Size(210, 191);
            this.chanStateGroupBox.TabIndex = 17;
            this.chanStateGroupBox.TabStop = false;
            this.chanStateGroupBox.Text = "Channel Latch Overlay Enables";
            this.toolTip1.SetToolTip(this.chanStateGroupBox, "Selected nodes get overlayed on the waveform. When set, signals appear as horizon" +
        "tal color-coded lines.");
            // 
            // clrAllBtn
            // 
            this.clrAllBtn.Location = new System.Drawing.Point(124, 154);
            this.clrAllBtn.Name = "clrAllBtn";
            this.clrAllBtn.Size = new System.Drawing.Size(75, 23);
            this.clrAllBtn.TabIndex = 6;
            this.clrAllBtn.Text = "Clear All";
            this.clrAllBtn.UseVisualStyleBackColor = true;
            this.clrAllBtn.Click += new System.EventHandler(this.SetOrClearAllBtn_Click);
            // 
            // setAllBtn
            // 
            this.setAllBtn.Location = new System.Drawing.Point(20, 154);
            this.setAllBtn.Name = "setAllBtn";
            this.setAllBtn.Size = new System.Drawing.Size(75, 23);
            this.setAllBtn.TabIndex = 5;
            this.setAllBtn.Text = "Set All";
            this.setAllBtn.UseVisualStyleBackColor = true;
            this.setAllBtn.Click += new System.EventHandler(this.SetOrClearAllBtn_Click);
            // 
            // minMaxGroupBox
            // 
            this.minMaxGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.minMaxGroupBox.Controls.Add(this.setToDefaultRangeBtn);
            this.minMaxGroupBox.Controls.Add(this.maxValueTextBox);
            this.minMaxGroupBox.Controls.Add(this.maxValueLabel);
            this.minMaxGroupBox.Controls.Add(this.minValueTextBox);
            this.minMaxGroupBox.Controls.Add(this.minValueLabel);
            this.minMaxGroupBox.Controls.Add(this.autoRangeViewBtn);
            this.minMaxGroupBox.Controls.Add(this.autoRangeBufferBtn);
            this.minMaxGroupBox.Location = new System.Drawing.Point(323, 478);
            this.minMaxGroupBox.Name = "minMaxGroupBox";
            this.minMaxGroupBox.Size = new System.Drawing.Size(210, 164);
            this.minMaxGroupBox.TabIndex = 17;
            this.minMaxGroupBox.TabStop = false;
            this.minMaxGroupBox.Text = "Range";
            this.toolTip1.SetToolTip(this.minMaxGroupBox, "Vertically adjust the visible waveform bounds");
            // 
            // setToDefaultRangeBtn
            // 
            this.setToDefaultRangeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.setToDefaultRangeBtn.Location = new System.Drawing.Point(7, 136);
            this.setToDefaultRangeBtn.Name = "setToDefaultRangeBtn";
            this.setToDefaultRangeBtn.Size = new System.Drawing.Size(198, 23);
            this.setToDefaultRangeBtn.TabIndex = 21;
            this.setToDefaultRangeBtn.Text = "set_to_default";
            this.toolTip1.SetToolTip(this.setToDefaultRangeBtn, "Set the range to be the default for this signal");
            this.setToDefaultRangeBtn.UseVisualStyleBackColor = true;
            this.setToDefaultRangeBtn.Click += new System.EventHandler(this.SetToDefaultRangeBtn_Click);
            // 
            // configureThreadGroupBtn
            // 
            this.configureThreadGroupBtn.Location = new System.Drawing.Point(7, 16);
            this.configureThreadGroupBtn.Name = "configureThreadGroupBtn";
            this.configureThreadGroupBtn.Size = new System.Drawing.Size(198, 23);
            this.configureThreadGroupBtn.TabIndex = 17;
            this.configureThreadGroupBtn.Text = "configure thread group";
            this.toolTip1.SetToolTip(this.configureThreadGroupBtn, "Select eTPU channels that will comprise this thread group");
            this.configureThreadGroupBtn.UseVisualStyleBackColor = true;
            this.configureThreadGroupBtn.Click += new System.EventHandler(this.ConfigureThreadGroupBtn_Click);
            // 
            // showGridLinesChkBox
            // 
            this.showGridLinesChkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showGridLinesChkBox.AutoSize = true;
            this.showGridLinesChkBox.Location = new System.Drawing.Point(14, 65);
            this.showGridLinesChkBox.Name = "showGridLinesChkBox";
            this.showGridLinesChkBox.Size = new System.Drawing.Size(96, 17);
            this.showGridLinesChkBox.TabIndex = 21;
            this.showGridLinesChkBox.Text = "Show Gridlines";
            this.toolTip1.SetToolTip(this.showGridLinesChkBox, "Display gridlines on the waveform");
            this.showGridLinesChkBox.UseVisualStyleBackColor = true;
            this.showGridLinesChkBox.CheckedChanged += new System.EventHandler(this.HandleOptionsCheckBoxChanged);
            // 
            // showHorizontalCursorsChkBox
            // 
            this.showHorizontalCursorsChkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showHorizontalCursorsChkBox.AutoSize = true;
            this.showHorizontalCursorsChkBox.Location = new System.Drawing.Point(14, 88);
            this.showHorizontalCursorsChkBox.Name = "showHorizontalCursorsChkBox";
            this.showHorizontalCursorsChkBox.Size = new System.Drawing.Size(141, 17);
            this.showHorizontalCursorsChkBox.TabIndex = 22;
            this.showHorizontalCursorsChkBox.Text = "Show Horizontal Cursors";
            this.toolTip1.SetToolTip(this.showHorizontalCursorsChkBox, "Display the horizontal cursors on the waveform");
            this.showHorizontalCursorsChkBox.UseVisualStyleBackColor = true;
            this.showHorizontalCursorsChkBox.CheckedChanged += new System.EventHandler(this.HandleOptionsCheckBoxChanged);
            // 
            // snapToChanFlagsChkBox
            // 
            this.snapToChanFlagsChkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.snapToChanFlagsChkBox.AutoSize = true;
            this.snapToChanFlagsChkBox.Location = new System.Drawing.Point(14, 19);
            this.snapToChanFlagsChkBox.Name = "snapToChanFlagsChkBox";
            this.snapToChanFlagsChkBox.Size = new System.Drawing.Size(164, 17);
            this.snapToChanFlagsChkBox.TabIndex = 23;
            this.snapToChanFlagsChkBox.Text = "Snap to eTPU Channel Flags";
            this.toolTip1.SetToolTip(this.snapToChanFlagsChkBox, "When \'snapping\' to signal transitions (using the right or left keyboard arrow key" +
        "s) stop ALSO at eTPU channel flag changes (MRL, TDL, MRLE, etc)");
            this.snapToChanFlagsChkBox.UseVisualStyleBackColor = true;
            this.snapToChanFlagsChkBox.CheckedChanged += new System.EventHandler(this.HandleOptionsCheckBoxChanged);
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroupBox.Controls.Add(this.snapToChanFlagsChkBox);
            this.optionsGroupBox.Controls.Add(this.showHorizontalCursorsChkBox);
            this.optionsGroupBox.Controls.Add(this.showGridLinesChkBox);
            this.optionsGroupBox.Controls.Add(this.showGarvevanChkBox);
            this.optionsGroupBox.Location = new System.Drawing.Point(323, 352);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(210, 120);
            this.optionsGroupBox.TabIndex = 18;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Options";
            // 
            // removeVariableBtn
            // 
            this.removeVariableBtn.Location = new System.Drawing.Point(7, 16);
            this.removeVariableBtn.Name = "removeVariableBtn";
            this.removeVariableBtn.Size = new System.Drawing.Size(198, 23);
            this.removeVariableBtn.TabIndex = 17;
            this.removeVariableBtn.Text = "remove_variable";
            this.removeVariableBtn.UseVisualStyleBackColor = true;
            this.removeVariableBtn.Click += new System.EventHandler(this.RemoveVariableBtn_Click);
            // 
            // turnOffBtn
            // 
            this.turnOffBtn.Location = new System.Drawing.Point(7, 16);
            this.turnOffBtn.Name = "turnOffBtn";
            this.turnOffBtn.Size = new System.Drawing.Size(198, 23);
            this.turnOffBtn.TabIndex = 17;
            this.turnOffBtn.Text = "Set to \'Off\'";
            this.turnOffBtn.UseVisualStyleBackColor = true;
            this.turnOffBtn.Click += new System.EventHandler(this.TurnOffBtn_Click);
            // 
            // configureThreadGroupBox
            // 
            this.configureThreadGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.configureThreadGroupBox.Controls.Add(this.configureThreadGroupBtn);
            this.configureThreadGroupBox.Location = new System.Drawing.Point(323, 104);
            this.configureThreadGroupBox.Name = "configureThreadGroupBox";
            this.configureThreadGroupBox.Size = new System.Drawing.Size(210, 45);
            this.configureThreadGroupBox.TabIndex = 19;
            this.configureThreadGroupBox.TabStop = false;
            this.configureThreadGroupBox.Text = "Configure Thread Group";
            // 
            // removeVariableGroupBox
            // 
            this.removeVariableGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeVariableGroupBox.Controls.Add(this.removeVariableBtn);
            this.removeVariableGroupBox.Location = new System.Drawing.Point(323, 648);
            this.removeVariableGroupBox.Name = "removeVariableGroupBox";
            this.removeVariableGroupBox.Size = new System.Drawing.Size(210, 45);
            this.removeVariableGroupBox.TabIndex = 20;
            this.removeVariableGroupBox.TabStop = false;
            this.removeVariableGroupBox.Text = "Remove Variable";
            // 
            // turnOffGroupBox
            // 
            this.turnOffGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.turnOffGroupBox.Controls.Add(this.turnOffBtn);
            this.turnOffGroupBox.Location = new System.Drawing.Point(323, 648);
            this.turnOffGroupBox.Name = "removeVariableGroupBox";
            this.turnOffGroupBox.Size = new System.Drawing.Size(210, 45);
            this.turnOffGroupBox.TabIndex = 20;
            this.turnOffGroupBox.TabStop = false;
            this.turnOffGroupBox.Text = "Turn Signal Waveform Off";
            // 
            // WaveformSignalOptionsDlg
            // 
            this.AcceptButton = this.ExplicitOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ExplicitCancel;
            this.ClientSize = new System.Drawing.Size(545, 732);
            this.Controls.Add(this.removeVariableGroupBox);
            this.Controls.Add(this.turnOffGroupBox);
            this.Controls.Add(this.configureThreadGroupBox);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.minMaxGroupBox);
            this.Controls.Add(this.chanStateGroupBox);
            this.Controls.Add(this.aliasNameGroupBox);
            this.Controls.Add(this.ExplicitHelp);
            this.Controls.Add(this.ExplicitCancel);
            this.Controls.Add(this.ExplicitOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.signalTreeView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaveformSignalOptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Waveform Signal Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaveformSignalOptionsDlg_FormClosing);
            this.aliasNameGroupBox.ResumeLayout(false);
            this.aliasNameGroupBox.PerformLayout();
            this.chanStateGroupBox.ResumeLayout(false);
            this.minMaxGroupBox.ResumeLayout(false);
            this.minMaxGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.configureThreadGroupBox.ResumeLayout(false);
            this.removeVariableGroupBox.ResumeLayout(false);
            this.turnOffGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
        private System.Windows.Forms.TreeView signalTreeView;
        private System.Windows.Forms.CheckBox showGarvevanChkBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ExplicitOk;
        private System.Windows.Forms.Button ExplicitCancel;
        private System.Windows.Forms.Button ExplicitHelp;
        private System.Windows.Forms.TextBox maxValueTextBox;
        private System.Windows.Forms.TextBox minValueTextBox;
        private System.Windows.Forms.Label maxValueLabel;
        private System.Windows.Forms.Label minValueLabel;
        private System.Windows.Forms.Button autoRangeViewBtn;
        private System.Windows.Forms.Button autoRangeBufferBtn;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox aliasNameGroupBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox chanStateGroupBox;
        private System.Windows.Forms.GroupBox minMaxGroupBox;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        /// <summary>
        /// Its eight placeholder items are replaced by SetETpuChanState; item i controls bit i of
        /// the channel overlay mask.
        /// </summary>
        private System.Windows.Forms.CheckedListBox chanNodeListBox;
        private System.Windows.Forms.Button clrAllBtn;
        private System.Windows.Forms.Button setAllBtn;
        private System.Windows.Forms.Button useVectorNameBtn;
        private System.Windows.Forms.GroupBox configureThreadGroupBox;
        private System.Windows.Forms.Button configureThreadGroupBtn;
        /// <summary>
        /// Filled in the constructor from the image table, so an image's index equals its enum
        /// value.
        /// </summary>
        private System.Windows.Forms.ImageList WaveformImageList;
        private System.Windows.Forms.Button useBuiltInNameBtn;
        /// <summary>
        /// This box and the turn-off box share one designer position; only the run-time restacking
        /// separates them.
        /// </summary>
        private GroupBox removeVariableGroupBox;
        private Button removeVariableBtn;
        private GroupBox turnOffGroupBox;
        private Button turnOffBtn;
        private Button setToDefaultRangeBtn;
        private CheckBox showGridLinesChkBox;
        private CheckBox showHorizontalCursorsChkBox;
        private CheckBox snapToChanFlagsChkBox;
    }
}

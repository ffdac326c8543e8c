/*
 * Shows a list of settings as a three-column grid (name, local override, global or target value)
 * on a tab page and writes edits back into each LocalSetting. AddSettings fills the rows from a
 * settings list and a set of enablers. A click on a value cell opens an in-place editor or a
 * dialog chosen by setting type, and the edit ends in SettingListItem.OnSubItemEndEditing, which
 * parses the cell text back into the setting. MouseMove records the hovered cell in _lastSubItem,
 * and the context-menu commands use that cell and the selected row to decide what to reset. The
 * list view, settings, enablers and row list are static, so the static methods act on the grid
 * built most recently, and after each change EnableDisableSlaveItems adds or removes the rows that
 * depend on an enabler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ListViewEx;

namespace DevTool
{
	internal class SettingsGrid : DevTool.TabPageInfo
	{
		/// <summary>
		/// Path of the settings file on show: AddSettings opens it, ClearSettings closes it and
		/// GetSettingsFileName copies it out.
		/// </summary>
		private static FileName _activeFileName = new FileName();
		static List<LocalSetting> _settings = null;
		/// <summary>
		/// Each enabler holds a master setting and its slave settings; IsSlave and
		/// EnableDisableSlaveItems walk this list, so AddSettings must set it before either runs.
		/// </summary>
		static List<Enabler> _enablers = null;
		/// <summary>
		/// Static, so each new SettingsGrid replaces it and the static methods then work on the
		/// newest one.
		/// </summary>
		static ListViewEx.ListViewEx _listView;
		/// <summary>
		/// The three editors below are hidden children of the tab page; ListViewEx.StartEditing
		/// places one over the clicked cell, and closing it raises SubItemEndEditing.
		/// </summary>
		private ListViewEx.TextBoxCopyPaste _textEdit;
		private ComboBoxEx _comboBox;
		private MinMaxIntTextBox _minMaxIntTextBox;
		private const string _useGlobalValStr = "<Use Global Value>";
		
		/// <summary>
		/// Cell under the mouse, tinted by MouseMove; GetActiveRowInfo reads its index to learn
		/// which column a context-menu command applies to. Null when the mouse is over no editable
		/// cell.
		/// </summary>
		private System.Windows.Forms.ListViewItem.ListViewSubItem _lastSubItem;
		/// <summary>
		/// Every row built by AddSettings, including slave rows currently removed from the list
		/// view, so hidden rows can be found and reinserted later.
		/// </summary>
		static List<SettingListItem> _allItems = new List<SettingListItem>();
		public ListViewEx.ListViewEx GetListView() { return _listView; }
		/// <summary>
		/// Background given back to a cell when the mouse leaves it.
		/// </summary>
		private Color subItemBackColor = Color.White;
		/// <summary>
		/// Marker text in a local cell meaning the setting follows the global value;
		/// OnSubItemEndEditing compares cell text against it case-sensitively.
		/// </summary>
		public static string GlobalValStr{ get { return _useGlobalValStr; }}
		
		/// <summary>
		/// Builds three hidden editors and the list view on the tab page, then hooks list-view
		/// events and the main form's shared menu items; Close removes the four menu Click handlers
		/// added at the end.
		/// </summary>
		public SettingsGrid(TabPage tabPage, TabControl defaultTabControl) : base(tabPage, TabPageMgr.TabType.SettingsGrid, defaultTabControl)
		{
			_textEdit = new ListViewEx.TextBoxCopyPaste();
			_textEdit.Location = new System.Drawing.Point(330, 73);
			_textEdit.Name = "wtEdit";
			_textEdit.Size = new System.Drawing.Size(100, 20);
			_textEdit.TabIndex = 0;
			_textEdit.Visible = false;
			_tabPage.Controls.Add( _textEdit );

			this._comboBox = new ComboBoxEx();
			this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBox.FormattingEnabled = true; 
			this._comboBox.Location = new System.Drawing.Point(33, 239);
			this._comboBox.Name = "comboBox1";
			this._comboBox.Size = new System.Drawing.Size(169, 21);
			this._comboBox.TabIndex = 0;
			this._comboBox.Visible = false;
			this._comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_tabPage.Controls.Add( this._comboBox );
			_comboBox.DropDownClosed += new System.EventHandler(this.DropDownClosed);

			this._minMaxIntTextBox = new MinMaxIntTextBox();
			this._minMaxIntTextBox.Location = new System.Drawing.Point(3, 384);
			this._minMaxIntTextBox.Name = "maskedTextBox1";
			this._minMaxIntTextBox.Size = new System.Drawing.Size(100, 20);
			this._minMaxIntTextBox.TabIndex = 0;
			this._minMaxIntTextBox.Visible = false;
			_tabPage.Controls.Add( _minMaxIntTextBox );

			// The list view fills the tab page and uses the form's shared settings popup menu as
			// its context menu.
			_listView = new ListViewEx.ListViewEx();
			_listView.Anchor = (AnchorStyles)((int)AnchorStyles.Top |
			(int)AnchorStyles.Bottom | (int)AnchorStyles.Left | (int)AnchorStyles.Right);
			_listView.GridLines = true;
			_listView.Location = new Point(0, 0);
			_listView.Name = "listView1";
			_listView.Size = new Size(745, 156);
			_listView.TabIndex = 0;
			_listView.UseCompatibleStateImageBehavior = false;
			_listView.View = View.Details;
			_listView.MultiSelect = false;
			_listView.Dock = DockStyle.Fill;
			_listView.ShowItemToolTips = true;
			_listView.ContextMenuStrip = _form.SettingsPopupMenu;
			_tabPage.Controls.Add( _listView );
			
			System.Windows.Forms.ColumnHeader column0 = new ColumnHeader(  );
			column0.Text = "Name";
			column0.Width = 200;
			System.Windows.Forms.ColumnHeader column1 = new ColumnHeader(  );
			column1.Text = "Local Override Value";
			column1.Width = 200;
			System.Windows.Forms.ColumnHeader column2 = new ColumnHeader(  );
			column2.Text = "Global Value";
			column2.Width = 200;

			// Column order fixes the GridColumn indices: 0 is the name, 1 the local value, 2 the
			// global value.
			_listView.Columns.AddRange(new ColumnHeader[]{column0,column1,column2});
			
			// Opening decides which reset commands are visible; the Click handlers below run the
			// same checks and then apply the change.
			_form.SettingsPopupMenu.Opening += new CancelEventHandler(SettingsWindowPopupMenu_Opening);
			_listView.SubItemClicked += new SubItemEventHandler(this.WtList_SubItemClicked);
			_listView.MouseMove += new MouseEventHandler(this.MouseMove);
			_listView.SubItemEndEditing += new SubItemEndEditingEventHandler(this.EndEditting);
			_form.closeToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
			_form.useDefToolStripMenuItem.Click += new System.EventHandler(this.UseDefaultValue_Click);
			_form.useGlobalValueToolStripMenuItem.Click += new System.EventHandler(this.UseGlobalValue_Click);
			_form.doNotUseToolStripMenuItem.Click += new System.EventHandler(this.DoNotUse_Click);
		}

		public override void Close()
		{
			// Detaches from the main form's shared menu items so their clicks no longer reach this
			// closed grid.
			_form.closeToolStripMenuItem.Click -= new System.EventHandler(this.CloseToolStripMenuItem_Click);
			_form.useDefToolStripMenuItem.Click -= new System.EventHandler(this.UseDefaultValue_Click);
			_form.useGlobalValueToolStripMenuItem.Click -= new System.EventHandler(this.UseGlobalValue_Click);
			_form.doNotUseToolStripMenuItem.Click -= new System.EventHandler(this.DoNotUse_Click);

			Cleanup();
		}

		public FileName GetSettingsFileName()
		{
			// Builds a new FileName from the active path rather than handing out the field itself.
			return new FileName(_activeFileName.Read());
		}

		public static void ClearSettings()
		{
			_activeFileName.Close();
			_listView.Items.Clear();
			_listView.Visible = false;
		}

		public static void AddSettings(List<LocalSetting> settingsList, List<Enabler> enablers, FileName fileName, string globalOrTargetStr)
		{
			_settings = settingsList;
			_enablers = enablers;
			// The third column header takes the caller's label, so the same grid can show a global
			// or a target scope.
			_listView.Columns[2].Text = globalOrTargetStr;
			_activeFileName.Open(fileName.Read());
			_listView.Items.Clear();
			// _allItems is rebuilt along with the view so it holds only rows for the current
			// settings list.
			_allItems.Clear();
			
			foreach(LocalSetting s in settingsList)
			{
				string indent = s.SettingName;
				// Slave rows are indented four spaces so they read as children of their master
				// row.
				if (IsSlave(s)) indent = "    " + indent;
				string local = s.GetText(true);
				string global = s.GetText(false);
				SettingListItem item = new SettingListItem(indent, s);
				ListViewItem.ListViewSubItem localItem = item.SubItems.Add(local);
				ListViewItem.ListViewSubItem globalItem = item.SubItems.Add(global);
				Highlight(s.GetHighlight(true), localItem);
				Highlight(s.GetHighlight(false), globalItem);
				// Needed for the per-cell ForeColor and BackColor set here to show; otherwise the
				// row's own style is used for every cell.
				item.UseItemStyleForSubItems = false ;
				_listView.Items.Add(item);
				_allItems.Add(item);
				// Read-only cells get a grey background; IsReadOnlySubItem also keeps them from
				// being edited or hover-tinted.
				if (s.IsCellCurrentlyReadOnly(false))
				{
					globalItem.BackColor = Lookup.ColorReadOnly;
				}
				if ((s.LocalCellEnableAble == false) ||  s.ReadOnly)
				{
					localItem.BackColor = Lookup.ColorReadOnly;
				}
			}
			// All rows, slaves included, were added above; this call then removes the slaves whose
			// enabler is off.
			_listView.Visible = true;
			EnableDisableSlaveItems();
		}

		/// <summary>
		/// Returns true when the setting appears in any enabler's slave list; a setting listed
		/// twice, in one or several enablers, is reported through Gasket.Bug but still returns
		/// true.
		/// </summary>
		private static bool IsSlave(LocalSetting chkSetting)
		{
			bool isSlave = false;
			foreach(Enabler enabler in _enablers)
			{
				foreach(LocalSetting slave in enabler._slaves)
				{
					if (slave == chkSetting)
					{
						if (isSlave) Gasket.Bug("Double-slave settings not allowed");
						isSlave = true;
					}
				}
			}
			return isSlave;
		}
		/// <summary>
		/// Makes the view match each enabler's current state: slaves of a disabled enabler are
		/// removed, and missing slaves of an enabled one are reinserted just after the master row.
		/// Rows are matched to settings by reference, through _allItems for slaves and the visible
		/// rows for the master.
		/// </summary>
		private static void EnableDisableSlaveItems()
		{
			foreach(Enabler enabler in _enablers)
			{
				bool enable = enabler.IsEnabled();
				foreach(LocalSetting slave in enabler._slaves)
				{
					SettingListItem item = null;
					foreach(SettingListItem chkItem in _allItems)
					{
						if (chkItem._setting == slave) item = chkItem;
					}
					bool isInList = (_listView.Items.IndexOf(item) >= 0);
					if ((enable == false) && isInList) _listView.Items.Remove(item);
					if ((enable == true) && (isInList == false))
					{
						// If the master row is not in the view, masterIndex stays -1 and the slave
						// goes in at index 0, the top. Example: master at row 3 puts each
						// reinserted slave at row 4, so several slaves end up in reverse of their
						// list order.
						int masterIndex = -1;
						foreach(SettingListItem chkItem in _listView.Items)
						{
							if (chkItem._setting == enabler._master) masterIndex = _listView.Items.IndexOf(chkItem);
						}
						_listView.Items.Insert(masterIndex + 1, item);
					}
				}
			}
		}
		
		/// <summary>
		/// Non-default values are drawn in ColorNonDefaultText so overrides stand out from
		/// defaults.
		/// </summary>
		private static void Highlight(bool enable, ListViewItem.ListViewSubItem subItem)
		{
			if (enable)
			 subItem.ForeColor = Lookup.ColorNonDefaultText;
			else
			 subItem.ForeColor = Lookup.ColorDefaultText;
		}
		
		/// <summary>
		/// Handles a click on a value cell: clicks on the name column or on read-only cells are
		/// ignored, then the setting type picks the editor. In-place editors write back later
		/// through EndEditting, while the dialog branches change the setting directly and then call
		/// OnSubItemEndEditing themselves.
		/// </summary>
		private void WtList_SubItemClicked(object sender,  SubItemEventArgs e)
		{
			int subItemIndex = e.SubItem;
			if (subItemIndex != (int)GridColumn.LocalScope && subItemIndex != (int)GridColumn.GlobalScope) return;
			bool isLocal = subItemIndex == (int)GridColumn.LocalScope;
			string currentValue = e.Item.SubItems[subItemIndex].Text;

			if (!(e.Item is SettingListItem))
			{
				Gasket.Bug("Missing Item Support, wtList_SubItemClicked();" );
				return;
			}
			SettingListItem settingItem = (SettingListItem)e.Item;
			LocalSetting setting = settingItem._setting;
			SettingType type = setting.Type;
			ListViewItem.ListViewSubItem subItem = settingItem.SubItems[subItemIndex];
			if ( IsReadOnlySubItem( settingItem, settingItem.SubItems[subItemIndex]) )  return;

			if (type == SettingType.Int)
			{
				int currentVal = isLocal ? setting.GetLocalIntVal() : setting.GetGlobalIntVal();
				// The int editor gets the setting's subtype, bounds and the current value of the
				// clicked scope.
				_minMaxIntTextBox.Init(setting.SubType, setting.MinIntVal, setting.MaxIntVal, currentVal, isLocal);
				((ListViewEx.ListViewEx)sender).StartEditing(_minMaxIntTextBox, e.Item, e.SubItem);
				return;
			}
			if (type == SettingType.Text)
			{
				_textEdit.Text = setting.TextVal;
				((ListViewEx.ListViewEx)sender).StartEditing(_textEdit, e.Item, e.SubItem);
				return;
			}
			if (type == SettingType.PickList || type == SettingType.Bool ||
				 type == SettingType.FileChoices)
			{
				_comboBox.Items.Clear();
				// Only the local cell offers the marker, and only when the global cell can be
				// enabled; it is added first so it heads the list.
				if (isLocal && setting.IsCellEnableAble(false))
				{
					_comboBox.Items.Add( GlobalValStr );
				}

				string[] options = setting.Options;
				foreach(string op in options) _comboBox.Items.Add(op);
				_comboBox.MaxDropDownItems = 15;
				_comboBox.SelectedValue = currentValue;
				// Default option's text for the owner-drawn combo box; DefaultOptionIndex must lie
				// inside Options or this indexing throws.
				_comboBox._defaultStr = options[setting.DefaultOptionIndex];
				((ListViewEx.ListViewEx)sender).StartEditing(_comboBox, e.Item, e.SubItem);
				// The list opens at once, so a single click both starts editing and shows the
				// choices.
				_comboBox.DroppedDown = true;
				return;
			}

			if (type == SettingType.FileName)
			{
				if (setting.SubType == SettingSubType.FileDirectory)
				{
					FolderBrowserDialog dialog = new FolderBrowserDialog();
					dialog.Description = setting.SettingName;
					FileName tmp = new FileName(setting.LocalFileName);
					dialog.SelectedPath = tmp.Read();
					if ( dialog.ShowDialog() == DialogResult.OK)
					{
						FileName newDir = new FileName(dialog.SelectedPath);
						// The trailing slash marks the path as a directory; when it is the project
						// directory itself the relative text is empty and "." is shown instead.
						newDir.AddTrailingSlash();
						subItem.Text = ProjectFile.MakeProjectRelative( newDir );
						if (subItem.Text == "") subItem.Text = ".";
						setting.LocalFileName = newDir.Read();
					}
				}
				else if (setting.SubType == SettingSubType.FileWrite)
				{
					SaveFileDialog dialog = new SaveFileDialog();
					dialog.Title = setting.SettingName;
					dialog.Filter = setting.DialogFilter;
					FileName init = new FileName(setting.LocalFileName);
					if (init.IsValidName() == false)
					{
						// With no usable current name the dialog starts in the project file's
						// directory.
						init = ProjectFile.GetProjectFileName();
						init.StripToDir();
					}
					init.StripToDir();
					dialog.InitialDirectory = init.Read();
					dialog.FileName = setting.LocalFileName;
					if ( dialog.ShowDialog() == DialogResult.OK)
					{
						setting.LocalFileName = dialog.FileName;
						FileName newFile = new FileName(dialog.FileName);
						subItem.Text = ProjectFile.MakeProjectRelative( newFile );
					}
				}
				else if (setting.SubType == SettingSubType.FileRead)
				{
					OpenFileDialog dialog = new OpenFileDialog();
					dialog.Title = setting.SettingName;
					dialog.Filter = setting.DialogFilter;
					FileName init = new FileName(setting.LocalFileName);
					if (init.IsValidName() == false)
					{
						init = ProjectFile.GetProjectFileName();
						init.StripToDir();
					}
					init.StripToDir();
					dialog.InitialDirectory = init.Read();
					dialog.FileName = setting.LocalFileName;
					// Lets the user name a file that does not exist yet.
					dialog.CheckFileExists = false;
					if ( dialog.ShowDialog() == DialogResult.OK)
					{
						setting.LocalFileName = dialog.FileName;
						FileName newFile = new FileName(dialog.FileName);
						subItem.Text = ProjectFile.MakeProjectRelative( newFile );
					}
				}
				else
				{
					Gasket.Bug("Missing handler for sub file type");
				}
				// For FileName settings the write branch in OnSubItemEndEditing is empty; the path
				// was already stored on LocalFileName, so this call only refreshes the highlight
				// colours.
				settingItem.OnSubItemEndEditing(sender); // write it out
				return;
			}

			if (type == SettingType.MultiList)
			{
				// The dialog edits the setting's list for the clicked scope; the cell text is then
				// rebuilt from the setting rather than from the dialog.
				GetMultiList dlg = new GetMultiList(setting,  isLocal);
				dlg.ShowTopDialog(UnMinimizeMainForm.No);
				subItem.Text = setting.GetText(isLocal);
				settingItem.OnSubItemEndEditing(sender); // write it out
				return;
			}
			if (type == SettingType.FontDlg)
			{
				// A null font means this subtype has no font to edit, and the click does nothing.
				System.Drawing.Font currentFont = LocalSetting.GetSettingFont(setting.SubType);
				if (currentFont != null)
				{
					FontSelectDlg dlg = new FontSelectDlg(currentFont);
					if (dlg.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
					{
						if (setting.SubType == SettingSubType.FontText)
						{
							// The chosen font is applied through MainForm's static properties, and
							// the cell then shows the global text.
							MainForm.GlobalFont = dlg.SelectedFont;
						}
						else if (setting.SubType == SettingSubType.FontStateMachine)
						{
							MainForm.StateMachineFont = dlg.SelectedFont;
						}
						subItem.Text = setting.GetText(false);
						settingItem.OnSubItemEndEditing(sender); // write it out
						return;
					}
				}
			}
			else if (type == SettingType.GtmConfigDlg)
			{
				FileName fileName;
				List<string> localMruDirList;
				int comboHeight;
				setting.GetGtmInfo(out fileName, out localMruDirList, out comboHeight);
				GtmConfigDlg dlg = new GtmConfigDlg(fileName, localMruDirList, comboHeight);
				if (dlg.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
				{
					// Nothing is written unless the dialog reports a changed configuration;
					// cancelling or leaving it unchanged keeps the old values.
					if (dlg.IsGtmConfigChanged())
					{
						dlg.GetConfig(out fileName, out localMruDirList, out comboHeight);
						setting.SetGtmInfo(fileName, localMruDirList, comboHeight);
						subItem.Text = setting.GetText(false);
						settingItem.OnSubItemEndEditing(sender); // write it out
						return;
					}	
				}
			}
			else Gasket.Bug("Missing SettingType support, wtList_SubItemClicked()");
		}
		
		/// <summary>
		/// True when the setting says the clicked scope is currently read-only, or when the whole
		/// setting is read-only, which covers every column including the name. A null subItem, as
		/// when the cursor is over no cell, gives false; any exception is reported through
		/// Gasket.Bug and the result stays false.
		/// </summary>
		private bool IsReadOnlySubItem(
			ListViewItem item, ListViewItem.ListViewSubItem subItem )
		{
			bool isReadOnly = false;
			try
			{
				SettingListItem settingItem = item as SettingListItem;
				if (subItem != null)
				{
					int subItemIndex = item.SubItems.IndexOf(subItem);
					if (subItemIndex == (int)GridColumn.LocalScope || subItemIndex == (int)GridColumn.GlobalScope)
					{
						bool isLocal = (subItemIndex == (int)GridColumn.LocalScope);
						if (settingItem._setting.IsCellCurrentlyReadOnly(isLocal)) isReadOnly = true;
					}
					if (settingItem._setting.ReadOnly) isReadOnly = true;
				}
			}
			catch (Exception ex) {Gasket.Bug(ex, 0x9FC46263);}
			return isReadOnly;
		}
		
		
		/// <summary>
		/// Tints the editable cell under the cursor and restores the previous one; read-only cells
		/// count as no cell, so they keep their grey. Example: moving from a row's local cell to
		/// its global cell turns the local cell white, tints the global cell and stores it in
		/// _lastSubItem.
		/// </summary>
		private void MouseMove(object sender, MouseEventArgs e)
		{
			ListViewItem.ListViewSubItem newSubItem = null;

		   // Reads the live cursor position, converted to list-view coordinates, instead of using
		   // the event's location.
		   Point cursorPos = _listView.PointToClient(Cursor.Position);
			ListViewItem listItem = _listView.GetItemAt(cursorPos.X, cursorPos.Y);
			if (listItem != null)
			{
				newSubItem = listItem.GetSubItemAt(cursorPos.X, cursorPos.Y);
				if (IsReadOnlySubItem(listItem, newSubItem)) newSubItem = null;
			}
			if (_lastSubItem != null && _lastSubItem != newSubItem )
			{
				if (_lastSubItem.BackColor != subItemBackColor)
					_lastSubItem.BackColor = subItemBackColor;
			}
			if (newSubItem != null && newSubItem != _lastSubItem )
			{
				if (newSubItem.BackColor != Lookup.ColorMouseOverCell)
					 newSubItem.BackColor = Lookup.ColorMouseOverCell;
				_lastSubItem = newSubItem;
			}
			// Leaving all editable cells clears the record, so context commands that need a column
			// then see Invalid.
			if (newSubItem == null) _lastSubItem = null;
		}
		
		/// <summary>
		/// Runs when an in-place editor closes: stores the cell text into the setting, refreshes
		/// the global cell's grey background because its read-only state may change with the new
		/// value, then updates the slave rows.
		/// </summary>
		private void EndEditting(object sender, SubItemEndEditingEventArgs e)
		{
			if (!(e.Item is SettingListItem))
			{
				Gasket.Bug("Editting not using SettingItem???");
				return;
			}
			SettingListItem settingItem = (SettingListItem)e.Item;
			settingItem.OnSubItemEndEditing(this);
			bool isReadOnly = settingItem._setting.IsCellCurrentlyReadOnly(false);
			settingItem.SubItems[(int)GridColumn.GlobalScope].BackColor = isReadOnly ? Lookup.ColorReadOnly : Color.White;
			EnableDisableSlaveItems();
		}
		/// <summary>
		/// Row that keeps a reference to its LocalSetting; sub-item 0 holds the name, 1 the local
		/// text and 2 the global text.
		/// </summary>
		private class SettingListItem : ListViewItem
		{	
			public LocalSetting _setting;
			public SettingListItem(string s, LocalSetting setting) : base (s) 
			{
				_setting = setting;
			}
			/// <summary>
			/// Parses both value cells back into the setting according to type, then recolours
			/// them. For Integer, the marker in the local cell means use global, with -1 passed as
			/// the local value, and the global cell is always parsed into GlobalIntVal. Exceptions
			/// are reported and the recolouring still runs.
			/// </summary>
			public void OnSubItemEndEditing(object sender)
			{
				try
				{
					string localString = SubItems[(int)GridColumn.LocalScope].Text;
					string globalString = SubItems[(int)GridColumn.GlobalScope].Text;
					SettingType type = _setting.Type;

					if (type == SettingType.Int)
					{
						bool useGlobal = AshUtil.StrEqualsCaseSensitive( localString, SettingsGrid.GlobalValStr );
						int localValue = -1;
						if (!useGlobal) AshUtil.GetDecOrHexInt(localString, out localValue );

						int intVal;
						AshUtil.GetDecOrHexInt(globalString, out intVal);
						_setting.GlobalIntVal = intVal;
						_setting.WriteInt(localValue, useGlobal);
					}
					else if (type == SettingType.Text)
					{
						_setting.TextVal = localString;
					}
					else if (type == SettingType.PickList || type == SettingType.Bool || type == SettingType.FileChoices)
					{
						bool useGlobal = AshUtil.StrEqualsCaseSensitive( localString, SettingsGrid.GlobalValStr );
						// A setting whose local cell cannot be enabled always follows the global
						// value.
						if (!_setting.LocalCellEnableAble) useGlobal = true;

						// Options are matched by exact, case-sensitive text, and unmatched text
						// leaves -1. Example: Options {"Off","On"}, local cell holding the marker,
						// global "On": localIndex -1, globalIndex 1, useGlobal true, so
						// GlobalOptionIndex becomes 1 and WriteOption(-1, true) runs.
						int localIndex = -1;
						int globalIndex = -1;
						int listIndex = 0;
						foreach(string s in _setting.Options)
						{
							if (AshUtil.StrEqualsCaseSensitive( localString, s)) 
								localIndex = listIndex;
							if (AshUtil.StrEqualsCaseSensitive( globalString, s)) 
								globalIndex = listIndex;
							listIndex++;
						}
						// The stored global index is kept when the global text matches no option.
						if (globalIndex != -1) _setting.GlobalOptionIndex = globalIndex;
						_setting.WriteOption(localIndex, useGlobal);
					}
					else if (type == SettingType.MultiList || type == SettingType.FontDlg ||
									type == SettingType.FileName || type == SettingType.GtmConfigDlg)
					{}
					else
						Gasket.Bug("Missing type support, OnSubItemEndEditing()");
				}
				catch(Exception ex)	{Gasket.Bug(ex, 0xACB03AA8);}
				SettingsGrid.Highlight(_setting.GetHighlight(true), SubItems[(int)GridColumn.LocalScope]);
				SettingsGrid.Highlight(_setting.GetHighlight(false), SubItems[(int)GridColumn.GlobalScope]);
			}
		}

		/// <summary>
		/// Values equal the SubItems indices of the three columns; Invalid marks no column.
		/// </summary>
		private enum GridColumn
		{
			Name		= 0,
			LocalScope	= 1,
			GlobalScope	= 2,
			Invalid	= -1
		}
		private void CloseToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			TabPageMgr.CloseOneTab(_tabPage); 
		}

		/// <summary>
		/// Runs each command in check mode (IsDo.No) and shows only those that would succeed for
		/// the selected row and hovered cell.
		/// </summary>
		private void SettingsWindowPopupMenu_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				DevTool.TabPageInfo._form.useGlobalValueToolStripMenuItem.Visible = 
					UseGlobalValue(IsDo.No) == PASSFAIL.PASS;
				DevTool.TabPageInfo._form.useDefToolStripMenuItem.Visible =
					UseDefaultValue(IsDo.No) == PASSFAIL.PASS;
				DevTool.TabPageInfo._form.doNotUseToolStripMenuItem.Visible =
					DoNotUse(IsDo.No) == PASSFAIL.PASS;
			}
			catch(Exception ex)	{Gasket.Bug(ex, 0x8D6924E2);}
		}

		/// <summary>
		/// Returns focus to the list view after a choice and re-checks which slave rows should be
		/// shown.
		/// </summary>
		private void DropDownClosed(object sender, System.EventArgs e)
		{
			_listView.Focus();
			EnableDisableSlaveItems();
		}

		private void DoNotUse_Click(object sender, System.EventArgs e)
		{
			DoNotUse(IsDo.Yes);
		}

		private void UseGlobalValue_Click(object sender, System.EventArgs e)
		{
			UseGlobalValue(IsDo.Yes);
		}

		private void UseDefaultValue_Click(object sender, System.EventArgs e)
		{
			UseDefaultValue(IsDo.Yes);
		}

		/// <summary>
		/// Resets the local override to follow the global value. It applies only when both cells
		/// can be enabled and the subtype is not FileRead, and it always acts on column 1 whichever
		/// column was hovered. MultiList settings get an empty local list and empty text instead of
		/// the marker.
		/// </summary>
		private PASSFAIL UseGlobalValue(IsDo isDo)
		{
			PASSFAIL passFail = PASSFAIL.FAIL;
			SettingListItem settingItem;
			LocalSetting localSetting;
			SettingType settingType;
			SettingSubType settingSubType;
			GridColumn gridColumn;
			if (GetActiveRowInfo(out settingItem, out localSetting, out settingType, out settingSubType, out gridColumn) == PASSFAIL.PASS)
			{
				if (localSetting.GlobalCellEnableAble && localSetting.LocalCellEnableAble && settingSubType != SettingSubType.FileRead)
				{
					passFail = PASSFAIL.PASS;
					if (isDo == IsDo.Yes)
					{
						if (settingType == SettingType.MultiList)
						{
							settingItem.SubItems[1].Text = "";
							List<string> nll = new List<string>();
							settingItem._setting.SetStringList(true, nll);
						}
						else
						{
							settingItem.SubItems[1].Text = GlobalValStr;
							settingItem._setting.UseGlobal = true;
						}
						settingItem.SubItems[1].ForeColor = Lookup.ColorDefaultText;
						EnableDisableSlaveItems();
					}
				}
			}
			return passFail;
		}
		
		/// <summary>
		/// Resets the hovered scope to the setting's default and shows the default's text. It needs
		/// the hover on the local or global column and excludes FileName settings and the FileRead
		/// subtype. Example: for a PickList with DefaultOptionIndex 2 the cell shows Options[2].
		/// </summary>
		private PASSFAIL UseDefaultValue(IsDo isDo)
		{
			PASSFAIL passFail = PASSFAIL.FAIL;
			SettingListItem settingItem;
			LocalSetting localSetting;
			SettingType settingType;
			SettingSubType settingSubType;
			GridColumn gridColumn;
			if (GetActiveRowInfo(out settingItem, out localSetting, out settingType, out settingSubType, out gridColumn) == PASSFAIL.PASS)
			{
				if (settingSubType != SettingSubType.FileRead &&
					(gridColumn == GridColumn.LocalScope || gridColumn == GridColumn.GlobalScope) &&
					 settingType != SettingType.FileName )
				{
					int subItemIndex = (int)gridColumn;
					bool isLocal = gridColumn == GridColumn.LocalScope;
					passFail = PASSFAIL.PASS;
					if (isDo == IsDo.Yes)
					{
						settingItem._setting.UseDefault(isLocal);
						if (settingType == SettingType.Int)
						{
							int defaultInt = settingItem._setting.DefaultIntVal;
							settingItem.SubItems[subItemIndex].Text = defaultInt.ToString();
						}
						else if (settingType == SettingType.Text)
						{
							settingItem.SubItems[subItemIndex].Text = "";
						}
						else if (settingType == SettingType.PickList || settingType == SettingType.Bool ||
							settingType == SettingType.FileChoices)
						{
							int index = settingItem._setting.DefaultOptionIndex;
							string s = settingItem._setting.Options[index];
							settingItem.SubItems[subItemIndex].Text = s;
						}
						else if (settingType == SettingType.MultiList)
						{
							settingItem.SubItems[subItemIndex].Text = "";
						}
						else
						{
							Gasket.Bug("Missing support for setting type, MenuClick();"  );
						}
						settingItem.SubItems[subItemIndex].ForeColor = Lookup.ColorDefaultText;
						EnableDisableSlaveItems();
					}
				}
			}
			return passFail;
		}

		/// <summary>
		/// Offered only for FileChoices settings whose options contain the exact text "Do not use";
		/// applying it writes that option's index as the local choice with use-global off.
		/// </summary>
		private PASSFAIL DoNotUse(IsDo isDo)
		{
			PASSFAIL passFail = PASSFAIL.FAIL;
			SettingListItem settingItem;
			LocalSetting localSetting;
			SettingType settingType;
			SettingSubType settingSubType;
			GridColumn gridColumn;
			if (GetActiveRowInfo(out settingItem, out localSetting, out settingType, out settingSubType, out gridColumn) == PASSFAIL.PASS)
			{
				if (localSetting.Options != null)
				{
					int doNotUseOptionIndex = Array.IndexOf(localSetting.Options, "Do not use");
					if (settingType == SettingType.FileChoices && doNotUseOptionIndex >= 0)
					{
						passFail = PASSFAIL.PASS;
						if (isDo == IsDo.Yes)
						{
							localSetting.WriteOption(doNotUseOptionIndex, false);
							EnableDisableSlaveItems();
						}
					}
				}
			}
			return passFail;
		}
		/// <summary>
		/// Gathers the selected row, its setting, type, subtype and the column of the hovered cell.
		/// It passes only with exactly one selected SettingListItem. The column comes from
		/// _lastSubItem, so a hover on no cell, or on a cell of another row, yields Invalid while
		/// the call still passes.
		/// </summary>
		private PASSFAIL GetActiveRowInfo(
			out SettingListItem settingItem, out LocalSetting localSetting, 
			out SettingType settingType, out SettingSubType settingSubType, 
			out GridColumn gridColumn)
		{
			PASSFAIL passFail = PASSFAIL.FAIL;
			settingItem = null;
			localSetting = null;
			settingType = SettingType.Invalid;
			settingSubType = SettingSubType.Invalid;
			gridColumn = GridColumn.Invalid;
			
			try
			{
				ListView.SelectedListViewItemCollection collection = _listView.SelectedItems;
				if (collection != null && collection.Count == 1)
				{
					SettingListItem tmpSettingItem = collection[0] as SettingListItem;
					if (tmpSettingItem != null)
					{
						settingItem = tmpSettingItem;
						localSetting = tmpSettingItem._setting;
						settingType = localSetting.Type;
						settingSubType = localSetting.SubType;
						int activeColumn = tmpSettingItem.SubItems.IndexOf(_lastSubItem);
						switch(activeColumn)
						{
							case 2:		gridColumn = GridColumn.GlobalScope;	break;
							case 1:		gridColumn = GridColumn.LocalScope;		break;
							case 0:		gridColumn = GridColumn.Name;				break;
							default:		gridColumn = GridColumn.Invalid;				break;
						}
						passFail = localSetting != null ? PASSFAIL.PASS : PASSFAIL.FAIL;
					}
				}
			}
			catch(Exception ex)		{Gasket.Bug(ex, 0x83296252);}
			return passFail;
		}
	}
}

/*
 * Edits a working copy of one state's settings and writes them back to the StateGui only when Ok
 * is pressed. The constructor copies the state's conditionals, asynchronous events, aliases and
 * transition destinations into local lists. It then builds two ListViewEx tables with in-place
 * editors and calls the Refresh methods to push those copies into the controls. Checkbox handlers
 * change _condList, and CommonEventConditionalUpdateHandler rebuilds the destination table from
 * it, resetting every destination to the unknown state. The flags _isInitialization and
 * _updatingEventList stop handlers from reacting while the code itself sets control states.
 * OkBtn_Click copies everything back and moves the machine's error-handler role to or from this
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
	public class StateMachineETpuStateDlg : TopDialog
	{
		/// <summary>
		/// The state being edited; its fields are read by the constructor and written only in
		/// OkBtn_Click.
		/// </summary>
		private StateGui _sg;
		/// <summary>
		/// Local copy of the state type; the radio handler keeps _isThread and _isErrorHandler from
		/// both being true.
		/// </summary>
		private bool _isThread;
		private bool _isErrorHandler;
		/// <summary>
		/// Kept sorted by CommonEventConditionalUpdateHandler, and its order sets bit positions:
		/// entry j is bit j of each _transVal value.
		/// </summary>
		private List<Conditional> _condList = new List<Conditional>(); // list of selected conditionals
		private List<Conditional> _asynchEventList = new List<Conditional>(); // list of selected async thread conditionals

		/// <summary>
		/// True only while the constructor runs, so that RefreshStateType setting the radio buttons
		/// does not clear _condList through StateTypeRadioButton_CheckedChanged.
		/// </summary>
		private bool _isInitialization;

		/// <summary>
		/// Indexed by (int)Conditional and copied whole into _sg on Ok, so alias edits for
		/// conditionals no longer listed are still kept.
		/// </summary>
		public string[] _condAliases = new string[(int)Conditional.NumberOfConditional];

		/// <summary>
		/// Static, so every instance of this dialog shares one remembered location and size.
		/// </summary>
		private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

		// TDL and MRL column headers
		private const int COLUMN_CNT = 2;
		private const int COL_0_DEFAULT_WIDTH = 150;
		private const int COL_1_DEFAULT_WIDTH = 150;
		private ColumnHeader[] _tdColumns = new ColumnHeader[COLUMN_CNT];
		private ListViewEx.ListViewEx _tdList;
		private Control[] _tdEditors;
		private ComboBox _tdEdit;

		// Condition alias column headers
		private const int ALIAS_COLUMN_CNT = 2;
		private const int ALIAS_COL_0_DEFAULT_WIDTH = 75;
		private const int ALIAS_COL_1_DEFAULT_WIDTH = 225;
		private ColumnHeader[] _aliasColumns = new ColumnHeader[ALIAS_COLUMN_CNT];
		private ListViewEx.ListViewEx _aliasList;
		private Control[] _aliasEditors;
		private TextBox _aliasEdit;

		/// <summary>
		/// Number of user-defined state conditional checkboxes; state conditionals past this count
		/// get no checkbox.
		/// </summary>
		private const int UDSC_CNT = 4;
		private CheckBox[] _udscControls = new CheckBox[UDSC_CNT];

		/// <summary>
		/// Parallel to _transVal: row i of the destination table pairs conditional bit pattern
		/// _transVal[i] with destination _transDest[i].
		/// </summary>
		private List<State> _transDest = new List<State>();
		private List<int> _transVal = new List<int>();

		/// <summary>
		/// Set while RefreshStateEvents assigns Checked values, so the checkbox handlers return
		/// instead of editing _condList again.
		/// </summary>
		private bool _updatingEventList;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton stateRadioButton;
		private System.Windows.Forms.RadioButton threadRadioButton;
		private System.Windows.Forms.GroupBox stateTypeGroup;
		private System.Windows.Forms.CheckBox hsr1Btn;
		private System.Windows.Forms.CheckBox hsr2Btn;
		private System.Windows.Forms.CheckBox hsr3Btn;
		private System.Windows.Forms.CheckBox hsr4Btn;
		private System.Windows.Forms.CheckBox hsr5Btn;
		private System.Windows.Forms.CheckBox hsr6Btn;
		private System.Windows.Forms.CheckBox hsr7Btn;
		private System.Windows.Forms.CheckBox lsrBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listBox2;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button helpBtn;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox tmefGroupBox;
		private System.Windows.Forms.RadioButton mefEnableRadioButton;
		private System.Windows.Forms.RadioButton mefDisableRadioButton;
		private System.Windows.Forms.RadioButton errorRadioButton;
		private System.Windows.Forms.GroupBox eventGroupBox;
		private System.Windows.Forms.CheckBox lsrCheckBox;
		private System.Windows.Forms.CheckBox mrlbCheckBox;
		private System.Windows.Forms.CheckBox mrlaCheckBox;
		private System.Windows.Forms.CheckBox tdlbCheckBox;
		private System.Windows.Forms.CheckBox tdlaCheckBox;
		private System.Windows.Forms.GroupBox explicitTransitionGroupBox;
		private System.Windows.Forms.CheckBox forceStateCheckBox;
		private System.Windows.Forms.CheckBox jumpStateCheckBox;
		private System.Windows.Forms.GroupBox conditionalGroupBox;
		private System.Windows.Forms.CheckBox udscCheckBox1;
		private System.Windows.Forms.CheckBox fm1CheckBox;
		private System.Windows.Forms.CheckBox fm0CheckBox;
		private System.Windows.Forms.CheckBox udscCheckBox4;
		private System.Windows.Forms.CheckBox udscCheckBox3;
		private System.Windows.Forms.CheckBox udscCheckBox2;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox designNoteTextBox;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label4;

		public StateMachineETpuStateDlg(StateGui sg)
		{
			InitializeComponent();
			SetInitialLocation();

			// Must be set before any control is changed, because setting radio buttons below
			// raises CheckedChanged.
			_isInitialization = true;
			_updatingEventList = false;

			_sg       = sg;
			_isThread = _sg._isThread;
			_isErrorHandler = _sg._isErrorHandler;

			// The two radio buttons are set from one flag so exactly one starts checked.
			mefEnableRadioButton.Checked  =  _sg._matchEnable;
			mefDisableRadioButton.Checked = !_sg._matchEnable;

			// make local copies of all lists so changes are not actually
			// made here in the dialog

			foreach (Conditional c in _sg._conditionals)
			{
				_condList.Add(c);
			}

			foreach (Conditional c in _sg._asynchronousEvents)
			{
				_asynchEventList.Add(c);
			}

			// Copies by index up to the state's array length; the local array is sized by
			// Conditional.NumberOfConditional.
			for(int i=0; i<_sg._condAliases.Length; i++)
			{
				this._condAliases[i] = _sg._condAliases[i];
			}

			nameTextBox.Text = _sg._name;

			// Setup the user-defined state conditionals

			_udscControls[0] = udscCheckBox1;
			_udscControls[1] = udscCheckBox2;
			_udscControls[2] = udscCheckBox3;
			_udscControls[3] = udscCheckBox4;

			// Only a warning: the dialog still opens and shows just the first UDSC_CNT state
			// conditionals.
			if (_sg._sm._stateConditionals.Count > UDSC_CNT)
			{
				MessageBox.Show("This configuration dialog only supports " + UDSC_CNT + " user-defined state state conditionals at this time.  " +
					"Contact Northwind Systems regarding this problem and reduce your state conditional usage.", 
					"User Defined State Conditional Overflow",
					MessageBoxButtons.OK);
			}

			// Fill in the user-define state conditional names

			int k = 0; // index into _udsControls and _sg._sm._stateConditionals

			// Checkbox k takes the k-th machine state conditional name; RefreshStateEvents and
			// UdscCheckBox_CheckedChanged map checkbox k to Conditional.s_cond_a + k.
			foreach (string condName in _sg._sm._stateConditionals)
			{
				if (k >= UDSC_CNT)
				{
					break;
				}

				_udscControls[k].Enabled = true; 
				_udscControls[k++].Text = condName;
			}

			// Checkboxes beyond the machine's state conditional count stay disabled and keep their
			// designer text.
			for(int i=k; i<UDSC_CNT; i++)
			{
				_udscControls[i].Enabled = false; 
			}

			// Make a copy of the state's transition destinations.

			ResetTransitionDestinations();
			      
			// The table was just rebuilt from the copied _condList, then the state's own
			// destinations overwrite it by index; this relies on _sg._transDest having no more
			// entries than the rebuilt list.
			for (int i=0; i<_sg._transDest.Count; i++)
			{
				_transDest[i] = _sg._transDest[i];
			}

			// Setup the _tdList.

			// ComboBox editor

			_tdEdit = new ComboBox();
			// Hidden until ListViewEx starts editing a cell with it.
			this.Controls.Add(_tdEdit);
			_tdEdit.Location = new System.Drawing.Point(330, 73);
			_tdEdit.Name = "tdEdit";
			_tdEdit.Size = new System.Drawing.Size(150, 20);
			_tdEdit.TabIndex = 0;
			_tdEdit.Visible = false;
			_tdEdit.DropDownHeight = 200;

			// List View with before- and after-editing event handlers

			_tdList = new ListViewEx.ListViewEx();

			// Column 0 shows the conditional bit patterns and column 1 the destination state name.
			_tdColumns[0] = new System.Windows.Forms.ColumnHeader();
			_tdColumns[1] = new System.Windows.Forms.ColumnHeader();

			ColumnHeader[] tdc = new ColumnHeader[COLUMN_CNT];

			for (int i=0; i<COLUMN_CNT; i++)
			{
				tdc[i] = this._tdColumns[i];
			}

			this._tdList.Columns.AddRange(tdc);

			this._tdList.GridLines = true;
			this._tdList.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			// Takes the place of the hidden listBox2 and stretches down to the bottom of the
			// explicit transitions group.
			this._tdList.Location = listBox2.Location;
			this._tdList.Name = "listView1";
			this._tdList.Size = new System.Drawing.Size(listBox2.Size.Width, explicitTransitionGroupBox.Bottom - listBox2.Top);
			this._tdList.TabIndex = 100;
			this._tdList.UseCompatibleStateImageBehavior = false;
			this._tdList.View = System.Windows.Forms.View.Details;

			this.Controls.Add(this._tdList);

			_tdColumns[0].Text  = "";
			_tdColumns[0].Width = COL_0_DEFAULT_WIDTH;

			_tdColumns[1].Text  = "Destination State";
			// Column 1 fills whatever width column 0 leaves.
			_tdColumns[1].Width = _tdList.Size.Width - COL_0_DEFAULT_WIDTH;

			// Clicking starts the editor and end-of-edit writes the chosen state back into
			// _transDest.
			_tdList.SubItemClicked += new ListViewEx.SubItemEventHandler(TdList_SubItemClicked);
			_tdList.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(TdList_SubItemEndEditing);
			
			// Assign editors to columns.
			_tdEditors = new Control[]{_tdEdit, _tdEdit};
			// Both editor slots hold the same ComboBox and are indexed by subitem number, but
			// TdList_SubItemClicked only ever edits column 1.
			_tdList.DoubleClickActivation = false;

			// populate the ComboBox list of state names at the end of the initialization
			// it is used to edit entries within the transition list

			foreach (State st in _sg._sm._stateList)
			{
				// Offers every state of the machine as a destination, followed by the fallback
				// states.
				_tdEdit.Items.Add(st._name);
			}
			// The built-in invalid handler is offered only when the machine has no user-defined
			// invalid handler state.
			if (_sg._sm._userDefinedInvalidHandlerState == null)
			{
				_tdEdit.Items.Add(_sg._sm._invalidHandlerState._name);
			}
			_tdEdit.Items.Add(_sg._sm._unknownState._name);

			// Setup the _aliasList.

			// TextBox editor

			this._aliasEdit = new TextBox();
			// Hidden TextBox reused for every alias cell edit.
			this.Controls.Add(_aliasEdit);
			this._aliasEdit.Location = new System.Drawing.Point(330, 73);
			this._aliasEdit.Name = "aliasEdit";
			this._aliasEdit.Size = new System.Drawing.Size(150, 20);
			this._aliasEdit.TabIndex = 0;
			this._aliasEdit.Visible = false;

			// List View with before- and after-editing event handlers

			_aliasList = new ListViewEx.ListViewEx();

			_aliasColumns[0] = new System.Windows.Forms.ColumnHeader();
			_aliasColumns[1] = new System.Windows.Forms.ColumnHeader();

			ColumnHeader[] aliasc = new ColumnHeader[ALIAS_COLUMN_CNT];

			for (int i=0; i<ALIAS_COLUMN_CNT; i++)
			{
				aliasc[i] = this._aliasColumns[i];
			}

			this._aliasList.Columns.AddRange(aliasc);

			this._aliasList.GridLines = true;
			this._aliasList.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			// Takes the place of the hidden listBox1 and stretches down to the bottom of the
			// conditionals group.
			this._aliasList.Location = listBox1.Location;
			this._aliasList.Name = "listView2";
			this._aliasList.Size = new System.Drawing.Size(listBox1.Size.Width, conditionalGroupBox.Bottom - listBox1.Top);
			this._aliasList.TabIndex = 101;
			this._aliasList.UseCompatibleStateImageBehavior = false;
			this._aliasList.View = System.Windows.Forms.View.Details;

			this.Controls.Add(this._aliasList);

			_aliasColumns[0].Text  = "Default Name";
			_aliasColumns[0].Width = ALIAS_COL_0_DEFAULT_WIDTH;

			_aliasColumns[1].Text  = "User-Defined Alias";
			_aliasColumns[1].Width = _aliasList.Size.Width - ALIAS_COL_0_DEFAULT_WIDTH;

			// Only column 1, the alias, is editable; column 0 is used on end-edit to find the
			// Conditional.
			_aliasList.SubItemClicked += new ListViewEx.SubItemEventHandler(AliasList_SubItemClicked);
			_aliasList.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(AliasList_SubItemEndEditing);
			
			// Assign editors to columns.
			_aliasEditors = new Control[]{_aliasEdit, _aliasEdit};
			_aliasList.DoubleClickActivation = false;

			// Initialize design note
			designNoteTextBox.Text = _sg._comment;

			// Interpret current state values

			RefreshStateType();
			// RefreshStateType runs first because for a thread it empties the transition table and
			// for an error handler it clears the asynchronous events.
			RefreshAsynchEvents();
			RefreshStateEvents();
			RefreshTransitionTable();
			RefreshAliasTable();

			// From here on, radio button changes are user actions and clear the conditional list.
			_isInitialization = false;

			// While a simulation runs, every editing control is disabled and OkBtn_Click applies
			// nothing.
			if (RunMgr.IsSimulationRunning)
			{
				nameTextBox.Enabled = false;
				_tdList.Enabled = false;
				groupBox1.Enabled = false;
				tmefGroupBox.Enabled = false;
				stateRadioButton.Enabled = false;
				threadRadioButton.Enabled = false;
				eventGroupBox.Enabled = false;
				explicitTransitionGroupBox.Enabled = false;
				conditionalGroupBox.Enabled = false;
				designNoteTextBox.Enabled = false;
			}

            nameTextBox.Focus();
            nameTextBox.SelectAll();
		}

		protected override void GetSavedLocatonAndSize(out TopDialog.SavedLocatonAndSize savedLocatonAndSize)
		{
			// Hands the base class the static object so size and position persist across openings.
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		//---------------

		/// <summary>
		/// Copy state type settings to dialog
		/// </summary>
		private void RefreshStateType()
		{
			// Thread: no destination table, match-enable flag editable. Error handler:
			// asynchronous events cleared and their group disabled. Regular state: match-enable
			// flag disabled.
			if (_isThread)
			{
				// as thread
				ResetTransitionDestinations();
				stateRadioButton.Checked = false;
				errorRadioButton.Checked = false;
				threadRadioButton.Checked = true;
				tmefGroupBox.Enabled = true;
				_tdList.Enabled = false;
				groupBox1.Enabled = true;
			}
			else
			{
				if (_isErrorHandler)
				{
					// as error handler
					stateRadioButton.Checked = false; 
					threadRadioButton.Checked = false;
					errorRadioButton.Checked = true;
					tmefGroupBox.Enabled = true;
					_tdList.Enabled = true;
					_asynchEventList.Clear();
					groupBox1.Enabled = false;
					RefreshAsynchEvents();
				}
				else
				{
					// as regular state
					errorRadioButton.Checked = false;
					threadRadioButton.Checked = false;
					stateRadioButton.Checked = true; 
					tmefGroupBox.Enabled = false;
					_tdList.Enabled = true;
					groupBox1.Enabled = true;
				}
			}
			// A machine may have one user-defined error handler, so other states cannot pick Error
			// while one exists; the state that holds the role keeps the option.
			if (_sg._sm.HasUserDefinedErrorHandler() && !_sg._isErrorHandler)
			{
				errorRadioButton.Enabled = false;
			}
			else
			{ 
				errorRadioButton.Enabled = true;
			}				
		}

		/// <summary>
		/// Copy async thread conditional settings to dialog
		/// </summary>
		private void RefreshAsynchEvents()
		{
			// One-way copy: each checkbox mirrors whether its conditional is in _asynchEventList.
			hsr1Btn.Checked = _asynchEventList.Contains(Conditional.hsr_1);
			hsr2Btn.Checked = _asynchEventList.Contains(Conditional.hsr_2);
			hsr3Btn.Checked = _asynchEventList.Contains(Conditional.hsr_3);
			hsr4Btn.Checked = _asynchEventList.Contains(Conditional.hsr_4);
			hsr5Btn.Checked = _asynchEventList.Contains(Conditional.hsr_5);
			hsr6Btn.Checked = _asynchEventList.Contains(Conditional.hsr_6);
			hsr7Btn.Checked = _asynchEventList.Contains(Conditional.hsr_7);
			lsrBtn.Checked  = _asynchEventList.Contains(Conditional.lsr);
		}

		/// <summary>
		/// Copy state conditional settings to dialog
		/// </summary>
		private void RefreshStateEvents()
		{
			// Sorts the conditionals into three kinds: event conditionals, fm and state
			// conditionals, and everything else.
			bool haveEventConditionals = false;
			bool haveOtherConditionals = false;

			// determine status of event and explicit transition controls

			foreach (Conditional c in _condList)
			{
				if (ConditionalTest.IsEventConditional(c))
				{
					haveEventConditionals = true;
				}
				else if (ConditionalTest.IsFmConditional(c) ||
					     ConditionalTest.IsStateConditional(c))
				{
					// none of these conditoinals are used on the eTPU action units
				}
				else // must be a trigger state conditional of some kind
				{
					haveOtherConditionals = true;
				}
			}

			// mark trigger conditionals that are not used on the eTPU action units

			eventGroupBox.Enabled             = !haveOtherConditionals && !_isThread;
			explicitTransitionGroupBox.Enabled = !haveEventConditionals && !_isThread;
			conditionalGroupBox.Enabled = !haveOtherConditionals && !_isThread;

			// update GUI from stored conditional data

			_updatingEventList = true;

            // Setting Checked raises CheckedChanged; the flag set just above makes those handlers
            // return at once.
            if (_condList.Contains(Conditional.tdl_a))  tdlaCheckBox.Checked = true;
            else                             tdlaCheckBox.Checked = false;
                                             
            if (_condList.Contains(Conditional.tdl_b))  tdlbCheckBox.Checked = true;
            else                             tdlbCheckBox.Checked = false;
                                             
            if (_condList.Contains(Conditional.mrl_a))  mrlaCheckBox.Checked = true;
            else                             mrlaCheckBox.Checked = false;
                                             
            if (_condList.Contains(Conditional.mrl_b))  mrlbCheckBox.Checked = true;
            else                             mrlbCheckBox.Checked = false;
                                              
            if (_condList.Contains(Conditional.lsr))    lsrCheckBox.Checked  = true;
            else                             lsrCheckBox.Checked  = false;
                                              
            if (_condList.Contains(Conditional.jump_state))   jumpStateCheckBox.Checked  = true;
            else                             jumpStateCheckBox.Checked  = false;
                                              
            if (_condList.Contains(Conditional.force_state))   forceStateCheckBox.Checked  = true;
            else                             forceStateCheckBox.Checked  = false;
                                              
            if (_condList.Contains(Conditional.fm_0))   fm0CheckBox.Checked  = true;
            else                             fm0CheckBox.Checked  = false;
                                              
            if (_condList.Contains(Conditional.fm_1))   fm1CheckBox.Checked  = true;
            else                             fm1CheckBox.Checked  = false;

			// All state conditional boxes are cleared first so that only those still in _condList
			// end up checked.
			for (int i=0; i<UDSC_CNT; i++)
			{
				_udscControls[i].Checked = false;
			}
                                              
            foreach(Conditional c in _condList)
			{
				if (ConditionalTest.IsStateConditional(c))
				{
					// The offset from s_cond_a picks the checkbox: s_cond_a + 2 checks the third box.
					int n = c - Conditional.s_cond_a;
					_udscControls[n].Checked = true;
				}
			}

			// Checkbox handlers react to user clicks again from here.
			_updatingEventList = false;
		}

		/// <summary>
		/// Copy the transition destination table contents to dialog
		/// </summary>
		private void RefreshTransitionTable()
		{
			// Rebuilds every row from _condList, _transVal and _transDest; nothing is edited here.
			_tdList.Items.Clear();

			_tdColumns[0].Text = "";

			// With no conditionals the table stays empty and the column 0 header blank.
			if (_condList.Count == 0)
			{
				return; // nothing to do
			}

			// Fill in conditional names on TDL_A/MRL_B/MRL_A/TDL_B

			string s = "";

			// The header lists conditional names in _condList order, joined by ", ", matching the
			// bit order of each row.
			foreach(Conditional c in _condList)
			{
				if (s == "")
				{
					s = _sg._sm.GetNameFromConditional(c);
				}
				else
				{
					s = s + ", " + _sg._sm.GetNameFromConditional(c);
				}
			}

			_tdColumns[0].Text = s;

			// Fill in TDL_A/MRL_A/MRL_A/TDL_B transition values and names
                        
			for (int i=0; i<_transDest.Count; i++)
			{
				int v = _transVal[i];
				
				s = "";

				// Shows bit j of v for conditional j: with _condList {tdl_a, mrl_a} and v = 2 the
				// row reads "0, 1", that is tdl_a clear and mrl_a set.
				for (int j=0; j<_condList.Count; j++)
				{					
					string t = ((v & (1 << j)) == 0) ? "0" : "1";
	
					if (j == 0)
					{
						s = t;
					}
					else
					{
						s = s + ", " + t;
					}
				}

				// Rows are added in _transDest order, so a row's index is its index into
				// _transDest and _transVal.
				ListViewItem item = new ListViewItem(s);
				item.SubItems.Add(_transDest[i]._name);
                
				_tdList.Items.Add(item);
			}
		}

		/// <summary>
		/// Copy the conditional and event aliases to the dialog
		/// </summary>
		private void RefreshAliasTable()
		{
			// One row per conditional and then one per asynchronous event; a conditional present
			// in both lists, as lsr can be, appears twice and both rows edit the same alias slot.
			_aliasList.Items.Clear();

			foreach (Conditional c in _condList)
			{
				// Column 0 holds the display name that AliasList_SubItemEndEditing turns back into
				// a Conditional.
				ListViewItem item = new ListViewItem(_sg._sm.GetNameFromConditional(c));
				item.SubItems.Add(this._condAliases[(int)c]);
                
				_aliasList.Items.Add(item);
			}

			foreach (Conditional c in _asynchEventList)
			{
				ListViewItem item = new ListViewItem(_sg._sm.GetNameFromConditional(c));
				item.SubItems.Add(this._condAliases[(int)c]);
               
				_aliasList.Items.Add(item);
			}
		}

		/// <summary>
		/// Set all entries in the transition destination table to unknown state.
		/// </summary>
		private void ResetTransitionDestinations()
		{
			// Every rebuild discards chosen destinations: all rows start at the unknown state, and
			// a thread gets no rows.
			_transDest.Clear();
			_transVal.Clear();

			if (_isThread)
			{
				return;
			}

			// Size and step come from _sg applied to the dialog's own _condList, not the state's
			// saved list.
			int tableSize = _sg.GetJumpTableSize(_condList);
			int tdv       = _sg.GetJumpTableEventVal(_condList);

			for (int i=0; i<tableSize; i++)
			{
				_transDest.Add(_sg._sm.GetUnknownState());

				// generate hex values for 0, 1, 01, 10, etc. binary encodings
				if (tdv != 0)
				{
					// Values skip 0 and every multiple of tdv: with tdv = 4, i = 0 to 6 gives 1,
					// 2, 3, 5, 6, 7 and 9, and with tdv = 2 it gives 1, 3, 5.
					_transVal.Add((Int32)((i/(tdv-1))*tdv + i%(tdv-1) + 1));
				}
				else // no event transitions, just state selectors; one entry available
				{
					_transVal.Add(1);
				}
			}
		}

		// method to perform common operations needed when any of the
		// event conditional changes
		private void CommonEventConditionalUpdateHandler()
		{
			// Sorting comes first because bit positions follow list order; the table must be reset
			// before RefreshTransitionTable reads _transDest and _transVal.
			_condList.Sort();

			RefreshStateEvents();
			ResetTransitionDestinations();
			RefreshTransitionTable();
			RefreshAliasTable();
		}

		//----Event Handlers------------------------------------

		/// <summary>
		/// Implements changes necessary when the state type is selected
		/// </summary>
		private void StateTypeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignored while the constructor sets the initial radio states.
			if  (_isInitialization)
			{
				return; // nothing to do
			}

			// handle the new state type

			if (this.stateRadioButton.Checked)
			{
				this._isThread = false;
				this._isErrorHandler = false;
			}
			else if (this.errorRadioButton.Checked)
			{
				this._isThread = false;
				this._isErrorHandler = true;
			}
			else if (this.threadRadioButton.Checked)
			{
				this._isThread = true;
				this._isErrorHandler = false;
			}

			// Any change of state type drops every selected conditional.
			_condList.Clear();

			RefreshStateType();
			RefreshAsynchEvents();
			RefreshStateEvents();
			RefreshTransitionTable();
			RefreshAliasTable();
		}

		/// <summary>
		/// Implements changes necessary when an asynchronous event conditional is selected
		/// </summary>
		private void ThreadEventRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wired to Click, not CheckedChanged, so RefreshAsynchEvents setting Checked does not
			// call back into this method.
			CheckBox chk = (CheckBox)sender;

			// The checkbox text is taken as a conditional token first and, failing that, as a name
			// the machine knows.
			Conditional c = ConditionalDeToken.FindConditional(chk.Text);
			if (c == Conditional.invalid)
			{
				c = this._sg._sm.GetConditionalFromName(chk.Text);
			}                

			if (chk.Checked)
			{
				_asynchEventList.Add(c);
			}
			else 
			{
				_asynchEventList.Remove(c);
			}

			// Keeps the list sorted so OkBtn_Click stores the events in a fixed order.
			_asynchEventList.Sort();

			RefreshAsynchEvents();
		}

		private void TdList_SubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			// Column 0 shows computed bit patterns, so only the destination column opens the
			// ComboBox.
			if (e.SubItem == 1)
			{
				((ListViewEx.ListViewEx)sender).StartEditing(_tdEditors[e.SubItem], e.Item, e.SubItem);
			}
		}

		private void TdList_SubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			// A cancelled edit leaves _transDest unchanged.
			if (e.Cancel)
			{
				return;
			}

			// Row index equals _transDest index because RefreshTransitionTable adds rows in list
			// order.
			int index = _tdList.Items.IndexOf(e.Item);

			// search for the state to which this row is linked and install that in
			// the local state-destination-table entry
			
			foreach (State sTemp in _sg._smg._sm._stateList)
			{
				if (e.DisplayText == sTemp._name)
				{
					_transDest[index] = sTemp;
					return;
				}
			}

            if (e.DisplayText == _sg._sm._invalidHandlerState._name)
            {
				_transDest[index] = _sg._sm._invalidHandlerState;
				return;
			}

			if (_sg._sm._userDefinedInvalidHandlerState != null && 
				e.DisplayText == _sg._sm._userDefinedInvalidHandlerState._name)
			{
				_transDest[index] = _sg._sm._userDefinedInvalidHandlerState;
				return;
			}

			// Text that matches none of these, including typed text, falls back to the unknown
			// state.
			_transDest[index] = _sg._sm.GetUnknownState();
		}

		/// <summary>
		/// Implements changes necessary when a listview entry is clicked
		/// </summary>
		private void AliasList_SubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			// Only the alias column opens the TextBox editor.
			if (e.SubItem == 1)
			{
				((ListViewEx.ListViewEx)sender).StartEditing(_aliasEditors[e.SubItem], e.Item, e.SubItem);
			}
		}

		/// <summary>
		/// Implements changes necessary when a listview entry is changed.
		/// Stores the new value in the _condAliases array of strings.
		/// </summary>
		private void AliasList_SubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			if (e.Cancel)
			{
				return;
			}

			// Column 0 text is turned back into a Conditional the same way as in
			// ThreadEventRadioButton_CheckedChanged.
			Conditional c = ConditionalDeToken.FindConditional( e.Item.Text);
			if (c == Conditional.invalid)
			{
				c = this._sg._sm.GetConditionalFromName( e.Item.Text);
			}

			// If the row name matches no conditional the edit is dropped; an empty alias is stored
			// as given.
			if (c != Conditional.invalid)
			{
				this._condAliases[(int)c] = e.DisplayText;
			}
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			// While a simulation runs nothing is written back to the state.
			if (!RunMgr.IsSimulationRunning)
			{
				
                if (!RunMgr.IsEditingCode)
                {
                    RunMgr.StopSimulation(true); // must use a safe stop to preserve the logging history
                    MainForm.Form.UpdateIde();
                }
			    
				// The design note also becomes the state's tooltip text.
				_sg._comment = designNoteTextBox.Text;
				_sg._stateToolTip.SetToolTip(_sg._textBox, _sg._comment);

			    for(int i=0; i<_condAliases.Length; i++)
				{
					_sg._condAliases[i] = this._condAliases[i];
				}
                    
                _sg._isThread = _isThread;

				// Becoming the error handler: every transition aimed at the previous handler,
				// user-defined or built-in, is redirected to this state, which then takes the
				// user-defined role.
				if  (_isErrorHandler)
				{
					if (_sg._sm._userDefinedInvalidHandlerState != null)
					{
						_sg._smg.ChangeAllTransitionDestinations(_sg._sm._userDefinedInvalidHandlerState, _sg);
					}
					else
					{
						_sg._smg.ChangeAllTransitionDestinations(_sg._sm._invalidHandlerState, _sg);
					}
                    _sg._sm._userDefinedInvalidHandlerState = _sg;
                    // An error handler's asynchronous events are replaced by the single
                    // Conditional.invalid entry.
                    _asynchEventList.Clear();
					_asynchEventList.Add(Conditional.invalid);
				}
				else if (_sg._isErrorHandler)
				{
					_sg._smg.ChangeAllTransitionDestinations(_sg, _sg._sm._invalidHandlerState);
					_sg._sm._userDefinedInvalidHandlerState = null;
				}

				_sg._isErrorHandler = _isErrorHandler;
				_sg._matchEnable = mefEnableRadioButton.Checked;
				_sg._name = nameTextBox.Text;
				_sg._textBox.Text = nameTextBox.Text;

                // The state's lists are cleared and refilled rather than replaced, so the state
                // keeps the same list objects.
                _sg._conditionals.Clear();
				foreach (Conditional c in _condList)
				{
					_sg._conditionals.Add(c);
				}

                _sg._asynchronousEvents.Clear();
				_asynchEventList.Sort();

				foreach (Conditional c in _asynchEventList)
				{
					_sg._asynchronousEvents.Add(c);
				}

				// remove asynchronous entry point text box if it is no longer needed
				if (_asynchEventList.Count == 0 && _sg._asynchEntryTextBox != null)
				{
					// With no asynchronous events left, the entry text box is disposed and nulled.
					_sg._asynchEntryTextBox.Dispose();
					_sg._asynchEntryTextBox = null;
				}

				// copy over the states' transition tables to the new ones created
				// on the transDest list and clone to all instances

				_sg.ResetTransitionDestinations();
			      
				// The state rebuilds its own table from its new conditionals, then the dialog's
				// destinations are copied in by index; this needs the rebuilt table to have at
				// least _transDest.Count entries.
				for (int i=0; i<_transDest.Count; i++)
				{
					_sg._transDest[i] = _transDest[i];
				}

				// Runs only after every destination has been copied in.
				_sg.SynchTransitions();

				// Marks the machine as changed once all edits are in place.
				_sg._smg.ChangeDirty(DirtyState.Strong);
                if (!RunMgr.IsEditingCode)
                {
                    RunMgr.StopSimulation(true); // saves log history properly
                    MainForm.Form.UpdateIde();
                }
			}
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			// Nothing was written to _sg before Ok, so closing discards every edit.
			Close();
		}

		private void TdlaCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Returns while RefreshStateEvents is setting checkbox states, so the list is not
			// changed twice.
			if (_updatingEventList)
			{
				return;
			}

			// Each event checkbox adds or removes only its own conditional, then the whole table
			// is rebuilt.
			if (tdlaCheckBox.Checked) _condList.Add(Conditional.tdl_a);
			else                      _condList.Remove(Conditional.tdl_a);

			CommonEventConditionalUpdateHandler();
		}

		private void TdlbCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Same pattern as tdl_a; every change resets all destinations to the unknown state.
			if (tdlbCheckBox.Checked) _condList.Add(Conditional.tdl_b);
			else                      _condList.Remove(Conditional.tdl_b);

			CommonEventConditionalUpdateHandler();
		}

		private void MrlaCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			if (mrlaCheckBox.Checked) _condList.Add(Conditional.mrl_a);
			else                      _condList.Remove(Conditional.mrl_a);

			CommonEventConditionalUpdateHandler();
		}

		private void MrlbCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Same pattern; sorting in the common handler keeps mrl_b's bit position fixed by enum
			// order, whatever the click order.
			if (mrlbCheckBox.Checked) _condList.Add(Conditional.mrl_b);
			else                      _condList.Remove(Conditional.mrl_b);

			CommonEventConditionalUpdateHandler();
		}

		private void LsrCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// This lsr box feeds the destination table; the lsr box among the asynchronous events
			// edits the separate _asynchEventList.
			if (lsrCheckBox.Checked) _condList.Add(Conditional.lsr);
			else                     _condList.Remove(Conditional.lsr);

			CommonEventConditionalUpdateHandler();
		}

		private void JumpStateCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Explicit transitions replace every other conditional, so checking or unchecking
			// jump_state leaves at most that one entry; RefreshStateEvents then unchecks the other
			// boxes under the guard.
			_condList.Clear();

			if (jumpStateCheckBox.Checked) _condList.Add(Conditional.jump_state);

			CommonEventConditionalUpdateHandler();
		}

		private void ForceStateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Clears the list like jump_state, so the two explicit transitions cannot both be
			// selected.
			_condList.Clear();

			if (forceStateCheckBox.Checked) _condList.Add(Conditional.force_state);

			CommonEventConditionalUpdateHandler();
		}

		private void Fm0CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Function mode bits go through the same rebuild path as the events.
			if (fm0CheckBox.Checked) _condList.Add(Conditional.fm_0);
			else                     _condList.Remove(Conditional.fm_0);

			CommonEventConditionalUpdateHandler();
		}

		private void Fm1CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			if (fm1CheckBox.Checked) _condList.Add(Conditional.fm_1);
			else                     _condList.Remove(Conditional.fm_1);

			CommonEventConditionalUpdateHandler();
		}

		private void UdscCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_updatingEventList)
			{
				return;
			}

			// Finds the sender's position in _udscControls, which ties checkbox k to conditional
			// s_cond_a + k.
			int index = 0;
			foreach (CheckBox cb in _udscControls)
			{
				if (cb == sender)
				{
					break;
				}
				++index;
			}

			// A sender that is not one of the four checkboxes is ignored.
			if (index >= UDSC_CNT)
			{
				// should not be here !!!
				return;
			}

			// Relies on the state conditionals being consecutive enum values starting at s_cond_a,
			// the same mapping RefreshStateEvents uses.
			Conditional c = (Conditional.s_cond_a + index);

			if (((CheckBox)sender).Checked)
			{
                _condList.Add(c);
			}
			else 
			{
				_condList.Remove(c);
			}

			CommonEventConditionalUpdateHandler();
		}

		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
			// Opens the help topic for this dialog under the state-machine help entry.
			var helpInfo = MainForm.Form.appMenuHelpeTPUStateMachine;
			string topicFile = "State_Settings_ETPU"; 
			MainForm.Form.OpenHelp2(helpInfo, topicFile, "");
		}

		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateMachineETpuStateDlg));
			this.stateRadioButton = new System.Windows.Forms.RadioButton();
			this.threadRadioButton = new System.Windows.Forms.RadioButton();
			this.stateTypeGroup = new System.Windows.Forms.GroupBox();
			this.errorRadioButton = new System.Windows.Forms.RadioButton();
			this.hsr1Btn = new System.Windows.Forms.CheckBox();
			this.hsr2Btn = new System.Windows.Forms.CheckBox();
			this.hsr3Btn = new System.Windows.Forms.CheckBox();
			this.hsr4Btn = new System.Windows.Forms.CheckBox();
			this.hsr5Btn = new System.Windows.Forms.CheckBox();
			this.hsr6Btn = new System.Windows.Forms.CheckBox();
			this.hsr7Btn = new System.Windows.Forms.CheckBox();
			this.lsrBtn = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.helpBtn = new System.Windows.Forms.Button();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tmefGroupBox = new System.Windows.Forms.GroupBox();
			this.mefDisableRadioButton = new System.Windows.Forms.RadioButton();
			this.mefEnableRadioButton = new System.Windows.Forms.RadioButton();
			this.eventGroupBox = new System.Windows.Forms.GroupBox();
			this.lsrCheckBox = new System.Windows.Forms.CheckBox();
			this.mrlbCheckBox = new System.Windows.Forms.CheckBox();
			this.mrlaCheckBox = new System.Windows.Forms.CheckBox();
			this.tdlbCheckBox = new System.Windows.Forms.CheckBox();
			this.tdlaCheckBox = new System.Windows.Forms.CheckBox();
			this.explicitTransitionGroupBox = new System.Windows.Forms.GroupBox();
			this.forceStateCheckBox = new System.Windows.Forms.CheckBox();
			this.jumpStateCheckBox = new System.Windows.Forms.CheckBox();
			this.conditionalGroupBox = new System.Windows.Forms.GroupBox();
			this.udscCheckBox4 = new System.Windows.Forms.CheckBox();
			this.udscCheckBox3 = new System.Windows.Forms.CheckBox();
			this.udscCheckBox2 = new System.Windows.Forms.CheckBox();
			this.udscCheckBox1 = new System.Windows.Forms.CheckBox();
			this.fm1CheckBox = new System.Windows.Forms.CheckBox();
			this.fm0CheckBox = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.designNoteTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.stateTypeGroup.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tmefGroupBox.SuspendLayout();
			this.eventGroupBox.SuspendLayout();
			this.explicitTransitionGroupBox.SuspendLayout();
			this.conditionalGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// stateRadioButton
			// 
			this.stateRadioButton.AutoSize = true;
			this.stateRadioButton.Location = new System.Drawing.Point(6, 19);
			this.stateRadioButton.Name = "stateRadioButton";
			this.stateRadioButton.Size = new System.Drawing.Size(50, 17);
			this.stateRadioButton.TabIndex = 0;
			this.stateRadioButton.TabStop = true;
			this.stateRadioButton.Text = "State";
			this.toolTip1.SetToolTip(this.stateRadioButton, "Regular state");
			this.stateRadioButton.UseVisualStyleBackColor = true;
			this.stateRadioButton.CheckedChanged += new System.EventHandler(this.StateTypeRadioButton_CheckedChanged);
			// 
			// threadRadioButton
			// 
			this.threadRadioButton.AutoSize = true;
			this.threadRadioButton.Location = new System.Drawing.Point(6, 42);
			this.threadRadioButton.Name = "threadRadioButton";
			this.threadRadioButton.Size = new System.Drawing.Size(59, 17);
			this.threadRadioButton.TabIndex = 1;
			this.threadRadioButton.TabStop = true;
			this.threadRadioButton.Text = "Thread";
			this.toolTip1.SetToolTip(this.threadRadioButton, "Asynchronous thread activated only by an asynchronous event.\r\nGenerally does not" +
        " affect the current state value.");
			this.threadRadioButton.UseVisualStyleBackColor = true;
			this.threadRadioButton.CheckedChanged += new System.EventHandler(this.StateTypeRadioButton_CheckedChanged);
			// 
			// stateTypeGroup
			// 
			this.stateTypeGroup.Controls.Add(this.errorRadioButton);
			this.stateTypeGroup.Controls.Add(this.threadRadioButton);
			this.stateTypeGroup.Controls.Add(this.stateRadioButton);
			this.stateTypeGroup.Location = new System.Drawing.Point(12, 123);
			this.stateTypeGroup.Name = "stateTypeGroup";
			this.stateTypeGroup.Size = new System.Drawing.Size(88, 93);
			this.stateTypeGroup.TabIndex = 2;
			this.stateTypeGroup.TabStop = false;
			this.stateTypeGroup.Text = "State Type";
			// 
			// errorRadioButton
			// 
			this.errorRadioButton.AutoSize = true;
			this.errorRadioButton.Location = new System.Drawing.Point(6, 66);
			this.errorRadioButton.Name = "errorRadioButton";
			this.errorRadioButton.Size = new System.Drawing.Size(47, 17);
			this.errorRadioButton.TabIndex = 2;
			this.errorRadioButton.TabStop = true;
			this.errorRadioButton.Text = "Error";
			this.toolTip1.SetToolTip(this.errorRadioButton, "The state machine error (invalid transition) handling state.\r\nIt handles any inva" +
        "lid transitions detected and any \r\nunassigned asynchonous events.");
			this.errorRadioButton.UseVisualStyleBackColor = true;
			// 
			// hsr1Btn
			// 
			this.hsr1Btn.AutoSize = true;
			this.hsr1Btn.Location = new System.Drawing.Point(6, 19);
			this.hsr1Btn.Name = "hsr1Btn";
			this.hsr1Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr1Btn.TabIndex = 3;
			this.hsr1Btn.Text = "hsr_1";
			this.hsr1Btn.UseVisualStyleBackColor = true;
			this.hsr1Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr2Btn
			// 
			this.hsr2Btn.AutoSize = true;
			this.hsr2Btn.Location = new System.Drawing.Point(63, 19);
			this.hsr2Btn.Name = "hsr2Btn";
			this.hsr2Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr2Btn.TabIndex = 4;
			this.hsr2Btn.Text = "hsr_2";
			this.hsr2Btn.UseVisualStyleBackColor = true;
			this.hsr2Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr3Btn
			// 
			this.hsr3Btn.AutoSize = true;
			this.hsr3Btn.Location = new System.Drawing.Point(120, 19);
			this.hsr3Btn.Name = "hsr3Btn";
			this.hsr3Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr3Btn.TabIndex = 5;
			this.hsr3Btn.Text = "hsr_3";
			this.hsr3Btn.UseVisualStyleBackColor = true;
			this.hsr3Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr4Btn
			// 
			this.hsr4Btn.AutoSize = true;
			this.hsr4Btn.Location = new System.Drawing.Point(177, 19);
			this.hsr4Btn.Name = "hsr4Btn";
			this.hsr4Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr4Btn.TabIndex = 6;
			this.hsr4Btn.Text = "hsr_4";
			this.hsr4Btn.UseVisualStyleBackColor = true;
			this.hsr4Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr5Btn
			// 
			this.hsr5Btn.AutoSize = true;
			this.hsr5Btn.Location = new System.Drawing.Point(234, 19);
			this.hsr5Btn.Name = "hsr5Btn";
			this.hsr5Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr5Btn.TabIndex = 7;
			this.hsr5Btn.Text = "hsr_5";
			this.hsr5Btn.UseVisualStyleBackColor = true;
			this.hsr5Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr6Btn
			// 
			this.hsr6Btn.AutoSize = true;
			this.hsr6Btn.Location = new System.Drawing.Point(291, 19);
			this.hsr6Btn.Name = "hsr6Btn";
			this.hsr6Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr6Btn.TabIndex = 8;
			this.hsr6Btn.Text = "hsr_6";
			this.hsr6Btn.UseVisualStyleBackColor = true;
			this.hsr6Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// hsr7Btn
			// 
			this.hsr7Btn.AutoSize = true;
			this.hsr7Btn.Location = new System.Drawing.Point(348, 19);
			this.hsr7Btn.Name = "hsr7Btn";
			this.hsr7Btn.Size = new System.Drawing.Size(52, 17);
			this.hsr7Btn.TabIndex = 9;
			this.hsr7Btn.Text = "hsr_7";
			this.hsr7Btn.UseVisualStyleBackColor = true;
			this.hsr7Btn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// lsrBtn
			// 
			this.lsrBtn.AutoSize = true;
			this.lsrBtn.Location = new System.Drawing.Point(405, 19);
			this.lsrBtn.Name = "lsrBtn";
			this.lsrBtn.Size = new System.Drawing.Size(36, 17);
			this.lsrBtn.TabIndex = 10;
			this.lsrBtn.Text = "lsr";
			this.lsrBtn.UseVisualStyleBackColor = true;
			this.lsrBtn.Click += new System.EventHandler(this.ThreadEventRadioButton_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(183, 234);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(139, 13);
			this.label2.TabIndex = 13;
			this.label2.Text = "Transition Destination Table";
			this.toolTip1.SetToolTip(this.label2, "Select the destination state for each possible transition conditon combination.");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.hsr1Btn);
			this.groupBox1.Controls.Add(this.hsr2Btn);
			this.groupBox1.Controls.Add(this.hsr3Btn);
			this.groupBox1.Controls.Add(this.hsr4Btn);
			this.groupBox1.Controls.Add(this.lsrBtn);
			this.groupBox1.Controls.Add(this.hsr5Btn);
			this.groupBox1.Controls.Add(this.hsr7Btn);
			this.groupBox1.Controls.Add(this.hsr6Btn);
			this.groupBox1.Location = new System.Drawing.Point(106, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(444, 44);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Asynchronous Events";
			this.toolTip1.SetToolTip(this.groupBox1, "Events that are generally asynchronous to state machine operation.\r\nThe event \'ls" +
        "r\' can be considered a regular state event or asynchronous.");
			// 
			// listBox2
			// 
			this.listBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBox2.Enabled = false;
			this.listBox2.FormattingEnabled = true;
			this.listBox2.Location = new System.Drawing.Point(186, 250);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new System.Drawing.Size(364, 95);
			this.listBox2.TabIndex = 15;
			this.listBox2.Visible = false;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(127, 632);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 16;
			this.okBtn.Text = "Ok";
			this.toolTip1.SetToolTip(this.okBtn, "Close this dialog, saving any changes");
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(244, 632);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 17;
			this.cancelBtn.Text = "Cancel";
			this.toolTip1.SetToolTip(this.cancelBtn, "Close this dialog, discarding any changes");
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// helpBtn
			// 
			this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBtn.Location = new System.Drawing.Point(361, 632);
			this.helpBtn.Name = "helpBtn";
			this.helpBtn.Size = new System.Drawing.Size(75, 23);
			this.helpBtn.TabIndex = 18;
			this.helpBtn.Text = "Help";
			this.toolTip1.SetToolTip(this.helpBtn, "Open the help manual section that covers this dialog");
			this.helpBtn.UseVisualStyleBackColor = true;
			this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// nameTextBox
			// 
			this.nameTextBox.AcceptsReturn = true;
			this.nameTextBox.AcceptsTab = true;
			this.nameTextBox.Location = new System.Drawing.Point(12, 25);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(234, 20);
			this.nameTextBox.TabIndex = 0;
			this.toolTip1.SetToolTip(this.nameTextBox, "State or thread name. Must be a unique and valid C indentifier.");
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 20;
			this.label3.Text = "Name";
			this.toolTip1.SetToolTip(this.label3, "State or thread name. Must be a unique and valid C indentifier.");
			// 
			// tmefGroupBox
			// 
			this.tmefGroupBox.Controls.Add(this.mefDisableRadioButton);
			this.tmefGroupBox.Controls.Add(this.mefEnableRadioButton);
			this.tmefGroupBox.Location = new System.Drawing.Point(106, 123);
			this.tmefGroupBox.Name = "tmefGroupBox";
			this.tmefGroupBox.Size = new System.Drawing.Size(183, 43);
			this.tmefGroupBox.TabIndex = 21;
			this.tmefGroupBox.TabStop = false;
			this.tmefGroupBox.Text = "Thread Match Enable Flag";
			this.toolTip1.SetToolTip(this.tmefGroupBox, "eTPU entry table match enable setting");
			// 
			// mefDisableRadioButton
			// 
			this.mefDisableRadioButton.AutoSize = true;
			this.mefDisableRadioButton.Location = new System.Drawing.Point(94, 20);
			this.mefDisableRadioButton.Name = "mefDisableRadioButton";
			this.mefDisableRadioButton.Size = new System.Drawing.Size(66, 17);
			this.mefDisableRadioButton.TabIndex = 1;
			this.mefDisableRadioButton.TabStop = true;
			this.mefDisableRadioButton.Text = "Disabled";
			this.mefDisableRadioButton.UseVisualStyleBackColor = true;
			// 
			// mefEnableRadioButton
			// 
			this.mefEnableRadioButton.AutoSize = true;
			this.mefEnableRadioButton.Location = new System.Drawing.Point(21, 19);
			this.mefEnableRadioButton.Name = "mefEnableRadioButton";
			this.mefEnableRadioButton.Size = new System.Drawing.Size(64, 17);
			this.mefEnableRadioButton.TabIndex = 0;
			this.mefEnableRadioButton.TabStop = true;
			this.mefEnableRadioButton.Text = "Enabled";
			this.mefEnableRadioButton.UseVisualStyleBackColor = true;
			// 
			// eventGroupBox
			// 
			this.eventGroupBox.Controls.Add(this.lsrCheckBox);
			this.eventGroupBox.Controls.Add(this.mrlbCheckBox);
			this.eventGroupBox.Controls.Add(this.mrlaCheckBox);
			this.eventGroupBox.Controls.Add(this.tdlbCheckBox);
			this.eventGroupBox.Controls.Add(this.tdlaCheckBox);
			this.eventGroupBox.Location = new System.Drawing.Point(12, 234);
			this.eventGroupBox.Name = "eventGroupBox";
			this.eventGroupBox.Size = new System.Drawing.Size(168, 138);
			this.eventGroupBox.TabIndex = 22;
			this.eventGroupBox.TabStop = false;
			this.eventGroupBox.Text = "Events";
			this.toolTip1.SetToolTip(this.eventGroupBox, "State transition events. At least one of these must be selected\r\nunless and expl" +
        "icit transition is used.");
			// 
			// lsrCheckBox
			// 
			this.lsrCheckBox.AutoSize = true;
			this.lsrCheckBox.Location = new System.Drawing.Point(7, 116);
			this.lsrCheckBox.Name = "lsrCheckBox";
			this.lsrCheckBox.Size = new System.Drawing.Size(36, 17);
			this.lsrCheckBox.TabIndex = 4;
			this.lsrCheckBox.Text = "lsr";
			this.toolTip1.SetToolTip(this.lsrCheckBox, "Enable/disable a Link Service Request to be part of the \'Transition Destination T" +
        "able\'.");
			this.lsrCheckBox.UseVisualStyleBackColor = true;
			this.lsrCheckBox.CheckedChanged += new System.EventHandler(this.LsrCheckBox_CheckedChanged);
			// 
			// mrlbCheckBox
			// 
			this.mrlbCheckBox.AutoSize = true;
			this.mrlbCheckBox.Location = new System.Drawing.Point(7, 92);
			this.mrlbCheckBox.Name = "mrlbCheckBox";
			this.mrlbCheckBox.Size = new System.Drawing.Size(51, 17);
			this.mrlbCheckBox.TabIndex = 3;
			this.mrlbCheckBox.Text = "mrl_b";
			this.toolTip1.SetToolTip(this.mrlbCheckBox, "Enable/disable the Match Recognition Latch in Action Unit B (MRL_B) to be part of" +
        " the \'Transition Destination Table\'.");
			this.mrlbCheckBox.UseVisualStyleBackColor = true;
			this.mrlbCheckBox.CheckedChanged += new System.EventHandler(this.MrlbCheckBox_CheckedChanged);
			// 
			// mrlaCheckBox
			// 
			this.mrlaCheckBox.AutoSize = true;
			this.mrlaCheckBox.Location = new System.Drawing.Point(7, 68);
			this.mrlaCheckBox.Name = "mrlaCheckBox";
			this.mrlaCheckBox.Size = new System.Drawing.Size(51, 17);
			this.mrlaCheckBox.TabIndex = 2;
			this.mrlaCheckBox.Text = "mrl_a";
			this.toolTip1.SetToolTip(this.mrlaCheckBox, "Enable/disable the Match Recognition Latch in Action Unit A (MRL_A) to be part of" +
        " the \'Transition Destination Table\'.");
			this.mrlaCheckBox.UseVisualStyleBackColor = true;
			this.mrlaCheckBox.CheckedChanged += new System.EventHandler(this.MrlaCheckBox_CheckedChanged);
			// 
			// tdlbCheckBox
			// 
			this.tdlbCheckBox.AutoSize = true;
			this.tdlbCheckBox.Location = new System.Drawing.Point(7, 44);
			this.tdlbCheckBox.Name = "tdlbCheckBox";
			this.tdlbCheckBox.Size = new System.Drawing.Size(49, 17);
			this.tdlbCheckBox.TabIndex = 1;
			this.tdlbCheckBox.Text = "tdl_b";
			this.toolTip1.SetToolTip(this.tdlbCheckBox, "Enable/disable the Transition Detection Latch in Action Unit B (TDL_B) to be part" +
        " of the \'Transition Destination Table\'.");
			this.tdlbCheckBox.UseVisualStyleBackColor = true;
			this.tdlbCheckBox.CheckedChanged += new System.EventHandler(this.TdlbCheckBox_CheckedChanged);
			// 
			// tdlaCheckBox
			// 
			this.tdlaCheckBox.AutoSize = true;
			this.tdlaCheckBox.Location = new System.Drawing.Point(7, 20);
			this.tdlaCheckBox.Name = "tdlaCheckBox";
			this.tdlaCheckBox.Size = new System.Drawing.Size(49, 17);
			this.tdlaCheckBox.TabIndex = 0;
			this.tdlaCheckBox.Text = "tdl_a";
			this.toolTip1.SetToolTip(this.tdlaCheckBox, "Enable/disable the Transition Detection Latch in Action Unit A (TDL_A) to be part" +
        " of the \'Transition Destination Table\'.");
			this.tdlaCheckBox.UseVisualStyleBackColor = true;
			this.tdlaCheckBox.CheckedChanged += new System.EventHandler(this.TdlaCheckBox_CheckedChanged);
			// 
			// explicitTransitionGroupBox
			// 
			this.explicitTransitionGroupBox.Controls.Add(this.forceStateCheckBox);
			this.explicitTransitionGroupBox.Controls.Add(this.jumpStateCheckBox);
			this.explicitTransitionGroupBox.Location = new System.Drawing.Point(12, 378);
			this.explicitTransitionGroupBox.Name = "explicitTransitionGroupBox";
			this.explicitTransitionGroupBox.Size = new System.Drawing.Size(168, 66);
			this.explicitTransitionGroupBox.TabIndex = 23;
			this.explicitTransitionGroupBox.TabStop = false;
			this.explicitTransitionGroupBox.Text = "Explicit Transitions";
			// 
			// forceStateCheckBox
			// 
			this.forceStateCheckBox.AutoSize = true;
			this.forceStateCheckBox.Location = new System.Drawing.Point(7, 44);
			this.forceStateCheckBox.Name = "forceStateCheckBox";
			this.forceStateCheckBox.Size = new System.Drawing.Size(79, 17);
			this.forceStateCheckBox.TabIndex = 1;
			this.forceStateCheckBox.Text = "force_state";
			this.toolTip1.SetToolTip(this.forceStateCheckBox, resources.GetString("forceStateCheckBox.ToolTip"));
			this.forceStateCheckBox.UseVisualStyleBackColor = true;
			this.forceStateCheckBox.CheckedChanged += new System.EventHandler(this.ForceStateCheckBox_CheckedChanged);
			// 
			// jumpStateCheckBox
			// 
			this.jumpStateCheckBox.AutoSize = true;
			this.jumpStateCheckBox.Location = new System.Drawing.Point(7, 20);
			this.jumpStateCheckBox.Name = "jumpStateCheckBox";
			this.jumpStateCheckBox.Size = new System.Drawing.Size(77, 17);
			this.jumpStateCheckBox.TabIndex = 0;
			this.jumpStateCheckBox.Text = "jump_state";
			this.toolTip1.SetToolTip(this.jumpStateCheckBox, "After the state actions complete, immediately jump to and\r\nexecute the next desti" +
        "nation state. Note the state actions must \r\nnot include a return or call to frag" +
        "ment.");
			this.jumpStateCheckBox.UseVisualStyleBackColor = true;
			this.jumpStateCheckBox.CheckedChanged += new System.EventHandler(this.JumpStateCheckBox_CheckedChanged);
			// 
			// conditionalGroupBox
			// 
			this.conditionalGroupBox.Controls.Add(this.udscCheckBox4);
			this.conditionalGroupBox.Controls.Add(this.udscCheckBox3);
			this.conditionalGroupBox.Controls.Add(this.udscCheckBox2);
			this.conditionalGroupBox.Controls.Add(this.udscCheckBox1);
			this.conditionalGroupBox.Controls.Add(this.fm1CheckBox);
			this.conditionalGroupBox.Controls.Add(this.fm0CheckBox);
			this.conditionalGroupBox.Location = new System.Drawing.Point(12, 450);
			this.conditionalGroupBox.Name = "conditionalGroupBox";
			this.conditionalGroupBox.Size = new System.Drawing.Size(168, 161);
			this.conditionalGroupBox.TabIndex = 24;
			this.conditionalGroupBox.TabStop = false;
			this.conditionalGroupBox.Text = "Conditionals";
			this.toolTip1.SetToolTip(this.conditionalGroupBox, resources.GetString("conditionalGroupBox.ToolTip"));
			// 
			// udscCheckBox4
			// 
			this.udscCheckBox4.AutoSize = true;
			this.udscCheckBox4.Location = new System.Drawing.Point(7, 140);
			this.udscCheckBox4.Name = "udscCheckBox4";
			this.udscCheckBox4.Size = new System.Drawing.Size(61, 17);
			this.udscCheckBox4.TabIndex = 5;
			this.udscCheckBox4.Text = "unused";
			this.udscCheckBox4.UseVisualStyleBackColor = true;
			this.udscCheckBox4.CheckedChanged += new System.EventHandler(this.UdscCheckBox_CheckedChanged);
			// 
			// udscCheckBox3
			// 
			this.udscCheckBox3.AutoSize = true;
			this.udscCheckBox3.Location = new System.Drawing.Point(7, 116);
			this.udscCheckBox3.Name = "udscCheckBox3";
			this.udscCheckBox3.Size = new System.Drawing.Size(61, 17);
			this.udscCheckBox3.TabIndex = 4;
			this.udscCheckBox3.Text = "unused";
			this.udscCheckBox3.UseVisualStyleBackColor = true;
			this.udscCheckBox3.CheckedChanged += new System.EventHandler(this.UdscCheckBox_CheckedChanged);
			// 
			// udscCheckBox2
			// 
			this.udscCheckBox2.AutoSize = true;
			this.udscCheckBox2.Location = new System.Drawing.Point(7, 92);
			this.udscCheckBox2.Name = "udscCheckBox2";
			this.udscCheckBox2.Size = new System.Drawing.Size(61, 17);
			this.udscCheckBox2.TabIndex = 3;
			this.udscCheckBox2.Text = "unused";
			this.udscCheckBox2.UseVisualStyleBackColor = true;
			this.udscCheckBox2.CheckedChanged += new System.EventHandler(this.UdscCheckBox_CheckedChanged);
			// 
			// udscCheckBox1
			// 
			this.udscCheckBox1.AutoSize = true;
			this.udscCheckBox1.Location = new System.Drawing.Point(7, 68);
			this.udscCheckBox1.Name = "udscCheckBox1";
			this.udscCheckBox1.Size = new System.Drawing.Size(61, 17);
			this.udscCheckBox1.TabIndex = 2;
			this.udscCheckBox1.Text = "unused";
			this.udscCheckBox1.UseVisualStyleBackColor = true;
			this.udscCheckBox1.CheckedChanged += new System.EventHandler(this.UdscCheckBox_CheckedChanged);
			// 
			// fm1CheckBox
			// 
			this.fm1CheckBox.AutoSize = true;
			this.fm1CheckBox.Location = new System.Drawing.Point(7, 44);
			this.fm1CheckBox.Name = "fm1CheckBox";
			this.fm1CheckBox.Size = new System.Drawing.Size(49, 17);
			this.fm1CheckBox.TabIndex = 1;
			this.fm1CheckBox.Text = "fm_1";
			this.toolTip1.SetToolTip(this.fm1CheckBox, "Function mode bit 1");
			this.fm1CheckBox.UseVisualStyleBackColor = true;
			this.fm1CheckBox.CheckedChanged += new System.EventHandler(this.Fm1CheckBox_CheckedChanged);
			// 
			// fm0CheckBox
			// 
			this.fm0CheckBox.AutoSize = true;
			this.fm0CheckBox.Location = new System.Drawing.Point(7, 20);
			this.fm0CheckBox.Name = "fm0CheckBox";
			this.fm0CheckBox.Size = new System.Drawing.Size(49, 17);
			this.fm0CheckBox.TabIndex = 0;
			this.fm0CheckBox.Text = "fm_0";
			this.toolTip1.SetToolTip(this.fm0CheckBox, "Function mode bit 0");
			this.fm0CheckBox.UseVisualStyleBackColor = true;
			this.fm0CheckBox.CheckedChanged += new System.EventHandler(this.Fm0CheckBox_CheckedChanged);
			// 
			// designNoteTextBox
			// 
			this.designNoteTextBox.AcceptsReturn = true;
			this.designNoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.designNoteTextBox.Location = new System.Drawing.Point(12, 69);
			this.designNoteTextBox.Multiline = true;
			this.designNoteTextBox.Name = "designNoteTextBox";
			this.designNoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.designNoteTextBox.Size = new System.Drawing.Size(538, 48);
			this.designNoteTextBox.TabIndex = 26;
			this.toolTip1.SetToolTip(this.designNoteTextBox, "Any note entered here is saved as part of the state machine and views as a toolti" +
        "p when the mouse hovers over the state.");
			this.designNoteTextBox.WordWrap = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 13);
			this.label1.TabIndex = 25;
			this.label1.Text = "Design Note";
			this.toolTip1.SetToolTip(this.label1, "Any note entered here is saved as part of the state machine and views as a toolti" +
        "p when the mouse hovers over the state.");
			// 
			// listBox1
			// 
			this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBox1.Enabled = false;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(186, 475);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(364, 134);
			this.listBox1.TabIndex = 27;
			this.listBox1.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(186, 459);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(134, 13);
			this.label4.TabIndex = 28;
			this.label4.Text = "Event / Conditional Aliases";
			// 
			// StateMachineETpuStateDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(562, 677);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.designNoteTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.conditionalGroupBox);
			this.Controls.Add(this.explicitTransitionGroupBox);
			this.Controls.Add(this.eventGroupBox);
			this.Controls.Add(this.tmefGroupBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.helpBtn);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.listBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.stateTypeGroup);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StateMachineETpuStateDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "State Properties";
			this.stateTypeGroup.ResumeLayout(false);
			this.stateTypeGroup.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tmefGroupBox.ResumeLayout(false);
			this.tmefGroupBox.PerformLayout();
			this.eventGroupBox.ResumeLayout(false);
			this.eventGroupBox.PerformLayout();
			this.explicitTransitionGroupBox.ResumeLayout(false);
			this.explicitTransitionGroupBox.PerformLayout();
			this.conditionalGroupBox.ResumeLayout(false);
			this.conditionalGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Drives the waveform tab's interactive controls: the right-click menu, the zoom and scroll
 * buttons, auto-ranging, the time labels and the bookkeeping of waveform names.
 * WaveformWindowPopupMenu_Opening looks at where the mouse is and sets the text, visibility,
 * enabled state and Tag of menu items that live on the main form. The click handlers then act only
 * on those Tags and on which item sent the click, so the opening handler must run before them. The
 * cursor times, the left edge time and the time width are shared fields that the menu, zoom and
 * scroll code change before ScrollHorz, BuildWindow or an invalidate redraws. The displayed and
 * hidden waveform lists back the reordering, the name lists, the clash checks and the analog name
 * lookups.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace DevTool
{
	public partial class WaveformWindow : TabPageInfo
	{
		#region ContextMenuStrip Opening
		/// <summary>
		/// Sets up the shared popup menu for the current mouse position. Each item's Tag records
		/// the action that HandleTextTimeMenuClick, HandleMoveWaveformMenuClick or
		/// HandleOptionsMenuClick will carry out, so a click acts on the state captured here.
		/// </summary>
		public void WaveformWindowPopupMenu_Opening(object sender, CancelEventArgs e)
		{
			// Step 1: determine if the mouse is inside the WaveformWindow
			Point mousePnt = _tabPage.PointToClient(Cursor.Position);
			// No popup is shown over the scope rectangle itself. Cancelling returns before any
			// menu item has been changed.
			if (_scopeRect.Contains(mousePnt))
			{
				e.Cancel = true;
				return;		// no need to invalidate, we haven't touched anythng .. yet.
			} else {
				ContextMenuStrip popupMenu = sender as ContextMenuStrip;
				if (popupMenu != null)
				{
					// Supplies the item names, tooltips and enabled flags for the left, context
					// and right entries that are used when they become "run to" actions.
					GetLeftContextRght (out string lftPopupName, out string ctxPopupName, 
					                    out string rhtPopupName, out string lftToolTip, 
					                    out string ctxToolTip,   out string rhtToolTip,
					                    out bool isLftEnabled,   out bool isCtxEnabled);

					// Step 2: Get some other stuff needed for the popup
					WaveformWindow.MOUSE_PROXIMITY proximity = GetProximity (mousePnt, out WaveformWindowButton proximityWaveform, out BrateRen.U96 nuggetTime);

					// Only in the config area are the config-dialog, equalize and turn-off items
					// shown; auto-scroll is shown everywhere else.
					bool isCfgArea            = IsInWaveformCfgArea (proximity);
					// Up covers only the left and right cursor labels. Dn adds the context and
					// current time labels, so Up is always a subset of Dn. The delta label is in
					// neither, so the cursor items stay hidden there even though it maps to
					// MoveToDeltaCursor below.
					bool isMouseOnTimeTextUp  = (proximity == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME || proximity == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME);
					bool isMouseOnTimeTextDn = (isMouseOnTimeTextUp || proximity == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT || proximity == MOUSE_PROXIMITY.TEXT_CURRENT_TIME);

					// Maps the time label under the mouse to the "move" action that the cursor
					// items carry when they are not turned into "run" actions. Any other position
					// gives Unknown.
					WaveformMenuAction moveToAction = (proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME	 ) ? WaveformMenuAction.MoveToLeftCursor :
													 ((proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME	 ) ? WaveformMenuAction.MoveToRightCursor :
													 ((proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT		 ) ? WaveformMenuAction.MoveToContextCursor :
													 ((proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_DELTA_TIME				 ) ? WaveformMenuAction.MoveToDeltaCursor :
													 ((proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME			 ) ? WaveformMenuAction.MoveToCurrentTime :
																																	 WaveformMenuAction.Unknown))));
					// Only on the Current Time label do all four cursor items become "run to"
					// actions and the delta item appear.
					bool isGotoDeltaTime = proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME;

					// Step 3: Fixup some stuff .. mostly in the popup menu
					TabPageInfo._form.currentCursorPopupMenuItem.Visible	= isMouseOnTimeTextDn;
					// Current, left and right items all share isLftEnabled; only the context item
					// has its own flag.
					TabPageInfo._form.currentCursorPopupMenuItem.Enabled	= isLftEnabled;
					TabPageInfo._form.currentCursorPopupMenuItem.Text		= (isGotoDeltaTime ? "Reset and Re-Run to Current Time" : "Move to Current Time");
					TabPageInfo._form.currentCursorPopupMenuItem.ToolTipText = TabPageInfo._form.currentCursorPopupMenuItem.Text;
					// Example: on the Left Cursor label isGotoDeltaTime is false, so this item
					// keeps the tag MoveToLeftCursor. Picking it later moves the left cursor to
					// the current time.
					TabPageInfo._form.currentCursorPopupMenuItem.Tag		= (isGotoDeltaTime ? WaveformMenuAction.RunToCurrentTime : moveToAction);

					// The item that matches the label under the mouse, or every item on the
					// Current Time label, becomes a run action with the name from
					// GetLeftContextRght. The other items keep the shared move action.
					bool isMoveToLeftCursor = (isGotoDeltaTime || proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME);
					TabPageInfo._form.leftCursorPopupMenuItem.Visible	= isMouseOnTimeTextDn;
					TabPageInfo._form.leftCursorPopupMenuItem.Enabled	= isLftEnabled;
					TabPageInfo._form.leftCursorPopupMenuItem.Text		= (isMoveToLeftCursor ? lftPopupName : "Move to Left Cursor");
					TabPageInfo._form.leftCursorPopupMenuItem.ToolTipText = lftToolTip;
					// On the Left Cursor label this item gets RunToLeftCursor, while the current,
					// context and right items all carry MoveToLeftCursor and differ only by
					// sender.
					TabPageInfo._form.leftCursorPopupMenuItem.Tag		= (isMoveToLeftCursor ? WaveformMenuAction.RunToLeftCursor  : moveToAction);

					// Follows the same pattern as the left item, keyed on the context time label.
					bool isMoveToContextCursor = (isGotoDeltaTime || proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT);
					TabPageInfo._form.contextCursorPopupMenuItem.Visible		= isMouseOnTimeTextDn;
					TabPageInfo._form.contextCursorPopupMenuItem.Enabled		= isCtxEnabled;
					TabPageInfo._form.contextCursorPopupMenuItem.Text			= (isMoveToContextCursor ? ctxPopupName : "Move to Context Time");
					TabPageInfo._form.contextCursorPopupMenuItem.ToolTipText	= ctxToolTip;
					TabPageInfo._form.contextCursorPopupMenuItem.Tag			= (isMoveToContextCursor ? WaveformMenuAction.RunToContextCursor  : moveToAction);

					// Follows the same pattern as the left item, keyed on the right cursor time
					// label.
					bool isMoveToRightCursor = (isGotoDeltaTime || proximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME);
					TabPageInfo._form.rightCursorPopupMenuItem.Visible		= isMouseOnTimeTextDn;
					TabPageInfo._form.rightCursorPopupMenuItem.Enabled		= isLftEnabled;
					TabPageInfo._form.rightCursorPopupMenuItem.Text			= (isMoveToRightCursor ? rhtPopupName : "Move to Right Cursor");
					TabPageInfo._form.rightCursorPopupMenuItem.ToolTipText	= TabPageInfo._form.rightCursorPopupMenuItem.Text;
					TabPageInfo._form.rightCursorPopupMenuItem.Tag			= (isMoveToRightCursor ? WaveformMenuAction.RunToRightCursor : moveToAction);
					 
					TabPageInfo._form.deltaCursorPopupMenuItem.Visible		= isGotoDeltaTime;
					// The delta item is enabled only when the right cursor is strictly later than
					// the left, so the run target current + right - left lies ahead of the current
					// time.
					TabPageInfo._form.deltaCursorPopupMenuItem.Enabled		= isLftEnabled && (_rhtCursorTime > _lftCursorTime);
					TabPageInfo._form.deltaCursorPopupMenuItem.Text			= "Run Forward by Delta Time";
					TabPageInfo._form.deltaCursorPopupMenuItem.ToolTipText	= "Run forward by time difference of the left and right vertical cursors.";
					TabPageInfo._form.deltaCursorPopupMenuItem.Tag			= WaveformMenuAction.RunToDeltaCursor;

					TabPageInfo._form.centerAlignPopupMenuItem.Visible		= isMouseOnTimeTextUp;
					TabPageInfo._form.centerAlignPopupMenuItem.Text			= "Center Between Left/Right Cursors";
					TabPageInfo._form.centerAlignPopupMenuItem.ToolTipText	= "Center align halfway between the left and right vertical cursors";
					// Stores the proximity as a boxed nullable; HandleOptionsMenuClick reads it
					// back with "as" to decide which cursor moves to the midpoint.
					TabPageInfo._form.centerAlignPopupMenuItem.Tag			= new WaveformWindow.MOUSE_PROXIMITY?(proximity);

					// Refreshes the auto-range items' enabled state before the menu is shown.
					EnableDisableAllAutoRangeButtons ();
					TabPageInfo._form.openWaveformCfgDlgPopupMenuItem.Visible	= isCfgArea;
					TabPageInfo._form.equalizeHeightsPopupMenuItem.Visible		= isCfgArea;
					TabPageInfo._form.turnWaveformOffPopupMenuItem.Visible		= isCfgArea;
					TabPageInfo._form.enableDisableAutoScrollPopupMenuItem.Visible = !isCfgArea;

					// Turning off needs a waveform near the mouse that is not already off.
					TabPageInfo._form.turnWaveformOffPopupMenuItem.Enabled		= (proximityWaveform != null) && (!proximityWaveform.IsOff);
					// The tooltip describes the selected waveform, picked by _selWaveformIndex,
					// not the waveform near the mouse.
					WaveformWindowButton selWaveform = _displayedWaveforms[_selWaveformIndex];
					string tt = "Turn the selected waveform off";
					if (selWaveform.IsVariable)
					{
						tt += " (note: the variable will still be stored .. turn off from one of the variable windows)";
					}
					TabPageInfo._form.turnWaveformOffPopupMenuItem.ToolTipText = tt;
					EnableDisableAllAutoRangeButtons ();

					// The reorder submenu appears only over a waveform's control button or control
					// area.
					bool isCtrlArea = (proximity == WaveformWindow.MOUSE_PROXIMITY.CTRL_BUTTON || proximity == WaveformWindow.MOUSE_PROXIMITY.CTRL_AREA);
					TabPageInfo._form.moveToToolStripMenuItem.Visible = isCtrlArea;
					if (isCtrlArea)
					{
						// GetLastOnWaveformIndex returns -1 when every waveform is off. In that
						// case the bottom tag is -1, the same as the top tag.
						int lastOnWaveformIndex = GetLastOnWaveformIndex ();
						// A tag of -1 means "below index -1": MoveWaveform takes it to slot 0.
						TabPageInfo._form.moveToTopPopupMenuItem.Tag = -1;
						TabPageInfo._form.moveToBottomPopupMenuItem.Tag = lastOnWaveformIndex;
						// Walks the submenu; entries whose Tag is not an int, such as separators
						// or untagged items, are left untouched.
						foreach (object item in MainForm.Form.moveToToolStripMenuItem.DropDownItems)
						{
							ToolStripMenuItem menuItem = item as ToolStripMenuItem;
							if (menuItem != null)
							{
								bool isTopOrBottom = ((menuItem == TabPageInfo._form.moveToTopPopupMenuItem) ||
													  (menuItem == TabPageInfo._form.moveToBottomPopupMenuItem));
								if (menuItem.Tag is int)
								{
									int pos = (int)menuItem.Tag;
									// Entries are handled only when MinMaxInt returns pos
									// unchanged for the bounds -1 and Length-1, so the indexing
									// below stays within the array.
									if (pos == AshUtil.MinMaxInt (-1, pos, _displayedWaveforms.Length - 1))
									{
										// Slots after the last waveform that is on are hidden, so
										// a waveform can't be moved among the trailing off
										// entries.
										menuItem.Visible = (pos <= lastOnWaveformIndex);
										// A dry run (IsDo.No) only checks the iteration count, so
										// entries that would not move anything are greyed out.
										menuItem.Enabled = MoveWaveform (pos, IsDo.No) == PASSFAIL.PASS;
										// Top and bottom keep their fixed text; skipping them also
										// keeps the Top tag of -1 from being used as an array
										// index.
										if (!isTopOrBottom)
										{
											WaveformWindowButton findWaveform = _displayedWaveforms[pos];
											menuItem.Text = "Below " + findWaveform.Text;
											menuItem.ToolTipText = "Move waveform  '" + selWaveform.Text + "'  below waveform " + findWaveform.Text + "'";
										}
									}
								}
							}
						}
					}

					// Runs last, after all visibility changes, so separators left next to hidden
					// items are tidied.
					MenuUtility.CleanupPopupMenuSeparators (popupMenu);
				}
			}
		}

		/// <summary>
		/// This user has positioned their mouse over one of three (3) time labels, right click and selected an action
		///   selecting one of the following:
		///  1) Move to Left  cursor .. go to and bind the LEFT  Cursor to the specified time point
		///  2) Move to Right cursor .. go to and bind the RIGHT Cursor to the specified time point
		///  3) Move to Context cursor .. go to the specified time point
		///  4) Run to Delt time ..
		///     Left Cursor 1234 .. right cursor 3478 .. run to current + 3478 - 1234
		///  5) Run to Current time ..
		///     Run to the current time ignoring cursors completely.
		/// </summary>
		private void HandleTextTimeMenuClick(object sender, EventArgs e)
		{
			// Any exception is reported through Gasket.Bug with a fixed code rather than escaping
			// the click event.
			try
			{
				ToolStripMenuItem item = sender as ToolStripMenuItem;
				if (item != null)
				{
					{
						// Items whose Tag is not a WaveformMenuAction, such as the centre-align
						// item with its proximity tag, do nothing here.
						if (item.Tag is WaveformMenuAction)
						{
							WaveformMenuAction action = (WaveformMenuAction)item.Tag;

							// Step 1: Get all times
							BrateRen.U96 curTime;
							// The current time is read up front because both the delta and
							// current-time targets are built from it.
							Gasket.GetCurrentTime (out curTime);

							BrateRen.U96 runToTime = new BrateRen.U96 ();
							// The target time is chosen by sender first, so a shared move action
							// takes its time from the item clicked. Example: on the Left Cursor
							// label, the right item carries MoveToLeftCursor, gets _rhtCursorTime
							// here, and below moves the left cursor to the right cursor's time.
							if (sender == TabPageInfo._form.leftCursorPopupMenuItem || action == WaveformMenuAction.RunToLeftCursor)
							{
								runToTime = _lftCursorTime;
							}
							else if (sender == TabPageInfo._form.contextCursorPopupMenuItem || action == WaveformMenuAction.RunToContextCursor)
							{
								TabPageMgr.GetContextTime (out runToTime);
							}
							else if (sender == TabPageInfo._form.rightCursorPopupMenuItem || action == WaveformMenuAction.RunToRightCursor)
							{
								runToTime = _rhtCursorTime;
							}
							else if (sender == TabPageInfo._form.deltaCursorPopupMenuItem || action == WaveformMenuAction.RunToDeltaCursor)
							{
								// Evaluated left to right: the right cursor is added to the
								// current time before the left cursor is subtracted. Example:
								// current 10,000, left 1,234, right 3,478 gives 12,244.
								runToTime = curTime + _rhtCursorTime - _lftCursorTime;
							}
							else if (sender == TabPageInfo._form.currentCursorPopupMenuItem || action == WaveformMenuAction.RunToCurrentTime)
							{
								runToTime = curTime;
							}
							else
							{
								// With no matching sender, runToTime keeps its freshly constructed
								// value, and the steps below still run.
								Gasket.Bug ("Missing sender handler, HandleTextTimeMenuClick()");
							}

							// Move actions set a cursor without running. The context move goes
							// through TabPageMgr and also makes the context cursor the selected
							// one.
							if (action == WaveformMenuAction.MoveToRightCursor)
							{
								SetVerticalCursorToTimeAndUnswazzle(runToTime, VerticalCursor.Right);
							}
							else if (action == WaveformMenuAction.MoveToLeftCursor)
							{
								SetVerticalCursorToTimeAndUnswazzle (runToTime, VerticalCursor.Left);
							}
							else if (action == WaveformMenuAction.MoveToContextCursor)
							{
								TabPageMgr.ChangeContext (this, runToTime, null);
								_selVerticalCursor = VerticalCursor.Context;
							}

							// Every run action jumps through DoGotoTime with the chosen time.
							// Other actions only need a repaint, and Update makes it happen at
							// once instead of waiting for the message queue.
							if (action == WaveformMenuAction.RunToLeftCursor		||
								action == WaveformMenuAction.RunToContextCursor     ||   
							    action == WaveformMenuAction.RunToRightCursor       ||   
							    action == WaveformMenuAction.RunToDeltaCursor       ||   
							    action == WaveformMenuAction.RunToCurrentTime)
							{
								DoGotoTime (runToTime);
							}
							else
							{
								_tabPage.Invalidate();
								_tabPage.Update();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Gasket.Bug (ex, 0x9F509BE0);
			}
		}

		/// <summary>
		/// This user has right clicked on a waveform and selected:
		///  o options
		///  o CTRL_ area (up/down)
		///  o some other option related to menu/context button activation
		/// </summary>
		private void HandleOptionsMenuClick(object sender, EventArgs e)
		{
			// Right Click on the Config Area
			if (sender == TabPageInfo._form.openWaveformCfgDlgPopupMenuItem)
			{
				// The config item passes the selected waveform, not the one under the mouse, to
				// PostReOrder.
				WaveformWindowButton waveform = _displayedWaveforms [_selWaveformIndex];
				bool disableColorKludge = false;
				PostReOrder (waveform, disableColorKludge);
			}
			else if (sender == TabPageInfo._form.zoomTimeInToolStripMenuItem)           
			{ 
				EvZoomTimeInBtnHit(); 
			}
			else if (sender == TabPageInfo._form.zoomTimeOutToolStripMenuItem)          
			{ 
				EvZoomTimeOutBtnHit(); 
			}
			else if (sender == TabPageInfo._form.zoomTimeCursorsToolStripMenuItem)
			{ 
				EvZoomCursorsBtnHit(); 
			}
			else if (sender == TabPageInfo._form.autoMinMaxViewPopupMenuItem)           
			{ 
				// Popup and toolbar versions of each auto-range choice lead to the same AutoMinMax
				// call.
				AutoMinMax(AUTO_MIN_MAX.VIEW);
			}
			else if (sender == TabPageInfo._form.autoMinMaxViewToolStripMenuItem)       
			{ 
				AutoMinMax(AUTO_MIN_MAX.VIEW);             
			}
			else if (sender == TabPageInfo._form.autoMinMaxCursorsPopupMenuItem)        
			{ 
				AutoMinMax(AUTO_MIN_MAX.VERTICAL_CURSORS); 
			}
			else if (sender == TabPageInfo._form.autoMinMaxCursorsToolStripMenuItem)    
			{
				AutoMinMax(AUTO_MIN_MAX.VERTICAL_CURSORS); 
			}
			else if (sender == TabPageInfo._form.autoMinMaxBufferPopupMenuItem)         
			{
				AutoMinMax(AUTO_MIN_MAX.BUFFER);           
			}
			else if (sender == TabPageInfo._form.autoMinMaxBufferToolStripMenuItem)     
			{ 
				AutoMinMax(AUTO_MIN_MAX.BUFFER);           
			}
			else if (sender == TabPageInfo._form.equalizeHeightsPopupMenuItem)          
			{ 
				EqualizeWaveformHeights(); 
			}
			else if (sender == TabPageInfo._form.turnWaveformOffPopupMenuItem)          
			{ 
				TurnSelectedWaveformOff(); 
			}
			else if (sender == TabPageInfo._form.centerAlignPopupMenuItem)
			{
				// The midpoint is taken by adding both cursor times and then halving. Example:
				// left 1,000 and right 3,000 give 2,000.
				BrateRen.U96 diffTime = (_lftCursorTime + _rhtCursorTime);
				diffTime /= 2;

				// Only a tag from the Left Cursor label moves the left cursor. Any other
				// proximity, or a tag that isn't a proximity, moves the right cursor instead.
				WaveformWindow.MOUSE_PROXIMITY? alignProximity = TabPageInfo._form.centerAlignPopupMenuItem.Tag as WaveformWindow.MOUSE_PROXIMITY?;
				if (alignProximity == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME)
				{
					_lftCursorTime = diffTime;
				}
				else
				{
					_rhtCursorTime = diffTime;
				}
				_tabPage.Invalidate();
			}
			else if (sender == TabPageInfo._form.enableDisableAutoScrollPopupMenuItem) 
			{
				// Flips the auto-scroll checkbox, which then carries the new state.
				_autoScrollCheckBox.Checked = !_autoScrollCheckBox.Checked;
			}
			else if (sender == TabPageInfo._form.activateLeftCursorToolStripMenuItem) 
			{
				EvLftRhtFieldKey(true);
			}
			else if (sender == TabPageInfo._form.activateRightCursorToolStripMenuItem) 
			{
				EvLftRhtFieldKey(false);
			}
			else if (sender == TabPageInfo._form.selectAboveToolStripMenuItem) 
			{
				EvMoveSelectionUpDn(true);
			}
			else if (sender == TabPageInfo._form.selectBelowWaveformToolStripMenuItem) 
			{
				EvMoveSelectionUpDn(false);
			}
			else if (sender == TabPageInfo._form.moveWaveformUpToolStripMenuItem1) 
			{
				EvMoveWaveformUpDn(true);
			}
			else if (sender == TabPageInfo._form.moveWaveformDownToolStripMenuItem1) 
			{
				EvMoveWaveformUpDn(false);
			}
			else if (sender == TabPageInfo._form.snapToEarlierToolStripMenuItem) 
			{
				EvLftRhtKey(SnapDir.Left);
			}
			else if (sender == TabPageInfo._form.snapToLaterToolStripMenuItem) 
			{
				EvLftRhtKey(SnapDir.Right);
			}
			else
			{
				// Reached only by a sender not listed above.
				Gasket.Bug ("Unknown Menu Click Source,HandleOptionsMenuClick()");
			}
			// Focus returns to the tab page after every option so its keyboard handling keeps
			// working.
			_tabPage.Focus ();
		}

		/// <summary>
		/// Get the index of the last waveform which is *not* off
		/// </summary>
		/// <returns>The on waveform index.</returns>
		private int GetLastOnWaveformIndex()
		{
			// Stays -1 when every waveform is off. Example: on, off, on, off gives 2, the last
			// index that is on.
			int onWaveformIndex = -1;
			int index = 0;
			foreach (WaveformWindowButton wfwb in _displayedWaveforms)
			{
				if (!wfwb.IsOff) { onWaveformIndex = index; }
				index++;
			}
			return onWaveformIndex;
		}

		/// <summary>
		/// Move the selected waveform below the waveform whose index is held in the menu item's tag.
		/// </summary>
		private void HandleMoveWaveformMenuClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				if (item.Tag is int)
				{
					int index = (int)item.Tag;
					// The returned status is not checked; the opening handler has already greyed
					// out entries whose dry run fails.
					MoveWaveform (index, IsDo.Yes);
				}
			}
		}

		/// <summary>
		/// Checks to see if a move is possible .. otherwise does the move
		/// </summary>
		/// <returns>PASS = can be done, FAIL = can't do it.</returns>
		/// <param name="moveBelowIndex">Move below index.</param>
		/// <param name="isDo">Is do.</param>
		private PASSFAIL MoveWaveform (int moveBelowIndex, IsDo isDo)
		{
			PASSFAIL status = PASSFAIL.FAIL;
			// Moving down shifts the waveform one slot at a time towards higher indices, and
			// moving up towards lower ones.
			bool isMoveDown = moveBelowIndex > _selWaveformIndex;
			int mult = isMoveDown ? 1 : -1;

			int curIndex   = _selWaveformIndex;
			// Moving up stops one slot short so the waveform lands just below the target. Example:
			// selected 3, target -1 gives 4-1 = 3 swaps (3↔2, 2↔1, 1↔0), ending at slot 0. Moving
			// down, selected 1, target 4 takes 3 swaps and ends at slot 4, with the old slot-4
			// waveform now above it at 3.
			int iterations = Math.Abs (_selWaveformIndex - moveBelowIndex);
			if (!isMoveDown)
			{
				iterations--;
			}

			// A target equal to the selected index, or the one directly above it, gives zero
			// iterations and FAIL, since nothing would change.
			if (iterations > 0) { status = PASSFAIL.PASS; }

			if (status == PASSFAIL.PASS && isDo == IsDo.Yes)
			{
				for (int ii = 0; ii < iterations; ii++)
				{
					// swap with the neighbouring waveform
					WaveformWindowButton temp = _displayedWaveforms[curIndex];
					// Neighbouring swaps keep the relative order of every other waveform.
					_displayedWaveforms[curIndex] = _displayedWaveforms[curIndex + mult];
					_displayedWaveforms[curIndex + mult] = temp;
					curIndex += mult;
				}
				// Rebuilding keeps the current top visible row while the waveforms are laid out in
				// their new order.
				BuildWindow (GetTopVisibleWaveformIndex (), true);
			}
			return status;
		}


		#endregion
		#region Zoom Cursors
		/// <summary>
		/// Scroll to the beginning.
		/// </summary>
		private void EvHomeBtnHit()
		{
			ScrollHorz(6, false); 
			_tabPage.Focus (); 
		}

		/// <summary>
		/// Scroll to the end.
		/// </summary>
		private void EvEndBtnHit()
		{
			ScrollHorz(7, false); 
			_tabPage.Focus (); 
		}

		/// <summary>
		/// Zoom to the span between the left and right cursors, with a small margin on each side.
		/// </summary>
		private void EvZoomCursorsBtnHit()
		{
			// Implement as ScrollHorz(SB_ZOOM) is already implemented
			_timeWidth = _rhtCursorTime - _lftCursorTime;

			// The margin is taken from a copy of the cursor span before _timeWidth is widened.
			BrateRen.U96 sideTime = new BrateRen.U96 (_timeWidth);
			// Example: left 6,400 and right 12,800 give a width of 6,400 and a margin of 100, so
			// the view starts at 6,300 and spans 6,600.
			sideTime /= 64U;		// margin of 1/64 of the width on each side
			// When the left cursor is closer to the start than one margin, the left edge is reset
			// instead of subtracting a margin larger than the cursor time.
			if (_lftCursorTime < sideTime)
			{
				_lftSideTime.ResetU96 ();
			}
			else
			{
				_lftSideTime = _lftCursorTime - sideTime;
			}
			_timeWidth = _timeWidth + sideTime + sideTime;
			// The shared SB_ZOOM path applies the new _lftSideTime and _timeWidth.
			ScrollHorz(SB_ZOOM, false);
			_tabPage.Focus ();
		}
		#endregion
		#region AutoMinMax
		/// <summary>
		/// Called to auto min and max the selected waveform
		/// </summary>
		private void AutoMinMax(AUTO_MIN_MAX autoMinMaxType)
		{
			// Always works on the selected waveform, whichever menu or button asked.
			WaveformWindowButton waveform = _displayedWaveforms [_selWaveformIndex];
			float waveMin, waveMax;
			// The range source (view, vertical cursors or buffer) is passed through, and the grid
			// only changes when GetAutoRangeMinMax returns PASS.
			if (waveform != null && GetAutoRangeMinMax(
				waveform.TargetIndex, waveform.GetNodeNum(),
				waveform.Instance, waveform.GetWaveformType(), autoMinMaxType, 
			    out waveMin, out waveMax) == PASSFAIL.PASS)
			{
				_displayedWaveforms[_selWaveformIndex].GridLines.SetMinMax (waveMin, waveMax);
				_tabPage.Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Narrows or widens a waveform's vertical range by the same step at each end. The step is
		/// half of span × WHEEL_MIN_MAX_FACTOR, taken from the effective range. Waveforms without
		/// min/max support are ignored.
		/// </summary>
		private void EvZoomMinMax (WaveformWindowButton waveform, bool isDecreasing)
		{
			if (waveform != null && waveform.IsMinMaxSupported)
			{
				bool usePreferedMinMax;
				float waveMin, waveMax;
				waveform.GridLines.GetEffectiveMinMax (out usePreferedMinMax, out waveMin, out waveMax);

				float textDiff = (float)((waveMax - waveMin) * WHEEL_MIN_MAX_FACTOR / 2);

				// Exception for variables ..
				if (waveform.IsVariable && textDiff <= 1)
				{
					// Variables step by at least 1 so that each call changes an integer range.
					textDiff = 1;			// could be less than one .. this is integer, so you get no zooming without this one

					// A span of two can't be narrowed any further
					if (waveMax == waveMin + 2 && isDecreasing)
					{
						// Example: a variable showing 0..2 would narrow to 1..1, so the step is
						// zeroed and the user hears a beep instead.
						textDiff = 0;		// no change
						AshUtil.BeepTheDumbUser ();
					}
				}

				bool isZoomStepAllowed;
				if (isDecreasing)
				{
					// Narrowing is computed on temporaries and applied only if the result keeps a
					// span of at least 0.002; otherwise the old range is kept.
					float maxStepSwapped = (float)(waveMax - textDiff);
					float minStepSwapped = (float)(waveMin + textDiff);

					// You can't have a negative min/max difference, nor one that is
					// too small for the display to work .. so don't allow it
					if (maxStepSwapped - minStepSwapped >= 0.002f)
					{
						waveMax = maxStepSwapped;
						waveMin = minStepSwapped;
					}
				}
				else
				{
					// Widening always succeeds, growing the span by twice the step.
					waveMax += textDiff;
					waveMin -= textDiff;
				}
				// isZoomStepAllowed is set to false here so RationalizeMinMax receives a definite
				// value.
				isZoomStepAllowed = false;
				AshUtil.RationalizeMinMax (waveform.IsVariable, isZoomStepAllowed, ref waveMin, ref waveMax);

				waveform.GridLines.SetMinMax (waveMin, waveMax);
			    // Only the waveform's own rectangle is repainted.
			    _tabPage.Invalidate(waveform.WaveRect);
			}
		}

		#region OpenSettingsDialog
		/// <summary>
		/// Open the waveform options dialog.
		/// </summary>
		public override void OpenSettingsDialog()
		{
			MainForm.Form.OpenWaveformOptionsDialog();
			_tabPage.Focus ();
		}
		#endregion
		#region FindSignal
		/// <summary>
		/// Find the most recent transition .. in the currently selected waveform .. if we can't find it .. average.
		/// </summary>
		private void EvFindSignalBtnHit()
		{
			// Step 1: Get the inital time
			BrateRen.U96 beginTime;
			// The current time becomes the right end of the resulting view.
			Gasket.GetCurrentTime (out beginTime);

			// Step 2: See if there's a transition in the selected waveform
			BrateRen.U96 resTime = new BrateRen.U96(0,0,0);
			// resTime starts at zero, so if no visible digital waveform reports activity the view
			// begins at time zero.
			double resAverage = 0;
			int resCnt = 0;
			bool wasFound = false;

			foreach (WaveformWindowButton waveform in _displayedWaveforms)
			{
				// Only visible digital waveforms are asked for their latest activity.
				bool isDigital = (waveform.GetWaveformType () == WAVEFORM_TYPE.Digital);
				if (waveform.Visible && isDigital)
				{
					BrateRen.U96 recentTransTime;
					if (Gasket.GetRecentWaveformActivityTime (waveform.TargetIndex, (NODE_NUM)waveform.GetNodeNum (), out recentTransTime) == PASSFAIL.PASS)
					{
						// Uses reference identity, so only the selected button itself counts as
						// found, not another one with the same name.
						if (object.ReferenceEquals (waveform, _displayedWaveforms[_selWaveformIndex]))
						{
							resTime = recentTransTime;
							wasFound = true;
						}
						// Every reporting waveform, selected or not, adds to the fallback average.
						resAverage += recentTransTime.ReadUnits ();
						resCnt++;
					}
				}
			}

			// Step 3: Handle the case where we couldn't find it in the selected waveform
			if (resCnt > 0 && !wasFound)
			{
				// The selected waveform had no activity: the mean of ReadUnits over all reporting
				// waveforms is written back as femtoseconds. Example: 300 and 500 give 400.
				resAverage /= resCnt;
				resTime.WriteFemtoSeconds (resAverage);
			}

			// Step 4: Have 'time' be X %  of width ..
			if (beginTime == new BrateRen.U96 (0, 0, 0))
			{
				// A zero current time is replaced by 100 microseconds so the view has a right end
				// to span to.
				beginTime.WriteMicroSeconds (100);
			}
			_lftSideTime = resTime;
			// The view runs from the found time to the current time.
			_timeWidth = beginTime - resTime;

			ScrollHorz(7, false);
			_tabPage.Focus();
		}
		#endregion
		#region ZoomTimePlusMinusBtnHit
		/// <summary>
		/// Zoom in
		/// </summary>
		private void EvZoomTimeInBtnHit()
		{
			ZoomTimeInOut(true, WaveformWindow.MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN, false, false);
			_tabPage.Focus();
		}

		/// <summary>
		/// Zoom out
		/// </summary>
		private void EvZoomTimeOutBtnHit()
		{
			ZoomTimeInOut(false, WaveformWindow.MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT, false, false);
			_tabPage.Focus();
		}
		#endregion

		#region HorzScroll
		private void EvScrollHorz (object sender, ScrollEventArgs e)
		{
			ScrollEventType type = e.Type;

			if (type == ScrollEventType.LargeDecrement ||
			    type == ScrollEventType.LargeIncrement ||
				type == ScrollEventType.SmallDecrement ||
				type == ScrollEventType.SmallIncrement ||
				type == ScrollEventType.ThumbTrack)
			{
				// Comment .. In this handler I observed the following event stream
				// e.Type         e.NewValue         e.OldValue    ScrollBar.Value  time.Low()   time.High  (ignoring zoom ..all events except zoom affect time in same way)
				// "LargeDecrem"  5196                  0            5198               216,133     1         ssss means an "untestable delta value" in this context
				// "LargeDecrem"  4198                  0            5198               118,648     1         ssss
				// "LargeDecrem"  3200                  0            5198                87,684     1         ssss
				// "LargeIncreme" 4196               3200            3200                93,482     0         ssss
				// "LargeIncreme" 5194               4196            4196               122,293     1         ssss
				// "LargeDecrem"  3200                  0            5198               145,128     0         ssss
				// "LargeIncreme" 4196               3200            3200               163,441     0         ssss
				// "LargeIncreme" 5194               4196            4196               193,844     1         ssss
				//  SCROLL                                                               813,554     2         ssss
				//  SCROLL                                                               793,857     2         ssss

				// Analysis ..
				// o Scroll event uses Value_{i} = f(Value_{i-1}, Time_{i-1}, Type)
				// o NEW VALUE and OLD VALUE DO NOT related how time changes !!!
				// o NEW VALUE and OLD VALUE *DO * memorize the LOCATION, sometimes ??? ( ,,, because of kludge ???)
				// o I wasn't able to come up with any memoryless function to control time .. like value_{i} = f(value_{i-1}, newVal_{i}, oldVal_{i}, type)

				// .. therefore, remember the event type here and do the scroll when the value changes
				_scrollEvent = (int)e.Type;
				// The scroll is deferred until the ValueChanged handler; other event types, such
				// as EndScroll, do not arm it.
				_isScrollEvent = true;
			}
		}
		private void EvScrollHorzValue(object sender, EventArgs e)
		{
			// The flag is cleared before scrolling so each recorded event scrolls once, and value
			// changes from anywhere else scroll nothing.
			if (_isScrollEvent)
			{
				_isScrollEvent = false;
				ScrollHorz(_scrollEvent, false);
			}
		}
		#endregion
		#region VertScroll
		private void EvScrollVertValue(object sender, EventArgs e)
		{
			// Rebuilds the waveform rows whenever the vertical scrollbar value changes.
			BuildWindow(-1, false);
		}
		#endregion

		#region Thread Group Mask
		public PASSFAIL GetThreadGroupMask (int targetIndex, THREAD_GROUP tg, out uint mask)
		{
			// Passes straight through to Gasket.
			return Gasket.GetThreadGroupMask (targetIndex, tg, out mask);
		}

		public PASSFAIL SetThreadGroupMask (int targetIndex, THREAD_GROUP tg, uint mask)
		{
			return Gasket.SetThreadGroupMask (targetIndex, tg, mask);
		}

		/// <summary>
		/// Reads the target's mask, lets ChannelGroupDlg edit it and writes it back. PASS needs
		/// both the read and the write to succeed. If the read fails, no dialog is created and mask
		/// holds whatever the read returned.
		/// </summary>
		public PASSFAIL OpenThreadGroupDialog (int targetIndex, THREAD_GROUP tg, out uint mask)
		{
			PASSFAIL status = PASSFAIL.FAIL;
			if (GetThreadGroupMask (targetIndex, tg, out mask) == PASSFAIL.PASS)
			{
				ChannelGroupDlg dialog = new ChannelGroupDlg (targetIndex, mask);
				mask = dialog.GetChanMask ();
				if (SetThreadGroupMask (targetIndex, tg, mask) == PASSFAIL.PASS)
				{
					status = PASSFAIL.PASS;
				}
			}
			return status;
		}
		#endregion
		#region Helper Functions
		/// <summary>
		/// Make a string representing time with annotation, either as clock ticks or
		/// in the selected time units with the selected number of leading and trailing digits.
		/// </summary>
		public static string MakeTimeString (string annotation, BrateRen.U96 time)
		{
			// The annotation is a prefix in both formats.
			string result = annotation;
			int numLeadingZeroes;	
			int numTrailingZeroes;
			TimeUnits timeUnitSelect = TimeUnitSelect;
			numLeadingZeroes = TimeLeadingDigits;
			numTrailingZeroes = TimeTrailingDigits;

			// Get the var param to keep the formatting functions happy
			BrateRen.Clock_String clockString = new BrateRen.Clock_String();

			// In clock mode the 96-bit time is converted using the femtoseconds per clock of
			// ClkTargetIndex and shown as ticks without commas. Otherwise it is shown with commas,
			// the selected units and digit counts, and the unit text after a space.
			if (DisplayClocks)
			{
				// Ignoring the fact that this is pretty slow code
				uint femtosecondsClkPer;
				Gasket.GetFemtosecondsPerClock (ClkTargetIndex, out femtosecondsClkPer);
				BrateRen.Clock_Data clockData = new BrateRen.Clock_Data (femtosecondsClkPer);
				clockData.SetUnitsTo (time.Most, time.Middle, time.Least);
				result = annotation + clockString.ReadClockTicksNoComma (ref clockData);
			}
			else
			{
				string valStr, unitStr;
				valStr = clockString.ReadTimeStr(ref time, timeUnitSelect, numLeadingZeroes, numTrailingZeroes, 
					IncludeUnits.TimeUnitsNo, IncludeCommas.TimeCommasYes, out unitStr);
				result = annotation + valStr + " " + unitStr;
			}
			return result;
		}

		/// <summary>
		/// Write out the edge, cursor, delta, current, context, data start and mouse times.
		/// </summary>
		public void WriteMouseAndCursorTimes()
		{
			// The left edge time
			WriteOneTime ("", _lftSideTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME, true);

			// The right edge time
			WriteOneTime ("", _lftSideTime + _timeWidth, WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME, true);

			// Write times associated to the left and right cursor times
			WriteOneTime ("Left Cursor", _lftCursorTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME, true);
			// Both edge labels come from the same pair of fields: the right edge is the left edge
			// time plus the width.
			WriteOneTime ("Right Cursor", _rhtCursorTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME, true);

			// The delta time
			WriteOneTime ("Delta Cursor", _rhtCursorTime - _lftCursorTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_DELTA_TIME, true);

			// The current time
			BrateRen.U96 curTime;
			Gasket.GetCurrentTime(out curTime);

			// The current time label is always valid, unlike the context, data start and mouse
			// labels.
			WriteOneTime ("Current Time", curTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME, true);

			// The context time's validity also enables or disables the run-to-context button.
			bool isContextTimeValid = (TabPageMgr.GetContextTime (out BrateRen.U96 contextTime) == PASSFAIL.PASS);
			WriteOneTime ("Context Time", contextTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT, isContextTimeValid);
			GetClickButton (WaveformWindow.MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR).Enabled = isContextTimeValid;

			// Write the data start time associated to the selected waveform
			BrateRen.U96 oldestTime = new BrateRen.U96();
			// The data start label follows the selected waveform, and stays disabled if its oldest
			// data time can't be read.
			WaveformWindowButton waveform = _displayedWaveforms[_selWaveformIndex];
			bool isOldestTimeValid = false;
			if (Gasket.GetOldestDataTime(waveform.TargetIndex, waveform.GetWaveformType (), 
				waveform.GetNodeNum (), waveform.Instance, out oldestTime) == PASSFAIL.PASS)
			{
				isOldestTimeValid = true;
			}
			WriteOneTime ("Data Start", oldestTime, WaveformWindow.MOUSE_PROXIMITY.TEXT_DATA_START, isOldestTimeValid);

			// Write the mouse time, valid only while the mouse is inside the scope
			bool isMouseTimeValid;
			BrateRen.U96 mouseTime;
			Point pt = _tabPage.PointToClient (Cursor.Position);
			// The mouse time is valid only inside the scope rectangle, where GetTimeFromX can map
			// the X position to a time.
			if (_scopeRect.Contains (pt))
			{
				isMouseTimeValid = true;
				mouseTime = GetTimeFromX ((uint)pt.X);
			}
			else
			{
				isMouseTimeValid = false;
				mouseTime = new BrateRen.U96();
			}

			WriteOneTime ("Mouse",   mouseTime,  WaveformWindow.MOUSE_PROXIMITY.TEXT_MOUSE,        isMouseTimeValid);
		}

		/// <summary>
		/// If time is valid and will be written ..
		///   writes out modified annotation + time string to the text label and enables it
		/// otherwise
		///   writes out a modified annotation to the text label and disables it
		/// </summary>
		public void WriteOneTime(string annotation, BrateRen.U96 time, WaveformWindow.MOUSE_PROXIMITY proximity, bool isTimeValid)
		{
			// The label is found by the same proximity value the popup uses to tell which label is
			// under the mouse.
			WaveformWindow.LabelEx label = GetLabel(proximity);
			// Only annotations that IsValidStr accepts get the ":  " separator before the time.
			if (AshUtil.IsValidStr (annotation))
			{
				annotation += ":  ";
			}
			// An invalid time leaves just the annotation and a disabled label.
			string text = isTimeValid ? MakeTimeString (annotation, time) : annotation;
			label.Text = text;
			label.Enabled = isTimeValid;
		}
		#region WaveformNameList
		/// <summary>
		/// Get the list of displayed waveforms which are not off, optionally followed by the hidden waveforms.
		/// </summary>
		public List<WaveformWindowButton> GetWaveformNameList (IncludeHiddenWaveforms includeHiddenWaveforms)
		{
			// Whether any analog target type exists decides if hidden analog waveforms may join
			// the list.
			bool isAnalogTargetType = ProjectFile.IsAnyAnalogSignalTargetType ();

			List<WaveformWindowButton> partialList = new List<WaveformWindowButton>();
			// Waveforms that are on come first, in display order.
			for (int ii = 0; ii < NUM_WAVEFORMS; ii++)
			{
				WaveformWindowButton waveform = _displayedWaveforms[ii];
				if (!waveform.IsOff)
				{
					partialList.Add (waveform);
				}
			}

			if (includeHiddenWaveforms == IncludeHiddenWaveforms.Yes)
			{
				foreach (WaveformWindowButton hiddenWaveform in _hiddenWaveforms)
				{
					// True for hidden analog waveforms when there is no analog target type; those
					// are skipped.
					bool spaceInList = SignalsNames.IsAnalogWaveform(hiddenWaveform.GetWaveformType()) && !isAnalogTargetType;

					// Skip analog waveforms without an analog target, and waveforms already in the list
					if (!spaceInList && !IsInList(partialList, hiddenWaveform))
					{
						// Hidden waveforms are appended only if no waveform with the same raw
						// name, ignoring case, is already listed.
						partialList.Add (hiddenWaveform);
					}
				}
			}
			return partialList;
		}

		public bool IsHidden(WaveformWindowButton findWaveform)
		{
			return IsInList(_hiddenWaveforms, findWaveform);
		}

		/// <summary>
		/// Determines if a waveform with the same raw name is in the list.  Matches the strings with case ignored.
		/// </summary>
		/// <returns><c>true</c>, if in list, <c>false</c> otherwise.</returns>
		/// <param name="list">List.</param>
		/// <param name="findWaveform">Find waveform.</param>
		private bool IsInList (List<WaveformWindowButton> list, WaveformWindowButton findWaveform)
		{
			// Stops at the first case-insensitive match on RawName.
			bool isInList = false;
			string findName = findWaveform.RawName;
			foreach (WaveformWindowButton listWaveform in list)
			{
				if (AshUtil.StrEqualsCaseIgnore (listWaveform.RawName, findName))
				{
					isInList = true;
					break;
				}
			}
			return isInList;
		}
		#endregion

		/// <summary>
		/// Check to see if this waveform fails the name clash test, and optionally
		/// fix the clashing waveforms.
		/// </summary>
		/// <returns><c>true</c>, if there is a name clash, <c>false</c> otherwise.</returns>
		/// <param name="waveformTreeNode">Waveform tree node.</param>
		public bool IsNameClash (WaveformTreeNode waveformTreeNode, bool isFixOnClash, out string errorMessage)
		{
			// errorMessage ends up holding the last variable clash found.
			errorMessage = "";
			bool isNameClash = false;

			// Step 1: Get the name, type and node number of the tree node
			string name = waveformTreeNode.ScopeName;
			WAVEFORM_TYPE type = waveformTreeNode.WaveformType;
			int nodeNum = waveformTreeNode.NodeNum;

			// Step 2: Check the displayed waveforms for a clash
			foreach (WaveformWindowButton displayWaveform in _displayedWaveforms)
			{
				string displayWaveformName = displayWaveform.Text;
				// A clash means a displayed waveform whose Text matches the tree node's ScopeName,
				// ignoring case. A waveform with the same type and node number is the node itself,
				// not a clash.
				if (AshUtil.StrEqualsCaseIgnore (displayWaveformName, name))
				{
					WAVEFORM_TYPE displayTypeName = displayWaveform.GetWaveformType ();
					int displayNodeNum = displayWaveform.GetNodeNum ();
					bool isSelf = (type == displayTypeName) && (nodeNum == displayNodeNum);

					// variable clashes always error out ..
					if (!isSelf && SignalsNames.IsVariableWaveform (displayTypeName)) 
					{
						errorMessage = "The name '" + name + "'" + Environment.NewLine + "clashes with variable '" + displayWaveformName + "'" + Environment.NewLine + "and therefore is not allowed, sorry.";
						isNameClash = true;
					}
					else if (!isSelf && isFixOnClash)
					{
						// The clashing waveform is renamed to its vector name when IsValidStr
						// accepts it, or else to its raw name with the flag set to true.
						string alt = displayWaveform.GetVectorName ();
						if (AshUtil.IsValidStr (alt))
						{
							displayWaveform.SetAlias (alt, false);
						}
						else
						{
							displayWaveform.SetAlias (displayWaveform.RawName, true);
						}

						displayWaveform.UpdateNodeName ();
					}
				}
			}

			if (isFixOnClash)
			{
				// Matching hidden waveforms are collected first and then removed, because removing
				// from _hiddenWaveforms inside its own foreach would throw
				// InvalidOperationException.
				List<WaveformWindowButton> fifoQueue = new List<WaveformWindowButton >();
				foreach (WaveformWindowButton hiddenWaveform in _hiddenWaveforms)
				{
					string hiddenName = hiddenWaveform.GetAlias();
					// Hidden waveforms are matched by alias, not by raw name or Text.
					if (AshUtil.StrEqualsCaseIgnore (name, hiddenName))
					{
						fifoQueue.Add (hiddenWaveform);
					}
				}
				foreach (WaveformWindowButton fifoWaveform in fifoQueue)
				{
					_hiddenWaveforms.Remove (fifoWaveform);
				}
			}

			return isNameClash;
		}
		#endregion

		#region GetBestName
		/// <summary>
		/// Get the best name for an analog node.
		/// </summary>
		public static PASSFAIL GetBestAnalogName(ANALOG_NODE_NUM findAnalogNodeNum, int instance, out String signalName)
		{
			PASSFAIL status = PASSFAIL.FAIL;
			// FAIL and a placeholder name are the defaults until one of the three steps finds the
			// node.
			signalName = "Unknown ???";

			// Step 1: Look in display waveforms first
			for (int ii = 0; ii < NUM_WAVEFORMS; ii++)
			{
				WaveformWindowButton waveform = _i._displayedWaveforms[ii];
				if (waveform.IsAnalog)
				{
					ANALOG_NODE_NUM analogNodeNum = (ANALOG_NODE_NUM)waveform.GetNodeNum(); 
					if (findAnalogNodeNum == analogNodeNum)
					{
						signalName = waveform.GetAlias();
						status = PASSFAIL.PASS;
						break;
					}
				}
			}

			// Step 2: Look in hidden waveforms if not found in displayed waveforms
			if (status == PASSFAIL.FAIL)
			{
				// Hidden waveforms are searched only when no displayed one matched.
				foreach (WaveformWindowButton waveform in _i._hiddenWaveforms)
				{
					if (waveform.IsAnalog)
					{
						ANALOG_NODE_NUM analogNodeNum = (ANALOG_NODE_NUM)waveform.GetNodeNum(); 
						if (findAnalogNodeNum == analogNodeNum)
						{
							signalName = waveform.GetAlias ();
							status = PASSFAIL.PASS;
							break;
						}
					}
				}
			}

			// Step 3: Look in the datastore
			if (status != PASSFAIL.PASS && AnalogDataStorageMgr.LookupNameFromAnalogNode (findAnalogNodeNum, instance, out signalName) == PASSFAIL.PASS)
			{
				status = PASSFAIL.PASS;
			}
			return status;
		}
		#endregion
		}
	}

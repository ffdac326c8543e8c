/*
 * Shows one address space of one simulated target as MemoryRow objects (address, data and optional
 * text boxes) beside a marker strip that maps all of memory onto its height. Relayout fills the
 * page with rows and derives items per row; SetView turns a MemoryView into a row-aligned window
 * start, and ScrollWindowStartAddress stamps row addresses and refreshes boxes from memory.
 * Keyboard, mouse, marker and menu handlers all build a MemoryView from _lastMemoryTextBox, the
 * active box, and pass it to SetView. Reads and writes go through Gasket.ReadWriteMemory with this
 * window's target index and function code, and the shared MainForm menu handlers act only for the
 * active tab.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace DevTool
{
	/// <summary>
	/// Child controls are the boxes of the MemoryRow objects plus the marker PictureBox; the fields
	/// below hold the current layout (data size, items per row, address width, window start) and
	/// the current mouse mode (selecting, panning, marker scrolling), and most methods read or
	/// change both.
	/// </summary>
	public class MemoryWindow : TabPage
	{
		#region members ===========================================================================

		/// <summary>
		/// Shared by every memory window; its list is handed to the scroll-to-address dialog as the
		/// choices offered there.
		/// </summary>
		public static SettingIntList _scrollToAddress = new SettingIntList("mem_win_get_addr", 0x30);


		/// <summary>
		/// Rows currently shown, top to bottom; a row's index here times BytesPerRow is its offset
		/// from _windowStartAddress, and RowsPerWindow is this list's count.
		/// </summary>
		private List<MemoryRow> _rows = new List<MemoryRow>();
		/// <summary>
		/// Rows that Relayout took out of view; they keep their controls and are reused from the
		/// front of this list before any new MemoryRow is built.
		/// </summary>
		private List<MemoryRow> _rowsHidden = new List<MemoryRow>();
		/// <summary>
		/// Only DbgInternalTest reads these two; the index walks the list and wraps back to 0.
		/// </summary>
		private int _undoRedoIndex = 0;
		private List<MemoryView> _undoRedoList = new List<MemoryView>();
		private ToolTip _toolTip;

		// per window instance variables
		private uint _bytesPerData = 2;
		/// <summary>
		/// Replaced on every Relayout by the first row's GetWordsPerRow, so this starting value
		/// only lasts until the first layout.
		/// </summary>
		private uint _datasPerRow = 4;
		/// <summary>
		/// Highest valid byte address of the current address space; ChangeFunctionCode sets it from
		/// the stop address reported for the function code, and GetMaxAddress returns it.
		/// </summary>
		private uint _maxAddress = 0xffffffff;
		/// <summary>
		/// Number of hex digits the address boxes show; GetAddressFormatString updates it as a side
		/// effect, and SetView relayouts when a call changes it.
		/// </summary>
		private int _addressNumDigits = 4;
		/// <summary>
		/// Bytes per address unit (1, 2 or 4): a byte address divided by this is the address index
		/// shown to the user, and an index times this is the byte address, e.g. index 0x80 with 4
		/// gives byte 0x200.
		/// </summary>
		private uint _bytesPerAddressIndex = 1;
		private bool _isTextOn = false;
		/// <summary>
		/// Last key seen by HandleKeyDown or set by the wheel mimics; PageUp and PageDown use it to
		/// undo each other, and End uses it to detect a second press.
		/// </summary>
		private Keys _lastKeyDown = Keys.Escape;
		/// <summary>
		/// Shift state seen at the last LeaveTextBox or SetActiveTextBox, so that a fresh Shift
		/// press can be told apart from a held one.
		/// </summary>
		private bool _wasShiftKeyPressed = false;

		// bookmark variables
		private List<MemoryView> _bookmarkedViews = new List<MemoryView>();

		// last data/reload system
		private MemoryWindowLastData _lastData;

		// locations in memory where the viewing window starts
		private uint _windowStartAddress;

		// scroller bar variables
		private bool _isNumAddressBitsIncreasing = false;
		/// <summary>
		/// Passed by reference to every MemoryRow constructor.
		/// </summary>
		private uint _addCnt = 0;
		/// <summary>
		/// The active box: keyboard, paste, bookmark and view-restoring code all start from its
		/// view; Relayout sets it to the first row's address box while it is still null.
		/// </summary>
		private MemoryWindowBox _lastMemoryTextBox = null;
		/// <summary>
		/// View saved just before a PageUp or PageDown, so that the opposite key pressed right
		/// after returns exactly here; it is cleared once used and on every resize.
		/// </summary>
		private MemoryView _savedPageUpPageDown;
		private PictureBox _markerPictureBox = null;
		/// <summary>
		/// Vertical distance in pixels within which a hover or click on the marker strip snaps to
		/// the current view or a bookmark (see IsNearby).
		/// </summary>
		private const int MARKER_SNAP_DISTANCE_Y = 15;
		/// <summary>
		/// Heights in pixels of a bookmark tick and of the minimum current-window band; the band
		/// height also sets the strip's width in the constructor.
		/// </summary>
		private const int _bookmarkMarkerHeight = 4;
		private const int _currentAddressMarkerHeight = 10;
		/// <summary>
		/// Address index of the last marker tooltip; uint.MaxValue means none yet, and the tooltip
		/// is only reset when the index changes.
		/// </summary>
		private uint _lastMarkerAddressIndex = uint.MaxValue;
		/// <summary>
		/// Bookmark that GotoNextBookmark last showed, or null; the next call moves to the entry
		/// after it.
		/// </summary>
		private MemoryView _lastBookmarkView = null;

		/// <summary>
		/// Pixel band of the marker strip that a marker drag maps onto a 0..1 scroll ratio;
		/// HandleMarkersMouseDown sets both ends. The minimum is written as -0x7fffffff - 1 because
		/// that expression stays an int equal to int.MinValue.
		/// </summary>
		private int _scrollTopY = -0x7fffffff - 1;
		private int _scrollBtmY = 0x7fffffff;
		/// <summary>
		/// Throttles a marker drag so SetView runs at most once per 10 ms.
		/// </summary>
		private TorveZo _scrollStopWatch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
		/// <summary>
		/// When the address space spans at least this many bytes, a marker drag covers only this
		/// many bytes around the start address instead of all of memory.
		/// </summary>
		private uint _maxScrollRange = 0x8000; // arbitrarily set to 32K for now

		// marker mouse event variables
		private bool _isScrolling = false;
		/// <summary>
		/// Set on a marker mouse down; it becomes _isScrolling only if the 330 ms timer fires
		/// before mouse up, otherwise the release counts as a tap.
		/// </summary>
		private bool _isMaybeScrolling = false;
		/// <summary>
		/// Tap targets recorded at marker mouse down: a bookmark view near the mouse, or else the
		/// raw address index under it, usable only while the valid flag is set.
		/// </summary>
		private MemoryView _tapInMarkersView = null;
		private uint _tapInMarkersAddressIndex = 0;
		private bool _tapInMarkersAddressValid = false;
		/// <summary>
		/// Thread-pool timers used once each: their callbacks run off the UI thread and pass the
		/// real work to MainForm.Form.BeginInvoke.
		/// </summary>
		private System.Threading.Timer _panCallback;
		private System.Threading.Timer _scrollCallback;


		// memory editing mouse motion variables
		private uint _scrollStartAddress;
		/// <summary>
		/// Address range a marker drag maps onto: all of memory, or a _maxScrollRange slice around
		/// _scrollStartAddress.
		/// </summary>
		private uint _scrollMinAddress;
		private uint _scrollMaxAddress;

		/// <summary>
		/// Client points where a mouse selection began and where the mouse is now;
		/// GetSelectionAbsoluteRect turns them into a rectangle in either drag direction.
		/// </summary>
		private Point _selectStartPoint;
		private Point _selectEndPoint;
		/// <summary>
		/// Left-button modes: a press sets _isSelecting and _isMaybePanning; moving more than 5
		/// pixels drops the maybe-pan, while holding still for 330 ms turns it into _isPanning.
		/// </summary>
		private bool _isSelecting;
		private bool _isPanning;
		private bool _isMaybePanning;

		/// <summary>
		/// Pan origin captured by BeginPanning: mouse point, active row index and the active box's
		/// address.
		/// </summary>
		private Point _dragStartLocation;
		private uint _panStartActiveRowIndex;
		private uint _dragStartWindowStartAddress;
		private DateTime _mouseDownTime;

		// multiselect
		private uint _multSelectStartAddr = 0;
		private uint _multSelectEndAddr = 0;
		private Point _mouseDownScreenPoint = new Point(0, 0);
		/// <summary>
		/// Which rule IsMultiSelected applies: an address range of data boxes, a rectangle of any
		/// boxes, or nothing selected.
		/// </summary>
		private MultiSelectAlgirthm _multiSelectAlgirthm = MultiSelectAlgirthm.Inactive;
		private Rectangle _multiSelectRect;

		private enum MultiSelectAlgirthm { DataBoxesOnly, IncludeAddressOrTextBoxes, Inactive };

		// context menu strip, and menu items
		private ContextMenuStrip _contextMenuStrip;
		/// <summary>
		/// Kept as the strip's only item between openings so the page always has a context menu and
		/// receives right clicks; it is hidden while the borrowed items are shown.
		/// </summary>
		private ToolStripMenuItem _dummyMenuItem;

		// tooltips
		private string _lastToolTipText = null;
		/// <summary>
		/// Tooltip text and box address last set by HandleMouseMove, so the tooltip is only reset
		/// when one of them changes.
		/// </summary>
		private uint _lastBoxAddress = uint.MaxValue;

		// debug
		private static readonly string NL = Environment.NewLine;
		/// <summary>
		/// Counts Relayout calls for the timing text built there.
		/// </summary>
		private static int _dbgRelayoutCnt = 0;

		#endregion

		#region delegate
		/// <summary>
		/// Parameterless signature used to BeginInvoke BeginScrolling and BeginPanning onto the UI
		/// thread.
		/// </summary>
		private delegate void DelegateDefinition();
		#endregion

		/// <summary>
		/// Target index and function code select which target and which address space every read,
		/// write and symbol lookup uses.
		/// </summary>
		private int _targetIndex;
		private int _functionCode;

		public ToolTip ToolTip
		{
			get { return _toolTip; }
		}

		public uint DatasPerRow
		{
			get { return _datasPerRow; }
		}

		public uint BytesPerData
		{
			get { return _bytesPerData; }
		}

		/// <summary>
		/// Bytes covered by one row, e.g. 2 bytes per item times 8 items = 16.
		/// </summary>
		public uint BytesPerRow
		{
			get { return _bytesPerData * _datasPerRow; }
		}

		/// <summary>
		/// Counts shown rows only; hidden rows are not in _rows.
		/// </summary>
		public uint RowsPerWindow
		{
			get { return (uint)_rows.Count; }
		}

		/// <summary>
		/// Bytes shown by the whole window, e.g. 20 rows of 16 bytes = 320 (0x140).
		/// </summary>
		public uint BytesPerWindow
		{
			get { return RowsPerWindow * BytesPerRow; }
		}

		public uint WindowStartAddress
		{
			get { return _windowStartAddress; }
		}

		/// <summary>
		/// Masks a value to the current data size, e.g. 0x12345 &amp; 0xffff = 0x2345 for 2-byte
		/// data; WriteDataBoxData applies it before writing.
		/// </summary>
		public uint DataMask
		{
			get
			{
				if (BytesPerData == 1)
					return 0xff;
				if (BytesPerData == 2)
					return 0xffff;
				if (BytesPerData == 4)
					return 0xffffffff;
				return 1;
			}
		}

		public bool IsTextOn
		{
			get { return _isTextOn; }
		}

		public MemoryWindowLastData LastData
		{
			get { return _lastData; }
		}

		/// <summary>
		/// Returns _bytesPerAddressIndex, the bytes in one address unit.
		/// </summary>
		public uint BytesPerAddress
		{
			get { return _bytesPerAddressIndex; }
		}

		public ContextMenuStrip MemWinContextMenuStrip
		{
			get { return _contextMenuStrip; }
		}

		public int TargetIndex
		{
			get { return _targetIndex; }
		}

		public int FunctionCode
		{
			get { return _functionCode; }
		}

		/// <summary>
		/// The settings are stored first because ChangeFunctionCode, called last, already relayouts
		/// with them; everything in between wires the tooltip, context menu, key, mouse, resize and
		/// marker handlers.
		/// </summary>
		public MemoryWindow(int targetIndex, int functionCode, uint bytesPerData, uint bytesPerAddress, bool isTextOn)
			: base()
		{
			_targetIndex = targetIndex;
			this._functionCode = functionCode;
			this._bytesPerData = bytesPerData;
			this._bytesPerAddressIndex = bytesPerAddress;
			this._isTextOn = isTextOn;

			// Created before any layout, since StartSim and HandleSpaceMenuItemClick use it.
			_lastData = new MemoryWindowLastData(this);

			Location = new Point(4, 22);

			Name = "MemoryTabPage";
			Padding = new Padding(3);
			Size = new Size(655, 466);
			TabIndex = 0;
			Text = "Data Mem";
			UseVisualStyleBackColor = true;

			this.BackColor = Lookup.ColorMemWinMainBackgroundColor;

			// default tool tip box --> customize later
			_toolTip = new ToolTip();
			// Tooltip timing in milliseconds: appears after half a second, reappears after 100 ms,
			// stays up for 30 seconds.
			_toolTip.AutoPopDelay = 30000;
			_toolTip.InitialDelay = 500;
			_toolTip.ReshowDelay = 100;

			// create a minimal menu to assign to the window so that we get mouse button right
			// click messages; we overide it and replace it at right click (this way the
			// components in this window can get the right clicks), and we set it back to
			// the original dummy menu at release of right click
			_dummyMenuItem = new ToolStripMenuItem();
			_dummyMenuItem.Enabled = true;
			_dummyMenuItem.Visible = true;
			_contextMenuStrip = new ContextMenuStrip();
			_contextMenuStrip.Items.Add(_dummyMenuItem);
			// Name and size are copied from the MainForm popup menu whose items
			// HandleMemWinMenuOpening borrows.
			_contextMenuStrip.Name			= MainForm.Form.memoryWindowPopupMenu.Name;
			_contextMenuStrip.Size			= new Size(MainForm.Form.memoryWindowPopupMenu.Size.Width, MainForm.Form.memoryWindowPopupMenu.Size.Height);

			// Two Opening handlers run in subscription order: the MainForm's universal handler,
			// then this window's, which rebuilds the item list.
			_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(MainForm.Form.UniversalPopupMenuOpening);
			_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(HandleMemWinMenuOpening);
			_contextMenuStrip.Closing += new ToolStripDropDownClosingEventHandler(HandleMemWinMenuClosing);

			this.ContextMenuStrip = _contextMenuStrip;

			// callback for resize of window
			this.Resize += new EventHandler(HandleResize);
			this.Enter += new EventHandler(HandleEnter);

			// key handling
			this.KeyDown += HandleKeyDown;

			// the bookmark / current address 'marker' is a picture box on the right side of the memory window
			int markerWidth = _currentAddressMarkerHeight;
			// The strip sits on the right edge, as wide as the current-address marker height (10
			// pixels) and as tall as the page; the anchor keeps it there on resize, and
			// GetWidthExceptMarkers reports its Left as the width left for rows.
			int markerX = this.Width - markerWidth;
			int markerY = 0;
			int markerHeight = this.Height;
			_markerPictureBox = new PictureBox();
			this.Controls.Add(_markerPictureBox);
			_markerPictureBox.BackColor = Lookup.ColorMemWinUnselectedAddressBackground;
			_markerPictureBox.Cursor = Cursors.Cross;
			_markerPictureBox.Location = new Point(markerX, markerY);
			_markerPictureBox.Name = "pictureBox";
			_markerPictureBox.Size = new Size(markerWidth, markerHeight);
			_markerPictureBox.TabIndex = 21;
			_markerPictureBox.TabStop = false;
			// Placeholder text; HandleMarkersMouseMove replaces it on the first hover.
			_toolTip.SetToolTip(_markerPictureBox, "TBD");
			_markerPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			_markerPictureBox.MouseMove += new MouseEventHandler(HandleMarkersMouseMove);
			_markerPictureBox.Paint += new PaintEventHandler(HandlePaintMarkers);
			_markerPictureBox.MouseDown += new MouseEventHandler(HandleMarkersMouseDown);
			_markerPictureBox.MouseUp += new MouseEventHandler(HandleMarkersMouseUp);

			// mouse handling
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(HandleMouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(HandleMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(HandleMouseMove);

			//
			//           Copy/Paste handlers
			//

			MainForm.Form.appMenuEditCopy1.Click += new System.EventHandler(HandleCopyClick);
			// These MainForm items are shared by every memory window and each window subscribes,
			// so every click reaches all windows; the handlers only act when
			// TabPageMgr.GetActiveTabPage() is this page.
			MainForm.Form.appMenuEditCopy2.Click += new System.EventHandler(HandleCopyClick);
			MainForm.Form.copyToolStripMenuItem.Click += new System.EventHandler(HandleCopyClick);

			MainForm.Form.pasteToolStripMenuItem.Click += new System.EventHandler(HandlePasteClick);
			MainForm.Form.appMenuEditPaste1.Click += new System.EventHandler(HandlePasteClick);
			MainForm.Form.appMenuEditPaste2.Click += new System.EventHandler(HandlePasteClick);

			//
			//           bookmark handlers
			//

			MainForm.Form.appMenuEditBookmarkToggle.Click += new System.EventHandler(ToggleBookmarkToolStripMenuItem_Click);
			MainForm.Form.toggleBookmarkMemWinPopupMenuItem.Click += new System.EventHandler(ToggleBookmarkToolStripMenuItem_Click);
			MainForm.Form.nextBookmarkMemWinPopupMenuItem.Click += new System.EventHandler(NextBookmarkToolStripMenuItem_Click);
			MainForm.Form.deleteAllBookmarksMemWinPopupMenuItem.Click += new System.EventHandler(HandleDeleteAllBookmarksMenuItemClick);

			//
			//           data format handlers
			//

			// bytes per data (wordies)
			MainForm.Form._8bitsPerWordMemWinMenuItem.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form._16bitsPerWordMemWinMenuItem.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form._32bitsPerWordMemWinMenuItem.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption8bitsPerData.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption16bitsPerData.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption32bitsPerData.Click += new System.EventHandler(HandleSetBytesPerWordMenuItemClick);

			// 8, 16, 32 bit addressing
			MainForm.Form.byteAddressingMemWinMenuItem.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.wordAddressingMemWinMenuItem.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.quadWordAddressingMemWinMenuItem.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionByteAddressing.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionWordAddressing.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionQuadAddressing.Click += new System.EventHandler(HandleSetAddressingMenuItemClick);

			// address space handlers
			MainForm.Form.fc0PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc1PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc2PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc3PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc4PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc5PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc6PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc7PopupMenuItem.Click += new System.EventHandler(HandleSpaceMenuItemClick);

			MainForm.Form.fc0ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc1ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc2ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc3ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc4ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc5ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc6ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc7ToolStripMenuItem1.Click += new System.EventHandler(HandleSpaceMenuItemClick);

			// toggle text
			MainForm.Form.toggleTextPopopMenuItem.Click += new System.EventHandler(HandleHideViewTextMenuItemClick);
			MainForm.Form.appMenuItemOptionToggleText.Click += new System.EventHandler(HandleHideViewTextMenuItemClick);

			//
			//           scroll to address handlers
			//

			MainForm.Form.scrollToAddressToolStripMenuItem.Click += new System.EventHandler(HandleScrollToAddressTextMenuItemClick);
			MainForm.Form.appMenuItemOptionOpenScrollToDialog.Click += new System.EventHandler(HandleScrollToAddressTextMenuItemClick);

			// go into effect
			ChangeFunctionCode(functionCode);
		}

		/// <summary>
		/// Undoes the constructor's MainForm subscriptions; -= with a new delegate removes the
		/// earlier one because delegates of the same method and target compare equal. Then it
		/// disposes owned controls and returns the borrowed menu items to the MainForm popup menu.
		/// </summary>
		public void Cleanup()
		{
			// shouldn't ever be needed; just call this when the app exits or something like that
			_contextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(MainForm.Form.UniversalPopupMenuOpening);

			//
			//           Copy/Paste handlers
			//

			MainForm.Form.appMenuEditCopy1.Click -= new System.EventHandler(HandleCopyClick);
			MainForm.Form.appMenuEditCopy2.Click -= new System.EventHandler(HandleCopyClick);
			MainForm.Form.copyToolStripMenuItem.Click -= new System.EventHandler(HandleCopyClick);

			MainForm.Form.pasteToolStripMenuItem.Click -= new System.EventHandler(HandlePasteClick);
			MainForm.Form.appMenuEditPaste1.Click -= new System.EventHandler(HandlePasteClick);
			MainForm.Form.appMenuEditPaste2.Click -= new System.EventHandler(HandlePasteClick);

			//
			//           bookmark handlers
			//

			MainForm.Form.appMenuEditBookmarkToggle.Click -= new System.EventHandler(ToggleBookmarkToolStripMenuItem_Click);
			MainForm.Form.toggleBookmarkMemWinPopupMenuItem.Click -= new System.EventHandler(ToggleBookmarkToolStripMenuItem_Click);
			MainForm.Form.nextBookmarkMemWinPopupMenuItem.Click -= new System.EventHandler(NextBookmarkToolStripMenuItem_Click);	
			MainForm.Form.deleteAllBookmarksMemWinPopupMenuItem.Click -= new System.EventHandler(HandleDeleteAllBookmarksMenuItemClick);

			//
			//           data format handlers
			//

			// bytes per data (wordies)
			MainForm.Form._8bitsPerWordMemWinMenuItem.Click -= new System.EventHandler(this.HandleSetBytesPerWordMenuItemClick);
			MainForm.Form._16bitsPerWordMemWinMenuItem.Click -= new System.EventHandler(this.HandleSetBytesPerWordMenuItemClick);
			MainForm.Form._32bitsPerWordMemWinMenuItem.Click -= new System.EventHandler(this.HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption8bitsPerData.Click -= new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption16bitsPerData.Click -= new System.EventHandler(HandleSetBytesPerWordMenuItemClick);
			MainForm.Form.appMenuItemOption32bitsPerData.Click -= new System.EventHandler(HandleSetBytesPerWordMenuItemClick);

			// 8, 16, 32 bit addressing
			MainForm.Form.byteAddressingMemWinMenuItem.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.wordAddressingMemWinMenuItem.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.quadWordAddressingMemWinMenuItem.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionByteAddressing.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionWordAddressing.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);
			MainForm.Form.appMenuItemOptionQuadAddressing.Click -= new System.EventHandler(HandleSetAddressingMenuItemClick);

			// address space handlers
			MainForm.Form.fc0PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc1PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc2PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc3PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc4PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc5PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc6PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc7PopupMenuItem.Click -= new System.EventHandler(HandleSpaceMenuItemClick);

			MainForm.Form.fc0ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc1ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc2ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc3ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc4ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc5ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc6ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);
			MainForm.Form.fc7ToolStripMenuItem1.Click -= new System.EventHandler(HandleSpaceMenuItemClick);

			// toggle text
			MainForm.Form.toggleTextPopopMenuItem.Click -= new System.EventHandler(HandleHideViewTextMenuItemClick);
			MainForm.Form.appMenuItemOptionToggleText.Click -= new System.EventHandler(HandleHideViewTextMenuItemClick);

			//
			//           scroll to address handlers
			//

			MainForm.Form.scrollToAddressToolStripMenuItem.Click -= new System.EventHandler(HandleScrollToAddressTextMenuItemClick);
			MainForm.Form.appMenuItemOptionOpenScrollToDialog.Click -= new System.EventHandler(HandleScrollToAddressTextMenuItemClick);

			_toolTip.Dispose();
			_toolTip = null;

			_markerPictureBox.Dispose();

			// reset MemoryController's memory menu back to the generic items ... this one is about to be destroyed
			_contextMenuStrip.Items.Clear();
			_contextMenuStrip.Dispose();
			// The borrowed items sit in this window's strip after HandleMemWinMenuOpening;
			// clearing before Dispose keeps them from being disposed with the strip, and AddRange
			// puts them back into the MainForm popup menu in the same order.
			MainForm.Form.memoryWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				MainForm.Form.scrollToAddressToolStripMenuItem,
				MainForm.Form.toolStripSeparator49,
				MainForm.Form.toggleBookmarkMemWinPopupMenuItem,
				MainForm.Form.nextBookmarkMemWinPopupMenuItem,
				MainForm.Form.deleteAllBookmarksMemWinPopupMenuItem,
				MainForm.Form.toolStripSeparator48,
				MainForm.Form.dataSizeToolStripMenuItem,
				MainForm.Form.spaceToolStripMenuItem,
				MainForm.Form.addressingToolStripMenuItem,
				MainForm.Form.toggleTextPopopMenuItem,
				MainForm.Form.toolStripSeparator45,
				MainForm.Form.copyToolStripMenuItem,
				MainForm.Form.pasteToolStripMenuItem,
				MainForm.Form.toolStripSeparator47,
				MainForm.Form.occupyWorkshopToolStripMenuItemMWW,
				MainForm.Form.floatOrDockToolStripMenuItemMWW,
				MainForm.Form.closeToolStripMenuItem8});

			_dummyMenuItem.Dispose();

			// Hidden rows are disposed too, since they still own their controls.
			foreach (MemoryRow row in _rows)
				row.Dispose();

			foreach (MemoryRow rowHidden in _rowsHidden)
				rowHidden.Dispose();
		}

		/// <summary>
		/// Change the memory window font
		/// </summary>
		public void ChangeFont()
		{
			// The new font goes to every child control; Relayout then re-measures box sizes from
			// it.
			foreach (Control ctrl in this.Controls)
				ctrl.Font = MainForm.GlobalFont;	// yeah ... this will work ... seems odd that you don't have to do any calcs

			// do a repopulation of everything
			Relayout();
		}

		#region public methods

		/// <summary>
		/// Goto a previously saved view of this window
		/// </summary>
		/// <param name="view">the view that you want to appear in this memory window</param>
		public void SetView(MemoryView view)
		{
			// as a consequence of simply calling SetView, we may need to change the appearance of this window!!!!
			var oldStartAddress = this.WindowStartAddress;
			// The old start and digit count let the end of this method decide whether a relayout
			// or a recolor is needed.
			var oldAddressNumChars = this._addressNumDigits;

			// we can't do anything if there are no rows in this window
			if (RowsPerWindow == 0)
				return;

			// do some error checking/restoring of view
			if (!this.IsTextOn && view._box == MemoryView.Box.Text)
				view._box = MemoryView.Box.Data;
			// The row index used here is clamped to the last visible row, e.g. 25 with 20 rows
			// becomes 19; the view keeps its own value for SetToView. The clamp to GetMaxAddress
			// below changes the caller's MemoryView object itself, since a reference was passed
			// in.
			uint activeRowIndex = Math.Min(view._activeRowIndex, RowsPerWindow - 1);

			// force the address of the box to fall within this memory window
			// ... first lowest legitimate address for this window
			view._address = Math.Min(view._address, GetMaxAddress());	// make sure we stay in range of simulator
			// Worked example with 16-byte rows: address 0x1234 on active row 3 gives row start
			// 0x1230, delta 3 * 16 = 0x30, and a window start of 0x1200, so row 3 holds the
			// target.
			uint rowStartAddress = ConvertToRowStartAddress(view._address);
			uint deltaToTopRow = BytesPerRow * activeRowIndex;
			// Near address 0 the target cannot stay on its requested row: address 0x20 on row 5
			// with 16-byte rows needs 0x50 bytes of rows above, so the window starts at 0 and the
			// target shows on row 2. ScrollWindowStartAddress then pulls the start back if the
			// window would run past memory, stamps row addresses and writes the result into
			// _windowStartAddress through the ref.
			_windowStartAddress = (deltaToTopRow > rowStartAddress) ? 0 : rowStartAddress - deltaToTopRow;

			// if we were told to go to a target address that is beyond what is visible in the window, this will ensure that
			// we scroll the window to include it
			ScrollWindowStartAddress(ref _windowStartAddress);

			// start addresses must line up on row boundries, but these addresses are just for describing context to the user
			MemoryRow found = null;
			// Rows ascend by address, so the last row starting at or below the target row start is
			// the row holding it, even when the window start was moved away from the requested
			// row.
			foreach (MemoryRow row in _rows)
			{
				if (row.RowStartAddress <= rowStartAddress)
					found = row;
			}

			// once we find the row that starts at the same address as startAddress, the picked starting data box will be correct
			if (found == null)
			{
				// Only reached when the first row starts above the target row start.
				Gasket.Bug("unable to row from row-start address???, SetToView()");
			}
			else
			{
				// The row picks and positions the box for the view; a null result leaves the
				// active box unchanged.
				MemoryWindowBox targetMemoryBox = found.SetToView(view);

				// if we are allowed to move the target to the front of the display, then we'll let this window know
				// where the input focus should go when new input comes in
				if (targetMemoryBox != null)
				{
					_lastMemoryTextBox = targetMemoryBox;
					targetMemoryBox.Focus();	// seems like a good idea ... annoying when we don't have it ...
				}
			}

			//
			// pan-into-view 'last-target' system
			//

			if (_lastMemoryTextBox != null)
				SetActiveTextBox(_lastMemoryTextBox);

			// We may need to change the relayout if the number of hex digits needed for the address has changed
			GetAddressFormatString(_windowStartAddress);	// force update of _addressNumDigits as needed
			// Address boxes are sized for the digit count, e.g. moving from 0xFFF0 to 0x10000
			// needs a fifth digit, so a change forces Relayout.
			if (oldAddressNumChars != _addressNumDigits)
			{
				Relayout();
			}

			// Colors are only refreshed when the window start actually moved.
			if (oldStartAddress != WindowStartAddress)
				UpdateAllColors();

			return;
		}

		/// <summary>
		/// Width available for rows: everything left of the marker strip.
		/// </summary>
		public int GetWidthExceptMarkers()
		{
			return (_markerPictureBox.Left);
		}

		/// <summary>
		/// Rebuilds the grid for the current size, font, data size and address width: measures
		/// sample strings for box sizes, restacks existing rows, fills remaining height from hidden
		/// or new rows, lets the first row decide _datasPerRow, hides rows that overflow the page
		/// or memory, and finally readdresses all rows.
		/// </summary>
		public void Relayout()
		{
			// create a stop watch and track our speed
			TorveZo watch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
			watch.ResetAndStart();
			string timeRecord = "Relayout [cnt=" + (++_dbgRelayoutCnt).ToString() + "]";

			// construct some formatting strings so that we can better sort out the layout ... also,
			// construct a temporary 'template' text box used to scrutinize info on the data and address
			// digit positions
			string format = BytesPerData == 1 ? "12" :
							BytesPerData == 2 ? "1234" :
							BytesPerData == 4 ? "12345678" : "x";
			uint tmpStartAddress = this.WindowStartAddress;	// INvalid because we don't know the width of the text yet!!!!!!
			// Formatting the start address with the current digit count gives a sample string
			// whose measured width sizes the address boxes; the data sample above has two digits
			// per byte ("12" for 1 byte).
			string addrFormatCompare = GetAddressFormatString(tmpStartAddress);
			// Address boxes show address indexes, so the byte address is divided by bytes per
			// address first, e.g. 0x200 / 2 = 0x100.
			uint tmpAddress = tmpStartAddress / _bytesPerAddressIndex;
			string addrData = tmpAddress.ToString(addrFormatCompare);
			// Rows stack from (3, 3); the sizes below are only used when there is no row to
			// measure with.
			Point nextLocation = new Point(3, 3);
			Size dataSize = new Size(44, 24);
			Size addrSize = new Size(45, 25);

			bool wasSized = false;

			// relayout our existing rows
			foreach (MemoryRow row in _rows)
			{
				// if we haven't already determined our box widths, now is the time to do it
				// ... it is actually OK to do it like this because all boxes of any particular type use the same format
				if (wasSized == false)
				{
					dataSize = MemoryRow.GetSizeFromString(row.AddressTextBox, format);
					addrSize = MemoryRow.GetSizeFromString(row.AddressTextBox, addrData);
					wasSized = true;
				}

				// Existing rows are restacked from the top, each directly below the previous one.
				row.Y = nextLocation.Y;
				nextLocation.Y += row.Height;
			}

			watch.ReportAndContinue(",  LocatedRows=");

			// look for empty regions and fill them with old hidden rows if we can, whittle down the number
			// of new rows created based on how many hidden rows we dig up
			int numNewRows = 0;
			// Rows are added while one more row of data-box height fits above the bottom, e.g. a
			// 466-pixel page with 24-pixel rows starting at 3 holds 19 rows (3 + 19 * 24 = 459).
			while ( (nextLocation.Y + dataSize.Height) < this.Height)
			{
				MemoryRow useRow;
				if (_rowsHidden.Count > 0)
				{
					// Hidden rows are reused first, taken from the front of the list.
					useRow = _rowsHidden[0];
					_rowsHidden.RemoveAt(0);
				}
				else
				{
					// Only built when no hidden row is left; the row gets its Y position at
					// creation.
					useRow = new MemoryRow(this, nextLocation.Y, this, ref _addCnt);
				}

				// compute the stuff I could always do, but is computationally expensive
				if (wasSized == false)
				{
					dataSize = MemoryRow.GetSizeFromString(useRow.AddressTextBox, format);
					addrSize = MemoryRow.GetSizeFromString(useRow.AddressTextBox, addrData);
					wasSized = true;
				}

				nextLocation.Y += useRow.Height;
				numNewRows++;

				_rows.Add(useRow);

				// On the very first layout the first row's address box becomes the active box, so
				// later code always has a view to start from.
				if (_lastMemoryTextBox == null)
					_lastMemoryTextBox = useRow.GetAddressBox();
			}

			watch.ReportAndContinue(",  CreateNewRows=");

			// relayout our existing rows, again this time so that we can determine _datasPerRow
			// from what's on-screen, Enlist rows that are off-screen or in-excess of max-address
			// to doomed-to-be-hidden-row-list
			var subtractRows = new List<MemoryRow>();
			// rowStartAddress counts offsets from 0, not from the window start, so this pass
			// checks whether memory is big enough for each row: with max 0x3F and 16-byte rows,
			// offsets 0, 16, 32 and 48 stay and the fifth row is hidden.
			uint rowStartAddress = 0;
			bool isFirstRow = true;
			bool mustStillBeInBounds = true;
			foreach (MemoryRow row in _rows)
			{
				// Each row lays out its boxes for the data size and measured sizes; the first row
				// is laid out a second time once _datasPerRow has been read from it.
				row.RelayoutRow(BytesPerData, dataSize, addrSize);
				if (isFirstRow)
				{
					_datasPerRow =row.GetWordsPerRow();
					isFirstRow = false;
					row.RelayoutRow(BytesPerData, dataSize, addrSize);
				}

				// Once one row fails a test this flag stays false, so every later row is hidden as
				// well.
				if (mustStillBeInBounds)
				{
					// A row whose bottom reaches the page height is not shown.
					if ((row.Y + row.Height) >= this.Height)
						mustStillBeInBounds = false;
					if (rowStartAddress > GetMaxAddress())
						mustStillBeInBounds = false;
				}

				if (mustStillBeInBounds)
				{
					row.Show();
					rowStartAddress += BytesPerRow;
				}
				else
				{
					subtractRows.Add(row);
				}
			}

			watch.ReportAndContinue(",  OrganizeRows=");

			// remove rows that are in-excess deep in subtractRows
			int insertCnt = 0;
			// Overflow rows move to the front of the hidden list in their current order, so the
			// next growth reuses them first and in the same top-to-bottom order.
			foreach (MemoryRow row in subtractRows)
			{
				row.Hide();
				_rows.Remove(row);
				_rowsHidden.Insert(insertCnt++, row);
			}

			// because our new rows have been added to the end, addresses on them are invalid; update layout + addresses
			ScrollWindowStartAddress(ref tmpStartAddress);

			watch.ReportAndContinue(",  ScrollStartAddr=");
			timeRecord += watch.StopAndReport("Total=");

			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns a uint format string such as X5 for the address boxes and updates
		/// _addressNumDigits; the digit count comes from the highest address index the window could
		/// show, never fewer than 4 digits.
		/// </summary>
		private string GetAddressFormatString(uint windowStartAddress)
		{
			Font curFont = MainForm.GlobalFont;
			// Rows per window are estimated from the font height (100 when the height is 0) rather
			// than counted, so this works before any rows exist.
			int rowsPerWin = curFont.Height > 0 ? (Height / curFont.Height) : 100;
			// Worked example: start 0x1F000, a 466-pixel page and a 15-pixel font give 31 rows;
			// with 16-byte rows the end is 0x1F000 + 496 = 0x1F1F0, which with byte addressing
			// counts 5 hex digits and returns X5.
			uint testendAddress = windowStartAddress + ((uint)rowsPerWin * BytesPerRow);
			// If the addition wrapped past 0xFFFFFFFF, the start address itself is used.
			if (windowStartAddress > testendAddress)
				testendAddress = windowStartAddress;

			uint compareAddress = testendAddress / (_bytesPerAddressIndex);
			// Right after the digit count grew, 100 * 16 * 4 = 6400 of headroom is added, so the
			// wider format stays while larger nearby addresses come into view rather than flipping
			// back at once; the test below skips the padding when the sum would wrap.
			if (_isNumAddressBitsIncreasing)
			{
				// expand window in a quasi-exponential way so that we don't 'miss' content of bigger numbers
				const int burst = 100;		// read 100 rows
				const uint maxBytesPerRow = 16;	// my burst doesn't care about # of characters per element
				const uint maxBytesPerAddr = 4;	// the algorithm still works fine for 8 and 16 bit addressing, just less gratuitous
				const uint dividend = (burst * maxBytesPerRow * maxBytesPerAddr) / 1;	// we can pretend that elements could be 1 character wide?
				uint expandBy = dividend;	// holy cow it's bigger than i thought!!!!!!
				uint testAddress = compareAddress + expandBy;
				if (compareAddress < testAddress)
					compareAddress = testAddress;
			}

			// if we expand out a lot (ex: 1024x32 bits) our compare addr gets VERY big (128K), leading to gap, leading to menu bar coverup
			if (compareAddress < 0xffff)
				compareAddress = 0xffff;	// just always show 16 bits; believe me, this is better

			// boiler plate code to take a uint number -> # of hex digits + 1 (duplicating exact format here by optical inspection) in the address box
			int newAddressNumDigits = 0;
			// Counts hex digits by shifting a nibble at a time: 0xFFFF takes 4 shifts, 0x1F1F0
			// takes 5.
			while (compareAddress > 0)
			{
				compareAddress >>= 4;
				newAddressNumDigits++;
			}

			// decide if we need to change the layout of the digits in our address box
			if (newAddressNumDigits != _addressNumDigits)
			{
				// The growth flag is remembered so the next call pads with headroom; a shrink
				// clears it.
				_isNumAddressBitsIncreasing = (newAddressNumDigits > _addressNumDigits);
				_addressNumDigits = newAddressNumDigits;
			}

			// E.g. 5 digits gives X5, which pads 0x1F00 to 01F00.
			return ("X" + _addressNumDigits.ToString());
		}

		/// <summary>
		/// Asks every in-use box on the page to recompute its colors; it walks the Controls
		/// collection, not the rows.
		/// </summary>
		public void UpdateAllColors()
		{
			var watch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
			watch.Start();
			foreach (Control control in this.Controls)
			{
				// Only MemoryWindowBox children count; the marker PictureBox is skipped.
				MemoryWindowBox box = control as MemoryWindowBox;
				if ((box != null) && box.IsInUse())
					box.SetColors();
			}
			watch.StopAndReport("Restoring all background colors");
		}

		/// <summary>
		/// Refreshes every in-use box from target memory and reports through updateCnt how many
		/// boxes were read.
		/// </summary>
		public void UpdateFromMemory(out int updateCnt)
		{
			updateCnt = 0;
			// When the page sits in a TabControl but is not the selected tab, nothing is read and
			// the count stays 0, so hidden tabs cost no memory reads.
			TabControl tabControl = this.Parent as TabControl;
			if ((tabControl != null) && (tabControl.SelectedTab != this))
				return;

			foreach (Control control in this.Controls)
			{
				MemoryWindowBox box = control as MemoryWindowBox;
				if ((box != null) && box.IsInUse())
				{
					box.UpdateFromMemory();
					updateCnt++;
				}
			}

			// Address boxes get their colors reset after the data refresh.
			foreach (MemoryRow row in _rows)
				row.AddressTextBox.SetColors();
		}
		#endregion

		#region private event handlers

		#region Copy/Paste handlers

		/// <summary>
		/// Shared menu item, so only the active tab pastes.
		/// </summary>
		private void HandlePasteClick(object sender, EventArgs e)
		{
			// do we have focus
			if (TabPageMgr.GetActiveTabPage() == this)
			{
				bool isOnlyChecking = false;
				bool setNext = false;
				DoPaste(isOnlyChecking, setNext);
			}
		}

		/// <summary>
		/// With checkOnly true it only previews: it parses the clipboard and sets the paste menu
		/// item's text, tooltip and enabled state; with checkOnly false it also performs the paste
		/// for the kind of box that is active (data, address or text).
		/// </summary>
		private PASSFAIL DoPaste(bool checkOnly, bool isSetNext)
		{
			PASSFAIL pass = PASSFAIL.FAIL;

			// last box was a bookmarkable (... setText)?
			DataBox lastDataBox = _lastMemoryTextBox as DataBox;
			AddressBox lastAddressBox = _lastMemoryTextBox as AddressBox;
			TextTextBox lastTextBox = _lastMemoryTextBox as TextTextBox;
			bool isDataBox = lastDataBox != null;
			bool isAddressBox = lastAddressBox != null;
			bool isTextBox = lastTextBox != null;

			// Default labels assume the clipboard holds nothing usable for the active box kind;
			// they are replaced below when it does.
			string pasteString = isDataBox ? "Paste Data <no hex numbers in clipboard>" :
								isAddressBox ?  "Paste Address <no hex address in clipboard>" :
								isTextBox ? "Paste Text <no text in clipboard>" :
								"Paste";
			string pasteToolTip = isDataBox ? "Paste one or more hex numbers starting at cursor (e.g.: 0x4A 1234 AB  ... -> comma or whitespace separated)" :
								isAddressBox ? "Paste address (goes to address in clipboard)" :
								isTextBox ? "Paste text" :
								"Paste Unknown";

			bool isClipboardOk = false;
			if (Clipboard.ContainsText(TextDataFormat.Text))
			{
				// can't assume data is hex numbers
				string paste = Clipboard.GetText(TextDataFormat.Text);
				bool isAnyInvalidHex;
				// The clipboard is parsed as a list of hex values; isAnyInvalidHex reports tokens
				// that were not hex.
				List<uint> pasteVals = AshUtil.GetHexArray(paste, out isAnyInvalidHex);

				// are we pasting hex bytes and/or words into a DataBox?
				if (isDataBox && (pasteVals.Count > 0))
				{
					// Data boxes take the whole list, written to consecutive items from the active
					// box's address; a single invalid token rejects the whole paste.
					pasteString = "Paste: ";
					if ((isAnyInvalidHex == false) && (pasteVals.Count > 0))
					{
						isClipboardOk = true;
						uint address = lastDataBox.GetAddress();
						string prependStr = "";
						int cnt = 0;
						foreach(uint val in pasteVals)
						{
							// Preview example: clipboard '0x4A 1234 AB' yields 'Paste: 0x4A,
							// 0x1234, 0xAB'; in preview mode the text stops after three values
							// with ' ...'.
							pasteString += prependStr + "0x" + val.ToString("X2");
							if (((++cnt) >= 3) && checkOnly)
							{
								pasteString += " ...";
								break;
							}
							prependStr = ", ";
							if (checkOnly == false)
							{
								// Each value goes to the current address, e.g. 2-byte data at
								// 0x100 gets values at 0x100, 0x102 and 0x104.
								WriteData(BytesPerData, val, address);
								// Writing stops once the address passes GetMaxAddress.
								if (address > GetMaxAddress())
								{
									Gasket.Info("Paste aborted --> paste-address is beyond end of valid memory");
									break;
								}
							}
							address += BytesPerData;
						}
					}
				}

				// are we pasting an address and scrolling to it ... did the user clicked on the address box?
				if (isAddressBox && pasteVals.Count == 1)
				{
					// An address box accepts exactly one value and scrolls to it as an address
					// index; more than one only changes the tooltip to explain why paste is
					// disabled.
					isClipboardOk = true;
					uint pasteAddress = pasteVals[0];
					pasteString = "Scroll to address 0x" + pasteAddress.ToString("X4");
					if (checkOnly == false)
					{
						PasteAddress(lastAddressBox, pasteAddress);
					}
				}
				else if (isAddressBox && pasteVals.Count > 1)
				{
					pasteToolTip = "PASTING AN ADDRESS SCROLLS TO THAT ADDRESS, BUT ONLY A SINGLE ADDRESS CAN BE IN THE CLIPBOARD!";
				}

				// are we pasting text into a text box (but only if hex numbers aren't involved)
				if (isTextBox && (pasteVals.Count == 0))
				{
					// Text boxes only accept clipboard text with no hex numbers in it; previews
					// longer than 25 characters show the first 20 plus ' ...'.
					if(paste.Length > 25)
						pasteString = "Paste Text:  '" + paste.Substring(0, 20) + " ...'";
					else
						pasteString = "Paste Text:  '" + paste + "'";
					isClipboardOk = true;

					if (checkOnly == false)
					{
						// form will get screwed up as a consequence of changes to memory; remember what is where
						MemoryView textView = lastTextBox.GetView();
						uint address = textView._address;
						// Characters are written one byte each starting at the text box's address.
						PasteTextToAddress(paste, ref address);

						// while we can update the memory box and update from memory, the memory might have changed the IDE
						// tabs, so you need to update the IDE's tabs, and you need to reselect our tab
						MainForm.Form.UpdateIde();
						// The view captured before the write puts the active box back where it
						// was.
						SetView(textView);
					}
				}
				else if (isTextBox && (pasteVals.Count > 0))
				{
					pasteToolTip = "CAN ONLY PASTE TEXT HERE ... THERE ARE HEX NUMBERS IN THE CLIPBOARD --> NOT ALLOWED!";
				}

				// did something ultimately happen?
				if (isDataBox && isClipboardOk && (checkOnly == false))
				{
					// For data pastes the IDE is refreshed afterwards; with isSetNext and a single
					// value the caret moves on to the next item.
					MainForm.Form.UpdateIde();
					if (isSetNext && (pasteVals.Count == 1))
						SetNext(lastDataBox);
				}
			}

			// regardless of whether it is checkOnly or not, hook up the menu to match what we can current do
			MainForm.Form.pasteToolStripMenuItem.Enabled = isClipboardOk;
			MainForm.Form.pasteToolStripMenuItem.Text = pasteString;
			MainForm.Form.pasteToolStripMenuItem.ToolTipText = pasteToolTip;

			return (pass);
		}

		/// <summary>
		/// This event fires just before the context menu is presented to the user; adjust
		/// the editable parameters (e.g. 8/16/32 bit addressing) to match whatever they
		/// have been set to; this way they show as up/down in the list to choose from
		/// correctly
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void HandleMemWinMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The shared MainForm items are moved into this strip on every opening; a
			// ToolStripItem belongs to one strip at a time, so adding them here takes them from
			// whichever strip held them. The dummy stays first but hidden.
			_contextMenuStrip.Items.Clear();
			_dummyMenuItem.Visible = false;
			_contextMenuStrip.Items.Add(_dummyMenuItem);
			_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				MainForm.Form.scrollToAddressToolStripMenuItem,
				MainForm.Form.toolStripSeparator49,
				MainForm.Form.toggleBookmarkMemWinPopupMenuItem,
				MainForm.Form.nextBookmarkMemWinPopupMenuItem,
				MainForm.Form.deleteAllBookmarksMemWinPopupMenuItem,
				MainForm.Form.toolStripSeparator48,
				MainForm.Form.dataSizeToolStripMenuItem,
				MainForm.Form.spaceToolStripMenuItem,
				MainForm.Form.addressingToolStripMenuItem,
				MainForm.Form.toggleTextPopopMenuItem,
				MainForm.Form.toolStripSeparator45,
				MainForm.Form.copyToolStripMenuItem,
				MainForm.Form.pasteToolStripMenuItem,
				MainForm.Form.toolStripSeparator47,
				MainForm.Form.occupyWorkshopToolStripMenuItemMWW,
				MainForm.Form.floatOrDockToolStripMenuItemMWW,
				MainForm.Form.closeToolStripMenuItem8});

			// Only openings caused through this page, its parent or one of this page's own boxes
			// update the menu state below.
			ContextMenuStrip cms = sender as ContextMenuStrip;
			if (cms == null)
				return;
			Control c = cms.SourceControl;
			if (c == null)
				return;

			// only handle right clicks on this window (or its parent) and on our own memory boxes
			bool isMinimg = (c == this.Parent) || (c == this);
			MemoryWindowBox memoryWindowBox = c as MemoryWindowBox;
			// A right click on one of this page's boxes makes it the active box first, so menu
			// actions apply to the clicked location.
			if ((memoryWindowBox != null) && (memoryWindowBox.Parent == this))
			{
				SetActiveTextBox(memoryWindowBox);
				isMinimg = true;
			}

			if (isMinimg == false)
				return;
			if (_lastMemoryTextBox == null)
				return;

			// match the menu items to the current settings of this window
			MainForm.Form.deleteAllBookmarksMemWinPopupMenuItem.Enabled = _bookmarkedViews.Count > 0;
			// Bookmark commands are enabled only when bookmarks exist, and the data size,
			// addressing and text items are checked to match this window.
			MainForm.Form.nextBookmarkMemWinPopupMenuItem.Enabled = _bookmarkedViews.Count > 0;
			MainForm.Form._8bitsPerWordMemWinMenuItem.Checked = (_bytesPerData == 1);
			MainForm.Form._16bitsPerWordMemWinMenuItem.Checked = (_bytesPerData == 2);
			MainForm.Form._32bitsPerWordMemWinMenuItem.Checked = (_bytesPerData == 4);
			MainForm.Form.byteAddressingMemWinMenuItem.Checked = (_bytesPerAddressIndex == 1);
			MainForm.Form.wordAddressingMemWinMenuItem.Checked = (_bytesPerAddressIndex == 2);
			MainForm.Form.quadWordAddressingMemWinMenuItem.Checked = (_bytesPerAddressIndex == 4);
			MainForm.Form.toggleTextPopopMenuItem.Checked = _isTextOn;

			// Address space items are shown and checked for this window's target and function
			// code.
			MainForm.ShowHideCheckAddressSpaceMenuItems(MainForm.Form.spaceToolStripMenuItem, this._targetIndex, this._functionCode, true);
			// A preview-only DoPaste sets the paste item's label and enabled state from the
			// clipboard.
			bool isOnlyChecking = true;
			bool setNext = false;
			DoPaste(isOnlyChecking, setNext);
		}

		/// <summary>
		/// this reminds us that since we changed the memory windows popup menu with changes specific to different memory windows,
		/// we need to set it back when the windows pop up menu is closed again
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void HandleMemWinMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			// The dummy becomes visible again for as long as the menu is closed.
			_dummyMenuItem.Visible = true;
		}

		#endregion

		/// <summary>
		/// Handle tasks for this memory control when a process starts
		/// </summary>
		public void StartSim()
		{
			// Hands the current window range to _lastData as a start address and byte count, e.g.
			// 0x1200 and 20 rows * 16 bytes = 320.
			_lastData.DoSaveLast(WindowStartAddress, BytesPerWindow);
		}

		/// <summary>
		/// Handle tasks when the mouse leaves a text box, ex: prepare for multiple bookmark creation if needed
		/// </summary>
		/// <param name="memoryTextBox">the text box that the mouse is leaving</param>
		public void LeaveTextBox(MemoryWindowBox memoryTextBox)
		{
			// Only a Shift press that is new since the last check, while leaving a data box,
			// records that box's address as the start of a Shift selection.
			bool isShiftKeyPressed = (Control.ModifierKeys & Keys.Shift) != 0;
			bool isShiftKeyJustPressed = isShiftKeyPressed && !_wasShiftKeyPressed;
			DataBox dataBox = memoryTextBox as DataBox;
			if (isShiftKeyJustPressed && (dataBox != null))
			{
				// since the shift key was just pressed, this is the starting address for multi-bookmark creation
				_multSelectStartAddr = dataBox.GetAddress();
				// The stored Shift state changes here only in that case; SetActiveTextBox updates
				// it every time.
				_wasShiftKeyPressed = isShiftKeyPressed;
			}
		}

		/// <summary>
		/// handle any tasks to properly mark a new current box ... where to put the cursor, etc.
		/// </summary>
		/// <param name="memoryTextBox">the new current textbox</param>
		public void SetActiveTextBox(MemoryWindowBox memoryTextBox)
		{
			// if a multi-bookmark is being setup, keep track of what is about to get set active
			bool isShiftKeyPressed = (Control.ModifierKeys & Keys.Shift) != 0;
			// With Shift held and both the previous and new active boxes being data boxes, the
			// selection's end becomes the new box's address and range selection turns on; Shift
			// with any other box kind clears the selection, and without Shift the selection is
			// left alone.
			DataBox prevDataBox = _lastMemoryTextBox as DataBox;
			DataBox curDataBox = memoryTextBox as DataBox;
			if (isShiftKeyPressed && (prevDataBox != null) && (curDataBox != null))
			{
				_multSelectEndAddr = curDataBox.GetAddress();
				_multiSelectAlgirthm = MultiSelectAlgirthm.DataBoxesOnly;
			}
			else if (isShiftKeyPressed)
			{
				ClearMultiSelect();
			}

			// remember the box
			_lastMemoryTextBox = memoryTextBox;
			// Every box is recolored and the marker strip repainted because the active box, and
			// possibly the selection, changed.
			_wasShiftKeyPressed = isShiftKeyPressed;

			// invalidate anything that changes because of the newly active box
			UpdateAllColors();
			_markerPictureBox.Invalidate();

			// get focus
			memoryTextBox.Focus();
		}


		/// <summary>
		/// get a MemoryView that defines where this memory window's currently active text box is
		/// </summary>
		/// <returns>the current MemoryView, or null if there is nothing active</returns>
		public MemoryView GetView()
		{
			// Null when no box is active yet; callers check for it.
			MemoryView view = null;
			if (_lastMemoryTextBox != null)
				view = _lastMemoryTextBox.GetView();
			return view;
		}


		#region data format menu item handlers !!!!!!

		/// <summary>
		/// This handles all the different direct clicks on the Bytes Per Word menu & __PER_DATA option items
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleSetBytesPerWordMenuItemClick(object sender, EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
			{
				// Maps the clicked item to 1, 2 or 4 bytes; any other sender yields -1, which the
				// unchecked cast turns into uint.MaxValue, the value tested below.
				uint bytesPerData = (uint)(
					sender == MainForm.Form._8bitsPerWordMemWinMenuItem ? 1 :
					sender == MainForm.Form.appMenuItemOption8bitsPerData ? 1 :
					sender == MainForm.Form._16bitsPerWordMemWinMenuItem ? 2 :
					sender == MainForm.Form.appMenuItemOption16bitsPerData ? 2 :
					sender == MainForm.Form._32bitsPerWordMemWinMenuItem ? 4 :
					sender == MainForm.Form.appMenuItemOption32bitsPerData ? 4 : -1);

				if (bytesPerData != uint.MaxValue)
					SetBytesPerData(bytesPerData);
				else
					Gasket.Bug("HandleSetBytesPerWordMenuItemClick");
			}
		}

		/// <summary>
		/// set the current BytesPerData to whatever it is set to, make sure that you go back to the
		/// address in this window that is currently known (ex a blink address)
		/// </summary>
		/// <param name="bytesPerData"></param>
		public void SetBytesPerData(uint bytesPerData)
		{
			// THE OLD
			MemoryView oldView = null;

			// find where the pan-into-view 'target' marker is
			if (_lastMemoryTextBox != null)
				oldView = _lastMemoryTextBox.GetView();

			// set as desired
			_bytesPerData = bytesPerData;

			// relayout
			Relayout();

			// go back to where you were looking before
			if (oldView != null)
			{
				// The view was captured before Relayout because Relayout rebuilds row widths and
				// readdresses rows, so the active box no longer points where it did; e.g. a view
				// at 0x104 stays at 0x104 when switching from 2- to 4-byte data.
				SetView(oldView);
			}
		}

		/// <summary>
		/// Same pattern as SetBytesPerData for the address unit: capture the active view, change
		/// _bytesPerAddressIndex, relayout so address boxes show the new index width, then restore
		/// the view.
		/// </summary>
		private void HandleSetAddressingMenuItemClick(object sender, System.EventArgs ea)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
			{
				// find where the pan-into-view 'target' marker is
				MemoryView oldView = null;
				if (_lastMemoryTextBox != null)
					oldView = _lastMemoryTextBox.GetView();

				// set as desired
				_bytesPerAddressIndex = (uint)(
					sender == MainForm.Form.byteAddressingMemWinMenuItem ? 1 :
					sender == MainForm.Form.appMenuItemOptionByteAddressing ? 1 :
					sender == MainForm.Form.wordAddressingMemWinMenuItem ? 2 :
					sender == MainForm.Form.appMenuItemOptionWordAddressing ? 2 :
					sender == MainForm.Form.quadWordAddressingMemWinMenuItem ? 4 :
					sender == MainForm.Form.appMenuItemOptionQuadAddressing ? 4 : -1);

				// we can't / won't handle any other case
				if (_bytesPerAddressIndex == uint.MaxValue)
				{
					// An unknown sender is reported and byte addressing is used.
					Gasket.Bug("HandleSetAddressingMenuItemClick, bad bytes per address index");
					_bytesPerAddressIndex = 1;
				}

				// update layout for changed info
				Relayout();

				// go back to where you were looking before
				if (oldView != null)
				{
					SetView(oldView);
				}
			}
		}

		private void HandleSpaceMenuItemClick(object sender, EventArgs ea)
		{
			if (TabPageMgr.GetActiveTabPage() == this)
			{
				// Each address space item carries its function code in Tag; Convert.ToInt32 throws
				// when the tag cannot be converted, and the catch reports it.
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				if (menuItem != null)
				{
					try
					{
						int funcCode = Convert.ToInt32(menuItem.Tag);
						_lastData.Invalidate();	// go back to plain ol' reading the memory window if you change spaces
						ChangeFunctionCode(funcCode);
					}
					catch (System.Exception ex)
					{
						Gasket.Bug(ex, 0x4C0BEA1BU);
					}
				}
			}
		}

		/// <summary>
		/// Switches the window to another address space: on success it records the function code
		/// and stop address, retitles the tab, relayouts for the new size and, when the active box
		/// no longer fits, shows a fresh data-box view. If either Gasket query fails, nothing
		/// changes.
		/// </summary>
		private void ChangeFunctionCode(int funcCode)
		{
			// go find the system memory window info
			string targetNameStr = "";
			GasketTargetType targetType = GasketTargetType.GTT_INVALID;
			uint stopAddr, startAddr, windowSize;
			int numBits;
			GasketSymbolMemoryType symbolType;
			string memName;	// ex: "Program", "Data", "Bus Master", etc.

			// Both the target lookup and the memory window query must pass; the query reports this
			// space's bounds, name and symbol kind.
			if ((Gasket.GetTarget(_targetIndex, ref targetNameStr, ref targetType)
				== PASSFAIL.PASS)
				&& (Gasket.GetMemWinInfo(targetType, funcCode, out stopAddr, out startAddr, out windowSize, out numBits, out symbolType, out memName)
				== PASSFAIL.PASS))
			{
				// update member variables
				this._functionCode = funcCode;
				// GetMaxAddress returns this from now on, which bounds every later layout, scroll
				// and write.
				_maxAddress = stopAddr;

				// do a lot of display updates
				Text = memName + " Mem";
				// With several targets in the project, the title also names the target.
				if (ProjectFile.IsMultiTarget())
					Text = Text + " : " + targetNameStr;

				// if we have no legitimate boxes, OR if we do, but the address is beyond the end of the address space for a new graph, go to gray-ville
				bool moveToGray = false;
				// The active box is treated as lost when there is none, it is unused, or its
				// address lies past the new stop address; on the first call from the constructor
				// no rows exist yet, so nothing moves.
				if ((_lastMemoryTextBox == null) || (_lastMemoryTextBox.IsInUse() == false) || (_lastMemoryTextBox.GetAddress() > stopAddr))
				{
					if (_rows.Count > 0)
					{
						moveToGray = true;
						// The first row's first data box stands in as the active box until SetView
						// below places the view.
						_lastMemoryTextBox = _rows[0].GetFirstDataBox();
					}
				}

				// Relayout runs before SetView so the rows and RowsPerWindow already match the new
				// address space.
				Relayout();

				if (moveToGray)
				{
					// A fresh data-box view is applied only after the relayout, so it lands on the
					// rebuilt rows.
					MemoryView grayView = new MemoryView(MemoryView.Box.Data, 0, 0, 0, 4);
					SetView(grayView);
				}

				// force abit more redrawing
				_markerPictureBox.Invalidate();

				ToolTipText = memName + " memory viewed in it's 'raw' format";
			}
		}

		/// <summary>
		/// Handle the user selecting to hide and unhide the 'viewed text area'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleHideViewTextMenuItemClick(object sender, System.EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
				ToggleTextOnOrOff();
		}

		/// <summary>
		/// turn off the 'view text' window in a memory window ... 
		/// </summary>
		public void ToggleTextOnOrOff()
		{
			// capture the current memory window view
			MemoryView view = null;
			// The view is captured before toggling; if it points at a text box and text was just
			// turned off, SetView moves it to the data column at the same address.
			if (_lastMemoryTextBox != null)
				view = _lastMemoryTextBox.GetView();
			// toggle the info based on how it is now
			_isTextOn = !_isTextOn;

			// relayout and restore previous view
			Relayout();

			if (view != null)	// force adjustment of contents if anything has been recorded
				SetView(view);
		}
		#endregion


		/// <summary>
		/// user has clicked on the tab page containing this memory window; take whatever action
		/// makes the most sense
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleEnter(object sender, EventArgs e)
		{
			if (!EditableFile.SyntaxMergeActive)	// can only do this if we aren't merging in new syntax
			{
				// Entering the tab puts keyboard focus back on the active box so typing and arrow
				// keys go to it.
				if (_lastMemoryTextBox != null)
					_lastMemoryTextBox.Focus();
			}
		}

		/// <summary>
		/// Handle resizing of memory window -- reorganize the layout and redraw
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		private void HandleResize(object sender, EventArgs ea)
		{
			// Any exception from the relayout is reported through Gasket.Bug, and the memory
			// refresh after the try still runs.
			try
			{
				// well, we want to record where we are so that we don't just move ...
				MemoryView view = null;
				// The view is captured before Relayout and restored after, so resizing keeps the
				// active address on screen.
				if (_lastMemoryTextBox != null)
					view = _lastMemoryTextBox.GetView();

				// fix layout of controls
				Relayout();

				// a saved page-up/page-down position is no longer meaningful after a resize
				_savedPageUpPageDown = null;

				// restore the view we had when we resized
				if (view != null)
					SetView(view);	// force adjustment of contents if anything has been recorded
			}
			catch (System.Exception ex)
			{
				Gasket.Bug(ex, 0x260469D7U);
			}

			int updateCnt;
			// Boxes created or reshown by the resize get fresh values; nothing is read when this
			// tab is not selected.
			UpdateFromMemory(out updateCnt);
		}

		public void HandleKeyDown(object sender, KeyEventArgs e)
		{
			// This handler is also attached to the page itself in the constructor; with the page
			// as sender it returns at once, so only keys from memory boxes are processed.
			MemoryWindowBox memoryWindowBox = sender as MemoryWindowBox;
			if (memoryWindowBox == null)
				return;

			// key modifiers
			bool isShiftDown = ((e.Modifiers & Keys.Shift) == Keys.Shift);
			bool isControlDown = ((e.Modifiers & Keys.Control) == Keys.Control);

			// handle keys that do odd things in windows
			bool isShiftHomeDown = isShiftDown && (e.KeyValue == (int)Keys.Home);
			bool isCntlHomeDown = isControlDown && (e.KeyValue == (int)Keys.Home);
			bool isShiftEndDown = isShiftDown && (e.KeyValue == (int)Keys.End);
			bool isCntlEndDown = isControlDown && (e.KeyValue == (int)Keys.End);
			bool isShiftLeftDown = isShiftDown && (e.KeyValue == (int)Keys.Left);
			bool isShiftRightDown = isShiftDown && (e.KeyValue == (int)Keys.Right);
			bool isShiftUpDown = isShiftDown && (e.KeyValue == (int)Keys.Up);
			bool isShiftDnDown = isShiftDown && (e.KeyValue == (int)Keys.Down);
			bool isShiftPgUpDown = isShiftDown && (e.KeyValue == (int)Keys.PageUp);
			bool isShiftPgDnDown = isShiftDown && (e.KeyValue == (int)Keys.PageDown);

			// Caret at index 0 means a Left or Backspace leaves the box; caret at the last
			// character index means a Right leaves it. E.g. in a 4-digit box '1234', Right with
			// the caret at index 3 moves to the next location.
			bool isOnLastChar = (memoryWindowBox.SelectionStart == 0);
			bool isOnFirstChar = (memoryWindowBox.SelectionStart == (memoryWindowBox.Text.Length - 1));
			// Backspace moves like Left; it does not delete.
			bool isLeft = ((e.KeyData == Keys.Left) || (e.KeyData == Keys.Back)) || isShiftLeftDown;
			bool isRight = e.KeyData == Keys.Right || isShiftRightDown;

			if (isLeft && isOnLastChar)
			{
				SetKeyLeft(memoryWindowBox);
				e.Handled = true;
			}
			else if (isLeft)
			{
				// Inside the box the caret moves one character with no selection.
				int whichChar = memoryWindowBox.SelectionStart - 1;
				memoryWindowBox.Select(whichChar, 0);
				e.Handled = true;
			}

			else if (isRight && isOnFirstChar)
			{
				SetKeyRight(memoryWindowBox);
				e.Handled = true;
			}
			else if (isRight)
			{
				memoryWindowBox.Select(memoryWindowBox.SelectionStart + 1, 0);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.Up) || isShiftUpDown)
			{
				// Up, Down, PageUp and PageDown with or without Shift go to the same movers; Shift
				// only matters through the selection code those movers reach.
				SetKeyUp(memoryWindowBox);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.Down) || isShiftDnDown)
			{
				SetKeyDown(memoryWindowBox);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.PageUp) || isShiftPgUpDown)
			{
				SetKeyPageUp(memoryWindowBox);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.PageDown) || isShiftPgDnDown)
			{
				SetKeyPageDown(memoryWindowBox);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.Home) || isShiftHomeDown || isCntlHomeDown)
			{
				// Ctrl+Home and Ctrl+End jump straight to the start or end of memory; plain Home
				// and End step one level per press.
				SetKeyHome(memoryWindowBox, isCntlHomeDown);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.End) || isShiftEndDown || isCntlEndDown)
			{
				SetKeyEnd(memoryWindowBox, isCntlEndDown);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.Return))
			{
				// Enter writes the typed value, or goes to the typed address, without moving on.
				SetKeyEnter(memoryWindowBox);
				e.Handled = true;
			}

			else if ((e.KeyData == Keys.Escape))
			{
				// Escape discards typing in a data box by rereading memory.
				SetKeyEscape(memoryWindowBox);
				e.Handled = true;
			}

			_lastKeyDown = e.KeyData;	// remember the key for nav purposes

			// we process all key strokes ... the system shouldn't get her grubby little mits on any of it
			if (!((e.KeyData == Keys.Control) || (e.KeyData == Keys.Left) || (e.KeyData == Keys.Right)))
				e.Handled = true;
		}

		#region handle keyboard actions

		/// <summary>
		/// attempt to convert a pasted value to a value and write the result at the location 'address'
		/// </summary>
		public void PasteText(MemoryWindowBox memoryWindowBox, string pasteText, bool isSetNext)
		{
			// if we are getting an address, it's got a stupid '0x' at the beginning
			AddressBox lastAddressBox = memoryWindowBox as AddressBox;
			// Address and data boxes parse the text as one hex number; text boxes take it as raw
			// characters.
			DataBox lastDataBox = memoryWindowBox as DataBox;
			TextTextBox lastTextBox = memoryWindowBox as TextTextBox;
			if ((lastAddressBox != null) || (lastDataBox != null))
			{
				// remove hex 0x:
				if (pasteText.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					pasteText = pasteText.Substring(2);
				// The parsed value is an address index for an address box and a data value for a
				// data box, despite the variable's name; e.g. '0x1A2B' parses to 0x1A2B.
				uint address;
				// NumberStyles.HexNumber accepts no 0x prefix, which is why it was stripped above.
				if (uint.TryParse(pasteText, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out address))
				{
					if (lastAddressBox != null)
					{
						// this will convert an address into a valid address and selectively scroll in windows
						PasteAddress(lastAddressBox, address);
					}
					else if (lastDataBox != null)
					{
						// isSetNext decides whether the caret advances to the next item after the
						// write.
						WriteDataBoxData(lastDataBox, address, isSetNext);
					}
				}
				else
				{
					MainForm.Explain("Unable to recognize pasted number, ..., were you plastered when you pasted?");
				}
			}
			else if (lastTextBox != null)
			{
				// Goes to the private overload, which writes the characters and moves the caret
				// past them.
				PasteText(lastTextBox, pasteText);
			}
		}

		private void HandleScrollToAddressTextMenuItemClick(object sender, EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			AddressBox addressBox;
			// Needs an active box and its row's address box; the dialog opens preset with the
			// active box's address.
			if ((TabPageMgr.GetActiveTabPage() == this) && (_lastMemoryTextBox != null) &&
				(GetActiveAddressBox(out addressBox) == PASSFAIL.PASS))
			{
				OpenScrollToAddressDialog(addressBox, _lastMemoryTextBox.GetAddress());
			}
		}

		public void HandleAddressDoubleClick(object sender, EventArgs e)
		{
			// Cancels the pending pan and selection and releases any cursor clip a mouse press may
			// have set, then opens the dialog at the box's address.
			AddressBox addressBox = sender as AddressBox;
			if (addressBox != null)
			{
				// select whatever you are over
				Point currentPos = addressBox.PointToClient(Cursor.Position);
				// The caret goes to the character under the mouse.
				int charIndex = addressBox.GetCharIndexFromPosition(currentPos);
				addressBox.Select(charIndex, 0);

				// don't do any panning, etc.
				_isMaybePanning = false;
				_isSelecting = false;
				Cursor.Clip = Rectangle.Empty;

				// do the op
				OpenScrollToAddressDialog(addressBox, addressBox.GetAddress());
			}
		}

		private void OpenScrollToAddressDialog(AddressBox addressBox, uint address)
		{
			// The dialog works in address indexes: byte address 0x200 with 2-byte addressing shows
			// as 0x100, and the upper limit is GetMaxAddress divided the same way.
			uint addressIndex = address / _bytesPerAddressIndex;
			uint maxAddressIdx = GetMaxAddress() / _bytesPerAddressIndex;

			GetNumber getAddrDlg = new GetNumber("Enter Address",															// formTitle
												  "Address to scroll into the Memory Window's view",						// labelContext
												  _scrollToAddress.GetList(),												// list
												  0, (int)maxAddressIdx, GetNumber.Signage.Unsigned, GetNumber.NumStyle.PreferHex,	// low, hi, signage, preferHexStyle
												  GetNumber.InitialSelectAll.Yes, GetNumber.Usage.MemWinAddress);			// selectAll

			// Preset with the current index; the result goes to PasteAddress, which converts it
			// back to a byte address.
			getAddrDlg.OverrideStartValue((int)addressIndex);
			if (getAddrDlg.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
			{
				addressIndex = (uint)getAddrDlg.Get();
				PasteAddress(addressBox, addressIndex);
			}
		}

		/// <summary>
		/// Find the left hand column of data values containing target address and move editing
		/// caret to that position
		/// </summary>
		/// <param name="addressIndex"></param>
		public void ScrollToDataAddress(uint addressIndex, bool isAddBookmark)
		{
			// The argument is an address index; e.g. index 0x100 with 2 bytes per address is byte
			// 0x200.
			uint byteAddress = addressIndex * BytesPerAddress;
			if (RowsPerWindow == 0)
				return;	// perhaps this TabPage is not up?

			// set this memory window back to mostly top left -- we have to do this because there is no need
			// to make any changes if the requested byte address can already be found in the current displayed
			// block, if you do that, then the caret will just go there
			MemoryView view = this.GetView();
			// The active view is retargeted at the data column.
			view._box = MemoryView.Box.Data;

			// go through all the textboxes and try and set the right answer ... window is factored with current address in row 0
			foreach(MemoryRow row in _rows)
			{
				// The test passes when clamping to the row's start and stop leaves the address
				// unchanged, i.e. the address already lies inside a visible row; then only the
				// active row changes and the window does not scroll.
				if (byteAddress == AshUtil.MinMaxUint(row.RowStartAddress, byteAddress, row.GetRowStopAddress()))
				{
					view._address = byteAddress;
					view._activeRowIndex = row.RowIndex;
					SetView(view);
					break;	// SetView will snap the view into a window ... this will fix the current address for us
				}
			}

			// now scroll the window horizontally to the address
			AddressBox addressBox;
			// PasteAddress then always runs through the active row's address box, keeping the row
			// index of the row now active.
			if (GetActiveAddressBox(out addressBox) == PASSFAIL.PASS)
			{
				// After this the active box sits at byteAddress, which is where ToggleBookmark
				// below adds a bookmark when asked and none exists there yet.
				PasteAddress(addressBox, addressIndex);
			}

			// add a bookmark
			if (false == this.IsBookmarkAtAddress(byteAddress) && isAddBookmark)
				ToggleBookmark();
		}

		public bool IsTargetAndFuncCode(int targetIndex, int functionCode)
		{
			// Lets callers match a window to a target and an address space.
			return ((_targetIndex == targetIndex) && (_functionCode == functionCode));
		}

		/// <summary>
		/// ... could reside in the row control ... just no access there, at present????  Care about intricacies of row control width ....
		/// </summary>
		/// <param name="addressBox"></param>
		/// <param name="pasteAddressIndex"></param>
		private void PasteAddress(AddressBox addressBox, uint pasteAddressIndex)
		{
			// The view keeps the address box's active row index, so the target address appears on
			// the same screen row; e.g. index 0x80 with 4-byte addressing is byte 0x200, clamped
			// to GetMaxAddress.
			MemoryView view = addressBox.GetView();
			uint targetAddress = pasteAddressIndex * _bytesPerAddressIndex;
			view._address = Math.Min(targetAddress, GetMaxAddress());
			view._box = MemoryView.Box.Data;
			// The caret goes to the first nibble of the data item.
			view._nibbleOffset = 0;
			SetView(view);
		}

		private void WriteDataBoxData(DataBox dataBox, uint dataVal, bool isSetNext)
		{
			// sign error checking
			uint maskedDataVal = dataVal & DataMask;

			// write the value in effect
			uint address = dataBox.GetAddress();
			// dataVal was masked to the data size just before, e.g. 0x12345 becomes 0x2345 for
			// 2-byte data.
			WriteData(BytesPerData, maskedDataVal, address);

			// go back to the next box
			if (isSetNext)
			{
				// The caret is put on the last character before moving on to the next item.
				dataBox.SelectionStart = dataBox.Text.Length - 1;
				SetNext(dataBox);
			}

			// The IDE is refreshed because target memory changed.
			MainForm.Form.UpdateIde();
		}

		/// <summary>
		/// Write the int val at the location address
		/// </summary>
		public void WriteData(uint bytesPerData, uint val, uint address)
		{
			// Dispatches on the data size to the matching sized write.
			if (bytesPerData == 1)
			{
				WriteU8(val, address);
			}
			else if (BytesPerData == 2)
			{
				WriteU16(val, address);
			}
			else if (BytesPerData == 4)
			{
				WriteU32(val, address);
			}
			else
			{
				Gasket.Bug("unsupported data size, MemoryWindow::WriteData()");
			}
		}

		/// <summary>
		/// insert the text at the current caret position in the MemoryWindow text box
		/// </summary>
		/// <param name="pasteString">the string that is to be inserted</param>
		private void PasteText(TextTextBox textTextBox, string pasteString)
		{
			// Caret bookkeeping example: 16-byte rows, a text box at 0x108 and 20 characters end
			// at 0x11C; row starts 0x100 and 0x110 differ by one row, so the active row index
			// moves down one, clamped to the last row.
			MemoryView textView = textTextBox.GetView();
			uint address = textView._address;
			uint maxAddress = GetMaxAddress();
			// address comes back one past the last character written.
			PasteTextToAddress(pasteString, ref address);

			// determine where the caret ud up after all the nonsense
			uint startRowAddress = ConvertToRowStartAddress(textView._address);
			uint endRowAddress = ConvertToRowStartAddress(address);
			uint rowsToAdd = (endRowAddress - startRowAddress) / BytesPerRow;
			
			textView._address = address;
			textView._activeRowIndex = Math.Min(textView._activeRowIndex + rowsToAdd, RowsPerWindow - 1);
			SetView(textView);

			// NOTE: it looks like the IDE needs to be updated, but if this needs to be, then it's smart
			// enough to handle it automatically ... if you go beyond the address space of a graph, ex: 1024x32, it auto-creates another graph
			MainForm.Form.UpdateIde();
		}

		private void PasteTextToAddress(string pasteString, ref uint address)
		{
			uint maxAddress = GetMaxAddress();

			// just rip through the string and keep writing chars ... no interpretation needed
			string subString = pasteString;
			for (int i = 0; i < subString.Length; i++)
			{
				// Each character's UTF-16 code is written as a one-byte item at the next address.
				uint pasteChar = (uint)subString[i];
				WriteData(1, pasteChar, address);
				// After writing at GetMaxAddress the rest of the text is dropped and address stays
				// at the maximum.
				if (address >= maxAddress)
				{
					MainForm.Explain("Pasted text exceeds memory bounds, ignoring excess");
					return;
				}
				address++;
			}
		}

		/// <summary>
		/// Move the current edit position to the left (control-key and home-key do different things, control-key go all the way to the left)
		/// </summary>
		private void SetKeyLeft(MemoryWindowBox memoryWindowBox)
		{
			// commit any edits, and remember where the carret is ... if we are on a row boundry and aren't at the top row, go to the row above
			// otherwise move over 1
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox); // do whatever we do for a bookmark multi-selection
			// Stepping back from the first address of a row lands on the row above, so the active
			// row index moves up with it unless this is the top row, where SetView scrolls
			// instead.
			MemoryView view = memoryWindowBox.GetView();
			if ((memoryWindowBox.GetMemoryRow().GetRowStartAddress() == view._address) && (view._activeRowIndex > 0))
				view._activeRowIndex--;

			// better not go below 0
			if (view._address > 0)
			{
				view._address--;	// just need to decrement by one to effect one character difference

				if (memoryWindowBox is DataBox)
					view._nibbleOffset = 1;	// this is a one character item, set carat to after the character

				if (memoryWindowBox is AddressBox)
					view._charsFromRight = 0;	// this is a 4 character item, set carat to after the character
			}
			// At address 0 the unchanged view is simply reapplied.
			SetView(view);
		}

		/// <summary>
		/// Move the current edit position to the right (control-key and home-key do different things, control-key go all the way to the right)
		/// </summary>
		public void SetKeyRight(MemoryWindowBox memoryWindowBox)
		{
			// commit any edits, then move over 1
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox); // do whatever we do for a bookmark multi-selection

			SetNext(memoryWindowBox);	// move the thing via SetNext()
		}

		/// <summary>
		/// move to the next memory location for the argument text box
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		public void SetNext(MemoryWindowBox memoryWindowBox)
		{
			// Address boxes step a whole row, all other boxes one byte.
			MemoryView view = memoryWindowBox.GetView();
			uint incBy = (memoryWindowBox is AddressBox) ? BytesPerRow : 1;

			// check for wrap by detecting upwards or downwards carry
			if (((view._address + incBy) >= view._address) && (view._address != GetMaxAddress()))
			{
				// The step only happens when the sum does not wrap past 0xFFFFFFFF and the address
				// is not already GetMaxAddress; otherwise the view is reapplied unchanged.
				MemoryRow curRow = memoryWindowBox.GetMemoryRow();
				// GetRowBelow returns the same row at the bottom or when the next row is hidden,
				// and then its start never matches the new address.
				uint startAddress = GetRowBelow(curRow).GetRowStartAddress();
				// Example: 16-byte rows with row 2 covering 0x120-0x12F; 0x12F + 1 = 0x130 is row
				// 3's start, so the active row becomes 3 and the caret moves down instead of the
				// window scrolling.
				view._address += incBy;

				// if we are at the start of the row below, move the caret down to the row below ... otherwise we will scroll when we try to view it, and the user won't get the caret where
				// expected (at the address just beyond the scrolled off address)
				if (view._address == startAddress)
				{
					// watch out for + 0xffff wrap
					uint lastRow = (uint)((RowsPerWindow > 0) ? ((int)RowsPerWindow - 1) : 0);
					if (view._activeRowIndex < lastRow)
						view._activeRowIndex++;
				}

				if (memoryWindowBox is DataBox)
					view._nibbleOffset = 0;		// this is a one character item, set carat to after the character

				if (memoryWindowBox is AddressBox)
					view._charsFromRight = memoryWindowBox.Text.Length;		// this is a 4 character item, set carat to after the character
			}

			SetView(view);
		}

		/// <summary>
		/// move the caret one row upwards
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyUp(MemoryWindowBox memoryWindowBox)
		{
			// commit any edits, and remember where the carret is ... if we aren't at the top row, go to the row above
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox); // do whatever we do for a bookmark multi-selection
			MemoryView view = memoryWindowBox.GetView();
			// Underflow check: 0x8 - 16 wraps to 0xFFFFFFF8, which is above 0x8, so near address 0
			// the address stays put.
			uint address = view._address - BytesPerRow;
			if (address <= view._address)
				view._address = address;
			// On the top row the index cannot drop, so SetView scrolls the window up a row
			// instead.
			if (view._activeRowIndex > 0)
				view._activeRowIndex--;

			SetView(view);
		}

		/// <summary>
		/// move the caret one row downwards
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyDown(MemoryWindowBox memoryWindowBox)
		{
			// commit any edits, and remember where the carret is ... if we aren't at the bottom row, go to the row below
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox); // do whatever we do for a bookmark multi-selection
			MemoryView view = memoryWindowBox.GetView();
			// Moves down only when the sum neither wraps nor passes GetMaxAddress.
			uint address = view._address + BytesPerRow;
			if ((address >= view._address) && (address <= GetMaxAddress()))	// wraps on up-wrap, and beyond last row, ignoring rows that are beyond GetMaxAddress()
				view._address = address;

			// SetView clamps the row index it uses to the last row, so on the bottom row the
			// window scrolls rather than the caret leaving the screen.
			if (view._activeRowIndex < RowsPerWindow)
				view._activeRowIndex++;

			// get the window to make sure everything it quasi consistent with up & down pan-into-view operations
			SetView(view);
		}

		/// <summary>
		/// mimic behavior of PageUp key, but from the mouse wheel
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		public void MimicKeyPageUpFromWheel(MemoryWindowBox memoryWindowBox)
		{
			this.SetKeyPageUp(memoryWindowBox);
			// Recorded as PageUp so a following PageDown, from key or wheel, returns to the saved
			// view.
			_lastKeyDown = Keys.PageUp;
		}

		/// <summary>
		/// move the caret up a whole screenfull
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyPageUp(MemoryWindowBox memoryWindowBox)
		{
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox);	// do whatever we do for a bookmark multi-selection

			// handle wacky behavior
			if ((_lastKeyDown == Keys.PageDown) && (_savedPageUpPageDown != null))
			{
				// PageUp right after PageDown undoes it by returning to the view saved before that
				// PageDown.
				SetPreviousPageUpOrPageDown();
				return;
			}

			// find where
			uint rowStart = memoryWindowBox.GetMemoryRow().GetRowStartAddress();

			// we will hit the top, so don't save 0 as a location to go back to ...
			if (rowStart > 0)
				_savedPageUpPageDown = memoryWindowBox.GetView();

			// get the current setup, and go back a screen
			MemoryView view = memoryWindowBox.GetView();
			// Example with a 320-byte (0x140) window: address 0x345 on a row starting at 0x340
			// becomes 0x205 on the same screen row; address 0x45 on row 0x40 drops by the row
			// start to 0x05 on row 0.
			uint bytesPerWindow = BytesPerWindow;

			if (rowStart <= bytesPerWindow)
			{
				// Less than a page above: keep the column offset within the row and go to the top
				// row.
				view._address -= rowStart;
				view._activeRowIndex = 0;
			}
			else
			{
				view._address -= bytesPerWindow;
			}

			SetView(view);
		}

		/// <summary>
		/// mimic behavior of PageDown key, but from the mouse wheel
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		public void MimicKeyPageDownFromWheel(MemoryWindowBox memoryWindowBox)
		{
			this.SetKeyPageDown(memoryWindowBox);
			_lastKeyDown = Keys.PageDown;
		}

		/// <summary>
		/// move the caret down a whole screenfull
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyPageDown(MemoryWindowBox memoryWindowBox)
		{
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox);	// do whatever we do for a bookmark multi-selection

			// handle wacky behavior
			if ((_lastKeyDown == Keys.PageUp) && (_savedPageUpPageDown != null))
			{
				SetPreviousPageUpOrPageDown();
				return;
			}

			// find where
			uint maxStartAddress = ConvertToRowStartAddress(GetMaxAddress());
			// maxStartAddress is the start of the row holding GetMaxAddress, e.g. 0xFFF0 for max
			// 0xFFFF with 16-byte rows; a page down never goes past it.
			uint rowStart = memoryWindowBox.GetMemoryRow().GetRowStartAddress();

			// Nothing is saved when already on the last row start, so a later PageUp pages
			// normally.
			if (rowStart < maxStartAddress)
				_savedPageUpPageDown = memoryWindowBox.GetView();

			// get the current setup, and go foward a screen
			MemoryView view = memoryWindowBox.GetView();
			uint bytesPerWindow = BytesPerWindow;
			// Example: row start 0x100 and a 0x140 window give 0x240; if that reaches the last row
			// start or wraps past 0xFFFFFFFF, the caret goes to the same column of the last row
			// start, on the bottom screen row.
			uint nextStartAddress = rowStart + bytesPerWindow;
			if ((nextStartAddress >= maxStartAddress) || (nextStartAddress < rowStart))	// roll over or just a boundry?
			{
				uint deltaAddress = view._address - rowStart;
				view._address = maxStartAddress + deltaAddress;
				view._activeRowIndex = RowsPerWindow-1;
			}
			else
			{
				view._address += bytesPerWindow;
			}

			SetView(view);
		}

		private void SetPreviousPageUpOrPageDown()
		{
			// The saved view is consumed, so only one toggle back is possible.
			if (_savedPageUpPageDown != null)
			{
				SetView(_savedPageUpPageDown);
				_savedPageUpPageDown = null;
			}
			else
			{
				Gasket.Bug("SetPreviousPageUpOrPageDown(), null previous textbox");
			}
		}

		/// <summary>
		/// either goes to the left edge on the left and the top edge on the right --or-- to the very top left (depending on whether the control key is pressed or not)
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyHome(MemoryWindowBox memoryWindowBox, bool isControlKeyPressed)
		{
			// Home works in levels: with the caret inside the box it only moves to index 0; at
			// index 0 it goes to the first box of the row, then to the same box in the top row,
			// then to address 0. Ctrl goes straight to address 0.
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox);	// do whatever we do for a bookmark multi-selection

			// is this on the left hand edge?
			MemoryWindowBox target = memoryWindowBox;
			if ((memoryWindowBox.SelectionStart == 0) || isControlKeyPressed)
			{
				// just move to the start of this row if we aren't on the left edge --or-- go up to the last point you were
				MemoryRow row = memoryWindowBox.GetMemoryRow();
				// GetEdgeBoxInRow returns the box itself when it is already first in its row,
				// which moves Home on to the next level.
				target = row.GetEdgeBoxInRow(memoryWindowBox, MemoryRow.Edge.First);

				// if we are on the edge row, just move to the top left
				if ((target == memoryWindowBox) || isControlKeyPressed)
				{
					MemoryRow firstRow = _rows[0];
					// Equal to the box itself when this already is the top row.
					target = row.GetSameBoxInOtherRow(firstRow, memoryWindowBox);		// may be on safe on unsafe no-box area with respect to the top row?

					if ((target == memoryWindowBox) || isControlKeyPressed)
					{
						// determine top left address
						MemoryView view = memoryWindowBox.GetView();
						// Top-left of memory: address 0 on row 0 with the caret at the start.
						view._address = 0;
						view._nibbleOffset = 0;
						view._activeRowIndex = 0;
						view._charsFromRight = 4;
						SetView(view);
					}
				}

				// move
				if ((target != memoryWindowBox) && (isControlKeyPressed == false))
				{
					// Moves to the chosen box's own view.
					MemoryView view = target.GetView();
					SetView(view);
				}
			}

			// determine where the caret ud up after all the nonsense, ex: may be on different row now
			target.Select(0, 0);
			return;
		}

		/// <summary>
		/// go to the end of this view if needed ... and put the caret at the end of the row
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyEnd(MemoryWindowBox memoryWindowBox, bool isControlKeyPressed)
		{
			// End mirrors Home: caret to the last character, then the last box of the row, then
			// the same box in the bottom row, then the final data item of memory; a second End in
			// a row, or Ctrl, skips the caret step.
			CommitAnyEdits(memoryWindowBox);
			LeaveTextBox(memoryWindowBox);	// do whatever we do for a bookmark multi-selection

			// is this on the far right edge, Text.Length is valid because these are fixed width control, all GetMemoryRow().Count == same???
			bool isEndBurst = (_lastKeyDown == Keys.End);
			MemoryWindowBox target = memoryWindowBox;
			// The best caret spot is the last character index, e.g. 3 in a 4-digit box.
			int bestSelectionStart = target.Text.Length - 1;
			if ((memoryWindowBox.SelectionStart >= bestSelectionStart) || isEndBurst || isControlKeyPressed)
			{
				// is it on the last row (this activaely counts including-ly for the size of a row box) ... just move to the end of this row if we aren't there already
				MemoryRow row = memoryWindowBox.GetMemoryRow();
				target = row.GetEdgeBoxInRow(memoryWindowBox, MemoryRow.Edge.Last);

				if ((target == memoryWindowBox) || isControlKeyPressed)
				{
					// ok, is this in the lower right hand corner?
					MemoryRow lastRow = _rows[(int)RowsPerWindow - 1];
					target = row.GetSameBoxInOtherRow(lastRow, memoryWindowBox);		// may be on safe on unsafe no-box area with respect to the top row?
					if ((target == memoryWindowBox) || isControlKeyPressed)
					{
						// we have to go to the bottom of time now!  note, it seems weird that we get address for the entire window as the start
						// of the last access, not the very end of the address ... and for MSB graphs, this might make no sense and point beyond the end of memory,
						// we we are passing in the lowest address of the bottom most location, which the box knows to be at the far right side
						MemoryView view = memoryWindowBox.GetView();
						// Start of the final data item, e.g. max 0xFFFF with 2-byte data gives
						// 0xFFFE, placed on the bottom row.
						view._address = GetMaxAddress() - BytesPerData + 1;
						view._nibbleOffset = 0;
						view._activeRowIndex = RowsPerWindow - 1;
						view._charsFromRight = 0;
						SetView(view);

						// reset because we jump the selection start over to the far left with respect to the last row
						bestSelectionStart = 0;
					}
				}

				// move over to be right of the last character
				if ((target != memoryWindowBox) && (isControlKeyPressed == false))
				{
					MemoryView view = target.GetView();
					SetView(view);
				}
			}

			// determine where the caret ud up after all the nonsense
			int selection = target != memoryWindowBox ? 0 : bestSelectionStart;
			// The caret goes to index 0 of a different box, or to the best spot when the box did
			// not change (0 after the jump to the end of memory).
			target.Select(selection, 0);
			return;
		}

		/// <summary>
		/// update yourself from memory, losing any user edits in the process
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyEscape(MemoryWindowBox memoryWindowBox)
		{
			// Only data boxes are reloaded; reloading drops unsaved typing.
			DataBox dataBox = memoryWindowBox as DataBox;
			if (dataBox != null)
				dataBox.UpdateFromMemory();
		}

		/// <summary>
		/// enter pressed ...
		/// </summary>
		/// <param name="memoryWindowBox"></param>
		private void SetKeyEnter(MemoryWindowBox memoryWindowBox)
		{
			if (memoryWindowBox is TextTextBox)
				return; // this would result in endless text being entered
			// Routes the box's own text through PasteText without advancing the caret.
			PasteText(memoryWindowBox, memoryWindowBox.Text, false);
		}

		private void CommitAnyEdits(MemoryWindowBox memoryWindowBox)
		{
			// only consider DataBoxes
			DataBox dataBox = memoryWindowBox as DataBox;
			// Only a data box with unsaved typing is written, so moving away keeps what was typed;
			// address and text boxes are never committed here.
			if ((dataBox != null) && dataBox.IsDirty())
			{
				PasteText(memoryWindowBox, memoryWindowBox.Text, false);
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Fits the window into memory, rounds its start down to a row boundary, stamps consecutive
		/// addresses on the rows and refreshes their values; the caller's variable receives the
		/// final start.
		/// </summary>
		public void ScrollWindowStartAddress(ref uint startAddress)
		{
			// make sure that the memory will fit; if it won't then set the window to the end of memory
			uint testEndAddress = startAddress + BytesPerWindow;
			// If the window would wrap or run past GetMaxAddress, its start is pulled back so the
			// last row ends at the maximum, e.g. max 0xFFFF and a 0x140-byte window give 0xFEC0.
			// With max 0xFFFFFFFF the +1 wraps to 0 and the subtraction wraps to 0x100000000 -
			// BytesPerWindow, the same result.
			if ((testEndAddress < startAddress) || (testEndAddress > GetMaxAddress()))
				startAddress = GetMaxAddress() + 1 - BytesPerWindow;

			// round it off
			startAddress = ConvertToRowStartAddress(startAddress);

			// redraw the numbers, and restore all the colorz
			string newAddrStr = GetAddressFormatString(startAddress);
			uint tmpAddress = startAddress;
			foreach (MemoryRow row in _rows)
			{
				// Row n gets start + n * BytesPerRow, and all rows share one format string so the
				// address boxes line up.
				row.SetAddress(tmpAddress, newAddrStr);
				tmpAddress += BytesPerRow;
			}

			// don't forget to restore colorz
			int updateCnt;
			UpdateFromMemory(out updateCnt);
		}
		#region accessors ===============================================================================

		public uint GetRowIndex(MemoryRow row)
		{
			// Rows not in the visible list give IndexOf -1, which the cast turns into
			// uint.MaxValue.
			return (uint) _rows.IndexOf(row);
		}

		public MemoryRow GetRowAbove(MemoryRow memoryRow)
		{
			MemoryRow answer = memoryRow;
			int rowIndex = _rows.IndexOf(memoryRow);
			// The top row has no row above and returns itself.
			if (rowIndex > 0)
				answer = _rows[rowIndex - 1];
			return answer;
		}

		public MemoryRow GetRowBelow(MemoryRow memoryRow)
		{
			MemoryRow answer = memoryRow;
			int rowIndex = _rows.IndexOf(answer);
			// The bottom row returns itself.
			if (rowIndex < _rows.Count-1)
				answer = _rows[rowIndex+1];
			if (answer.IsHidden())
				answer = memoryRow;			// a hidden row below doesn't count, stay on this row
			return answer;
		}

		#region size info ...

		/// <summary>
		/// get the address of the currently active box
		/// </summary>
		/// <param name="address">the address</param>
		/// <returns>PASS unless there is no active box</returns>
		public PASSFAIL GetAddress(out uint address)
		{
			PASSFAIL answer = PASSFAIL.FAIL;
			address = 0;
			// FAIL with address 0 when no box is active.
			if (_lastMemoryTextBox != null)
			{
				MemoryView view = _lastMemoryTextBox.GetView();
				address = view._address;
				answer = PASSFAIL.PASS;
			}
			return answer;
		}

		public uint GetRowStartAddress(MemoryRow row)
		{
			// Example: row 3 with 16-byte rows and start 0x1200 gives 0x1230; rows not in the
			// visible list give 0.
			int i = _rows.IndexOf(row);
			if (i >= 0)
			{
				uint offset = ((uint)i) * BytesPerRow;
				return offset + _windowStartAddress;
			}
			return 0;
		}

		public uint ConvertToRowStartAddress(uint address)
		{
			// continue doubling them til you get near the number of bytes per line
			uint mask = 0xffffffff;
			// The mask gains one zero bit per doubling of i until i reaches the row size: 16 bytes
			// per row takes 4 shifts, mask 0xFFFFFFF0, so 0x1234 rounds down to 0x1230.
			int bytesPerRow = (int)this.BytesPerRow;
			for (int i = 1; i < bytesPerRow; i <<= 1)
				mask <<= 1;

			return (address & mask);
		}

		/// <summary>
		/// Clears the low bits inside one data item so any byte of it maps to the item's first
		/// byte, e.g. 0x1235 &amp; 0xFFFFFFFE = 0x1234 for 2-byte data.
		/// </summary>
		private uint GetAddressMask()
		{
			if (BytesPerData == 1)
				return 0xffffffff;
			if (BytesPerData == 2)
				return 0xfffffffe;
			if (BytesPerData == 4)
				return 0xfffffffc;
			return 0xffffffff;
		}

		/// <summary>
		/// Upper bound used by layout, scrolling, pasting and the marker strip.
		/// </summary>
		public uint GetMaxAddress()
		{
			return (_maxAddress);
		}

		#endregion
		#endregion


		/// <summary>
		/// Each call shows the next view in _undoRedoList, wrapping to the first; the list gets one
		/// seed view when it is empty.
		/// </summary>
		public void DbgInternalTest()
		{
			if (_undoRedoList.Count <= 0)
				_undoRedoList.Add(new MemoryView(MemoryView.Box.Data, 2, 0xffffffff, 0, 0));

			if (_undoRedoList.Count > 0)
			{
				if (_undoRedoIndex > (_undoRedoList.Count - 1))
					_undoRedoIndex = 0;
				MemoryView view = _undoRedoList[_undoRedoIndex++];
				SetView(view);
			}
		}


		#region bookmark stuff ...

		/// <summary>
		/// Returns the live list, not a copy, so callers see and change the same bookmarks.
		/// </summary>
		public List<MemoryView> Bookmarksx { get { return _bookmarkedViews;} }

		/// <summary>
		/// Matches by data item: the address and each bookmark are masked to their item start, so a
		/// bookmark at 0x1234 matches 0x1235 with 2-byte data.
		/// </summary>
		public bool IsBookmarkAtAddress(uint address)
		{
			uint mask = GetAddressMask();
			uint maskedAddress = address & mask;

			// for each view, look for addresses that fit in the view ...
			foreach (MemoryView bookmarkedView in _bookmarkedViews)
			{
				if (maskedAddress == (bookmarkedView._address & mask))
				{
					return true;
				}
			}

			return false;
		}

		public void AddBookmark(MemoryView view)
		{
			// Appends as given; unlike ToggleBookmark it does not look for an existing bookmark at
			// that address.
			_bookmarkedViews.Add(view);
		}
		#endregion

		#region handle marker events

		/// <summary>
		/// Paints in three layers: the band for the visible window (skipped while a mouse selection
		/// runs), a tick per bookmark, then the multi-selection band on top.
		/// </summary>
		private void HandlePaintMarkers(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (SolidBrush multiSelectBrush = new SolidBrush(Lookup.ColorMemWinMultiSelectColor))
			{
				using (SolidBrush brush = new SolidBrush(Lookup.ColorMemWinBookmark))
				{
					using (SolidBrush currentBrush = new SolidBrush(Lookup.ColorMemWinMarkersCurrentView))
					{
						// the current window's address region, so that you know what portion of memory you are viewing
						// this is the rectangle that gets dragged along with the mouse
						int markerTopY, markerBtmY;
						// The window band comes from GetWindowMarkerTopAndBtm, at least 10 pixels
						// tall.
						if ((_isSelecting == false) && (GetWindowMarkerTopAndBtm(out markerTopY, out markerBtmY) == PASSFAIL.PASS))
						{
							Rectangle currentAddressRect = new Rectangle(0, markerTopY,															// x, y
								_markerPictureBox.Width, markerBtmY - markerTopY);																			// width, height
							g.FillRectangle(currentBrush, currentAddressRect);
						}

						// each saved location that shows in the current location tab
						foreach (MemoryView savedView in _bookmarkedViews)
						{
							uint address = savedView._address;
							int markerY;
							if (AddressToMarkerY(address, out markerY) == PASSFAIL.PASS)
							{
								// Each 4-pixel tick is centered on its address's Y and kept from
								// starting above the top.
								int markerTop = Math.Max(0, markerY - _bookmarkMarkerHeight/2);
								Rectangle rect = new Rectangle (0, markerTop, _markerPictureBox.Width, _bookmarkMarkerHeight);
								g.FillRectangle(brush, rect);
							}
						}

						// a multiselect area, which shows up as a single fat marker
						if ((_multiSelectAlgirthm == MultiSelectAlgirthm.DataBoxesOnly))
						{
							// Start and end may be in either order, so they are sorted before
							// mapping.
							uint minSelect = Math.Min(_multSelectStartAddr, _multSelectEndAddr);
							uint maxSelect = Math.Max(_multSelectStartAddr, _multSelectEndAddr);

							int minSelectY, maxSelectY;
							if ((AddressToMarkerY(minSelect, out minSelectY) == PASSFAIL.PASS) && (AddressToMarkerY(maxSelect, out maxSelectY) == PASSFAIL.PASS))
							{
								int markerHeight = maxSelectY - minSelectY;
								// A single-item selection would map to zero height, so the band is
								// at least 2 pixels tall.
								if (markerHeight < 2)
								{
									maxSelectY = Math.Max(0, maxSelectY-1);
									markerHeight = 2;
								}

								Rectangle multiSelectRect = new Rectangle(0, minSelectY, _markerPictureBox.Width, markerHeight);
								g.FillRectangle(multiSelectBrush, multiSelectRect);
							}
						}
					}
				}
			}
		}

		public void HandleDataDoubleClick(object sender, EventArgs e)
		{
			// we previously tried to handle stuff based on being within the text box ... but as the bookmarks got too small, this became impossible
			// in the normal mouse down/up event handlers ... so we will simply overide for view double click events ... and assume you want us to do this
			// 'was clicked right on ...'
			if (_lastMemoryTextBox != null)
			{
				// The caret moves to the character under the mouse before the bookmark toggles at
				// the active box's address.
				Point currentPos = _lastMemoryTextBox.PointToClient(Cursor.Position);
				int charIndex = _lastMemoryTextBox.GetCharIndexFromPosition(currentPos);
				_lastMemoryTextBox.Select(charIndex, 0);
			}
			ToggleBookmark();
			UpdateAllColors();	// changes to this memory view's markers show up as colors on other memory views
		}

		#region mouse events


		private void HandleMarkersMouseMove(object sender, MouseEventArgs e)
		{
			// While dragging, mouse Y moves the window; otherwise the motion only sets the strip's
			// tooltip and cursor for the spot under the mouse.
			float ratio;
			uint addressIndex;
			string toolTipText = null;
			// Formatted for the largest address so tooltip indexes use the widest digit count; the
			// call also updates _addressNumDigits as a side effect.
			string formatStr = GetAddressFormatString(GetMaxAddress());
			if (_isScrolling)
			{
				if (GetMarkerScrollMouseAddressIndex(out addressIndex, out ratio) == PASSFAIL.PASS)
				{
					MemoryView targetView = GetView();
					if (targetView != null)
					{
						// move regions to the current mouse position, but not more often than every 10 ms
						if (_scrollStopWatch.ElapsedMilliseconds > 10)
						{
							// rowsPerWin holds the window size in bytes. Example: scroll range
							// 0x4000-0xC000 and a 320-byte window give a range of 32449; ratio 0.5
							// puts the start at 0x7F60, and active row 3 with 16-byte rows targets
							// 0x7F90.
							uint rowsPerWin = RowsPerWindow * BytesPerRow;
							float range = (float) (_scrollMaxAddress - _scrollMinAddress - rowsPerWin + 1);
							float floatStart = (range * ratio) + _scrollMinAddress;
							uint startAddress = (uint)AshUtil.MinMaxFloat(_scrollMinAddress, floatStart, _scrollMaxAddress);
							uint targetAddress = startAddress + (targetView._activeRowIndex * BytesPerRow);
							// A target that wraps or passes the scroll maximum is pinned to the
							// maximum.
							if ((targetAddress < startAddress) || (targetAddress > _scrollMaxAddress))
								targetAddress = _scrollMaxAddress;
							// The active row keeps its screen position while the window follows
							// the mouse.
							targetView._address = ConvertToRowStartAddress(targetAddress);
							SetView(targetView);
							_scrollStopWatch.ResetAndStart();
						}

						// we want the scroller pos if we are scrolled all the way to the end of memory
						// the page is going to be located at xx% through the address space ...
						float currentAddress = (float)(targetView._address);
						// Percent of the whole address space, e.g. 0x8000 of max 0xFFFF shows 50%.
						float maxAddress = (float)(GetMaxAddress());
						float percentile = (currentAddress / maxAddress);
						int percentileInt = AshUtil.MinMaxInt(0, (int)(percentile * 100.0), 100);
						_markerPictureBox.Cursor = Cursors.HSplit;
						addressIndex = targetView._address / BytesPerAddress;
						toolTipText = "Addressx 0x" + addressIndex.ToString(formatStr) + "  " + percentileInt.ToString() + "%";
					}
				}
			}
			else if (GetMarkerTapMouseAddressIndex(out addressIndex, out ratio) == PASSFAIL.PASS)
			{
				// would this 'tap' come up with a marker of somekind?
				MemoryView nearestView;
				// A bookmark within snap distance wins over the raw address; the hand cursor shows
				// that a click jumps there.
				if (FindNearestMarker(false, out nearestView) == PASSFAIL.PASS)
				{
					addressIndex = nearestView._address / _bytesPerAddressIndex;
					toolTipText = "Bookmark at 0x" + addressIndex.ToString(formatStr) + "  (Click to View)";
					_markerPictureBox.Cursor = Cursors.Hand;
				}
				else if (_lastMarkerAddressIndex != addressIndex)
				{
					// Mouse Y over strip height as a percentage, clamped to 0-100.
					int percentileInt = AshUtil.MinMaxInt(0, (int)(ratio * 100.0), 100);
					toolTipText = "Address 0x"  + addressIndex.ToString(formatStr) + "  " + percentileInt.ToString() + "%";
					_markerPictureBox.Cursor = Cursors.Cross;
				}
			}

			// The tooltip is only reset when the address index changed, not on every pixel of
			// motion.
			if ((toolTipText != null) && (_lastMarkerAddressIndex != addressIndex))
			{
				_lastMarkerAddressIndex = addressIndex;
				_toolTip.SetToolTip(_markerPictureBox, toolTipText);
			}

			// redraw the markers with the new view location while we are scrolling
			if (_isScrolling)
			{
				// The window band moves while dragging, so the strip is repainted.
				_markerPictureBox.Invalidate();
			}
			return;
		}

		private void HandleMarkersMouseDown(object sender, MouseEventArgs e)
		{
			// consider a tap as being a raw ToolTip like address at the mouse down position
			MemoryView junkView;
			// With the current view included, this finds what a drag would start from: the active
			// view or a bookmark near the mouse.
			FindNearestMarker(true, out junkView);

			// get a goto-here location, we will use it if the next mouse up event indicates that the mouse hasn't moved
			// and that isScrolling is false
			_tapInMarkersAddressValid = false;
			float ratio;
			// The tap target: _tapInMarkersView gets a bookmark near the mouse, and only when none
			// is near does the raw address under the mouse become the fallback.
			if ((FindNearestMarker(false, out _tapInMarkersView) != PASSFAIL.PASS) &&
				(GetMarkerTapMouseAddressIndex(out _tapInMarkersAddressIndex, out ratio) == PASSFAIL.PASS))
			{
				_tapInMarkersAddressValid = true;
			}

			// scroll ranges are different, BUT the mouse doesn't move while you are scrolling ... fun
			// to handle the pinning of the bar based on where the mouse is ... hmmmmm

			int topY, btmY;
			if (GetWindowMarkerTopAndBtm(out topY, out btmY) == PASSFAIL.PASS)
			{
				// get offset in pixels from top of scroll bar to where the mouse is
				Point scrolledMousePoint = _markerPictureBox.PointToClient(Cursor.Position);
				// Example: strip 400 high, window band 10-30 (20 pixels), mouse at 25: _scrollTopY
				// = 15, the grip offset into the band, and _scrollBtmY = clamp(380, 395, 400) =
				// 395, so the mapping band is 380 pixels, the distance the band itself can travel.
				int rowHeight = (btmY - topY);
				int offsetToMouse = scrolledMousePoint.Y - topY;
				_scrollTopY = AshUtil.MinMaxInt(0, offsetToMouse, rowHeight);
				// get offset starting from the middle of the scroll bar to clip the maximum travel
				int minTop = _markerPictureBox.Height - rowHeight;
				int maxTop = _markerPictureBox.Height;
				_scrollBtmY = AshUtil.MinMaxInt(minTop, (maxTop - rowHeight) + _scrollTopY, maxTop);
				MainForm.ExplainDbg("p.Y=" + scrolledMousePoint.Y + ",  height=" + rowHeight + ",  offset=" + offsetToMouse + ",  _scrollTopY=" + _scrollTopY + ",  minTop=" + minTop + ",  maxTop=" + maxTop + ",  _scrollBtmY=" + _scrollBtmY);
			}

			// scrolling range of memory will be some maximum, or all of memory if it is smaller than that maximum (ex 32k)
			// during the scrolling, we change the _scrollStart stuff so that the redrawing algorithms make sense
			_scrollStartAddress = 0;
			_scrollMinAddress = 0;
			_scrollMaxAddress = this.GetMaxAddress();
			if (_lastMemoryTextBox != null)
			{
				// The drag starts from the nearby marker if one was found, else from the active
				// box.
				_scrollStartAddress = (junkView != null) ? junkView._address : _lastMemoryTextBox.GetAddress();
				// Example with max 0xFFFFF: start 0x2000 gives min 0 and max 0x8000; start 0xFFF00
				// gives min 0xFBF00 and max 0x103F00, which exceeds memory, so the range moves to
				// 0xF7FFF-0xFFFFF.
				if ((_scrollMaxAddress - _scrollMinAddress) >= _maxScrollRange)
				{
					uint scrollMinDelta = _maxScrollRange / 2;
					// are we going to snip off the low end of memory?
					if (scrollMinDelta > _scrollStartAddress)
						_scrollMinAddress = 0;
					else
						_scrollMinAddress = _scrollStartAddress - scrollMinDelta;

					// from here we have to adjust the maximum based on the range/ultimate minimum
					_scrollMaxAddress = _scrollMinAddress + _maxScrollRange;
					if ((_scrollMaxAddress > this.GetMaxAddress()) || (_scrollMaxAddress < _scrollMinAddress))
					{
						_scrollMaxAddress = this.GetMaxAddress();
						_scrollMinAddress = _scrollMaxAddress - _maxScrollRange;
					}
				}
			}

			// Only a maybe-scroll for now: holding the button 330 ms turns it into a drag,
			// releasing sooner makes it a tap.
			_isScrolling = false;
			_isMaybeScrolling = true;

			// A timer left from an earlier press is disposed before the new one is made.
			if (this._scrollCallback != null)
				this._scrollCallback.Dispose();

			TimerCallback scrollTimerCallback = new TimerCallback(BeginScrollingTimerHandler);
			// First fires after 330 ms; the handler disposes the timer on that first run.
			_scrollCallback = new System.Threading.Timer(scrollTimerCallback, null, 330, 5000);
		}

		private void BeginScrollingTimerHandler(object state)
		{
			// Runs on a thread-pool thread; mouse up clears the flag first if the button was
			// released, so only a held button starts scrolling, and the UI work goes through
			// BeginInvoke.
			if (_isMaybeScrolling)
			{
				_isMaybeScrolling = false;
				DelegateDefinition showEdit = new DelegateDefinition(BeginScrolling);
				MainForm.Form.BeginInvoke(showEdit);
			}

			// timer objects seem to hog stack GDI or something, clean them up or get an unhandled exception .... such are the joys of multi-threading
			try
			{
				this._scrollCallback.Dispose();
				this._scrollCallback = null;
			}
			catch { }
		}

		private void BeginScrolling()
		{
			// begin the scrolling stop watch
			_scrollStopWatch.ResetAndStart();

			// the cursor can't move out of these set of bounds, and the custom cursor substitution is pointless at this point,
			// as the TabPage's cursor will just be used instead, so make the cursor unchanging
			Size pictureBoxSize = _markerPictureBox.Size;
			Rectangle innerRect = new Rectangle(new Point(0, 0), pictureBoxSize);	// offset 0, 0, but passed width/ht
			// The cursor is clipped to the strip's screen rectangle until mouse up releases it.
			Cursor.Clip = new Rectangle(PointToScreen(_markerPictureBox.Location), innerRect.Size);

			_isMaybeScrolling = false;
			_isScrolling = true;
			this.Cursor = Cursors.HSplit;

			// Boxes are recolored once scroll mode is on.
			UpdateAllColors();
			return;
		}

		private void HandleMarkersMouseUp(object sender, EventArgs e)
		{
			// Mouse up always ends scrolling, relayouts and releases the cursor clip; only a
			// release before scrolling began acts as a tap.
			bool wasScrolling = _isScrolling;

			_isMaybeScrolling = false;
			_isScrolling = false;
			_scrollStopWatch.Stop();

			// make sure that things stay in order
			Relayout();

			UpdateAllColors();
			_markerPictureBox.Invalidate();
			Cursor.Clip = Rectangle.Empty;

			// tap in the window, goto that location -or- go to single-click location?
			if (wasScrolling == false)
			{
				// A tap near a bookmark jumps to that bookmark's saved view.
				if (_tapInMarkersView != null)
				{
					SetView(_tapInMarkersView);
					Relayout();
					return;
				}

				AddressBox addressBox;
				// Otherwise the tap address goes through the active row's address box like a typed
				// address.
				if (_tapInMarkersAddressValid && (GetActiveAddressBox(out addressBox) == PASSFAIL.PASS))
				{
					PasteAddress(addressBox, _tapInMarkersAddressIndex);
					Relayout();
				}
			}
			return;
		}
		#endregion

		#region context menu toolstrip events

		private void ToggleBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
				ToggleBookmark();
		}

		private void HandleDeleteAllBookmarksMenuItemClick(object sender, EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
				DeleteAllBookmarks();
		}

		/// <summary>
		/// Delete all the bookmarks for this memory window
		/// </summary>
		public void DeleteAllBookmarks()
		{
			// Also forgets GotoNextBookmark's position so the next call starts over.
			_bookmarkedViews.Clear();
			UpdateAllColors();
			_markerPictureBox.Invalidate();
			_lastBookmarkView = null;
		}

		private void NextBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// do not handle if this TabPage does not have focus
			if (TabPageMgr.GetActiveTabPage() == this)
				GotoNextBookmark();
		}

		/// <summary>
		/// pan into view the next bookmark (if one exists)
		/// </summary>
		public void GotoNextBookmark()
		{
			// has anything ever been bookmarked?  no need to go on if not!
			if ((_lastBookmarkView == null) && (_bookmarkedViews.Count > 0))
				_lastBookmarkView = _bookmarkedViews[_bookmarkedViews.Count-1];

			// find the view, go to the next, or better yet, just loop once more ...
			try
			{
				// With nothing remembered, the last entry counts as current, so the first jump
				// goes to entry 0. Example: three bookmarks with the remembered one at index 2
				// wrap to 0. If the remembered view is no longer in the list, IndexOf gives -1 and
				// no jump happens.
				int which = _bookmarkedViews.IndexOf(_lastBookmarkView);
				if (which >= 0)
				{
					which++;
					if (which > (_bookmarkedViews.Count - 1))
						which = 0;

					_lastBookmarkView = _bookmarkedViews[which];
					SetView(_lastBookmarkView);
					Relayout();
				}
			}
			catch
			{
				return;
			}
		}
		#endregion

		#region marker computations

		private PASSFAIL GetMarkerTapMouseAddressIndex(out uint addressIndex, out float ratio)
		{
			PASSFAIL pass = PASSFAIL.FAIL;
			addressIndex = 0;
			ratio = 0;
			try
			{
				// Linear map of mouse Y over the whole strip to the whole address space: height
				// 400, Y 100 and max 0xFFFF give ratio 0.25 and address 16383 (0x3FFF), then
				// divided into an address index.
				int height = _markerPictureBox.Height;
				if (height > 0)
				{
					Point mousePoint = _markerPictureBox.PointToClient(Cursor.Position);
					ratio = (float)mousePoint.Y / (float)height;
					uint targetAddress = (uint) (ratio * GetMaxAddress());
					addressIndex = targetAddress / _bytesPerAddressIndex;
					pass = PASSFAIL.PASS;
				}
			}
			catch { }
			return (pass);
		}

		private PASSFAIL GetMarkerScrollMouseAddressIndex(out uint addressIndex, out float ratio)
		{
			PASSFAIL pass = PASSFAIL.FAIL;
			addressIndex = 0;
			ratio = 0;
			try
			{
				// Uses the band set at mouse down, so ratios 0 and 1 put the window at the top and
				// bottom of memory; the address spans up to the last start that keeps a full
				// window inside memory.
				int height = _scrollBtmY - _scrollTopY;
				if ((height > 0) && (RowsPerWindow > 0))
				{
					Point mousePoint = _markerPictureBox.PointToClient(Cursor.Position);
					// The mouse offset is clamped into the band.
					int offsetPixels = AshUtil.MinMaxInt(0, mousePoint.Y - _scrollTopY, height);
					ratio = (float)offsetPixels / (float)height;
					uint maxOffset = (GetMaxAddress() - (RowsPerWindow * BytesPerRow) + 1);
					uint targetAddress = (uint)(ratio * maxOffset);
					addressIndex = targetAddress / _bytesPerAddressIndex;
					pass = PASSFAIL.PASS;
				}
			}
			catch { }
			return (pass);
		}

		public void OpenSettingsDialog()
		{
			// Get the active text box, so that we can check to see if it's an address or data box
			if (this._lastMemoryTextBox != null)
			{
				// Opens the scroll-to dialog preset with the active box's address, like the menu
				// command.
				uint address = this._lastMemoryTextBox.GetAddress();
				AddressBox addressBox;
				if (this.GetActiveAddressBox(out addressBox) == PASSFAIL.PASS)
				{
					OpenScrollToAddressDialog(addressBox, address);
				}
			}
		}

		/// <summary>
		/// find the active AddressBox
		/// </summary>
		/// <param name="addressBox">out with the AddressBox associated with the currently active row</param>
		/// <returns>FAIL if the associated address box can't be found</returns>
		private PASSFAIL GetActiveAddressBox(out AddressBox addressBox)
		{
			addressBox = null;
			if (_lastMemoryTextBox != null)
				addressBox = _lastMemoryTextBox.GetMemoryRow().AddressTextBox;
			if (addressBox != null)
				return (PASSFAIL.PASS);
			return (PASSFAIL.FAIL);
		}

		/// <summary>
		/// convert an address into a pixel position
		/// </summary>
		/// <param name="address">the address to be converted into a Y position</param>
		/// <param name="markerY">[out]the pixel location</param>
		/// <returns>PASSFAIL (since we plan on validating against memory space, it is possible that some
		/// return FAIL values will be generated</returns>
		private PASSFAIL AddressToMarkerY(uint address, out int markerY)
		{
			PASSFAIL pass = PASSFAIL.FAIL;
			markerY = 0;
			try
			{
				// Addresses past GetMaxAddress fail; others map linearly to a Y inside the strip,
				// e.g. max 0xFFFF, height 400 and address 0x8000 give about 200.
				uint maxAddress = GetMaxAddress();
				if (address <= maxAddress)
				{
					float percent = (float)address / (float)maxAddress;
					percent = Math.Max(0, Math.Min(percent, 1.0f));
					markerY = (int)(percent * this._markerPictureBox.Height);
					// Clamped to the last pixel row so the maximum address still draws inside the
					// strip.
					markerY = Math.Max(0, Math.Min(markerY, this._markerPictureBox.Height-1));
					pass = PASSFAIL.PASS;
				}
			}
			catch { }
			return (pass);
		}

		private PASSFAIL GetWindowMarkerTopAndBtm(out int topY, out int btmY)
		{
			uint windowStartAddress = this.WindowStartAddress;
			// Last byte of the window, e.g. start 0x1200 plus 320 bytes minus 1 = 0x133F.
			uint endAddress = windowStartAddress + (this.RowsPerWindow * this.BytesPerRow) - 1;
			PASSFAIL okTop = AddressToMarkerY(windowStartAddress, out topY);
			PASSFAIL okBtm = AddressToMarkerY(endAddress, out btmY);

			// Both ends must map for the band to be drawn.
			int ret = ((okTop == PASSFAIL.PASS) && (okBtm == PASSFAIL.PASS)) ? 0 : 1;
			if (ret == 0)
			{
				// The band is widened to at least 10 pixels around its middle: with max 0xFFFF on
				// 400 pixels, 0x1200-0x133F maps to 28-30, middle 29, so the band becomes 24-34.
				int midY = (btmY + topY) / 2;
				topY = Math.Min(topY, midY - _currentAddressMarkerHeight/2);
				btmY = Math.Max(btmY, midY + _currentAddressMarkerHeight/2);

				// keep it on the screen
				if (topY < 0)
				{
					// A band pushed past the top or bottom edge is shifted back in, keeping its
					// 10-pixel height.
					topY = 0;
					btmY = topY + _currentAddressMarkerHeight;
				}
				else if (btmY >= _markerPictureBox.Height)
				{
					btmY = _markerPictureBox.Height - 1;
					topY = btmY - _currentAddressMarkerHeight;
				}
			}
			return ((PASSFAIL)ret);
		}
		#endregion


		/// <summary>
		/// Add/remove a bookmark at the current address
		/// </summary>
		private void ToggleBookmark()
		{
			// Toggles at the active box's address, matching by data item through the address mask;
			// a new bookmark stores the whole view, so jumping to it later restores the row and
			// box too, and it becomes GotoNextBookmark's position.
			if (_lastMemoryTextBox != null)
			{
				MemoryView view = _lastMemoryTextBox.GetView();
				uint whereToFind = view._address;

				// see if we already have one ... then toggle, eh
				MemoryView existingView;
				if (FindBookmarkFromAddress(whereToFind, out existingView) == PASSFAIL.PASS)
				{
					_bookmarkedViews.Remove(existingView);
				}
				else
				{
					_bookmarkedViews.Add(view);
					_lastBookmarkView = view;
				}
				_markerPictureBox.Invalidate();
				UpdateAllColors();
			}

			MainForm.ExplainDbg("Bookmarks Count " + _bookmarkedViews.Count);
		}

		private PASSFAIL FindBookmarkFromAddress(uint address, out MemoryView foundView)
		{
			// The first bookmark whose masked address matches wins; FAIL with null when none does.
			uint mask = GetAddressMask();
			uint maskedBookmark = address & mask;
			foundView = null;

			// for each view, look for addresses that fit in the view ...
			foreach (MemoryView bookmarkedView in _bookmarkedViews)
			{
				if ((bookmarkedView._address & mask) == maskedBookmark)
				{
					foundView = bookmarkedView;
					break;
				}
			}
			return ((foundView != null) ? PASSFAIL.PASS : PASSFAIL.FAIL);
		}
		#endregion

		#region mouse event handlers

		private PASSFAIL FindNearestMarker(bool isUseCurrentView, out MemoryView nearestView)
		{
			// Converts mouse Y to an address, then looks for a marker within snap distance: the
			// active view first when asked, and the bookmarks only if that did not match. Among
			// candidates the one closest in address to the mouse address wins.
			PASSFAIL pass = PASSFAIL.FAIL;
			nearestView = null;

			// find the address of the mouse click
			uint mouseAddressIdx;
			float ratio;
			if (GetMarkerTapMouseAddressIndex(out mouseAddressIdx, out ratio) == PASSFAIL.PASS)
			{
				uint mouseAddress = mouseAddressIdx * _bytesPerAddressIndex;

				// see if that address will be found as a close address, either
				// a Y coordinate that snaps to near the current address or
				// one of the bookmarks (the loop)
				uint bestDiffAddress = 0xffffffff;
				// bestDiffAddress is shared across the IsNearby calls, so a later bookmark
				// replaces an earlier one only when it is closer in address.
				Point p = _markerPictureBox.PointToClient(Cursor.Position);
				if (isUseCurrentView)
				{
					MemoryView targetView = GetView();
					if ((targetView != null) && IsNearby(p, targetView._address, mouseAddress, targetView, ref bestDiffAddress, ref nearestView))
						pass = PASSFAIL.PASS;
				}

				if (pass != PASSFAIL.PASS)
				{
					foreach (MemoryView savedView in _bookmarkedViews)
					{
						if (IsNearby(p, savedView._address, mouseAddress, savedView, ref bestDiffAddress, ref nearestView))
							pass = PASSFAIL.PASS;
					}
				}
			}
			return (pass);
		}

		private bool IsNearby(Point p, uint viewAddress, uint mouseAddress, MemoryView view, ref uint bestDiffAddress, ref MemoryView nearestView)
		{
			bool isNerby = false;

			// are we near the line?
			int markerY;
			// A view counts only when its marker Y is less than 15 pixels from the mouse and its
			// address is closer to the mouse address than any found so far.
			if (AddressToMarkerY(viewAddress, out markerY) == PASSFAIL.PASS)
			{
				int distance = markerY - p.Y;
				if (distance < 0) distance = 0 - distance;
				if (distance < MARKER_SNAP_DISTANCE_Y)
				{
					uint diff = (mouseAddress > viewAddress) ? mouseAddress - viewAddress : viewAddress - mouseAddress;
					if (diff < bestDiffAddress)
					{
						bestDiffAddress = diff;
						nearestView = view;
						isNerby = true;
					}
				}
			}
			return isNerby;
		}


		/// <summary>
		/// selection and similar events start here
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void HandleMouseDown(object sender, MouseEventArgs e)
		{
			// remember where we were!!!!
			_mouseDownScreenPoint = PointToClient(Cursor.Position);

			// give the memory editor a shot at getting the focus ... for some reason, this doesn't always happen if the form has never
			// had focus before ...
			if (this.ContainsFocus == false)
				this.Focus();

			// ignore if the shift key is pressed .... this is used at least to select memory locations ... eventually can do more creative things?
			bool isShiftKeyPressed = (Control.ModifierKeys & Keys.Shift) != 0;

			// only do selctions if the left button is down
			if ((e.Button == MouseButtons.Left) && (isShiftKeyPressed == false))
			{
				// any old selection goes away as we will be re-selecting or mind if we do other stuff !!!!
				ClearMultiSelect();

				// bookmark system, start at the address of the box that was clicked
				MemoryWindowBox clickedBox = sender as MemoryWindowBox;
				// A left press without Shift clears the old selection and starts a new one at the
				// clicked box's address; Shift presses are left to SetActiveTextBox, which extends
				// the selection instead.
				if (clickedBox != null)
					_multSelectStartAddr = clickedBox.GetAddress();

				// keep the mouse within this window while selecting
				Size pictureBoxSize = this.ClientRectangle.Size;
				// The cursor is confined to this page's client area until mouse up.
				Rectangle pictureRect = new Rectangle(new Point(0, 0), pictureBoxSize);	// offset 0, 0, but passed width/ht
				Cursor.Clip = new Rectangle(PointToScreen(pictureRect.Location), pictureRect.Size);

				// stabilize the start/end point so that we know everything that is going on :)
				_selectStartPoint = _mouseDownScreenPoint;
				// Both points start equal, so the selection is empty until the mouse moves.
				_selectEndPoint = _selectStartPoint;
				_isSelecting = true;
				_isPanning = false;
				_isMaybePanning = true;
				_mouseDownTime = DateTime.Now;

				// A pending pan timer from an earlier press is disposed first.
				if (this._panCallback != null)
					this._panCallback.Dispose();

				TimerCallback panTimerCallback = new TimerCallback(BeginPanningTimerHandler);
				// If the button is still down without much movement after 330 ms,
				// BeginPanningTimerHandler switches to panning.
				_panCallback = new System.Threading.Timer(panTimerCallback, null, 330, 5000);
			}
		}

		/// <summary>
		/// handle _mouseUp and _mouseDown events which may or may not actually be Click events
		/// </summary>
		public void HandleMouseUp(object sender, MouseEventArgs e)
		{
			// no matter what happens, you can't be 'out of bounds' or captured/wacky immediately after the mouse is lifted off a control
			Cursor.Clip = Rectangle.Empty;

			// remember whether a selection was in progress
			bool wasSelecting = _isSelecting;

			// clean up operations
			_isPanning = false;
			// All mouse modes end here; the multi-selection itself stays, so Copy can use it
			// afterwards.
			_isMaybePanning = false;
			_isSelecting = false;
			this.Cursor = Cursors.Default;

			// if a selection was made, invalidate the display rect
			if (wasSelecting)
			{
				this.Invalidate();
				_markerPictureBox.Invalidate();
			}
			return;
		}

		public void HandleMouseMove(object sender, MouseEventArgs e)
		{
			// Without the left button this only maintains tooltips; with it, it pans the active
			// row or grows the selection.
			Point mousePos = PointToClient(Cursor.Position);
			if (e.Button != MouseButtons.Left)
			{
				// we aren't banging on stuff, but we still want explained tooltips to show when they are likely to be useful to the user
				MemoryWindowBox mbox = sender as MemoryWindowBox;
				if (mbox != null)
				{
					// Tooltips show the address index with at least 4 hex digits, replaced by
					// symbol text when GetBoxSymbolHintText finds any.
					uint address = mbox.GetAddress() / this.BytesPerAddress;
					string newToolTipText = "Address " + address.ToString("X4");	// ex: 0x1234

					// add symbols if they are available
					string allSymbolsStr;
					if (GetBoxSymbolHintText(mbox, out allSymbolsStr) == PASSFAIL.PASS)
						newToolTipText = allSymbolsStr;

					// ok, we were on top of a location ... see if it already has a good tooltip
					// ... if the index is different, or the text is different, bash it down
					if ((AshUtil.StrEqualsCaseIgnore(_lastToolTipText, newToolTipText) == false) || (_lastBoxAddress != address))
					{
						_toolTip.SetToolTip(mbox, newToolTipText);
						_lastToolTipText = newToolTipText;
						_lastBoxAddress = address;
					}
				}
			}
			else // left mouse DOWN
			{
				if (_isPanning)
				{
					// Example: rows averaging 24 pixels and a 60-pixel drag down from row 5 move
					// the active row 2 rows, to row 7.
					int deltaY = mousePos.Y - _dragStartLocation.Y;
					if (RowsPerWindow > 0)
					{
						int averageHeight = this.Height / (int)this.RowsPerWindow;
						if (averageHeight > 0)
						{
							int numRows = deltaY / averageHeight;

							// also, !!! rows that are being panned !!!!!
							if (_lastMemoryTextBox != null)
							{
								MemoryView view = _lastMemoryTextBox.GetView();
								uint oldAddress = view._address;
								int newRow = (int)_panStartActiveRowIndex + numRows;
								int highRow = (int)this.RowsPerWindow-1;
								// The new row is clamped to the window; overFlow is how many rows
								// the drag went past the top (positive) or past the bottom
								// (negative).
								int targetRow = AshUtil.MinMaxInt(0, newRow, highRow);
								int overFlow = (targetRow - newRow);
								if ((targetRow == 0) && (overFlow > 0))
								{
									// Past the top, the drag start address grows by the overflow
									// rows, as long as it stays at most GetMaxAddress minus the
									// rows below it; e.g. 3 rows past the top with 16-byte rows
									// adds 0x30.
									uint scrollAmount = this.BytesPerRow * (uint)overFlow;
									uint newAddress = _dragStartWindowStartAddress + scrollAmount;
									uint maxAddress = this.GetMaxAddress() - (this.BytesPerRow * (uint)highRow);
									if (newAddress <= maxAddress)
										view._address = newAddress;
								}
								else if ((targetRow == highRow) && (overFlow < 0))
								{
									// Past the bottom, the address shrinks by the overflow rows,
									// as long as it stays at least the bytes of the rows above it.
									uint scrollAmount = this.BytesPerRow * (uint)(0-overFlow);
									uint newAddress = _dragStartWindowStartAddress - scrollAmount;
									uint minAddress = this.BytesPerRow * (uint)highRow;
									if (newAddress >= minAddress)
										view._address = newAddress;
								}
								// SetView only runs when the row or the address actually changed.
								if ((view._activeRowIndex != targetRow) || (view._address != oldAddress))
								{
									view._activeRowIndex = (uint)targetRow;
									SetView(view);
								}
							}
						}
					}
				}

				// track the selection while the mouse moves
				if (_isSelecting)
				{
					this._selectEndPoint = mousePos;
					Point pt = _selectStartPoint;
					int deltaX = Math.Abs(pt.X - mousePos.X);
					int deltaY = Math.Abs(pt.Y - mousePos.Y);
					// Moving more than 5 pixels in either direction before the 330 ms timer fires
					// turns the press into a selection rather than a pan.
					if (((deltaX > 5) || (deltaY > 5)) && _isMaybePanning)
					{
						this._isMaybePanning = false;
					}

					// Selection is only evaluated once the press can no longer become a pan.
					if ((_isMaybePanning == false) && (_isPanning == false))
						SelectAndUnselectControls();
					this.Invalidate();

					// update the markers, as the selections are live while they are made
					_markerPictureBox.Invalidate();
				}
			}
		}

		/// <summary>
		/// Builds a tooltip listing the symbols that cover a box's bytes: a data box's BytesPerData
		/// bytes or an address box's whole row. If none are found it falls back to a looser lookup
		/// at the box's first address.
		/// </summary>
		private PASSFAIL GetBoxSymbolHintText(MemoryWindowBox box, out string allSymbolsStr)
		{
			PASSFAIL pass = PASSFAIL.FAIL;
			allSymbolsStr = "";
			string preluding = "";

			// is this a box that has multiple bytes for a single address?
			bool isDataBox = box is DataBox;
			uint incVal = isDataBox ? BytesPerData : BytesPerRow;

			// loop to find all the symbols on a box
			uint baseAddress = box.GetAddress();
			bool isIncludeChanneHint = true;
			uint outAddress, outSize;
			string symbolStr;
			// Walks the box byte by byte but skips each symbol's extent: a symbol of size 4 found
			// at 0x100 adds 3, and the loop's increment moves on to 0x104.
			for (uint sizeIdx = 0; sizeIdx < incVal; sizeIdx++)
			{
				uint address = baseAddress + sizeIdx;

				// we really don't care about any symbols at other addresses in the box, but we might want to know how many bytes to jump ahead on this box
				// so, we need to look for all symbols in the box, and jump up until a new address outside the box is hit ...
				bool isLabelMatchRequired = true;
				bool isVerbose = isDataBox;
				bool isInclude;
				if (GetSymbolAddressHintText(this._targetIndex, this._functionCode, address, isIncludeChanneHint, isLabelMatchRequired, isVerbose, out symbolStr, out outAddress, out outSize, out isInclude) == PASSFAIL.PASS)
				{
					// A size of 0 counts as 1.
					if (outSize == 0) outSize = 1;
					int temp = (int)(outAddress - address + outSize) - 1;
					if (temp < 0) temp = 0;
					sizeIdx += (uint)temp;

					// Normally each symbol is appended as Address XXXX 'name', separated by a
					// comma and newline; verbose text without an address replaces the list
					// instead.
					if (isInclude)
						allSymbolsStr = MakeAllSymbolStr(allSymbolsStr, preluding, outAddress, symbolStr);
					else
						allSymbolsStr = symbolStr;
					preluding = "," + Environment.NewLine;
					pass = PASSFAIL.PASS;
				}
			}

			// if we didn't find any symbols for the box..., only look for a single symbol for the start address
			if (pass == PASSFAIL.FAIL)
			{
				// Fallback: no label match required and not verbose, at the box's first address
				// only.
				uint address = baseAddress;
				bool isLabelMatchRequired = false;
				bool isVerbose = false;
				bool isIncluded;
				if (GetSymbolAddressHintText(this._targetIndex, this._functionCode, address, isIncludeChanneHint, isLabelMatchRequired, isVerbose, out symbolStr, out outAddress, out outSize, out isIncluded) == PASSFAIL.PASS)
				{
					allSymbolsStr = MakeAllSymbolStr("", "", address, symbolStr);
					pass = PASSFAIL.PASS;
				}
			}
			return pass;
		}

		private static string MakeAllSymbolStr(string prependStr, string commaStr, uint outAddress, string oneSymbolStr)
		{
			// E.g. empty prefixes and address 0x1234 give: Address 1234 'name'.
			return (prependStr + commaStr + "Address " + outAddress.ToString("X4") + " '" + oneSymbolStr + "'");
		}

		/// <summary>
		/// Looks up one symbol for an address in an address space and returns its text, the
		/// symbol's start address and size, and whether the caller should prefix the address.
		/// Control and bus-master spaces of one target type use a control-register lookup;
		/// otherwise code labels are tried and then data symbols.
		/// </summary>
		public static PASSFAIL GetSymbolAddressHintText(int windowTargetIndex, int functionCode, uint address, bool isIncludeChanneHint, bool isLabelMatchRequired, bool isVerbose, out string symbolStr, out uint outAddress, out uint outSize, out bool isIncludeAddr)
		{
			PASSFAIL pass = PASSFAIL.FAIL;
			symbolStr = "";
			// Defaults: the symbol starts at the queried address, is one byte long, and the
			// address is included.
			outAddress = address;
			outSize = 1;
			isIncludeAddr = true;

			// The target type comes from the project file; an invalid type or a failed memory
			// query leaves FAIL.
			GasketTargetType targetType = ProjectFile.GetTargetType(windowTargetIndex);
			uint startAddr, stopAddr, windowSize;
			int numBits;
			GasketSymbolMemoryType symbolType;
			string memName;	// ex: "Program", "Data", "Bus Master", etc.
			if ((targetType != GasketTargetType.GTT_INVALID) &&
				(Gasket.GetMemWinInfo(targetType, functionCode, out startAddr, out stopAddr, out windowSize, out numBits, out symbolType, out memName) == PASSFAIL.PASS))
			{
				// do we have control symbols?  (ex: eQADC intg ctrl, GTM instrument, etc.)
				if ((symbolType == GasketSymbolMemoryType.GSMT_CONTROL_SYMBOLS) || (symbolType == GasketSymbolMemoryType.GSMT_BUS_MASTER_SYMBOLS))
				{
					// handle GTM specially
					if ((targetType == GasketTargetType.GTT_GTM) && ((address & 3) == 0))
					{
						// Only 4-byte-aligned addresses (address & 3 == 0) take this path.
						SETTING_ACCESS_DATA_TYPE symbol = SETTING_ACCESS_DATA_TYPE.REG_INVALID;
						GTM_MODULE_TYPE module = GTM_MODULE_TYPE.GTM_MODULE_INVALID;
						int cluster = -1;
						int channel = -1;
						int instrument = -1;
						if ((Gasket.GetGtmControlSymbolByAddress(windowTargetIndex, functionCode, address, ref symbol, ref module, ref cluster, ref channel, ref instrument) == PASSFAIL.PASS) &&
							(symbol != SETTING_ACCESS_DATA_TYPE.REG_INVALID))
						{
							symbolStr = "";
							int busIndex, instrCount;
							string moduleName, channelPrefix;
							// Text starts with the module name and channel prefix when module info
							// is found, then cluster and channel when they are not negative.
							if (Gasket.GetGtmModuleInfo(module, out busIndex, out instrCount, out channelPrefix, out moduleName) == PASSFAIL.PASS)
								symbolStr += moduleName + " (" + channelPrefix + ") ";

							if (cluster >= 0)
								symbolStr += "Cluster " + cluster + ", ";
							if (channel >= 0)
								symbolStr += "Channel " + channel + ", ";

							// drop the first three '_' separated words off the control symbol name
							string[] names = symbol.ToString().Split('_');
							// Example: a symbol name with parts P1_P2_P3_P4_P5 contributes '
							// P4_P5', and a non-negative instrument number is appended directly
							// after.
							string prependStr = " ";
							for (int idx = 3; idx < names.Length; idx++)
							{
								symbolStr += prependStr + names[idx];
								prependStr = "_";
							}

							if (instrument >= 0)
								symbolStr += instrument;

							// get tooltip is 'verbose'
							string tooltipText;
							// Verbose callers get the register's tooltip on a new line, and the
							// address prefix is turned off.
							if (isVerbose && (GtmRegisterTooltip.LookupToolTip(symbol, out tooltipText) == PASSFAIL.PASS))
							{
								symbolStr += NL + tooltipText;
								isIncludeAddr = false;
							}

							pass = PASSFAIL.PASS;
						}

						// GTM control addresses are only looked up as control symbols
						return (pass);
					} // if GTM
				}

				// if we didn't handle it yet, see if it is handled as a code/data label
				// but exclude no-symbols because these generate bogus results
				if (symbolType != GasketSymbolMemoryType.GSTT_NO_SYMBOLS)
				{
					// use these to determine if they are set, and we'll use standard
					// functions to format a code and data reference ...
					string funcName = "";
					string fileName = "";
					string baseName = "";
					int lineNum = 0;
					int filePathIndex = 0;
					int channelHint = -1;
					List<string> levels;
					List<int>levelLines;
					List<int> changedIndexes = new List<int>();

					// look for a code symbol if it is in the memory window
					if ((symbolType == GasketSymbolMemoryType.GSMT_CODE_SYMBOLS) ||
						(symbolType == GasketSymbolMemoryType.GSMT_CODE_AND_DATA_SYMBOLS))
					{
						string funcLabel;
						string lineLabel;
						if (Gasket.GetCodeSymbolByAddress(windowTargetIndex, address, out funcLabel, out lineLabel) == PASSFAIL.PASS)
						{
							// Code labels: function plus line label when both are valid and
							// differ; else 'In Func' with the function alone when no label match
							// is required; else the line label alone.
							bool isFuncValid = AshUtil.IsValidStr(funcLabel);
							bool isLineOk = AshUtil.IsValidStr(lineLabel);
							bool isLabelDifferent = (funcLabel != lineLabel);
							if (isFuncValid && isLineOk && isLabelDifferent)
							{
								symbolStr = funcLabel + "." + lineLabel;
								pass = PASSFAIL.PASS;
							}
							else if (isFuncValid && (isLabelMatchRequired == false))
							{
								symbolStr = "In Func '" + funcLabel + "'";	// the format of this message is critical to the test tool (don't touch it without telling the tools guys about it)
								pass = PASSFAIL.PASS;
							}
							else if (isLineOk)
							{
								symbolStr = lineLabel;
								pass = PASSFAIL.PASS;
							}
						}
					}


					// if there is anything in the memory window and we haven't handled by looking for code, we will
					// end up looking for data
					if ((symbolType != GasketSymbolMemoryType.GSMT_CODE_SYMBOLS) && (pass == PASSFAIL.FAIL))
					{
						// Data symbols are only tried when nothing was found yet and the space is
						// not code-only.
						int targetIndex = windowTargetIndex;
						// For one target type with control symbols, addresses are redirected
						// between targets whose names contain Ch1 and Ch2.
						if ((targetType == GasketTargetType.GTT_MC33816) && (symbolType == GasketSymbolMemoryType.GSMT_CONTROL_SYMBOLS))
						{
							string targetName = "";
							GasketTargetType targetTypeTmp = GasketTargetType.GTT_INVALID;
							Gasket.GetTarget(windowTargetIndex, ref targetName, ref targetTypeTmp);
							// A Ch1 target asked about 0x80-0xFF searches target indexes from 0,
							// stopping at the first GetTarget failure or after 100, for a Ch2
							// target, and looks there 0x80 lower.
							if (targetName.Contains("Ch1") && (address >= 0x80) && (address < 0x100))
							{
								for (int i = 0; i < 100; i++)
								{
									if (Gasket.GetTarget(i, ref targetName, ref targetTypeTmp) == PASSFAIL.FAIL)
										break;
									if (targetName.Contains("Ch2"))
									{
										targetIndex = i;
										address -= 0x80;
										break;
									}
								}
							}

							// This test reads targetName as the searches above left it.
							if (targetName.Contains("Ch2"))
							{
								// For a Ch2 name, 0x00-0x7F is looked up on the first Ch1 target
								// found, and 0x80-0xFF is looked up 0x80 lower.
								if ((address >= 0x0) && (address < 0x80))
								{
									for (int i = 0; i < 100; i++)
									{
										if (Gasket.GetTarget(i, ref targetName, ref targetTypeTmp) == PASSFAIL.FAIL)
											break;
										if (targetName.Contains("Ch1"))
										{
											targetIndex = i;
											break;
										}
									}
								}
								else if ((address >= 0x80) && (address < 0x100))
								{
									address -= 0x80;
								}
							}
						}

						uint dataAddress = 0;
						uint dataSize = 0;
						if (Gasket.GetSetSymbolByAddress(targetIndex, address, true, ref dataAddress, ref dataSize, ref symbolStr, ref funcName, ref fileName, ref baseName, ref channelHint, ref filePathIndex, ref lineNum, out levels, out levelLines, GasketSymbolDisplayType.GSDT_DevTool_default, ref changedIndexes, GasketSymbolGetSet.GSGS_READ, GasketSymbolTypeHint.GSTH_None, -1) == PASSFAIL.PASS)
						{
							// A found data symbol reports its own start and size, which lets
							// GetBoxSymbolHintText skip the rest of its bytes.
							outAddress = dataAddress;
							outSize = dataSize;

							// With a channel hint the text gets a 'chan N : ' prefix.
							if ((channelHint >= 0) && isIncludeChanneHint)
								symbolStr = "chan " + channelHint + " : " + symbolStr;

							pass = PASSFAIL.PASS;
						}
					}
				}
			} // if pass

			return (pass);
		}

		/// <summary>
		/// determine what is selected by the mouse selection rectangle: either a range of data boxes, or
		/// (if address or text boxes are covered) all boxes within the rectangle
		/// </summary>
		private void SelectAndUnselectControls()
		{
			// Picks a selection mode from the drag rectangle: normally a reading-order address
			// range over data boxes, switching to plain rectangle selection as soon as an address
			// or text box's center lies inside.
			Rectangle selectionRect = GetSelectionAbsoluteRect();

			// the selection can be made downwards or upwards
			bool isDownwards;
			Point upperPoint, lowerPoint;
			// Upper and lower points are sorted by Y; isDownwards remembers which side the drag
			// began on.
			if (_selectEndPoint.Y > _selectStartPoint.Y)
			{
				isDownwards = true;
				upperPoint = _selectStartPoint;
				lowerPoint = _selectEndPoint;
			}
			else
			{
				isDownwards = false;
				upperPoint = _selectEndPoint;
				lowerPoint = _selectStartPoint;
			}

			// find the lowest and highest data box addresses within the selection
			bool isNonDataBoxSelected = false;
			uint minAddress = uint.MaxValue;
			uint maxAddress = 0;
			foreach (Control control in this.Controls)
			{
				MemoryWindowBox box = control as MemoryWindowBox;
				if ((box != null) && box.Visible)
				{
					DataBox dataBox = box as DataBox;
					if (dataBox != null)
					{
						uint address = dataBox.GetAddress();
						// A data box counts toward the lowest address when it lies on the first
						// line right of the upper point or on any line below it, and toward the
						// highest when it lies on the last line left of the lower point or on any
						// line above, like selecting text.
						int hCenter = control.Bounds.X + control.Bounds.Width / 2;
						int top = control.Bounds.Top;
						int bottom = control.Bounds.Bottom;
						if ((((bottom > upperPoint.Y) && (hCenter > upperPoint.X)) || (top > upperPoint.Y)) && (address < minAddress))
							minAddress = address;
						if ((((top < lowerPoint.Y) && (hCenter < lowerPoint.X)) || (bottom < lowerPoint.Y)) && (address > maxAddress))
							maxAddress = address;
					}

					// an address or text box inside the rectangle switches to rectangle selection
					if (IsSelected(control, selectionRect) && (dataBox == null))
					{
						// One address or text box inside is enough, so the scan stops.
						isNonDataBoxSelected = true;
						break;
					}
				}
			}

			if (isNonDataBoxSelected == false)
			{
				// Downward drags start at the lowest address and upward drags at the highest.
				_multSelectStartAddr = isDownwards ? minAddress : maxAddress;
				_multSelectEndAddr = isDownwards ? maxAddress : minAddress;
				_multiSelectAlgirthm = MultiSelectAlgirthm.DataBoxesOnly;
				_multiSelectRect = new Rectangle();
			}
			else
			{
				// Rectangle mode resets the address range to an empty one.
				_multiSelectRect = selectionRect;
				_multiSelectAlgirthm = MultiSelectAlgirthm.IncludeAddressOrTextBoxes;
				_multSelectStartAddr = uint.MaxValue;
				_multSelectEndAddr = 0;
			}

			UpdateAllColors();
		}

		/// <summary>
		/// is the box part of the current multi-selection?
		/// </summary>
		public bool IsMultiSelected(MemoryWindowBox box)
		{
			// Range mode: a data box is selected when its address lies between the two ends,
			// inclusive; rectangle mode: any box whose center lies in the rectangle.
			bool isSelected = false;
			if (_multiSelectAlgirthm == MultiSelectAlgirthm.DataBoxesOnly)
			{
				DataBox dataBox = box as DataBox;
				if (dataBox != null)
				{
					uint minSelect = Math.Min(_multSelectStartAddr, _multSelectEndAddr);
					uint maxSelect = Math.Max(_multSelectStartAddr, _multSelectEndAddr);
					uint address = dataBox.GetAddress();
					isSelected = (address == AshUtil.MinMaxUint(minSelect, address, maxSelect));
				}
			}
			else if (_multiSelectAlgirthm == MultiSelectAlgirthm.IncludeAddressOrTextBoxes)
			{
				isSelected = IsSelected(box, _multiSelectRect);
			}
			return isSelected;
		}

		/// <summary>
		/// any and all actions that will invalidate the current multi-selection
		/// </summary>
		public void ClearMultiSelect()
		{
			// Colors only need refreshing when something was selected.
			if (_multiSelectAlgirthm != MultiSelectAlgirthm.Inactive)
			{
				_multiSelectAlgirthm = MultiSelectAlgirthm.Inactive;
				UpdateAllColors();
			}
		}

		public void HandleCopyClick(object sender, EventArgs ea)
		{
			if (TabPageMgr.GetActiveTabPage() == this)
				DoCopy(_lastMemoryTextBox);
		}

		/// <summary>
		/// copy the multi-selection into the clipboard, or the given box if nothing is multi-selected
		/// </summary>
		private void DoCopy(MemoryWindowBox memoryWindowBox)
		{
			// A multi-selection is copied when there is one; otherwise the given box's text with a
			// 0x prefix.
			if ((DoMultiCopy() != PASSFAIL.PASS) && (memoryWindowBox != null))
			{
				string copyStr = "0x" + memoryWindowBox.Text;
				Clipboard.SetText(copyStr);
				MainForm.Explain("'" + copyStr + "' copied into Windows' clipboard");
			}
		}

		/// <summary>
		/// copy all multi-selected values into the clipboard
		/// </summary>
		/// <returns>PASS if anything was copied</returns>
		private PASSFAIL DoMultiCopy()
		{
			// Rectangle mode copies box texts; range mode reads the range straight from memory.
			// Either way the text goes to the clipboard only when it is not empty.
			int copyCnt = 0;
			string copyStr = "";
			if (_multiSelectAlgirthm == MultiSelectAlgirthm.IncludeAddressOrTextBoxes)
			{
				// copy the text of every selected box, one line per row
				MemoryRow lastRow = null;
				// Box texts are joined with spaces, and a newline is inserted whenever the row
				// changes from the previous box, in the order of the Controls collection.
				foreach (Control control in this.Controls)
				{
					MemoryWindowBox box = control as MemoryWindowBox;
					if ((box != null) && box.IsInUse() && IsMultiSelected(box))
					{
						copyCnt++;
						MemoryRow row = box.GetMemoryRow();
						if ((lastRow != row) && (lastRow != null))
							copyStr += Environment.NewLine;
						copyStr += box.Text + " ";
						lastRow = row;
					}
				}
			}
			else if (_multiSelectAlgirthm == MultiSelectAlgirthm.DataBoxesOnly)
			{
				// read the selected address range straight from memory
				uint mask = GetAddressMask();
				// Both ends are masked to their item's first byte, e.g. 2-byte data from 0x101 to
				// 0x10F gives 0x100 to 0x10E and 8 values.
				uint minAddress = Math.Min(_multSelectStartAddr, _multSelectEndAddr) & mask;
				uint maxAddress = Math.Max(_multSelectStartAddr, _multSelectEndAddr) & mask;
				int numValues = 1 + (int)((maxAddress - minAddress) / BytesPerData);
				uint address = minAddress;
				uint bytesPerData = BytesPerData;
				string format = (bytesPerData == 4) ? "X8" :
								(bytesPerData == 2) ? "X4" :
								(bytesPerData == 1) ? "X2" : "X";
				// More than 25000 values, or fewer than 1, are refused with a message.
				const int maxValues = 25000;
				if ((numValues < 1) || (numValues > maxValues))
				{
					Gasket.Info("Unable to copy data because too many values (" + numValues + "> max of " + maxValues + ") have been selected");
				}
				else
				{
					for (int i = 0; i < numValues; i++)
					{
						// A newline comes before every row-aligned address, giving one line per
						// row; the leading one is trimmed before the clipboard write.
						if (address == ConvertToRowStartAddress(address))
							copyStr += Environment.NewLine;

						bool isValid = false;
						uint val;
						switch (bytesPerData)
						{
							case 4:
								val = ReadU32(address, out isValid);
								break;
							case 2:
								val = ReadU16(address, out isValid);
								break;
							case 1:
								val = ReadU8(address, out isValid);
								break;
							default:
								val = 0x0BAD1BAD;
								break;
						}

						// Reads reported invalid are copied as the text DataBox.GetInvalidString
						// gives for this size.
						if (isValid)
							copyStr += "0x" + val.ToString(format) + " ";
						else
							copyStr += DataBox.GetInvalidString(bytesPerData) + " ";

						address += BytesPerData;
						copyCnt++;
					}
				}
			}

			PASSFAIL pass = (copyStr.Length > 0) ? PASSFAIL.PASS : PASSFAIL.FAIL;
			if (pass == PASSFAIL.PASS)
			{
				copyStr = copyStr.Trim();
				Clipboard.SetText(copyStr);
				MainForm.Explain(copyCnt + " values copied into Windows' clipboard");
			}
			return (pass);
		}

		/// <summary>
		/// a control is selected if its center lies within the selection rectangle
		/// </summary>
		private bool IsSelected(Control control, Rectangle selectionRect)
		{
			// Example: a box at (100, 50) sized 40 x 20 has its center at (120, 60).
			int hCenter = control.Bounds.X + control.Bounds.Width / 2;
			int vCenter = control.Bounds.Y + control.Bounds.Height / 2;
			Point center = new Point(hCenter, vCenter);
			return selectionRect.Contains(center);
		}

		/// <summary>
		/// handle a beginning pan notification where the mouse was still down 330 ms after the mouse down
		/// </summary>
		/// <param name="state"></param>
		private void BeginPanningTimerHandler(object state)
		{
			// Same pattern as BeginScrollingTimerHandler: mouse up or a 5-pixel move clears the
			// flag first, so panning only starts while the button is held still.
			if (_isMaybePanning)
			{
				_isMaybePanning = false;
				DelegateDefinition showEdit = new DelegateDefinition(BeginPanning);
				MainForm.Form.BeginInvoke(showEdit);
			}

			// timer objects seem to hog stack GDI or something, clean them up or get an unhandled exception .... such are the joys of multi-threading
			try
			{
				this._panCallback.Dispose();
				this._panCallback = null;
			}
			catch { }
		}

		public bool IsActiveBox(MemoryWindowBox box)
		{
			// Boxes can ask whether they are the active box or share its row.
			return (box != null) && (box == _lastMemoryTextBox);
		}

		public bool IsSelectedRow(MemoryWindowBox box)
		{
			return (box != null) && (_lastMemoryTextBox != null) && (box.GetMemoryRow() == _lastMemoryTextBox.GetMemoryRow());
		}

		/// <summary>
		/// turn on the panning behavior, remember where the pan started
		/// </summary>
		private void BeginPanning()
		{
			// The pan is measured from the active box's row index and address at this moment.
			if (_lastMemoryTextBox != null)
			{
				MemoryView view = _lastMemoryTextBox.GetView();
				_panStartActiveRowIndex = view._activeRowIndex;
				_dragStartWindowStartAddress = view._address;
			}

			_dragStartLocation = PointToClient(Cursor.Position);

			_isSelecting = false;
			_isMaybePanning = false;
			_isPanning = true;
			this.Cursor = Cursors.NoMoveVert;
		}

		/// <summary>
		/// returns the union rectangle of starting and ending mouse positions to correctly select stuff, even going from right to left, or vice versa
		/// </summary>
		/// <returns></returns>
		private Rectangle GetSelectionAbsoluteRect()
		{
			// Example: start (50, 80) and end (20, 30) give a rectangle at (20, 30), 30 wide and
			// 50 tall.
			int left = Math.Min(_selectStartPoint.X, _selectEndPoint.X);
			int top = Math.Min(_selectStartPoint.Y, _selectEndPoint.Y);
			int wide = Math.Abs(_selectStartPoint.X - _selectEndPoint.X);
			int tall = Math.Abs(_selectStartPoint.Y - _selectEndPoint.Y);

			return (new Rectangle(left, top, wide, tall));
		}
		#endregion

		#region memory access

		public uint ReadU32(uint address, out bool isValid)
		{
			// val is passed by ref, so it is set before the call; the result comes back through
			// val and isValid.
			uint val = 0xBAD1BAD2;
			bool isRead = true;
			// The size argument selects a 4-byte access in this window's target and address space.
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 4, isRead, out isValid, ref val);
			return val;
		}

		public uint ReadU16(uint address, out bool isValid)
		{
			uint val = 0xBAD3BAD4;
			bool isRead = true;
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 2, isRead, out isValid, ref val);
			return val;
		}

		public uint ReadU8(uint address, out bool isValid)
		{
			uint val = 0xBAD5BAD6;
			bool isRead = true;
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 1, isRead, out isValid, ref val);
			return val;
		}

		public void WriteU32(uint val, uint address)
		{
			// Writes pass the value in through the same ref parameter with isRead false; the
			// isValid result is not used.
			bool isRead = false;
			bool isValid;
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 4, isRead, out isValid, ref val);
		}

		public void WriteU16(uint val, uint address)
		{
			bool isRead = false;
			bool isValid;
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 2, isRead, out isValid, ref val);
		}

		public void WriteU8(uint val, uint address)
		{
			bool isRead = false;
			bool isValid;
			Gasket.ReadWriteMemory(_targetIndex, _functionCode, address, 1, isRead, out isValid, ref val);
		}

		#endregion

	}//end of class
}//end of namespace

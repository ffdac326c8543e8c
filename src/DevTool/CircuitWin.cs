/*
 * Shows a circuit picture on a zoomable tab page, with read-only value boxes laid over it and an
 * optional row of toggle buttons that chooses which option the boxes read and write.
 * CreateCircuitWin builds the window. Its constructor wires the mouse and paint events, then
 * rebuilds the picture, buttons and boxes from the XML layout file, and SaveToFile writes the same
 * layout back. The popup menu is shared by the whole form, so the Opening handler stores the
 * window in a static field that the static click relay forwards to. _option, the button list and
 * the box list are the state that every refresh, click and save works from.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

namespace DevTool
{
    public class CircuitWin : TabPageInfo, IDisposable
    {
        private readonly ToolTip _toolTip = TabPageInfo._form.toolTip1;
        /// <summary>
        /// Typed view of the base tab page. The constructor is only ever given a ZoomTabPage, so
        /// this cast holds for every instance.
        /// </summary>
        private ZoomTabPage _zoomTabPage { get { return (ZoomTabPage)_tabPage; } }
        private FileName _circuitFileName;
        /// <summary>
        /// Starts with no name and is set only when the layout file names a picture or the user
        /// picks one. SaveToFile writes a picture entry only when this holds a valid name.
        /// </summary>
        private FileName _imageFileName = new FileName();
        /// <summary>
        /// Boxes created by MakeElement, in creation order. This list, not the page's control
        /// collection, drives Refresh and is what SaveToFile writes, so a box missing from it is
        /// neither refreshed nor saved.
        /// </summary>
        private List<CircuitInfoBox> _circuitInfoBoxList = new List<CircuitInfoBox>();
        private ZoomPictureBox _circuitDiagram = new ZoomPictureBox();
        /// <summary>
        /// Toggle buttons built from the option_button entry. A button's index in this list is the
        /// option number it selects.
        /// </summary>
        private List<CheckBox> _optionBtnList = new List<CheckBox>();
        /// <summary>
        /// Caption prefix read from the file and written back unchanged. Buttons are captioned with
        /// this prefix followed by 1, 2, 3 and so on.
        /// </summary>
        private string _btnBaseName = "";
        /// <summary>
        /// Selected option index, passed to every setting read and write. It comes from the caller
        /// and is later changed by HandleOptionBtnClick.
        /// </summary>
        private int _option;
        public int Option { get { return _option; } }

        /// <summary>
        /// The constructor is private, so this is the only way to build a window. Refresh(Other)
        /// then rereads every box, raises it above the picture and colors it before the window is
        /// returned.
        /// </summary>
        public static CircuitWin CreateCircuitWin(ZoomTabPage zoomTabPage, FileName fn, TabControl tabControl, int option)
        {
            CircuitWin circuitWin = new CircuitWin(zoomTabPage, fn, tabControl, option);
            circuitWin.Refresh(RefreshType.Other);
            return circuitWin;
        }

        /// <summary>
        /// Order matters here. The picture control is added before RestoreFromFile so the file can
        /// load an image into it, and layout stays suspended until the buttons and boxes exist. If
        /// the file can't be read, RestoreFromFile has already shown the error and the tab keeps
        /// whatever was built before the failure.
        /// </summary>
        private CircuitWin(ZoomTabPage zoomTabPage, FileName fn, TabControl tabControl, int option) : base(zoomTabPage, TabPageMgr.TabType.Circuit, tabControl)
        {
            _option = option;
            
            _circuitFileName = new FileName(fn.Read());
            _tabPage.ToolTipText = "Circuit: " + _circuitFileName.Name;
            
            _tabPage.SuspendLayout();

            _circuitDiagram.MouseDown += new MouseEventHandler(HandleMouseDown);
            _circuitDiagram.MouseUp   += new MouseEventHandler(HandleMouseUp);
            _circuitDiagram.MouseMove += new MouseEventHandler(HandleMouseMove);

            _tabPage.Resize           += new EventHandler( HandleResize );
            _tabPage.Controls.Add(_circuitDiagram);  
            _tabPage.Paint            += new PaintEventHandler( HandlePaint );

            RestoreFromFile( _circuitFileName ) ;
            // Only the SendToBack call is timed. It puts the picture behind the buttons and boxes
            // that RestoreFromFile added, and the elapsed time goes to the debug output.
            TorveZo sw = new TorveZo( TorveZo.TimeUnit.MS_NoDecimalPoint ) ;
            sw.Start();
            _circuitDiagram.SendToBack();
            MainForm.ExplainDbg( sw.StopAndReport("circuit window") ) ;

            _tabPage.ResumeLayout( false );
            _tabPage.PerformLayout();

            _tabPage.BackColor = Color.White;
            // Each CircuitInfoBox sets this same form-wide menu, so right-clicking the page or a
            // box opens one shared popup.
            _tabPage.ContextMenuStrip = TabPageInfo._form.CircuitWinPopupMenu; 
        }

#region IDispose pattern

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _circuitDiagram.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time
        }
#endregion

        private void HandleMouseDown( object sender, MouseEventArgs e)
        {
            _zoomTabPage.HandleMouseDown(sender, e);
        }

        private void HandleMouseUp( object sender, MouseEventArgs e)
        {
            _zoomTabPage.HandleMouseUp(sender, e);
        }

        private void HandleMouseMove( object sender, MouseEventArgs e)
        {
            _zoomTabPage.HandleMouseMove(sender, e);
        }

        /// <summary>
        /// Refits only when the auto-fit item is checked. That item belongs to the main form, so
        /// the setting applies to every circuit window at once.
        /// </summary>
        private void HandleResize( object sender, EventArgs e)
        {
            if ( TabPageInfo._form.autoFitToolStripMenuItem.Checked )
                Fit();
        }

        public void Fit()
        {
            _zoomTabPage.Fit();
        }

        /// <summary>
        /// A zero offset returns early. Only a dragged ZoomTextBox is moved, by passing the offset
        /// as a point to MoveAbsoluteCenter, and other controls are left in place.
        /// </summary>
        public override void MoveAlsoSelectedItems( int dx, int dy, Control draggedControl)
        {
            if ( dx == 0 && dy == 0 )
                return;
            
            ZoomTextBox textBox = draggedControl as ZoomTextBox;
            if ( textBox != null )
            {
                System.Drawing.Point absSelectPoint = new System.Drawing.Point( dx, dy );
                textBox.MoveAbsoluteCenter( absSelectPoint );
                MainForm.ExplainDbg( "Abs=" + textBox.AbsoluteAnchorPoint.ToString() );
            }
        }

        public override bool IsClipChildControlDrag() { return true; }
        public override void Close()
        {
            this.Cleanup();
        }

        /// <summary>
        /// The menu click code has no window reference, so this static entry forwards to the window
        /// that last opened the menu. It relies on HandleWinElementMenu_Opening having run first.
        /// </summary>
        public static void HandleClick(object sender)
        {
            _openingWin.HandleCircuitPopupMenuClick(sender);
        }

        /// <summary>
        /// The sixteen value items. An item's position here is the value it sets (item 0 sets 0,
        /// item 15 sets 15), so the count must match the 0..15 range checked in
        /// HandleCircuitPopupMenuClick.
        /// </summary>
        private readonly ToolStripMenuItem[] _valueMenuItems = { 
            TabPageInfo._form.value0ToolStripMenuItem,  TabPageInfo._form.value1ToolStripMenuItem,  TabPageInfo._form.value2ToolStripMenuItem, 
            TabPageInfo._form.value3ToolStripMenuItem,  TabPageInfo._form.value4ToolStripMenuItem,  TabPageInfo._form.value5ToolStripMenuItem, 
            TabPageInfo._form.value6ToolStripMenuItem,  TabPageInfo._form.value7ToolStripMenuItem,  TabPageInfo._form.value8ToolStripMenuItem, 
            TabPageInfo._form.value9ToolStripMenuItem, TabPageInfo._form.value10ToolStripMenuItem, TabPageInfo._form.value11ToolStripMenuItem, 
            TabPageInfo._form.value12ToolStripMenuItem, TabPageInfo._form.value13ToolStripMenuItem, TabPageInfo._form.value14ToolStripMenuItem, 
            TabPageInfo._form.value15ToolStripMenuItem
        };
        private static CircuitWin _openingWin;
        /// <summary>
        /// Runs as the shared popup opens. It records this window for HandleClick, then shows or
        /// hides each item to suit the focused box. Layout-editing items appear only when
        /// EnableBelreZaOnlyFeatures reports true, and those that act on a box are enabled only
        /// while a box has focus.
        /// </summary>
        public void HandleWinElementMenu_Opening()
        {
            _openingWin = this; // Grrrr! can't send parameter from strip manue file (MENUSTRIP1.CS)
            {
                CircuitInfoBox infoBox = GetSelectedCirtuitElement();
                bool isInfoBoxValid = (infoBox != null);
                bool isBelreza;
                Gasket.EnableBelreZaOnlyFeatures(out isBelreza);
                TabPageInfo._form.changeTitleToolStripMenuItem.Visible  = isBelreza;
                TabPageInfo._form.changeDiagramToolStripMenuItem.Visible= isBelreza;
                TabPageInfo._form.addElementToolStripMenuItem.Visible   = isBelreza;
                TabPageInfo._form.alignCenterToolStripMenuItem.Visible  = isBelreza;
                TabPageInfo._form.alignLeftToolStripMenuItem.Visible    = isBelreza;
                TabPageInfo._form.alignRightToolStripMenuItem.Visible   = isBelreza;
                TabPageInfo._form.removeElementToolStripMenuItem.Visible= isBelreza;
                TabPageInfo._form.removeElementToolStripMenuItem.Enabled = isInfoBoxValid;

                TabPageInfo._form.alignLeftToolStripMenuItem.Enabled    = isInfoBoxValid;
                TabPageInfo._form.alignCenterToolStripMenuItem.Enabled  = isInfoBoxValid;
                TabPageInfo._form.alignRightToolStripMenuItem.Enabled   = isInfoBoxValid;
                TabPageInfo._form.alignLeftToolStripMenuItem.Checked    = ( (infoBox          != null)  && (infoBox.TextAlign == HorizontalAlignment.Left ) ) ;
                TabPageInfo._form.alignCenterToolStripMenuItem.Checked  = ( (infoBox          != null)  && (infoBox.TextAlign == HorizontalAlignment.Center ) );
                TabPageInfo._form.alignRightToolStripMenuItem.Checked   = ( (infoBox          != null)  && (infoBox.TextAlign == HorizontalAlignment.Right ) );

                bool isModifyAble = false;
                if ( infoBox != null )
                {
                    // Called with the skip flag as a probe. The base class returns FAIL, so the
                    // modify item shows only for box types that override Modify.
                    isModifyAble = (infoBox.Modify(true) == PASSFAIL.PASS);
                }
                TabPageInfo._form.modifyToolStripMenuItem.Visible = isModifyAble;


                bool isAssignableValue = false;
                if ( infoBox != null )
                {
                    // Each value 0..15 is tried through SetValue with the skip flag set, so
                    // nothing is written, and an item shows only if the box would accept that
                    // value. Example: a writable CircuitU1 with names {Off, On} accepts 0 and 1,
                    // so two items appear as Off and On and items 2..15 are hidden. A value past
                    // the end of the list is labelled with its number.
                    string[] valueList = infoBox.ValuesList; 
                    uint value = 0;
                    foreach ( ToolStripMenuItem vmi in _valueMenuItems )
                    {
                        // The probe always uses option 0, while the click applies the value to the
                        // current Option.
                        int option = 0;
                        bool isValueValid = (infoBox.SetValue(option, value, true) == PASSFAIL.PASS);
                        if ( isValueValid )
                        {
                            isAssignableValue = true;

                            if ( (long)value < (long)valueList.Length )
                                vmi.Text = valueList[(int)value];
                            else
                                vmi.Text = value.ToString();
                        }
                        vmi.Visible = isValueValid;
                        value++;
                    }
                }

                // The parent "set to" item is shown only if at least one value item is shown.
                TabPageInfo._form.setToToolStripMenuItem.Visible = isAssignableValue;
                {
                    MenuUtility.CleanupPopupMenuSeparators(TabPageInfo._form.CircuitWinPopupMenu);
                }
            }
        }

        public void HandleCircuitPopupMenuClick(Object sender)
        {
            // Window-level items are matched first, so they work with no box selected. Every
            // remaining item is applied to the focused box.
            CircuitInfoBox infoBox = GetSelectedCirtuitElement();

            // Finds the clicked item's position among the value items. value ends at 16 when the
            // sender is none of them, which is outside 0..15 and makes isValueRequest false.
            int value = 0;
            foreach ( ToolStripMenuItem vmi in _valueMenuItems )
            {
                if ( vmi == sender )
                    break;
                value++;
            }
            bool isValueRequest = (value == AshUtil.MinMaxInt(0,value,15));

            if ( sender == TabPageInfo._form.fitToolStripMenuItem )
            {
                Fit();
            }
            else if ( sender == TabPageInfo._form.autoFitToolStripMenuItem )
            {
                TabPageInfo._form.autoFitToolStripMenuItem.Checked = !TabPageInfo._form.autoFitToolStripMenuItem.Checked;
                if ( TabPageInfo._form.autoFitToolStripMenuItem.Checked )
                    Fit();
            }
            else if (sender == TabPageInfo._form.addElementToolStripMenuItem)
            {
                GetWinElement dlog = new GetWinElement();
                if (dlog.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
                {
                    WinElement elmnt = GetWinElement.SelectedElement;

                    // The new box goes where the mouse went down to open the menu, converted from
                    // screen to absolute coordinates. It is therefore passed as absolute and gets
                    // no offset in MakeElement. It always starts left-aligned, with the width of
                    // the chosen element.
                    System.Drawing.Point menuPoint = _zoomTabPage.MouseDownScreenPoint;
                    System.Drawing.Point newPoint = _zoomTabPage.ScreenToAbsolute( menuPoint);
                    HorizontalAlignment align = HorizontalAlignment.Left;
                    SETTING_ACCESS_DATA_TYPE type = elmnt.SettingType;
                    int width = elmnt._width;

                    MakeElement(  type,  newPoint,  true,  width,  align);
                }
            }
            else if ( sender == MainForm.Form.removeElementToolStripMenuItem )
            {
                Remove(infoBox);
            }
            else if ( sender == TabPageInfo._form.changeTitleToolStripMenuItem )
            {
                string title = _tabPage.Text;
                string prompt = "Enter the new page title" ;
                GetText dlog = new GetText(prompt, "", title);
                if (dlog.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
                {
                    string  w =  dlog.Get();
                    _tabPage.Text = w;
                }
            }
            else if ( sender == TabPageInfo._form.changeDiagramToolStripMenuItem )
            {
                // The dialog opens in the circuit file's folder. The chosen image is loaded at
                // once, and its name is written by the next save.
                OpenFileDialog dlog = new OpenFileDialog();
                dlog.Filter = "Graphics Files (*.jpg,*.gif,*.png)|*.jpg;*.gif;*.png" ;
                FileName dir = new FileName( _circuitFileName.Read() );
                dir.StripToDir();
                dlog.InitialDirectory = dir.Read();
                if ( dlog.ShowDialog() == DialogResult.OK )
                {
                    string newImageFilename = dlog.FileName;
                    _imageFileName.MakeNewFilename(_circuitFileName, newImageFilename);
                    _circuitDiagram.ReadFromFile(_imageFileName);
                }
            }
            else if ( sender == TabPageInfo._form.closeToolStripMenuItem7 )
            {
                TabPageMgr.CloseOneTab( _tabPage );
            }
            else if ( infoBox != null )
            {
                // After the change, ScreenToAnchor and AdjustPosition recompute the anchor and
                // place the box again, because a new value or alignment can move its text. The
                // anchors before and after go to the debug output.
                System.Drawing.Point pre = infoBox.AbsoluteAnchorPoint;
                if (isValueRequest)
                {
                    // The value is written for the option currently selected by the buttons.
                    infoBox.SetValue(Option,(uint)value, false );
                }
                else if (sender == MainForm.Form.alignLeftToolStripMenuItem )
                {
                    infoBox.TextAlign = HorizontalAlignment.Left ;
                }
                else if (sender == MainForm.Form.alignCenterToolStripMenuItem )
                {
                    infoBox.TextAlign = HorizontalAlignment.Center ;
                }
                else if (sender == MainForm.Form.alignRightToolStripMenuItem )
                {
                    infoBox.TextAlign = HorizontalAlignment.Right ;
                }
                else if (sender == MainForm.Form.modifyToolStripMenuItem)
                {
                    infoBox.Modify(false);
                }
                else
                    Gasket.Bug("Missing menu item support1, HandleCircuitPopupMenuClick()") ;

                infoBox.ScreenToAnchor();
                infoBox.AdjustPosition();
                System.Drawing.Point post = infoBox.AbsoluteAnchorPoint;
                MainForm.ExplainDbg("Start=" + pre.ToString() + "   End=" + post.ToString());
            }
            else
                Gasket.Bug("Missing menu item support2, HandleCircuitPopupMenuClick()") ;
        }

        public void HandlePaint( object sender, PaintEventArgs e)
        {
            DoPaint( e.Graphics, false) ;
        }

        /// <summary>
        /// Snapshots fill the clip area white first so the captured image has the page background.
        /// Both paths then draw the zoom page's selection rectangle.
        /// </summary>
        public override void DoPaint( Graphics g, bool isSnapshot)
        {
            if ( isSnapshot )
            {
                g.FillRectangle( Brushes.White, g.ClipBounds);
            }

            _zoomTabPage.PaintSelectionRect( g);
        }

        /// <summary>
        /// When a simulation starts, each box first stores the text it shows as its baseline.
        /// AshRefresh then rereads the setting, and ColorText turns the box red if the text now
        /// differs from that baseline. Example: a box showing On whose setting changed to Off is
        /// marked with On, reread as Off and drawn red. Other refresh types keep the older
        /// baseline.
        /// </summary>
        public override void Refresh(RefreshType refreshType)
        {
            foreach ( CircuitInfoBox cib in _circuitInfoBoxList )
            {
                if ( refreshType == RefreshType.Starting )
                cib.MarkInitialText();

                cib.AshRefresh();
                cib.BringToFront();
                cib.ColorText();
            }
        }

        public override FileName GetFileName()
        {
            return _circuitFileName;
        }

        public override void UnSelectAll()
        {
            // Moving focus to the page takes it off any box, and that box's Leave handler then
            // restores its white background.
            _tabPage.Focus();
        }

#region Circuit Part Handling
        /// <summary>
        /// The selected box is the page control that contains focus. The result is null when
        /// nothing is focused or when the focused control is an option button or the picture. A
        /// second focused control is reported, and the first one is kept.
        /// </summary>
        private CircuitInfoBox GetSelectedCirtuitElement()
        {
            CircuitInfoBox infoBox = null;
            foreach ( Control c in _tabPage.Controls )
            {
                if (c.ContainsFocus)
                {
                    if ( infoBox != null )
                        Gasket.Bug( "Multiple selected circuit elements?" );
                    else
                        infoBox = c as CircuitInfoBox ;
                }
            }

            return infoBox;
        }

        /// <summary>
        /// Dropping the box from the list keeps it out of refreshes and the next save. Removing it
        /// from the page's controls takes it off screen.
        /// </summary>
        public void Remove(CircuitInfoBox cib)
        {
            _circuitInfoBoxList.Remove( cib );
            _tabPage.Controls.Remove( cib );
        }
#endregion

        /// <summary>
        /// Reads the root's title, then handles each child element by name, case-insensitively and
        /// in any order, and skips unknown ones. Any exception not caught by an inner handler, such
        /// as a missing file or malformed XML, shows an error and returns FAIL. The reader is
        /// closed in both cases.
        /// </summary>
        private PASSFAIL RestoreFromFile( FileName xmlFileName)
        {
            PASSFAIL isOK = PASSFAIL.PASS;

            FileInfo fileInfo = new FileInfo(xmlFileName.Read());
            XmlReader reader = null;
            try
            {
                reader = new XmlTextReader( fileInfo.FullName ) { XmlResolver = null };
                reader.MoveToContent();
                string creator   = reader.GetAttribute("creator");
                string version   = reader.GetAttribute("version");
                string title     = reader.GetAttribute("title" );
                // A missing or invalid title gives "Unknown Circuit". An option_button entry later
                // replaces the title with the selected button's caption.
                _tabPage.Text = AshUtil.IsValidStr(title) ? title : "Unknown Circuit" ;

                // Steps past the root start tag. IsStartElement skips whitespace, so the loop sees
                // each child element and stops at the root's end tag.
                reader.Read();

                // Parse the file and display each of the nodes.
                while ( reader.EOF == false )
                {
                    if ( reader.IsStartElement() == false )
                        break;

                    string name = reader.Name;
                    if ( AshUtil.StrEqualsCaseIgnore( name , "picture_file" ) )
                    {
                        string imageFilename = reader.GetAttribute("name") ; 
                        _imageFileName.Open( imageFilename );
                        // A missing or unreadable picture only shows an error, and parsing
                        // continues with the next entry.
                        _imageFileName.MakeNewFilename(_circuitFileName, imageFilename);
                        if ( _imageFileName.IsExist )
                        {
                            try
                            {
                                _circuitDiagram.ReadFromFile(_imageFileName);
                            }
                            catch
                            {
                                Gasket.Error( "Unknown problem encountered reading circuit picture file:" 
                                              + Environment.NewLine + Environment.NewLine 
                                              + "    " 
                                              + _imageFileName.Read()
                                             );
                            }
                        }
                        else
                        {
                            Gasket.Error( "Unable to find the following picture file" 
                                          + Environment.NewLine + Environment.NewLine 
                                          + "    " 
                                          + _imageFileName.Read()
                                         );
                        }

                        // Skip moves past the whole current element. Every branch must end with
                        // it, or the loop would meet the same element again.
                        reader.Skip();
                    }
                    else if ( AshUtil.StrEqualsCaseIgnore( name , "element") )
                    {
                        // The anchor is older and absolute, left/top is new and relative . . . still figuring out what to use . . .
                        bool isAnchor = true;
                        System.Drawing.Point anchorPoint;
                        
                        // An anchor gives an absolute position. Otherwise left and top are read,
                        // each defaulting to -1, and isAnchor false makes MakeElement apply its
                        // alignment offset. Width defaults to 1.
                        if ( ZoomTextBox.ReadAnchor( reader, out anchorPoint) != PASSFAIL.PASS )
                        {
                            int left = ProjectFile.ReadXmlInt(reader, -1, "left");
                            int top  = ProjectFile.ReadXmlInt(reader, -1, "top");
                            anchorPoint = new Point( left, top);
                            isAnchor = false;
                        }
                        int width        = ProjectFile.ReadXmlInt(reader,  1, "width");
                        
                        try
                        {
                            // Align and type must name enum members, matched ignoring case, so the
                            // lowercase alignment written by SaveToFile reads back. A missing or
                            // unknown name throws, the error is reported, and only this element is
                            // dropped.
                            string align = reader.GetAttribute("align");
                            HorizontalAlignment hAlign = (HorizontalAlignment)System.Enum.Parse(typeof(HorizontalAlignment), align, true);

                            string type = reader.GetAttribute( "type" );
                            SETTING_ACCESS_DATA_TYPE sType = (SETTING_ACCESS_DATA_TYPE)System.Enum.Parse(typeof(SETTING_ACCESS_DATA_TYPE), type, true);

                            PASSFAIL w =  MakeElement( sType, anchorPoint, isAnchor,  width,  hAlign);
                        }
                        catch
                        {
                            Gasket.Bug( "Problems encountered reading XML circuit file" );
                        }

                        reader.Skip();
                    }
                    else if ( AshUtil.StrEqualsCaseIgnore( name , "option_button") )
                    {
                        try
                        {
                            // Buttons form a row starting at (10,10). Each is as wide as its
                            // caption plus 12 pixels and sits 5 pixels after the previous one.
                            // Example: base_name Mode with count 3 gives Mode1, Mode2 and Mode3,
                            // and with _option 1, Mode2 starts checked and becomes the tab text.
                            int btnX = 10 ;
                            int btnY = 10 ;
                            _btnBaseName =  reader.GetAttribute( "base_name");
                            int count = ProjectFile.ReadXmlInt(reader, 0, "count");
                            for ( int i=0; i < count; i++)
                            {
                                CheckBox btn = new CheckBox();
                                    btn.Appearance      = Appearance.Button ;
                                    btn.Location        = new System.Drawing.Point( btnX, btnY);
                                    btn.BackColor       = _tabPage.BackColor;

                                    btn.Text            = _btnBaseName + (i+1).ToString();

                                    SizeF size = btn.CreateGraphics().MeasureString( btn.Text, btn.Font);
                                    btn.Width = (int) size.Width + 12 ;

                                    _tabPage.Controls.Add( btn );
                                    btn.Click           += new EventHandler( HandleOptionBtnClick );
                                    btnX = btn.Right    + 5 ;

                                    _optionBtnList.Add( btn );
                                    // If _option is outside 0..count-1, no button starts checked
                                    // and the tab keeps the file's title.
                                    bool isSelected = ( i == _option );
                                    btn.Checked = isSelected ;

                                    if ( isSelected )
                                        SetTabTextFromButton( btn );
                            }
                        }
                        catch
                        {
                            Gasket.Bug( "Problems encountered reading button in XML circuit file" );
                        }

                        reader.Skip();
                    }
                    else
                        reader.Skip();
                }
            }
            catch ( Exception ex )
            {
                Gasket.Error( String.Format( "Problem encountered reading file:\n\n  '{0}'\n\n", xmlFileName.Read()) + ' ' + ex.Message) ;
                isOK = PASSFAIL.FAIL;
            }

            if ( reader != null ) 
                reader.Close() ;

            return isOK;
        }

        private void SetTabTextFromButton( CheckBox btn)
        {
            _tabPage.Text = btn.Text ;
        }

        /// <summary>
        /// The buttons act as one exclusive group. The clicked one is checked, the rest are
        /// cleared, and its list index becomes _option, so clicking the second button sets _option
        /// to 1. Refresh then rereads every box for the new option.
        /// </summary>
        public void HandleOptionBtnClick( Object sender, EventArgs e)
        {
            foreach ( CheckBox btn in _optionBtnList )
            {
                int opt = _optionBtnList.IndexOf( btn );
                bool isSelected = ( sender == btn );
                btn.Checked = isSelected ;

                if ( isSelected )
                {
                    SetTabTextFromButton( btn );
                    _option = opt;
                }
            }

            Refresh(RefreshType.Other);
        }

        /// <summary>
        /// When isAbsolute is false, anchorPoint is a left/top corner and is moved 8 pixels down.
        /// For center and right it also moves half the width to the right. Example: left 100, top
        /// 50, width 60 and center give (130, 58). Only an unsupported alignment returns FAIL.
        /// </summary>
        public PASSFAIL MakeElement(SETTING_ACCESS_DATA_TYPE type, System.Drawing.Point anchorPoint, bool isAbsolute, int width, HorizontalAlignment align)
        {
            PASSFAIL isSuccess = PASSFAIL.PASS;

            CircuitInfoBox infoBox = null;

            string toolTipStr = WinElementMgr.GetElementToolTip(type);

            int spaceTweak = 8; // to get the look right . . .
            if ( ! isAbsolute ) // fudge it . . .
            {
                // move it down a bit to get the 'right' vertical vibe.
                if ( align == HorizontalAlignment.Left )
                  anchorPoint = new System.Drawing.Point(anchorPoint.X      , anchorPoint.Y + spaceTweak);
                else if ( align == HorizontalAlignment.Center )
                  anchorPoint = new System.Drawing.Point(anchorPoint.X + width/2, anchorPoint.Y + spaceTweak);
                else if ( align == HorizontalAlignment.Right )
                  anchorPoint = new System.Drawing.Point(anchorPoint.X + width/2 , anchorPoint.Y + spaceTweak);
                else
                {
                    Gasket.Bug( "Unsupported alignment, MakeElement()");
                    return PASSFAIL.FAIL;
                }
            }

            // U1 to U3 get the setting's list of value names, U4 to U12 share CircuitUN with the
            // bit count chosen here, and Str shows text. An unknown type is reported and no box is
            // added.
            ElementType elementType = WinElementMgr.GetElementType(type);

            if ( elementType == ElementType.U1 )
            {
                string[] valueList = WinElementMgr.GetValueStrList(type);
                infoBox = new CircuitU1(this, _zoomTabPage, toolTipStr, type, valueList, anchorPoint, align);
            }
            else if ( elementType == ElementType.U2 )
            {
                string[] valueList = WinElementMgr.GetValueStrList(type);
                infoBox = new CircuitU2(this, _zoomTabPage, toolTipStr, type, valueList, anchorPoint, align);
            }
            else if ( elementType == ElementType.U3 )
            {
                string[] valueList = WinElementMgr.GetValueStrList(type);
                infoBox = new CircuitU3(this, _zoomTabPage, toolTipStr, type, valueList, anchorPoint, align);
            }
            else if ( elementType == ElementType.U4 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._4Bits);
            else if ( elementType == ElementType.U5 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._5Bits);
            else if ( elementType == ElementType.U6 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._6Bits);
            else if ( elementType == ElementType.U7 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._7Bits);
            else if ( elementType == ElementType.U8 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._8Bits);
            else if ( elementType == ElementType.U12 )
                infoBox = new CircuitUN(this, _zoomTabPage, toolTipStr, type, anchorPoint, align, CircuitUN.NumBits._12Bits);
            else if ( elementType == ElementType.Str )
                infoBox = new CircuitStr(this, _zoomTabPage, toolTipStr, type, anchorPoint, align);
            else
            {
                Gasket.Bug("Missing elementType, CircuitWin.MakeElement()  " + elementType.ToString() + ",  " + type.ToString()) ;
            }

            if ( infoBox != null )
            {
                _circuitInfoBoxList.Add( infoBox ) ;
                infoBox.BringToFront() ;
            }

            return isSuccess;
        }

        public override bool IsSaveAble() { return true; }
        public override PASSFAIL Save()
        {
            FileName xmlFileName = new FileName(_circuitFileName.Read());
            SaveToFile( xmlFileName);
            return PASSFAIL.PASS ;
        }

        /// <summary>
        /// Writes the root with creator, version and title, then the picture name, the button
        /// prefix and count, and one element per box with its anchor, width, alignment and type
        /// name. This is the same shape RestoreFromFile reads. Errors are caught and shown.
        /// </summary>
        private void SaveToFile( FileName xmlFileName)
        {
            try
            {
                XmlTextWriter writer = new XmlTextWriter(xmlFileName.Read(), Encoding.UTF8);
                writer.Formatting = Formatting.Indented ;

                writer.WriteStartDocument(false) ;
                writer.WriteStartElement("user");
                writer.WriteAttributeString( "creator" , "Example Works, Inc.");
                writer.WriteAttributeString( "version" , "1.0" );
                    string title = _tabPage.Text ;
                    // Trailing asterisks and spaces are removed from the tab text before it is
                    // stored as the title.
                    title = title.TrimEnd('*', ' ') ;
                writer.WriteAttributeString( "title" , title  );

                if ( _imageFileName != null && _imageFileName.IsValidName())
                {
                    writer.WriteStartElement("picture_file");
                    // Only the file's Name is written. On load, RestoreFromFile passes it through
                    // MakeNewFilename with the circuit file name.
                    writer.WriteAttributeString( "name" , _imageFileName.Name   );
                    writer.WriteEndElement();
                }

                if ( _optionBtnList.Count > 0 )
                {
                    writer.WriteStartElement("option_button");
                    writer.WriteAttributeString( "base_name" , _btnBaseName   );
                    writer.WriteAttributeString( "count" , _optionBtnList.Count.ToString()  );
                    writer.WriteEndElement();
                }

                foreach ( CircuitInfoBox infoBox in _circuitInfoBoxList )
                {
                    writer.WriteStartElement("element");

                    infoBox.WriteAnchor(writer);

                    writer.WriteAttributeString( "width" , infoBox.Width.ToString()  );

                    // Any alignment other than left or right is saved as center.
                    string align = 
                          ( infoBox.TextAlign == HorizontalAlignment.Left  ? "left" 
                          : infoBox.TextAlign == HorizontalAlignment.Right ? "right"
                                                                           : "center" );
                    writer.WriteAttributeString( "align" , align  ); 

                    string type = infoBox.Type.ToString() ;
                    writer.WriteAttributeString( "type" ,  type  );

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                writer.Close();
            }
            catch (Exception ex)
            {
                Gasket.Error("Unable to save the circuit file  '" + _circuitFileName.Name + "'" + ex.Message);
            }
        }
    }
}

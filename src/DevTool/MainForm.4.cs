/*
 * Manages the main window's tree of split panels that hold tab controls, and creates new project
 * files through a save dialog. Splitting a panel wraps its tab control in a SplitContainer with a
 * new tab control beside it. Closing a panel reverses this by moving the surviving tab control up
 * into the grandparent panel. The split tree is saved as a flat, parent-first list of splitter XML
 * elements keyed by name and parent, and restored by searching down from mainPanel for each
 * parent. Splitter moves and window resizes clamp every splitter under projectBtmSplitter, with a
 * shared flag blocking re-entry. CreateNewDialog runs on its own: checks, dialog, starter content,
 * hand-off to Gasket or the active window, then opening the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;

namespace DevTool {
  public partial class MainForm : Form {
    #region StaticVariablesAndFunctions

    #region splitterFunctions
    /// <summary>
    /// Splits panel in two. The tab control already in panel (found directly, or in the first half
    /// of a nested splitter) moves into Panel1, and a new registered tab control named
    /// tabControlNameStr goes into Panel2, returned through child2TabControl. The split container
    /// is added to panel only after both halves are filled.
    /// </summary>
    public SplitContainer CreateSplitContainer(Panel panel, String splitterName, Orientation orientation, out TabControl child2TabControl, string tabControlNameStr) {
      SplitContainer newSplitContainer = new SplitContainer();
      // Both halves are registered so that pages can be dropped onto either new panel.
      DragAndDrop.RegisterPanel(newSplitContainer.Panel1);
      DragAndDrop.RegisterPanel(newSplitContainer.Panel2);
      TabControl tabControl;
      if (PASSFAIL.FAIL == GetPanelsTabControl(panel, out tabControl)) {
        Gasket.FatalBug("Panel missing TabControl");
      }
      tabControl.Parent.Controls.Remove(projectTabControl);
      newSplitContainer.BackColor = System.Drawing.SystemColors.ActiveBorder;
      newSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      // With Panel1 fixed, resizing the window changes only Panel2, so the left or top half keeps
      // its pixel size.
      newSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      newSplitContainer.Location = new System.Drawing.Point(0, 0);
      newSplitContainer.Name = splitterName;
      newSplitContainer.Orientation = orientation;
      newSplitContainer.Panel1.BackColor = mainPanel.BackColor;
      newSplitContainer.Panel1.Paint += PaintPanelBorder;
      newSplitContainer.Panel2.BackColor = mainPanel.BackColor;
      newSplitContainer.Panel2.Paint += PaintPanelBorder;
      newSplitContainer.Size = new System.Drawing.Size(panel.Width, panel.Height);
      // The split starts at the midpoint of the dimension being divided. For example, a vertical
      // split of an 800x600 panel starts at 400, and a horizontal split starts at 300.
      double spDistance = (orientation == Orientation.Vertical) ? panel.Width * .5 : panel.Height * .5;
      newSplitContainer.SplitterDistance = (int)spDistance;
      newSplitContainer.TabIndex = 1;
      newSplitContainer.SplitterMoved += new SplitterEventHandler(HandleSplitterMoved); 
      PlaceTabControlInPanel(newSplitContainer.Panel1, tabControl, tabControl.Name);
      // The new tab control gets the same drag, add, remove, select and double-click handlers as
      // the others. ClosePanel unhooks most of them again before disposing it.
      child2TabControl = new TabControl();
      child2TabControl.DragOver += new DragEventHandler(HandleDragOver);
      child2TabControl.ControlAdded += new ControlEventHandler(HandleControlAdded);
      child2TabControl.ControlRemoved += new ControlEventHandler(HandleControlRemoved);
      child2TabControl.Selected += new TabControlEventHandler(HandleSelected);
      child2TabControl.DoubleClick += ProjectTabControl_DoubleClick;
      RegisterTabControl(child2TabControl);
      PlaceTabControlInPanel(newSplitContainer.Panel2, child2TabControl, tabControlNameStr);
      panel.Controls.Add(newSplitContainer);
      return newSplitContainer;
    }
    #endregion splitterFunctions

    #region TabControlFunctions
    /// <summary>
    /// Records the newly selected page with TabPageMgr each time a tab is selected.
    /// </summary>
    private void HandleSelected(object sender, TabControlEventArgs e) {
      if (e.TabPage != null) {
        TabPageMgr.AddOrderedTabPage(e.TabPage, true);
      }
    }
    /// <summary>
    /// After a page leaves this tab control, selects the first page in TabPageMgr's ordered list
    /// that still belongs to it. If none does, the selection is left as WinForms sets it. Any child
    /// that is not a TabPage throws.
    /// </summary>
    private void HandleControlRemoved(object sender, ControlEventArgs e) {
      TabPage tabPage = e.Control as TabPage;
      if (tabPage != null) {
        TabPageMgr.RemoveOrderedTabPage(tabPage);
      } else {
        throw new Exception("non tab page in tab control");
      }
      List<TabPage> orderedTabPageList = TabPageMgr.GetOrderedTabPageList();
      TabControl tControl = sender as TabControl;
      if (tControl != null) {
        foreach (TabPage aTabPage in orderedTabPageList) {
          Control control = aTabPage;
          // The ordered list covers pages in every tab control, so each entry is checked for
          // membership in this one.
          if (tControl.Controls.IndexOf(control) >= 0) {
            tControl.SelectedTab = aTabPage;
            return;
          }
        }
      } else {
        throw new Exception("bad tab control");
      }
    }
    /// <summary>
    /// Every page added to a managed tab control is recorded with TabPageMgr. Adding anything other
    /// than a TabPage throws.
    /// </summary>
    private void HandleControlAdded(object sender, ControlEventArgs e) {
      TabPage tabPage = e.Control as TabPage;
      if (tabPage != null) {
        TabPageMgr.AddOrderedTabPage(tabPage, true);
      } else {
        throw new Exception("non tab page in tab control");
      }
    }
    /// <summary>
    /// While something is dragged over a tab control, switches to the page whose tab header is
    /// under the cursor, so an item can be dropped onto a page that was hidden.
    /// </summary>
    private void HandleDragOver(object sender, DragEventArgs e) {
      TabControl tabControl = sender as TabControl;
      if (tabControl != null) {
        // Cursor.Position is in screen coordinates, and GetTabRect returns client coordinates,
        // hence the conversion.
        Point clientPoint = tabControl.PointToClient(Cursor.Position);
        TabControl.TabPageCollection tabPages = tabControl.TabPages;
        for (int index = 0; index < tabPages.Count; ++index) {
          if (tabControl.GetTabRect(index).Contains(clientPoint)) {
            TabPage tabPage = tabPages[index];
            tabControl.SelectedTab = tabPage;
          }
        }
      }
    }

    #endregion TabControlFunctions

    #region FileFunctions
    /// <summary>
    /// Writes one splitter element for the splitter in panel, then recurses into both halves, so
    /// the XML holds a flat parent-before-child list. Recursion stops at a panel with no splitter,
    /// which returns FAIL, and the children's results are ignored. Example element: name="A"
    /// parent="B" order="2" distance="400" total="800" orientation="vertical".
    /// </summary>
    public PASSFAIL SaveSplitters(XmlTextWriter writer, string parentStr, int order, Panel panel) {
      PASSFAIL passfail = PASSFAIL.PASS;
      SplitContainer splitter;
      if (PASSFAIL.FAIL == GetPanelsSplitter(panel, out splitter)) {
        return PASSFAIL.FAIL;
      }
      writer.WriteStartElement("splitter");
      string nameStr = splitter.Name;
      int distance = splitter.SplitterDistance;
      // total is the length being divided (width for vertical, height for horizontal), so restore
      // can rescale distance when the window size differs.
      int total = (splitter.Orientation == Orientation.Vertical) ? splitter.Width : splitter.Height;
      string ornttn = (splitter.Orientation == Orientation.Vertical) ? "vertical" : "horizontal";
      writer.WriteAttributeString("name", nameStr);
      // Only nested splitters get parent and order. The top splitter is written without them.
      if (AshUtil.IsValidStr(parentStr)) {
        writer.WriteAttributeString("parent", parentStr);
        writer.WriteAttributeString("order", order.ToString());
      }
      writer.WriteAttributeString("distance", distance.ToString());
      writer.WriteAttributeString("total", total.ToString());
      writer.WriteAttributeString("orientation", ornttn);
      writer.WriteEndElement();
      SaveSplitters(writer, nameStr, 1, splitter.Panel1);
      SaveSplitters(writer, nameStr, 2, splitter.Panel2);
      return passfail;
    }
    /// <summary>
    /// Reads one splitter element and rebuilds or resizes the matching splitter below mainPanel.
    /// The method always returns PASS. Parse failures are reported through Gasket.Error, and the
    /// reader is always advanced past the element.
    /// </summary>
    public PASSFAIL RestoreSplitter(XmlReader reader) {
      PASSFAIL passfail = PASSFAIL.PASS;
      try {
        string nameStr = reader.GetAttribute("name");
        string parentStr = reader.GetAttribute("parent");
        string orderStr = reader.GetAttribute("order");
        // Any order other than "1", including a missing one, means Panel2.
        int order = AshUtil.StrEqualsCaseIgnore("1", orderStr) ? 1 : 2;
        string distanceStr = reader.GetAttribute("distance");
        string totalStr = reader.GetAttribute("total");
        string ornttnStr = reader.GetAttribute("orientation");
        Orientation ornttn = (AshUtil.StrEqualsCaseIgnore("vertical", ornttnStr) ? Orientation.Vertical : Orientation.Horizontal);
        // A missing distance or total becomes -1. A total of 10 or less turns off rescaling in
        // RestoreNamedSplitter.
        int distance = (distanceStr == null) ? -1 : int.Parse(distanceStr);
        int total = (totalStr == null) ? -1 : int.Parse(totalStr);
        // assert error unless constraints with this splitter
        if (PASSFAIL.FAIL == RestoreNamedSplitter(mainPanel, parentStr, nameStr, distance, total, order, ornttn)) {
          Gasket.Bug("Problem Restoring splitter distance");
        }
      } catch {
        Gasket.Error("Problem encountered reading Environment file during 'Restore Splitter'");
      }
      reader.Skip();  // this should be the end tag of this splitter element, so skip it
      return passfail;
    }
    /// <summary>
    /// Depth-first search for where the named splitter belongs. Both halves of the current splitter
    /// are searched first. If neither succeeds and this splitter is the parent, a new split is
    /// created in the half given by order. A splitter whose name matches then receives the saved
    /// distance. FAIL tells the caller to keep searching elsewhere.
    /// </summary>
    public PASSFAIL RestoreNamedSplitter(Panel panel, string parentStr, string nameStr, int distance, int total, int order, Orientation ornttn) {
      SplitContainer splitter;
      if (PASSFAIL.FAIL == GetPanelsSplitter(panel, out splitter)) {
        TabControl noTabControl;
        if (PASSFAIL.FAIL == GetPanelsTabControl(panel, out noTabControl)) {
          Gasket.Bug("Unable to Restore a Named Splitter ???");
          // A panel with no splitter is a leaf. If it also has no tab control, the layout is
          // inconsistent and a bug is reported, but either way the search moves on.
          return PASSFAIL.FAIL;  // try another panel
        }
        return PASSFAIL.FAIL;  // try another panel
      }
      // parent was found, now look to see if name exists
      if (PASSFAIL.PASS == RestoreNamedSplitter(splitter.Panel1, parentStr, nameStr, distance, total, order, ornttn)) {
        return PASSFAIL.PASS;
      }
      if (PASSFAIL.PASS == RestoreNamedSplitter(splitter.Panel2, parentStr, nameStr, distance, total, order, ornttn)) {
        return PASSFAIL.PASS;
      }
      // if parent matched, was not found and is missing - add it with the new name, and then the named splitter will be created
      if (AshUtil.StrEqualsCaseIgnore(splitter.Name, parentStr)) {
        // order 1 puts the new splitter in the first half and any other value in the second,
        // matching how SaveSplitters numbers the halves.
        Panel createPanel = (order == 1) ? splitter.Panel1 : splitter.Panel2;
        TabControl child2TabControl;
        // splitter now refers to the newly created container, which carries nameStr, so the name
        // check below applies the saved distance to it at once.
        splitter = CreateSplitContainer(createPanel, nameStr, ornttn, out child2TabControl, nameStr);
      }
      // if the name matched, we found the matching parent - that means this one also exists
      if (AshUtil.StrEqualsCaseIgnore(splitter.Name, nameStr)) {
        // adjust for sizes that are not the same as the originals; we'll assume their are not huge.
        int currentTotal = (splitter.Orientation == Orientation.Horizontal) ? splitter.Height : splitter.Width;
        // Rescales the saved position proportionally. For example, a distance of 200 saved with a
        // total of 800, restored where the current total is 1000, becomes 0.25 x 1000 = 250.
        if ((currentTotal != total) && (total > 10)) {
          double percent = (double)distance / (double)total;
          distance = (int)(currentTotal * percent);
        }
        splitter.SplitterDistance = distance;
        return PASSFAIL.PASS;
      }
      return PASSFAIL.FAIL;  // try another panel
    }
    // returns the first tabControl found in the panel, else searches the first panel of its splitter
    private PASSFAIL GetPanelsTabControl(Panel panel, out TabControl tabControl) {
      tabControl = null;
      SplitContainer recurseSplitContainer = null;
      foreach (Control control in panel.Controls) {
        tabControl = control as TabControl;
        if (tabControl != null) {
          return PASSFAIL.PASS;
        }
        if (control is SplitContainer) {
          recurseSplitContainer = control as SplitContainer;
        }
      }
      if ((recurseSplitContainer != null) && (PASSFAIL.PASS == GetPanelsTabControl(recurseSplitContainer.Panel1, out tabControl))) {
        return PASSFAIL.PASS;
      }
      return PASSFAIL.FAIL;
    }

    /// <summary>
    /// Returns the first SplitContainer among the panel's direct children. It does not look deeper.
    /// </summary>
    private PASSFAIL GetPanelsSplitter(Panel panel, out SplitContainer subSplitter) {
      subSplitter = null;
      foreach (Control control in panel.Controls) {
        if (control is SplitContainer) {
          subSplitter = (SplitContainer)control;
          return PASSFAIL.PASS;
        }
      }
      return PASSFAIL.FAIL;
    }
    private PASSFAIL GetFirstSubSplitter(SplitContainer splitContainer, out SplitContainer subSplitter) {
      return GetPanelsSplitter(splitContainer.Panel1, out subSplitter);
    }

    private PASSFAIL GetSecondSubSplitter(SplitContainer splitContainer, out SplitContainer subSplitter) {
      return GetPanelsSplitter(splitContainer.Panel2, out subSplitter);
    }

    /// <summary>
    /// Clamps the splitter position so each side keeps at least minPanelSize pixels, then does the
    /// same for nested splitters in both halves. For a 300-pixel splitter the bounds passed to
    /// MinMaxInt are 5 and 295.
    /// </summary>
    private void BoundSplittersWithinApp(SplitContainer splitContainer) {
      int minPanelSize = 5;
      int total;
      if (splitContainer.Orientation == Orientation.Horizontal) {
        total = splitContainer.Height;
      } else {
        total = splitContainer.Width;
      }
      int distance;
      // A splitter 10 pixels or smaller has no valid range, so it and its nested splitters are
      // left alone.
      if (total > minPanelSize * 2) {
        distance = AshUtil.MinMaxInt(minPanelSize, splitContainer.SplitterDistance, total - minPanelSize);
      } else {
        return;
      }

      if (distance != splitContainer.SplitterDistance) {
        // The SplitterDistance setter throws for values it rejects. That is ignored here, and
        // nested splitters are not visited on a call that changes the position.
        try {
          splitContainer.SplitterDistance = distance;
        } catch {
        }
        return;
      }
      SplitContainer subSplitter;
      if (PASSFAIL.PASS == GetFirstSubSplitter(splitContainer, out subSplitter)) {
        BoundSplittersWithinApp(subSplitter);
      }
      if (PASSFAIL.PASS == GetSecondSubSplitter(splitContainer, out subSplitter)) {
        BoundSplittersWithinApp(subSplitter);
      }
    }
    /// <summary>
    /// The five tab controls built into the form. IsRemoveAblePanel uses this check so that those
    /// panels are never closed.
    /// </summary>
    private bool IsBuiltInTabControl(TabControl tabControl) {
      return (tabControl == projectTabControl)
        || (tabControl == output1TabControl)
        || (tabControl == output2TabControl)
        || (tabControl == edit1TabControl)
        || (tabControl == edit2TabControl);
    }
    // paint a rectangle around a panel
    private void PaintPanelBorder(object sender, System.Windows.Forms.PaintEventArgs e) {
      Panel panel = (Panel)sender;
      Rectangle rectangle = panel.ClientRectangle;
      // DrawRectangle with a pen covers Width+1 by Height+1 pixels, so without shrinking, the
      // right and bottom edges would fall outside the client area and not show.
      rectangle.Width--; rectangle.Height--;
      e.Graphics.DrawRectangle(Pens.DarkGray, rectangle);
    }
    /// <summary>
    /// Setting SplitterDistance inside BoundSplittersWithinApp raises SplitterMoved again. The flag
    /// makes those nested events return at once instead of recursing.
    /// </summary>
    private void HandleSplitterMoved(object sender, SplitterEventArgs e) {
      if (_inBoundsSplitterWithinApp) {
        return;
      }
      _inBoundsSplitterWithinApp = true;
      BoundSplittersWithinApp(projectBtmSplitter);
      _inBoundsSplitterWithinApp = false;
      // to make the lines look better between tabControl and page; wait until the move is over
      InvalidateAllTabControls();
    }
    /// <summary>
    /// Runs the same clamping after the user finishes resizing the window, guarded by the same flag
    /// as splitter moves.
    /// </summary>
    private void MainForm_ResizeEnd(object sender, EventArgs e) {
      if (_inBoundsSplitterWithinApp) {
        return;
      }
      _inBoundsSplitterWithinApp = true;
      BoundSplittersWithinApp(projectBtmSplitter);
      _inBoundsSplitterWithinApp = false;
    }
    /// <summary>
    /// Sets which popup menu items are visible for the given tab control. Page items need a
    /// selected page and a menu not opened from a panel. Save also needs a valid file name. Split,
    /// close-all and close-panel items are hidden when the selected page is floating.
    /// </summary>
    private void TabControlPopupMenu_Opening(TabControl tabControl) {
      bool popupMenuIsForPanel = TabControlPopupMenu.SourceControl is Panel;
      TabPage tabPage = tabControl.SelectedTab;
      bool tabPageFound = tabPage != null;
      TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(tabPage);
      bool isValidName = false;
      if (tabPageInfo != null) {
        FileName fName = tabPageInfo.GetFileName();
        isValidName = fName.IsValidName();
        if (isValidName) {
          // The Save item is relabelled with the page's short file name, such as "&Save main.c",
          // before it is shown.
          this.tabControlPopupMenuSave.Text = "&Save " + fName.PrettySmallName;
        }
      }
      bool closeTabPageMenuIsAcive = tabPageFound && (!popupMenuIsForPanel);
      bool saveTabPageIsActive = isValidName && closeTabPageMenuIsAcive;
      bool closeAllMenuIsActive = tabControl.TabCount > 0;
      bool floatCapable = closeTabPageMenuIsAcive && ((tabPageInfo != null) && (tabPageInfo.IsFloating));
      this.tabControlPopupMenuCloseTabPage.Visible = closeTabPageMenuIsAcive;
      this.tabControlPopupMenuCloseAllButThis.Visible = closeTabPageMenuIsAcive && (!floatCapable);
      this.tabControlPopupMenuSave.Visible = saveTabPageIsActive;
      this.tabControlPopupMenuCloseAll.Visible = closeAllMenuIsActive && (!floatCapable);
      this.tabControlPopupMenuNewHorizontal.Visible = !floatCapable;
      this.tabControlPopupMenuNewVertical.Visible = !floatCapable;
      this.tabControlPopupMenuClosePanel.Visible = (!floatCapable) && IsRemoveAblePanel(tabControl);
      this.floatOrDockToolStripMenuItemTBC.Visible = closeTabPageMenuIsAcive;
    }
    /// <summary>
    /// Splits the panel holding the popup's tab control. Only the NewVertical item gives a vertical
    /// split, and every other sender splits horizontally. The new splitter and its new tab control
    /// share one unique name.
    /// </summary>
    private void CreateNewPanel_Click(object sender, EventArgs e) {
      TabControl tabControl = MenuUtility.GetPopupsTabControl(sender);
      if (tabControl == null) {
        return;
      }

      Panel panel = tabControl.Parent as Panel;
      if (panel == null) {
        Gasket.Bug("tabControl's parent is not a panel???");
        return;
      }
      Orientation ornttn = (sender == this.tabControlPopupMenuNewVertical) ? Orientation.Vertical : Orientation.Horizontal;
      string newName = this.GetUniqueTabControlName();
      SplitContainer splitter = CreateSplitContainer(panel, newName, ornttn, out tabControl, newName);
    }
    private void ClosePanel_Click(object sender, EventArgs e) {
      TabControl tabControl = MenuUtility.GetPopupsTabControl(sender);
      if (tabControl == null) {
        return;
      }
      ClosePanel(tabControl);
    }
    /// <summary>
    /// True only for a non-built-in tab control whose splitter has exactly one control in each half
    /// and no nested splitter. That means both sides are leaf tab controls, so collapsing the split
    /// leaves a single tab control.
    /// </summary>
    private bool IsRemoveAblePanel(TabControl tabControl) {
      if (IsBuiltInTabControl(tabControl)) {
        return false;        // built-in panels are never removed
      }
      Panel panel = tabControl.Parent as Panel;
      if (panel == null) {
        Gasket.Bug("Non built in tab control's parent is not a Panel ???");
        return false;
      }
      SplitContainer splitter = panel.Parent as SplitContainer;
      if (splitter == null) {
        Gasket.Bug("Non built in tab control's parent is not a Panel ???");
        return false;
      }
      foreach (Control control in splitter.Panel1.Controls) {
        if (control is SplitContainer) {
          return false;
        }
      }
      foreach (Control control in splitter.Panel2.Controls) {
        if (control is SplitContainer) {
          return false;
        }
      }
      if (splitter.Panel1.Controls.Count > 1) {
        return false;
      }
      if (splitter.Panel2.Controls.Count > 1) {
        return false;
      }
      // at this point 
      // 1) splitter contains ONLY a tabControl in panel1
      // 2) splitter contains ONLY a tabControl in panel2
      // 3) this control is one of those
      return true;
    }
    /// <summary>
    /// Collapses the splitter around tabControl. Its pages are closed first, it is removed and
    /// unregistered, and then the sibling tab control replaces the whole splitter in the
    /// grandparent panel. After that the handlers are unhooked and both controls are disposed.
    /// </summary>
    private void ClosePanel(TabControl tabControl) {
      if (!IsRemoveAblePanel(tabControl)) {
        Gasket.Bug("Attempt to close a built-in panel???");
        return;
      }
      CloseAllButThis(tabControl, null);

      Panel panel = tabControl.Parent as Panel;
      if (panel == null) {
        Gasket.Bug("Non built in tab control's parent is not a Panel ???");
        return;
      }
      panel.Controls.Remove(tabControl);
      this.UnRegisterTabControl(tabControl);
      SplitContainer splitter = panel.Parent as SplitContainer;
      if (splitter == null) {
        Gasket.Bug("Non built in tab control's parent is not a Panel ???");
        return;
      }
      bool containedInPanelOne = object.ReferenceEquals(splitter.Panel1, panel);
      Panel remainingPanel = containedInPanelOne ? splitter.Panel2 : splitter.Panel1;

      TabControl parentTabControl;
      // IsRemoveAblePanel guaranteed the other half holds only a tab control, so this lookup finds
      // it directly.
      this.GetPanelsTabControl(remainingPanel, out parentTabControl);
      remainingPanel.Controls.Remove(parentTabControl);

      Panel grandParentPanel = splitter.Parent as Panel;
      grandParentPanel.Controls.Remove(splitter);
      PlaceTabControlInPanel(grandParentPanel, parentTabControl, parentTabControl.Name);
      // adjust any floaters that think this tab control is their parent
      foreach (TabPageInfo pInfo in TabPageMgr._tabPageInfoList) {
        if (pInfo.IsFloating) {
          if (pInfo.LastTabControl == tabControl) {
            pInfo.LastTabControl = parentTabControl;
          }
        }
      }
      tabControl.DragOver -= new DragEventHandler(HandleDragOver);
      tabControl.ControlAdded -= new ControlEventHandler(HandleControlAdded);
      tabControl.ControlRemoved -= new ControlEventHandler(HandleControlRemoved);
      tabControl.Selected -= new TabControlEventHandler(HandleSelected);

      tabControl.Dispose();
      splitter.Panel1.Paint -= PaintPanelBorder;
      splitter.Panel2.Paint -= PaintPanelBorder;
      splitter.Dispose();
    }
    /// <summary>
    /// Runs the popup command chosen by sender against the tab control the popup was opened on.
    /// Page commands are skipped when no page is selected, and an unmatched sender is reported as a
    /// bug.
    /// </summary>
    private void HandleTabControlPopupMenuEvent(object sender, EventArgs e) {
      TabControl tabControl = MenuUtility.GetPopupsTabControl(sender);
      if (tabControl == null) {
        Gasket.Bug("Unable to find popup menu item's TabControl();");
        return;
      }
      TabPage activeTabPage = tabControl.SelectedTab;
      TabPageInfo activeTabPageInfo = null;
      if (activeTabPage != null) {
        activeTabPageInfo = TabPageMgr.FindTabPageInfo(activeTabPage);
      }
      if ((sender == this.tabControlPopupMenuCloseTabPage) && (activeTabPage != null)) {
        TabPageMgr.CloseOneTab(activeTabPage);
      } else if (sender == this.tabControlPopupMenuCloseAll) {
        CloseAllButThis(tabControl, null);
      } else if ((sender == this.tabControlPopupMenuCloseAllButThis) && (activeTabPage != null)) {
        CloseAllButThis(tabControl, activeTabPage);
      } else if ((sender == this.tabControlPopupMenuSave) && (activeTabPageInfo != null)) {
        activeTabPageInfo.Save();
      } else {
        Gasket.Bug("Missing handler, HandleTabControlPopupMenuEvent();");
      }
    }

    // reports panel configuration 
    private void ReportPanel(StreamWriter writer, Panel parentPanel, string parentName, int depth) {
      foreach (Control control in parentPanel.Controls) {
        SplitContainer splitter = (SplitContainer)(control as SplitContainer);
        if (splitter != null) {
          string spName = splitter.Name;
          writer.WriteLine("Parent=" + parentName + " --> " + spName + "  [" + depth.ToString() + "]");
          this.ReportPanel(writer, splitter.Panel1, spName + "[L]", depth + 1);
          this.ReportPanel(writer, splitter.Panel2, spName + "[R]", depth + 1);
        }
      }
    }
    /// <summary>
    /// Appends every tab control in the panel tree to tabControlList, parent panels before nested
    /// ones and Panel1 before Panel2.
    /// </summary>
    private void GetLists(Panel parentPanel, List<TabControl> tabControlList) {
      foreach (Control control in parentPanel.Controls) {
        TabControl tabControl = (control as TabControl);
        SplitContainer splitter = (control as SplitContainer);
        if (tabControl != null) {
          tabControlList.Add(tabControl);
        }
        if (splitter != null) {
          this.GetLists(splitter.Panel1, tabControlList);  
          this.GetLists(splitter.Panel2, tabControlList);
        }
      }
    }
    #endregion FileFunctions
    #endregion StaticVariablesAndFunctions
    #region StaticFunctions
    /// <summary>
    /// Shows a save dialog for fileType and returns the chosen path, or "" when a precheck fails,
    /// the dialog is cancelled, or a sample-file prompt fails. For new files it writes starter
    /// content, then either passes the path to Gasket.DoFile or has the active window write it. If
    /// all steps succeed, it opens the project or file and remembers the directory.
    /// </summary>
    public static string CreateNewDialog(string targetName, UniversalFileType fileType, IsForRename isForRename, FileName initialFileName, IsPromptIfRefFolder isPromptIfRefFolder) {
      if (LookupFileInfo.IsProjectFile(fileType)) {
        if (PASSFAIL.FAIL == LookupProductsInfo.CheckSimEnvironment("save the project")) {
          return "";
        }
      }
      GasketTargetType targetType = ProjectFile.GetTargetTypeFromName(targetName);
      if (LookupFileInfo.IsInternalBuildExeFile(fileType)) {
        if (!LookupTargetInfo.IsInternalBuildSupported(targetType)) {
          Gasket.Warning("For this target type an internal build is not supported; switch to 'Build using Console .bat' in order to specify the executable");
          return "";

        }

      }

      PASSFAIL passfail = PASSFAIL.PASS;
      // _dialogInfoList is indexed by the numeric value of UniversalFileType, so its entries must
      // be in enum order.
      DialogInfo dialogInfo = _dialogInfoList[(int)fileType];
      SaveFileDialog createDialog = new SaveFileDialog();
      createDialog.Reset();
      createDialog.Title = MakeCreateDialogTitle(fileType, isForRename);
      if (LookupFileInfo.IsImageFile(fileType)) {
        MakeCreateImageFileFilter(fileType, createDialog);
      } else {
        createDialog.Filter = LookupFileInfo.MakeDialogSearchString(fileType, fileType == UniversalFileType.InternalBuildExe);
      }
      // When renaming, no overwrite prompt, no hand-off to Gasket and no popping of the file take
      // place. Only CreateByWindow applies either way.
      createDialog.OverwritePrompt = _dialogInfoList[(int)fileType].OverwritePrompt && (isForRename == IsForRename.No);
      bool isSendFileToDllB = _dialogInfoList[(int)fileType].SendToDll && (isForRename == IsForRename.No);
      bool isPopFileB = _dialogInfoList[(int)fileType].PopFile && (isForRename == IsForRename.No);
      bool isCreateByWindowB = _dialogInfoList[(int)fileType].CreateByWindow;

      // A rename of an existing file with a full path opens the dialog in that file's folder,
      // pre-filled with its name. Otherwise the folder comes from BestDirectory for this file
      // type.
      if ((isForRename == IsForRename.Yes) && initialFileName.IsExist && initialFileName.IsFullPathIncluded()) {
        FileName initialDirFileName = new FileName(initialFileName.Read());
        initialDirFileName.StripToDir();
        createDialog.InitialDirectory = initialDirFileName.Read();
        createDialog.FileName = initialFileName.Name;
      } else {
        createDialog.InitialDirectory = BestDirectory.Get(fileType);
      }
      createDialog.Title = AppendMultiTargetTitle(targetName, targetType, createDialog.Title);
      // if we don't get a file name, leave without doing anything
      if (createDialog.ShowDialog() != DialogResult.OK) {
        return "";
      }
      FileName newFileName = new FileName(createDialog.FileName);
      bool apsOrAwsFile = CreateSampleFile.IsSampleFileAvailable(targetType, fileType);
      bool isStateMachineFile = LookupFileInfo.IsStateMachineFile(fileType);
      bool useAWSyntax = false;
      if (isForRename == IsForRename.No) {
        if (apsOrAwsFile) {
          // APS and AWS files can get special actions here since we have sample files for each
          if (PASSFAIL.FAIL == CreateSampleFile.GetFilenameFromUser(targetType, fileType, createDialog.FileName, out useAWSyntax)) {
            return "";
          }
        } else if (isStateMachineFile) {
          FileName stateMachinFN = new FileName(createDialog.FileName);                   // source file name
          // The state machine is created in edit1TabControl, saved at once and made active. Its
          // type is ETPU only for the GTT_SIM_ETPU target and MC339 otherwise.
          StateMachineGui stateMachineGui = TabPageMgr.CreateStateMachine(MainForm.Form.edit1TabControl, stateMachinFN, true, true,
            (targetType == GasketTargetType.GTT_SIM_ETPU) ? StateMachine.StateMachineType.ETpuSM : StateMachine.StateMachineType.Spd816SM);
          stateMachineGui.Save();
          TabPageMgr.SetActiveStateMachine(stateMachineGui);
          stateMachineGui.EnableDisableToolBtns();
          if (targetType == GasketTargetType.GTT_SIM_ETPU) {
            // if the project target is ETPU, then the PPC programming entities should already exist.  So just create some 'Sample' ETPU c program to be owned by the user.
            Assembly asembly = Assembly.GetExecutingAssembly();
            // The embedded sample is used as a composite format string, so Write replaces each {0}
            // in it with the raw prefix of the new file name.
            string fileData = new StreamReader(asembly.GetManifestResourceStream("DevTool.Samples.SampleStateMachine.c")).ReadToEnd();
            // User already had a state machine created, now put a new sample C file in their directory
            FileName outFile = new FileName();
            outFile.MakeNewExtension(stateMachinFN, "c");
            FileInfo fi = new System.IO.FileInfo(outFile.Read());
            // FileInfo.Delete does nothing when the file is absent, and AppendText then creates
            // it. Together they replace any existing file with the sample text.
            fi.Delete();
            StreamWriter writerC = fi.AppendText();  // create the output file
            writerC.Write(fileData, outFile.GetRawPrefix());
            writerC.Close();
            // Now create the H file from the Sample
            fileData = new StreamReader(asembly.GetManifestResourceStream("DevTool.Samples.SampleStateMachine.h")).ReadToEnd();
            outFile.MakeNewExtension(stateMachinFN, "h");
            fi = new System.IO.FileInfo(outFile.Read());
            fi.Delete();
            StreamWriter writerH = fi.AppendText();  // create the output file
            writerH.Write(fileData, outFile.GetRawPrefix());
            writerH.Close();
          }
          if (targetType == GasketTargetType.GTT_MC33816) {
            // For GTT_MC33816 targets a psc sample is written beside the state machine in the same
            // way.
            string fileData = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevTool.Samples.SampleStateMachine.psc")).ReadToEnd();
            // User already had a state machine created, now put a new sample file in their directory
            FileName outFile = new FileName();
            outFile.MakeNewExtension(stateMachinFN, "psc");
            FileInfo fi = new System.IO.FileInfo(outFile.Read());
            fi.Delete();
            StreamWriter writer = fi.AppendText();  // create the output file
            writer.Write(fileData, outFile.GetRawPrefix());
            writer.Close();
          }
        } else if (LookupFileInfo.IsInternalBuildExeFile(fileType)) {
          FileName inFileName = new FileName(createDialog.FileName);
          // Forces the extension for an internal build output. For example, "out.bin" becomes
          // "out.coff" for GTT_SIM32 and "out.elf" for any other target. The adjusted name is
          // stored in the project's target settings.
          if (targetType == GasketTargetType.GTT_SIM32) {           // m-core prefered file extension for output is ".coff"
            if (!AshUtil.StrEqualsCaseIgnore("coff", inFileName.Extension)) {
              inFileName.MakeNewExtension(inFileName, "coff");     // with extention definted as coff
            }
          } else {                                               // most all the others prefer ".elf"
            if (!AshUtil.StrEqualsCaseIgnore("elf", inFileName.Extension)) {
              inFileName.MakeNewExtension(inFileName, "elf");     // with extention definted as elf
            }
          }
          _projectFile.SetTargetFileName(targetName, UniversalFileType.InternalBuildExe, inFileName.Read());  // save this name in the  project target since build by internal dll requires specific settting 
        }
        // now for text based files, the file does not exist on disk, create it for the gasket library to open
        else if ((fileType == UniversalFileType.Text) || (fileType == UniversalFileType.SourceC) || (fileType == UniversalFileType.SourceH)) {
          FileName inFileName = new FileName(createDialog.FileName);
          // New text and C source or header files get a one-line comment naming the file, so the
          // file exists on disk before it is opened. A write error makes the result FAIL but still
          // returns the path.
          string firstText = "// File '" + inFileName.Name + "'" + System.Environment.NewLine;
          try {
            System.IO.File.WriteAllText(createDialog.FileName, firstText);
          } catch (Exception e) {
            Gasket.Info("Error writing file " + inFileName.Name + " " + e.Message);
            passfail = PASSFAIL.FAIL;
          }
        } else if (LookupFileInfo.IsImageFile(fileType)) {   // save active image to file pointed at by 'createDialog.FileName'
          // Image types are produced by having the active tab page render its image into the
          // chosen file.
          TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
          if (tabPageInfo == null) {
            Gasket.Bug("No tab page active?");
          } else {
            string imageFileName = createDialog.FileName;
            tabPageInfo.OutputImage(imageFileName);
          }
        } else if (LookupFileInfo.IsStartupScriptFile(fileType)) {
          FileName inFileName = new FileName(createDialog.FileName);             // source file name
          // Only the bare file name goes into the header comment of the startup script.
          inFileName.StripToFile();
          string firstText = "// File:  '" + inFileName.Read() + "'\n";
          firstText += "//\n";
          firstText += "// This startup script executes at reset time after the simulation\n";
          firstText += "// hardware model resets, but before any execution of the primary\n";
          firstText += "// script occurs.  No timing commands are allowed in startup scripts.\n";
          firstText += "\n\nprint(\"Place script commands in this file\");\n";
          try {
            System.IO.File.WriteAllText(createDialog.FileName, firstText);
          } catch (Exception e) {
            Gasket.Info("Error writing file " + newFileName.Name + " " + e.Message);
            passfail = PASSFAIL.FAIL;
          }
        } else if (LookupFileInfo.IsPrimaryScriptFile(fileType)) {
          string scriptText = "";
          scriptText += "// Primary script file  '" + newFileName.Name + "'" + System.Environment.NewLine;
          scriptText += System.Environment.NewLine;
          scriptText += "// Set the clock to 100 Mhz (10 ns/clock -->1e7 FemtoSeconds/clock)" + System.Environment.NewLine;
          scriptText += "set_clk_period(10000000);" + System.Environment.NewLine;
          scriptText += System.Environment.NewLine;
          // The primary script is created with a header and a clock-period command. Delete then
          // AppendText replaces any existing file.
          System.IO.FileInfo fi = new System.IO.FileInfo(newFileName.Read());
          fi.Delete();
          StreamWriter writer = fi.AppendText();  // create the output file
          writer.Write(scriptText);
          writer.Close();
        }
      }
      // These flags are recomputed from dialogInfo and compared with the copies taken before the
      // dialog. A mismatch is only reported as a bug.
      bool isSendFileToDllA = (dialogInfo.SendToDll && (isForRename == IsForRename.No));
      if (isSendFileToDllB != isSendFileToDllA) {
        Gasket.Bug("isSendFileToDll != isSendFileToDllB");
      }
      bool isCreateByWindowA = dialogInfo.CreateByWindow;
      if (isCreateByWindowB != isCreateByWindowA) {
        Gasket.Bug("isCreateByWindowB != isCreateByWindow");
      }

      string returnStr = createDialog.FileName;
      // Gasket.DoFile may rewrite returnStr through ref, and its result becomes the outcome for
      // the steps that follow.
      if (isSendFileToDllB) {
        GasketFileType gasketFileType = LookupFileInfo.UFTToGasket(fileType);
        passfail = Gasket.DoFile(targetName, ref returnStr, gasketFileType, GasketFileAction.GFA_Open, -1);
      } else if (isCreateByWindowB) {
        TabPageInfo tabPageInfo = TabPageMgr.GetActiveTabPageInfo();
        if (tabPageInfo == null) {
          Gasket.Info("Error writing file " + newFileName.Name + " because a window supporting this file type is not active");
          passfail = PASSFAIL.FAIL;
        } else {
          // Of the window-written types, only TraceLog is handled, and only when the active page
          // is a TraceWindow. Otherwise passfail stays as it was.
          if (fileType == UniversalFileType.TraceLog) {
            TraceWindow traceWindow = tabPageInfo as TraceWindow;
            if (traceWindow != null) {
              passfail = traceWindow.DoWriteTraceToFile(newFileName, IsDo.Yes);
            }
          }
        }
      }
      if (isPopFileB != (dialogInfo.PopFile && (isForRename == IsForRename.No))) {
        Gasket.Bug("isPopFileB != isPopFile");
      }
      if (passfail == PASSFAIL.PASS) {
        // A successful project file switches the whole environment to it, with cancelling allowed.
        // Other poppable files are offered for the reference folder and then opened, unless the
        // user cancelled.
        if (LookupFileInfo.IsProjectFile(fileType)) {
          ChangeProject(new FileName(returnStr), true, CancelAllowed.Yes);
        } else if (isPopFileB) {
          bool wasCancelled;
          // When the reference-folder query fails, the path is stored directly as this target's
          // file of this type.
          if (PASSFAIL.FAIL == QueryUserAddToRefFolder(fileType, returnStr, isPromptIfRefFolder, out wasCancelled)) {
            _projectFile.SetTargetFileName(targetName, fileType, returnStr);
          }
          if (wasCancelled) {
            passfail = PASSFAIL.FAIL;
          } else {
            TabPageMgr.PopFile(new FileName(returnStr), fileType);
          }
        }
      }
      // For an assembly sample in AW syntax, the file's project node is switched to a local option
      // set to AW syntax instead of the global setting.
      if (apsOrAwsFile && LookupFileInfo.IsAsmFile(fileType) && useAWSyntax) {
        ProjectTreeNode treeNode = ProjectFile.GetTargetFileNode(targetName, newFileName);
        if (treeNode != null) {
          treeNode._asmIsAwSyntax.LocalOptionIndex = 1;    // set local AW option to true
          treeNode._asmIsAwSyntax.UseGlobal = false;
        }
      }
      if (passfail == PASSFAIL.PASS) {
        FileName inFileName = new FileName(returnStr);
        // The folder is remembered only on success, so the next dialog for this file type opens
        // there.
        BestDirectory.SetFromFile(fileType, newFileName, false);
      }
      return returnStr;
    }
    #endregion StaticFunctions

  }
}

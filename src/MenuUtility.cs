/*
 * Tidies Windows Forms menus and maps a pop-up back to the tabs it was opened on. The two cleanup
 * methods run the same three passes, one over a ContextMenuStrip's Items and one over a
 * ToolStripMenuItem's DropDownItems: show every separator, hide separators before the first and
 * after the last available item, then hide all but the first separator of each run. The tab
 * helpers resolve the ContextMenuStrip from the sender, then go from its SourceControl to a
 * TabPage and that page's TabControl, falling back to a TabControl inside a Panel.
 */
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Utility functions for menus and pop-ups
/// </summary>
class MenuUtility
{
    /// <summary>
    /// Removes extra separators that may have been made invisible due to 
    /// the consistent friendly adding and removing of feature menu options.
    /// </summary>
    public static void CleanupPopupMenuSeparators(ContextMenuStrip menu)
    {
        // These bound the span of available non-separator items; if no item is available both stay
        // null, and the second pass then hides every separator.
        ToolStripItem firstItem = null;
        ToolStripItem lastItem = null;

        // Make all separators visible
        {
            // Showing every separator first means each call starts from scratch, so a separator
            // hidden by an earlier cleanup comes back once the items around it become available
            // again.
            foreach (ToolStripItem msi in menu.Items)
            {
                // Available is read instead of Visible because Visible reports false for every
                // item while the menu itself is not shown, whereas Available reflects the item's
                // own setting.
                bool isAvail = msi.Available;

                if (msi is ToolStripSeparator)
                {
                    // Make all separators visible
                    // The purpose: if a separator has become invisible due to the removal
                    // of the menu items around is, we want to make it visible so we can 
                    // remove it in the next section of this function 
                    // In the menus, we have removed text, but that has not
                    // removed the item from the actual menus.
                    msi.Visible = true;
                }
                else
                {
                    if (isAvail)
                    {
                        // Find the first non-separator menu item
                        if (firstItem == null)
                        {
                            firstItem = msi;
                        }

                        // Keep track of the last non-separator menu item
                        lastItem = msi;
                    }
                }
            }
        }

        // Make leading and trailing separators invisible
        {
            // Example with [Sep, A, Sep, B unavailable, Sep, C, Sep]: the first pass gives
            // firstItem A and lastItem C. Here the Sep before A is hidden because foundFirst is
            // still false, and the final Sep is hidden because foundLast turned true at C itself,
            // which is harmless since C is no separator.
            bool foundFirst = false;
            bool foundLast = false;
            foreach (ToolStripItem msi in menu.Items)
            {
                if (msi == firstItem)
                {
                    foundFirst = true;
                }
                if (msi == lastItem)
                {
                    foundLast = true;
                }

                // first holds only before firstItem and last from lastItem onward, so separators
                // strictly between them are left to the third pass.
                bool first = !foundFirst;
                bool last = foundLast;
                bool sep = (msi is ToolStripSeparator);

                if (first || last)
                {
                    if (sep)
                    {
                        msi.Visible = false;
                    }
                }
            }
        }

        // Remove any adjacent separators in case we've previously removed menu items between separators
        // What happens is that removed items do not actually get removed. They become unavailable,
        // not visible, and we get multiple adjacent separators
        {
            bool prevIsSep = false;

            foreach (ToolStripItem msi in menu.Items)
            {
                bool sep = (msi is ToolStripSeparator);
                // Separators count even when the second pass hid them, so a hidden leading
                // separator still sets prevIsSep; unavailable ordinary items are skipped entirely
                // and so never break a run of separators.
                if (msi.Available || sep)
                {
                    // Continuing the example: the Sep after A stays, B is skipped, and the Sep
                    // before C follows a separator and is hidden, leaving A, Sep, C; the first
                    // separator of each run is the one kept.
                    if (sep && prevIsSep)
                    {
                        msi.Visible = false;
                    }

                    prevIsSep = sep;
                }
            }
        }
    }

    /// <summary>
    /// Removes extra separators that may have been made invisible due to 
    /// the consistent friendly addingand removing of feature menu options.
    /// </summary>
    public static void CleanupToolStripMenuSeparators(ToolStripMenuItem menu)
    {
        // Make all separators visible
        {
            // Same three passes as CleanupPopupMenuSeparators, applied to the drop-down's items;
            // these two bounds are scoped to this block and used only by the first two passes.
            ToolStripItem firstItem = null;
            ToolStripItem lastItem = null;

            foreach (ToolStripItem msi in menu.DropDownItems)
            {
                bool isAvail = msi.Available;

                if (msi is ToolStripSeparator)
                {
                    // Make all separators visible
                    // The purpose: if a separator has become invisible due to the removal
                    // of the menu items around is, we want to make it visible so we can 
                    // remove it in the next section of this function 
                    // In the menus, we have removed text, but that has not
                    // removed the item from the actual menus.
                    msi.Visible = true;
                }
                else
                {
                    if (isAvail)
                    {
                        // Find the first non-separator menu item
                        if (firstItem == null)
                        {
                            firstItem = msi;
                        }

                        // Keep track of the last non-separator menu item
                        lastItem = msi;
                    }
                }
            }

            // Make leading and trailing separators invisible
            bool foundFirst = false;
            bool foundLast = false;
            foreach (ToolStripItem msi in menu.DropDownItems)
            {
                if (msi == firstItem)
                {
                    foundFirst = true;
                }
                if (msi == lastItem)
                {
                    foundLast = true;
                }

                bool first = !foundFirst;
                bool last = foundLast;
                bool sep = (msi is ToolStripSeparator);

                if (first || last)
                {
                    if (sep)
                    {
                        msi.Visible = false;
                    }
                }
            }
        }

        // Remove any adjacent separators in case we've previously removed menu items between separators
        // What happens is that removed items do not actually get removed. They become unavailable,
        // not visible, and we get multiple adjacent separators
        {
            bool prevIsSep = false;

            // Hidden separators still set prevIsSep here, exactly as in the context-menu version.
            foreach (ToolStripItem msi in menu.DropDownItems)
            {
                bool sep = (msi is ToolStripSeparator);
                if (msi.Available || sep)
                {
                    if (sep && prevIsSep)
                    {
                        msi.Visible = false;
                    }

                    prevIsSep = sep;
                }
            }
        }
    }

    /// <summary>
    /// Returns the TabControl object that owns the TabPage or menu that sent this e=event.
    /// null if not found.
    /// </summary>
    public static TabControl GetPopupsTabControl(object sender)
    {
        // Resolves through GetPopupsTabPage first; the Panel lookup below is reached only when
        // that yields no TabPage.
        TabControl tabCtlTarg = null;
        TabPage tabPageTarg = null;

        // First try the simple way of getting the TabPage for this popup menu
        tabPageTarg = GetPopupsTabPage(sender);

        // If we found a tab page, use it to get the parent (TabControl) of the tab page 
        if (tabPageTarg != null)
        {
            tabCtlTarg = tabPageTarg.Parent as TabControl;
        }

        ToolStripItem tsi = sender as ToolStripItem;
        ContextMenuStrip cms = sender as ContextMenuStrip;
        if (tsi != null && cms == null)
        {
            // Only an item whose Owner is the ContextMenuStrip itself resolves; an item on a
            // sub-menu is owned by a drop-down, so cms stays null and the Panel lookup is skipped.
            cms = tsi.Owner as ContextMenuStrip;
        }

        // If we haven't yet found a TabControl, look for a "source control" that is an 
        // empty panel that contains a TabControl we are looking for.
        // Since we have not found a TabPage yet, this one does not have a TabPage as a parent
        if (tabCtlTarg == null && cms != null)
        {
            // SourceControl is the control the menu was opened on; it is null when the menu was
            // shown without one.
            Panel pnl = cms.SourceControl as Panel;

            if(tabPageTarg == null && pnl != null)
            {
                foreach (var c in pnl.Controls)
                {
                    tabCtlTarg = c as TabControl;
                }
            }
        }

        return tabCtlTarg;
    }

    /// <summary>
    /// Return the TabPage for the specified pop-up's source control.
    /// Null if not found.
    /// </summary>
    /// <param name="sender">The pop-up menu or one of its items</param>
    public static  TabPage GetPopupsTabPage(object sender)
    {
        TabPage tabPageTarg = null;

        // The sender may be the ContextMenuStrip itself or one of its top-level items; any other
        // sender leaves cms null and the method returns null.
        ToolStripItem tsi = sender as ToolStripItem;
        ContextMenuStrip cms = sender as ContextMenuStrip;
        if(tsi != null && cms == null)
        {
            cms = tsi.Owner as ContextMenuStrip;
        }

        if (cms != null)
        {
            // Checks run from most direct to most general: the source is a TabPage, its parent is
            // a TabPage, the source is a TabControl whose SelectedTab is taken, then any ancestor.
            tabPageTarg = cms.SourceControl as TabPage;

            if (tabPageTarg == null)
            {
                Control sourceControl = cms.SourceControl;
                if (sourceControl != null)
                {
                    tabPageTarg = sourceControl.Parent as TabPage;

                    if (tabPageTarg == null)
                    {
                        TabControl tabCtl = sourceControl as TabControl;

                        if (tabCtl != null)
                        {
                            tabPageTarg = tabCtl.SelectedTab;
                        }
                    }
                }
            }

            // If not found, try to find parent TabPage
            for (Control parent = cms.SourceControl; parent != null && tabPageTarg == null; parent = parent.Parent)
            {
                // Example: a TextBox in a GroupBox on a TabPage fails the earlier checks because
                // its parent is the GroupBox; this walk goes TextBox, GroupBox, TabPage and stops
                // there.
                tabPageTarg = parent as TabPage;
            }


        }
        return tabPageTarg;
    }

    /// <summary>
    /// Use the sender of a pop-up menu event to find the TabControl and TabPage belonging 
    /// to that pop-up.
    /// </summary>

    public static void GetPopupsInfo(object sender, out TabControl tabControl, out TabPage tabPage, out ContextMenuStrip contextMenuStrip)
    {
        // All three outputs are assigned on every path and are null when they cannot be resolved;
        // contextMenuStrip is returned even when no tab is found.
        tabControl = null;
        tabPage = null;
        ToolStripItem tsi = sender as ToolStripItem;
        contextMenuStrip = sender as ContextMenuStrip;
        if (tsi != null && contextMenuStrip == null)
        {
            contextMenuStrip = tsi.Owner as ContextMenuStrip;
        }

        if (contextMenuStrip != null)
        {
            // Unlike GetPopupsTabPage, the ancestor walk runs first, so the nearest enclosing
            // TabPage wins: for a TabControl in a Panel on an outer TabPage, this returns the
            // outer page, not the inner control's SelectedTab.
            for (Control parent = contextMenuStrip.SourceControl; parent != null && tabPage == null; parent = parent.Parent)
            {
                tabPage = parent as TabPage;
            }

            if (tabPage == null)
            {
                Control sourceControl = contextMenuStrip.SourceControl;
                if (sourceControl != null)
                {
                    tabPage = sourceControl.Parent as TabPage;

                    if (tabPage == null)
                    {
                        tabControl = sourceControl as TabControl;
                        if (tabControl != null)
                        {
                            // Reached only when no ancestor is a TabPage; tabControl already holds
                            // the source control, so the Parent lookup below is skipped.
                            tabPage = tabControl.SelectedTab;
                        }
                    }
                }
            }

            if (tabPage != null && tabControl == null)
            { 
                // The page's TabControl is taken from its Parent; the as-cast leaves tabControl
                // null if that parent is anything else.
                tabControl = tabPage.Parent as TabControl;
            }
        }

        // Same Panel lookup as in GetPopupsTabControl, used only when neither a TabPage nor a
        // TabControl was found.
        if (tabControl == null && contextMenuStrip != null)
        {
            Panel pnl = contextMenuStrip.SourceControl as Panel;

            if (tabPage == null && pnl != null)
            {
                foreach (var c in pnl.Controls)
                {
                    tabControl = c as TabControl;
                }
            }
        }
    }
}

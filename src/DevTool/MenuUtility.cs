/*
 * Tidies separator visibility in context menus and submenus, and traces a popup menu back to the
 * tab page and tab control it was opened on. The two cleanup methods run the same three passes,
 * one over a ContextMenuStrip's Items and one over a ToolStripMenuItem's DropDownItems. They read
 * Available, so the caller sets each item's visibility first. The lookups all turn the event
 * sender into a ContextMenuStrip, directly or through a clicked item's Owner, then work from its
 * SourceControl; GetPopupsTabControl builds on GetPopupsTabPage, and GetPopupsInfo returns all
 * three at once.
 */
using System.Windows.Forms;

namespace DevTool
{
    class MenuUtility
    {
        // Show a clean array of separators for the input menu.  The input array of separators themselves is not changed.
        public static void CleanupPopupMenuSeparators(ContextMenuStrip menu)
        {
            // First and last available non-separator items; both stay null when no such item
            // exists, and then every separator is hidden in the next pass.
            ToolStripItem firstItem = null;
            ToolStripItem lastItem = null;

            // Find the first and last indexes of available menus
            foreach (ToolStripItem item in menu.Items)
            {
                bool available = item.Available;

                // Separators are made visible first so that ones hidden by an earlier call can
                // reappear when the items around them become available again.
                if (item is ToolStripSeparator)
                    item.Visible = true;
                else if (available)
                {
                    if (firstItem == null)
                        firstItem = item;

                    lastItem = item;
                }
            }

            // Go thru the array; remove leading and trailing separators, and any of the inner dups
            bool foundFirst = false;
            bool foundLast = false;
            foreach (ToolStripItem item in menu.Items)
            {
                if (item == firstItem)
                    foundFirst = true;

                if (item == lastItem)
                    foundLast = true;

                bool isSeparator = item is ToolStripSeparator;

                // True before the first available item or from the last one onward; the last item
                // is not a separator, so only trailing separators are hidden there.
                if (!foundFirst || foundLast)
                {
                    if (isSeparator)
                        item.Visible = false;
                }
            }

            // Unavailable items are skipped so they do not split a run of separators. Example:
            // Sep, A, Sep, hidden B, Sep, C, Sep ends as A, Sep, C; the outer two fall to the pass
            // above and the third follows the second with only B between.
            bool lastWasSeparator = false;
            foreach (ToolStripItem item in menu.Items)
            {
                bool isSeparator = item is ToolStripSeparator;

                if (item.Available || isSeparator)
                {
                    if (isSeparator && lastWasSeparator)
                        item.Visible = false;

                    lastWasSeparator = isSeparator;
                }
            }
        }

        /// <summary>
        /// Same three passes as the popup version, applied to a submenu's DropDownItems.
        /// </summary>
        public static void CleanupToolStripMenuSeparators(ToolStripMenuItem menu)
        {
            ToolStripItem firstItem = null;
            ToolStripItem lastItem = null;

            // Find the first and last indexes of available menus
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                bool available = item.Available;

                if (item is ToolStripSeparator)
                    item.Visible = true;
                else if (available)
                {
                    if (firstItem == null)
                        firstItem = item;

                    lastItem = item;
                }
            }

            // Go thru the array; remove leading and trailing separators, and any of the inner dups
            bool foundFirst = false;
            bool foundLast = false;
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item == firstItem)
                    foundFirst = true;

                if (item == lastItem)
                    foundLast = true;

                bool isSeparator = item is ToolStripSeparator;

                if (!foundFirst || foundLast)
                {
                    if (isSeparator)
                        item.Visible = false;
                }
            }

            bool lastWasSeparator = false;
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                bool isSeparator = item is ToolStripSeparator;

                if (item.Available || isSeparator)
                {
                    if (isSeparator && lastWasSeparator)
                        item.Visible = false;

                    lastWasSeparator = isSeparator;
                }
            }
        }

        // Return the tab control this popup is associated with
        public static TabControl GetPopupsTabControl(object sender)
        {
            TabControl tabControl = null;

            // A tab page found on the popup gives its containing TabControl, if its parent is one.
            TabPage tabPage = GetPopupsTabPage(sender);
            if (tabPage != null)
                tabControl = tabPage.Parent as TabControl;

            // If sender is a context menu strip, try to get it from the source control...
            ToolStripItem toolStripItem = sender as ToolStripItem;
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            // A clicked item counts only when its Owner is itself a ContextMenuStrip; otherwise no
            // menu is found.
            if (toolStripItem != null && contextMenuStrip == null)
                contextMenuStrip = toolStripItem.Owner as ContextMenuStrip;
            if (tabControl == null && contextMenuStrip != null)
            {
                Panel panel = contextMenuStrip.SourceControl as Panel;
                if (tabPage == null && panel != null)
                {
                    // Each child overwrites the result, so it ends as the panel's last child if
                    // that is a TabControl, or null otherwise, including for an empty panel.
                    foreach (Control c in panel.Controls)
                        tabControl = c as TabControl;
                }
            }

            return tabControl;
        }

        // Return the tab page this popup is associated with
        public static TabPage GetPopupsTabPage(object sender)
        {
            TabPage tabPage = null;

            // If sender is a context menu strip, try to get it from the source control...
            ToolStripItem toolStripItem = sender as ToolStripItem;
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            if (toolStripItem != null && contextMenuStrip == null)
                contextMenuStrip = toolStripItem.Owner as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                // Tried in order: the source control as a tab page, its parent, then the selected
                // tab of a source TabControl.
                tabPage = contextMenuStrip.SourceControl as TabPage;
                if (tabPage == null)
                {
                    Control control = contextMenuStrip.SourceControl;
                    if (control != null)
                    {
                        tabPage = control.Parent as TabPage;
                        if (tabPage == null)
                        {
                            TabControl tabControl = control as TabControl;
                            if (tabControl != null)
                                tabPage = tabControl.SelectedTab;
                        }
                    }
                }


                // Runs only if still unresolved, walking up the ancestors so a control nested
                // several levels inside a tab page still finds it.
                for (Control control = contextMenuStrip.SourceControl; control != null && tabPage == null; control = control.Parent)
                    tabPage = control as TabPage;
            }

            return tabPage;
        }

        /// <summary>
        /// All three outputs are always assigned; each is null when it cannot be found, and
        /// contextMenuStrip is null when the sender is neither a ContextMenuStrip nor an item owned
        /// by one.
        /// </summary>
        public static void GetPopupsInfo(object sender, out TabControl tabControl, out TabPage tabPage, out ContextMenuStrip contextMenuStrip)
        {
            tabControl = null;
            tabPage = null;
            ToolStripItem toolStripItem = sender as ToolStripItem;
            contextMenuStrip = sender as ContextMenuStrip;
            if (toolStripItem != null && contextMenuStrip == null)
                contextMenuStrip = toolStripItem.Owner as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                // Find the closest parent of the source control that is a tab page...
                for (Control control = contextMenuStrip.SourceControl; control != null && tabPage == null; control = control.Parent)
                    tabPage = control as TabPage;

                // If no tab page was found, the source should have it as it's direct parent...
                if (tabPage == null)
                {
                    // Reached only when no ancestor is a tab page; a source TabControl then
                    // supplies its selected tab and is itself returned as tabControl.
                    Control control = contextMenuStrip.SourceControl;
                    if (control != null)
                    {
                        tabPage = control.Parent as TabPage;
                        if (tabPage == null)
                        {
                            tabControl = control as TabControl;
                            if (tabControl != null)
                                tabPage = tabControl.SelectedTab;
                        }
                    }
                }


                // Only fills tabControl when it was not already set from a source TabControl.
                if (tabPage != null && tabControl == null)
                    tabControl = tabPage.Parent as TabControl;
            }

            // Same panel fallback as GetPopupsTabControl.
            if (tabControl == null && contextMenuStrip != null)
            {
                Panel panel = contextMenuStrip.SourceControl as Panel;
                if (tabPage == null && panel != null)
                {
                    foreach (Control c in panel.Controls)
                        tabControl = c as TabControl;
                }
            }
        }
    }
}

/*
 * Fills a tab page with a scrolling panel of TopElement controls for one target, while sibling
 * panels in the same tab serve other targets and Activate shows one at a time. The element lists
 * are all taken from the Controls collection in its order, which the row-based methods treat as
 * row by row, left to right. RePositionList lays elements on a character grid from the global
 * font's character size, so ChangeFont refonts and then repositions. GetElementListWithNewlines
 * inserts marker elements at row changes, which SetLandingRowAndColumn counts to turn a row and
 * column into a caret position.
 */
namespace DevTool
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Panel placed inside TabPage,  with each TopElement dropped to its place on the Panel
    /// </summary>
    public class RegisterWindowTargetPanel : Panel
    {
        /// <summary>
        /// Pixel offsets at which the first column and the first row start in RePositionList.
        /// </summary>
        private const int widthMargin = 3;
        private const int heightMargin = 3;
        private readonly RegisterWindow _registerWindow;
        private FileName _fileName = new FileName();
        private GasketTargetType _targetType;
        /// <summary>
        /// Static, so a failed font change is reported once per run across all panels.
        /// </summary>
        private static bool _isFontWarned = false;
        public string _toolTipStr;
        private bool _isActive;
        private static int g_top = -1;


        public FileName FileName
        {
            get { return _fileName; }
        }

        public GasketTargetType TargetType
        {
            get { return _targetType; }
        }

        public bool IsActive
        {
            get { return _isActive; }
        }

        public RegisterWindowTargetPanel(RegisterWindow registerWindow, TabPage tabPage, FileName fileName, GasketTargetType targetType)
        {
            _registerWindow = registerWindow;
            // Reads the given path into this panel's own FileName instead of keeping the caller's
            // object.
            _fileName.Open(fileName.Read());
            _targetType = targetType;
            Location = new Point(0, 0);
            // Sized to the tab page and anchored on all sides so it follows the tab's size;
            // AutoScroll adds scroll bars when elements reach past the edges.
            Size = new Size(tabPage.Size.Width, tabPage.Size.Height);

            this.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.AutoScroll = true;
            this.ContextMenuStrip = MainForm.Form.RegisterWindowPopupMenu;
            tabPage.Controls.Add(this);
        }

        #region VISIBLE PANEL

        public void Activate()
        {
            // Every other panel in the same tab is hidden and marked inactive, and this panel's
            // hover text moves onto the tab.
            foreach (Control control in this.Parent.Controls)
            {
                RegisterWindowTargetPanel panel = control as RegisterWindowTargetPanel;
                if (panel != null)
                {
                    bool isOn = (panel == this);
                    panel.Visible = isOn;
                    panel._isActive = isOn;
                    if (isOn)
                    {
                        (this.Parent as TabPage).ToolTipText = _toolTipStr;
                    }
                }
            }
        }

        #endregion
        #region DoInitialScroll

        /// <summary>
        /// Called once after TopElments are all in place, tab is made visible, and entire RegisterWindow is popped on top
        /// This sets the initial clear focus and keeps the text visible.
        /// </summary>
        public void DoInitialScroll(int topLine)
        {
            // With rows 0, 0, 1, 2, 2 and topLine 1, selected becomes the first element of row 1
            // and lastElement the first element of row 2. A topLine of 0, or no element on that
            // row, leaves the view unscrolled.
            TopElement selected = null;
            TopElement lastElement = null;
            List<TopElement> elementList = GetElementList();
            if (topLine > 0 && elementList.Count > 0)
            {
                lastElement = elementList[0];
                foreach (TopElement te in elementList)
                {
                    if (selected == null && te.Row == topLine)
                    {
                        selected = te;
                    }
                    if (lastElement.Row != te.Row)
                    {
                        lastElement = te;
                    }
                }
            }

            if (selected != null && lastElement != null)
            {
                // Show the entire display over several lines
                ScrollControlIntoView(lastElement);

                // And then show the selected TopElement
                ScrollControlIntoView(selected);
            }
        }


        #endregion DoInitialScroll
        #region SELECT ALL

        public void SelectAll()
        {
            foreach (TopElement te in GetElementList())
            {
                te.AshSelect(true);
                te.SelectionStart = 0;
                te.SelectionLength = te.Text.Length;
            }
        }

        #endregion SELECT ALL
        #region COLORIZE ALL

        public void ColorizeAll(bool isSimMode)
        {
            this.BackColor = isSimMode ? Lookup.ColorRegWinBackgroundConstSimMode : Lookup.ColorRegWinBackgroundMainBuildMode;
            foreach (TopElement te in GetElementList())
            {
                te.ColorizeOne();
            }
        }

        #endregion COLORIZE ALL
        #region INTERNAL

        public List<TopElement> GetElementList()
        {
            List<TopElement> elementList = new List<TopElement>();
            foreach (Control control in this.Controls)
            {
                TopElement te = control as TopElement;
                if (te != null)
                {
                    elementList.Add(te);
                }
            }
            return elementList;
        }

        public List<TopElement> GetElementListWithNewlines()
        {
            TopElement lastElement = null;
            List<TopElement> elementList = new List<TopElement>();
            foreach (Control control in this.Controls)
            {
                TopElement te = control as TopElement;
                if (te != null)
                {
                    // Only row changes add a marker, so rows 0, 0, 3 give a, b, marker, c. The
                    // markers are new objects that are never added to Controls.
                    if (lastElement != null && lastElement.Row != te.Row)
                    {
                        elementList.Add(new NewlineTextBox(_registerWindow));
                    }
                    elementList.Add(te);
                    lastElement = te;
                }
            }
            return elementList;
        }

        public List<FieldTextBox> GetFieldList()
        {
            List<FieldTextBox> fieldList = new List<FieldTextBox>();
            foreach (Control control in this.Controls)
            {
                FieldTextBox ftb = control as FieldTextBox;
                if (ftb != null)
                {
                    fieldList.Add(ftb);
                }
            }
            return fieldList;
        }

        private List<ConstTextBox> GetConstList()
        {
            List<ConstTextBox> constList = new List<ConstTextBox>();
            foreach (Control control in this.Controls)
            {
                ConstTextBox tb = control as ConstTextBox;
                if (tb != null)
                {
                    constList.Add(tb);
                }
            }
            return constList;

        }

        public List<TopElement> GetSelectedList()
        {
            List<TopElement> selectedList = new List<TopElement>();
            foreach (TopElement te in GetElementList())
            {
                if (te.IsSelected)
                {
                    selectedList.Add(te);
                }
            }
            return selectedList;
        }

        public void ChangeFont()
        {
            // Any exception while refonting or repositioning is caught, and only the first one is
            // reported.
            try
            {
                foreach (TopElement te in GetElementList())
                {
                    te.Font = MainForm.GlobalFont;
                }
                RePositionAll();
            }
            catch
            {
                if (!_isFontWarned)
                {
                    Gasket.Bug("Unable to change the FONT in the 'Register Window'");
                    _isFontWarned = true;
                }
            }
        }

        public void RePositionAll()
        {
            List<TopElement> elementList = GetElementList();
            RePositionList(elementList);
        }

        public void RePositionList(List<TopElement> elementList)
        {
            // The list must hold at least one element, because the first is read before the loop.
            g_top = elementList[0].Top;
            int vertScrollValue = VerticalScroll.Value;
            int horzScrollValue = HorizontalScroll.Value;

            Size charSize = MainForm.GlobalFontCharSize;

            int xLoc = widthMargin;
            int yLoc;
            const int xLocMargin = widthMargin;

            const int yLocMargin = heightMargin;
            int lastRow = 0;
            foreach (TopElement te in elementList)
            {
                // With an 8 by 16 character size and row 2 holding "ab" and "cde", both sit at y 3
                // + 2 * 16 = 35. "ab" goes at x 3 with width 16 and "cde" at x 19 with width 24.
                yLoc = yLocMargin + te.Row * charSize.Height;
                if (lastRow != te.Row)
                {
                    xLoc = xLocMargin;
                    lastRow = te.Row;
                }

                int width = te.Text.Length * charSize.Width;
                te.Width = width;
                // Locations in an auto-scrolled panel are relative to the visible area, so the
                // current scroll offsets are subtracted.
                te.Location = new Point(xLoc - horzScrollValue, yLoc - vertScrollValue);
                xLoc += width;
            }
        }

        public override string ToString()
        {
            // Drops the first four characters of the target type's name.
            return _targetType.ToString().Substring(4) + "  " + _fileName.Name + "  [Top." + Top.ToString() + "]" + (_isActive ? "  [ACTIVE] " : "");
        }

        public void SetLandingRowAndColumn(int landingRow, int landingColumn)
        {
            // Rows are counted from the markers, so landingRow indexes occupied rows in order
            // rather than matching te.Row when rows are skipped.
            List<TopElement> elementList = GetElementListWithNewlines();
            int row = 0;
            int colForRow = 0;
            foreach (TopElement te in elementList)
            {
                if (te is NewlineTextBox)
                {
                    // It's a newline
                    row++;
                    colForRow = 0;
                }
                else
                {
                    int lenOfElement = te.Text.Length;
                    int locInElement = landingColumn - colForRow;
                    // With "ab" then "cde" on the landing row and column 3, "ab" gives offset 3
                    // against length 2, and "cde" gives offset 1, so the caret lands after the
                    // "c". The first element that passes wins.
                    if (row == landingRow && locInElement == AshUtil.MinMaxInt(0, locInElement, lenOfElement))
                    {
                        te.Focus();
                        te.SelectionStart = locInElement;
                        te.SelectionLength = 0;
                        te.AshSelect(true);
                        break;
                    }
                    colForRow += lenOfElement;
                }
            }
        }
        #endregion
    }
}

using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
public abstract class TopDialog : Form
{
    public enum SaveSize
    {
        Yes = 0,
        No  = 1
    }

    protected class SavedLocatonAndSize
    {
        public SaveSize _saveSize;
        public int      _lastX      = 100;
        public int      _lastY      = 100;
        public int      _lastWidth  = -1;
        public int      _lastHeight = -1;

        public SavedLocatonAndSize(SaveSize saveSize)
        {
            _saveSize = saveSize;
        }

        public override string ToString()
        {
            return "SaveSize=" + (_saveSize == SaveSize.Yes ? "Yes" : "No") +
                                ",  X=" + _lastX.ToString() + ",  Y=" + _lastY.ToString() +
                                ",  Width=" + _lastWidth.ToString() + ",  Height=" + _lastHeight.ToString();
        }
    }

    protected abstract void GetSavedLocatonAndSize(out SavedLocatonAndSize SavedLocatonAndSize);

    public DialogResult ShowTopDialog(UnMinimizeMainForm unMinimizeMainForm)
    {
        DialogResult result;

        try
        {
            bool    hasOpenFloater = false;
            foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
            {
                if (tabPageInfo.IsFloating)
                {
                    hasOpenFloater  = true;
                }
            }

            if (hasOpenFloater)
            {
                Icon = Properties.Resources.TopDialogIcon;
                ShowIcon = true;
                ShowInTaskbar = true;
                if (unMinimizeMainForm == UnMinimizeMainForm.Yes)
                {
                    if (MainForm.Form.WindowState == FormWindowState.Minimized)
                    {
                        MainForm.Form.RestoreFromMinimzied(MainForm.Form);
                    }
                }
                result        = ShowDialog(MainForm.Form);    // setting parent form is what makes it get minimized when the main form is minimized
            }
            else
            {
                result        = ShowDialog();
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 1992866239);
            result = DialogResult.Cancel;
        }

        return result;
    }


    public void SetInitialLocation()
    {
        try
        {
            Move    += new System.EventHandler(TopDialog_Move);
            Resize  += new System.EventHandler(TopDialog_Resize);
            
            SavedLocatonAndSize savedLocatonAndSize;
            
            GetSavedLocatonAndSize(out savedLocatonAndSize);
            
            Point   containerPoint  = MainForm.GetValidLocation();
            Point point             = new Point(containerPoint.X + savedLocatonAndSize._lastX, containerPoint.Y + savedLocatonAndSize._lastY);
            Location                = point;
            if (savedLocatonAndSize._lastWidth > 100 && savedLocatonAndSize._lastHeight > 100)
            {
                int lastHeight      = savedLocatonAndSize._lastHeight;
                Width               = savedLocatonAndSize._lastWidth;
                Height              = lastHeight;
            }

            // adjusting Location coords to fit the monitor, if needed
            Screen screen           = Screen.FromPoint(Location);
            if (screen == null)
            {
                Location = new Point(1, 1); // if lost somewhere out in limbo, coming back
            }
            else
            {
                // is right edge of dialog is off screen
                int     screenRightEdge = screen.Bounds.Width + screen.Bounds.Left;
                int     deltaX          = Right - screenRightEdge;      // number of pixels off screen on right
                if (Left < screen.Bounds.Left)    // if beyond left edge, placing the dialog right where the screen beings
                {
                    Left = screen.Bounds.Left;
                }
                else if (deltaX > 0)               // nudge left to move it back on screen if at least half pixel of this dialog is off the right edge 
                {
                    Left -= deltaX;
                }

                // is bottom edge of dialog below screen
                int     screenBottomEdge    = screen.Bounds.Height + screen.Bounds.Top;
                int     deltaY              = Bottom - screenBottomEdge;    // number of pixels off screen
                if (Top < screen.Bounds.Top)    // if beyond the top edge, placing the dialog right where the screen begins
                {
                    Top                     = screen.Bounds.Top;
                }
                else if (deltaY > 0)           // nudge up to move it back on screen if at least half pixel of this dialog is off the bottom edge
                {
                    Top                     -= deltaY;
                }
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 4116263744);
        }
    }

    protected void TopDialog_Move(object sender, EventArgs e)
    {
        try
        {
            SavedLocatonAndSize savedLocatonAndSize;
            GetSavedLocatonAndSize(out savedLocatonAndSize);
            Point containerLocation = MainForm.GetValidLocation();
            savedLocatonAndSize._lastX = Location.X - containerLocation.X;
            savedLocatonAndSize._lastY = Location.Y - containerLocation.Y;
            MainForm.ExplainDbg("Y: " + savedLocatonAndSize._lastY);
        }
        catch
        {
        }
    }

    protected void TopDialog_Resize(object sender, EventArgs e)
    {
        try
        {
            SavedLocatonAndSize savedLocatonAndSize;
            GetSavedLocatonAndSize(out savedLocatonAndSize);

            if (savedLocatonAndSize._saveSize == SaveSize.Yes)
            {
                savedLocatonAndSize._lastWidth = Width;
                savedLocatonAndSize._lastHeight = Height;
            }
        }
        catch
        {
        }
    }

}

}

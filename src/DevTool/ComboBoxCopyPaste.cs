/*
 * A ComboBox that declines undo, cut, copy and paste as command keys, returning false without
 * consulting the base chain so these keystrokes go on to ordinary key handling.
 */
using System.Windows.Forms;


namespace DevTool
{
    class ComboBoxCopyPaste : ComboBox
    {
        //-------------------------------------------------------------------------------------------------------------------
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData)
        {
			if (AshUtil.IsUndoKeys(keyData) || AshUtil.IsCutKeys(keyData) || AshUtil.IsCopyKeys(keyData) || AshUtil.IsPasteKeys(keyData)) // let devtool handle these instead
			{
				return false;
			}
			
            return base.ProcessCmdKey( ref msg, keyData);
        }
    }
}

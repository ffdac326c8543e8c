/*
 * The text box used as an in-place cell editor. Like DevTool.ComboBoxCopyPaste it declines undo,
 * cut, copy and paste as command keys, returning false without consulting the base chain, so the
 * main window's Edit menu shortcuts don't take these keystrokes and the box edits its own text.
 */
using System.Windows.Forms;
using DevTool;

namespace ListViewEx
{
	public class TextBoxCopyPaste : TextBox
	{
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (AshUtil.IsUndoKeys(keyData) || AshUtil.IsCutKeys(keyData) || AshUtil.IsCopyKeys(keyData) || AshUtil.IsPasteKeys(keyData))
			{
				return false;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

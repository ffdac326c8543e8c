/*
 * Asks for one line of text. The constructor sets the title, the explanation and the starting
 * text, and Get reads the edit box back after the dialog closes.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DevTool
{
	public partial class GetText : TopDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Shared by all instances, so the position is remembered between openings but the size is
		/// not.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.No);

		public GetText(string title, string explanation, string startVal)
		{
			InitializeComponent();

			SetInitialLocation();

			Text = title;
			explainLabel.Text = explanation;
			numberEdit.Text = startVal;
		}
		
		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		/// <summary>
		/// Returns the edit text whether the dialog was accepted or cancelled.
		/// </summary>
		public string Get() => numberEdit.Text;
	}
}

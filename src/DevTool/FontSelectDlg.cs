/*
 * Lets the user pick a fixed-width font, style and size, and shows the result live in the sample
 * box. SetFontSelect rebuilds all three lists from the installed families and selects the entries
 * that match the given name, style and size. The combo-box handlers then rebuild _currentFont from
 * the current font with one property changed. Two flags stop those handlers from firing while the
 * lists are being filled. SelectedFont returns the last font built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
	public partial class FontSelectDlg : TopDialog
	{
		public Font SelectedFont => _currentFont;

		private Font _currentFont;
		private FontFamily _currentFontFamily;

		/// <summary>
		/// Set while SetFontSelect refills the lists, because setting SelectedIndex there raises
		/// FontComboBox_SelectedIndexChanged, which would otherwise call SetFontSelect again.
		/// </summary>
		private bool _fontSelectKeepout;

		private int[] _fontSizes = new int[] {8, 9, 10, 11, 12, 14, 16, 20};

		/// <summary>
		/// The handlers ignore events until the constructor has built the first font, since
		/// _currentFont is null before then.
		/// </summary>
		private bool _initializing = true;
		
		public FontSelectDlg(Font font)
		{
			InitializeComponent();

			SetInitialLocation();

			SetFontSelect(font.Name, font.Style, font.Size);
			_initializing = false;
		}
		
		/// <summary>
		/// Gives the base class the static record, so every instance shares one remembered location
		/// and size.
		/// </summary>
		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}
		
		private void SetFontSelect(string name, FontStyle fontStyle, float fontSize)
		{
			if (_fontSelectKeepout)
				return;
			_fontSelectKeepout = true;

			var fontIndex = -1;
			var styleIndex = -1;
			var sizeIndex = -1;
			
			using (var bitmap = new Bitmap(1, 1))
			using (var graphics = Graphics.FromImage(bitmap))
			{
				fontComboBox.Items.Clear();
				styleComboBox.Items.Clear();
				sizeComboBox.Items.Clear();

				foreach (var fontFamily in FontFamily.Families)
				{
					if (!fontFamily.IsStyleAvailable(FontStyle.Regular))
						continue;
					var font = new Font(fontFamily, 10f);
					// A family counts as fixed-width when "i" and "W" measure the same width at 10
					// points.
					var a = graphics.MeasureString("i", font).Width;
					var b = graphics.MeasureString("W", font).Width;

					if (a != b)
						continue;
					if (font.Name == "Wingdings 2" || font.Name == "SWGamekeys MT" || font.Name == "MS Outlook" || font.Name == "Marlett")
						continue;
					
					fontIndex = fontComboBox.Items.Add(font.Name);

					// Only the family whose name matches gets its styles and sizes listed, so the
					// style and size lists stay empty if no family matches.
					if (font.Name != name)
						continue;
					fontComboBox.SelectedIndex = fontIndex;
					_currentFontFamily = fontFamily;

					foreach (FontStyle s in Enum.GetValues(typeof(FontStyle)))
					{
						if (s == FontStyle.Strikeout || s == FontStyle.Underline)
							continue;
						if (!fontFamily.IsStyleAvailable(s))
							continue;
						styleIndex = styleComboBox.Items.Add(s.ToString());

						if (s == fontStyle)
							styleComboBox.SelectedIndex = styleIndex;
					}

					foreach (var size in _fontSizes)
					{
						sizeIndex = sizeComboBox.Items.Add(size.ToString());

						// A size that is not in the table, such as 9.5, selects no entry but is
						// still used as the font size below.
						if (size == fontSize)
							sizeComboBox.SelectedIndex = sizeIndex;
					}
				}
			}

			// The indices stay -1 unless the named family was listed, and then the previous font
			// and sample are kept.
			if (fontIndex != -1 && styleIndex != -1 && sizeIndex != -1)
			{
				_currentFont = new Font(name, fontSize, fontStyle, GraphicsUnit.Point);
				sampleRichTextBox.Font = _currentFont;
			}

			_fontSelectKeepout = false;
		}

		private void StyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_initializing)
				return;
			foreach (FontStyle s in Enum.GetValues(typeof(FontStyle)))
			{
				// Finds the enum value whose text matches the selected item, and skips it if it is
				// already the current style.
				if (s.ToString() != styleComboBox.SelectedItem.ToString() || s == _currentFont.Style)
					continue;
				var fnt = new Font(_currentFont.Name, _currentFont.Size, s, GraphicsUnit.Point);
				sampleRichTextBox.Font = fnt;
				_currentFont = fnt;
			}
		}

		private void SizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_initializing)
				return;
			var size = float.Parse(sizeComboBox.SelectedItem.ToString());
			if (size == _currentFont.Size)
				return;
			var fnt = new Font(_currentFont.Name, size, _currentFont.Style, GraphicsUnit.Point);
			sampleRichTextBox.Font = fnt;
			_currentFont = fnt;
		}

		private void FontComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_initializing)
				return;
			// Picking another family resets the style to Regular and keeps the current size.
			SetFontSelect(fontComboBox.SelectedItem.ToString(), FontStyle.Regular, _currentFont.Size);
		}

		private void DefaultBtn_Click(object sender, EventArgs e)
		{
			var fontDefault = MainForm._globalFontDefault;
			SetFontSelect(fontDefault.Name, fontDefault.Style, fontDefault.Size);
		}
	}
}

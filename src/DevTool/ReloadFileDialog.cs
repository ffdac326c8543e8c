/*
 * Holds a list of externally modified open files in static fields shared by every instance and
 * shows the list in a text box. Any of the four buttons stores the matching ReloadFileResult and
 * closes the form, and callers read that choice from Result. Static build state tells callers
 * whether a change time belongs to a build: it counts as inside the window while a build runs, or
 * if it is under 2 seconds after the last build end. Claim and UnClaim keep a usage count for the
 * instance, and InUse reports whether the count is above zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace DevTool
{
	public enum ReloadFileResult
	{
		Yes = 0,
		YesAll = 1,
		No = 2,
		NoAll = 3,
		Invalid = 4,
	}

	public class ReloadFileDialog : Form
	{
		#region controls
		private System.ComponentModel.IContainer components;
		private Button NoAllBtn;
		private Button NoBtn;
		private Button YesAllBtn;
		private Button YesBtn;
		private TextBox FilesTextBox;
		#endregion

		/// <summary>
		/// Stays Invalid if the form closes without a button click.
		/// </summary>
		private ReloadFileResult _result = ReloadFileResult.Invalid;
		private int _accessCnt = 0;
        /// <summary>
        /// Static, so adding, removing or clearing files affects every instance.
        /// </summary>
        private static List<FileName> _fileNames = new List<FileName>();
        private static DateTime _buildEndTime = new DateTime();
        private static bool _isBuilding = false;

        public ReloadFileResult Result { get { return _result; } }
		private int AccessCount { get { return _accessCnt; } }
		public ReloadFileDialog()
		{
			InitializeComponent();
			Text = "Reload File(s)?";
		
			// init
			TimeSpan ts = new TimeSpan(0,1,0); // 1 minute ago
			// Each construction resets the shared build end to one minute ago, so a change stamped
			// now is 60 seconds away and falls outside the 2-second window. Change times must be
			// UTC to compare correctly.
			_buildEndTime = DateTime.UtcNow.Subtract(ts);
		}

		public static void StartBuildOrLink()
		{
			_isBuilding = true;
		}

        public static void EndBuildOrLink()
        {
			_buildEndTime = DateTime.UtcNow;
            _isBuilding = false;
        }

		public static bool IsInAutoReloadWindow(DateTime fileChangeTime)
		{
			bool  inside = false;

			if( _isBuilding )
			{
				inside = true;
			}
			else if( JustFinishedBuildingOrLinking(fileChangeTime) )
			{
				inside = true;
			}

			return inside;
		}

		private static bool JustFinishedBuildingOrLinking(DateTime fileChangeTime)
		{
			// A negative gap also counts. Example: with the build ending at 12:00:00, a change at
			// 12:00:01.5 is inside, 12:00:03 is outside, and any earlier change is inside.
			TimeSpan ts = fileChangeTime - _buildEndTime;
			TimeSpan delta = new TimeSpan(0,0,2); // 2 seconds

			if( ts < delta )
			{
				return true;
			}

			return false;
		}

		public bool InUse()
		{
			return (_accessCnt > 0);
		}

		public void Claim()
		{
			++_accessCnt;
		}

		public void UnClaim()
		{
			--_accessCnt;
		}

		public void SetMessage(string title, string msg)
		{
			this.Text = title;
			FilesTextBox.Text = msg;
		}

		public int FileCount { get { return _fileNames.Count; } }

		public void AddFile( FileName fn )
		{
			// Duplicates by IsSameName are dropped without refreshing the text.
			foreach( FileName existingFile in _fileNames )
			{
				if( existingFile.IsSameName(fn) )
				{
					// skip dups.
					return;
				}
			}

            _fileNames.Add(fn);
			UpdateMsg();
        }

		private void UpdateMsg()
		{
			string msg = "The following open file has been modified outside of DevTool.  Reload?" + "\r\n";

			int i = 0;
			foreach( FileName fn in _fileNames )
			{
               // Example: with files A, B and C, A appears under the first heading, and B and C
               // appear under the "also modified" heading.
               if( ++i == 2 )
               {
                  msg += "\r\n\r\nThe following open file(s) have also been modified\r\n";
               }
			   msg += "\r\n    " + fn.Read();
			}

			FilesTextBox.Text = msg;
		}

        public FileName RemoveFirstFile()
        {
			// The caller must check FileCount first, because on an empty list the indexer throws.
			FileName fn = _fileNames[0];
            _fileNames.RemoveAt(0);
			UpdateMsg();
            return fn;
        }

        public void RemoveAllFiles()
        {
            // This does not refresh the text box.
            _fileNames.Clear();
        }

		#region events

		private void ButtonClick(object sender, EventArgs e)
		{
			// All four buttons share this handler.
			this._result = sender == this.YesBtn ? ReloadFileResult.Yes :
						   sender == this.YesAllBtn ? ReloadFileResult.YesAll :
						   sender == this.NoBtn ? ReloadFileResult.No :
						   sender == this.NoAllBtn ? ReloadFileResult.NoAll :
						  /*default*/ ReloadFileResult.Invalid;

			this.Close();
		}
		#endregion

		#region AutoGeneratedCode
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.NoAllBtn = new System.Windows.Forms.Button();
			this.NoBtn = new System.Windows.Forms.Button();
			this.YesAllBtn = new System.Windows.Forms.Button();
			this.YesBtn = new System.Windows.Forms.Button();
			this.FilesTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// NoAllBtn
			// 
			this.NoAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.NoAllBtn.Location = new System.Drawing.Point(462, 234);
			this.NoAllBtn.Name = "NoAllBtn";
			this.NoAllBtn.Size = new System.Drawing.Size(100, 27);
			this.NoAllBtn.TabIndex = 8;
			this.NoAllBtn.Text = "No to A&LL";
			this.NoAllBtn.UseVisualStyleBackColor = true;
			this.NoAllBtn.Click += new System.EventHandler(this.ButtonClick);
			// 
			// NoBtn
			// 
			this.NoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.NoBtn.Location = new System.Drawing.Point(319, 234);
			this.NoBtn.Name = "NoBtn";
			this.NoBtn.Size = new System.Drawing.Size(100, 27);
			this.NoBtn.TabIndex = 7;
			this.NoBtn.Text = "&No";
			this.NoBtn.UseVisualStyleBackColor = true;
			this.NoBtn.Click += new System.EventHandler(this.ButtonClick);
			// 
			// YesAllBtn
			// 
			this.YesAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.YesAllBtn.Location = new System.Drawing.Point(176, 234);
			this.YesAllBtn.Name = "YesAllBtn";
			this.YesAllBtn.Size = new System.Drawing.Size(100, 27);
			this.YesAllBtn.TabIndex = 5;
			this.YesAllBtn.Text = "Yes to &All";
			this.YesAllBtn.UseVisualStyleBackColor = true;
			this.YesAllBtn.Click += new System.EventHandler(this.ButtonClick);
			// 
			// YesBtn
			// 
			this.YesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.YesBtn.Location = new System.Drawing.Point(33, 234);
			this.YesBtn.Name = "YesBtn";
			this.YesBtn.Size = new System.Drawing.Size(100, 27);
			this.YesBtn.TabIndex = 6;
			this.YesBtn.Text = "&Yes";
			this.YesBtn.UseVisualStyleBackColor = true;
			this.YesBtn.Click += new System.EventHandler(this.ButtonClick);
			// 
			// FilesTextBox
			// 
			this.FilesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FilesTextBox.Location = new System.Drawing.Point(12, 12);
			this.FilesTextBox.Multiline = true;
			this.FilesTextBox.Name = "FilesTextBox";
			this.FilesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.FilesTextBox.Size = new System.Drawing.Size(583, 204);
			this.FilesTextBox.TabIndex = 10;
			this.FilesTextBox.WordWrap = false;
			// 
			// ReloadFileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(607, 277);
			this.Controls.Add(this.FilesTextBox);
			this.Controls.Add(this.NoAllBtn);
			this.Controls.Add(this.NoBtn);
			this.Controls.Add(this.YesAllBtn);
			this.Controls.Add(this.YesBtn);
			this.Name = "ReloadFileDialog";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "ReloadFileDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}

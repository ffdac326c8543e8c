/*
 * Designer part of the floating window: builds the single tabControl1 that fills the form, sets
 * manual start position so saved locations apply, and wires the form events.
 */
using System.Windows.Forms;

namespace DevTool
{
    public partial class FloatingForm : Form
    {
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here. Pages detached in FormClosing are no
            // longer children of this form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        public System.Windows.Forms.TabControl tabControl1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(492, 373);
            this.tabControl1.TabIndex = 0;
            // 
            // FloatingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 373);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FloatingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FloatingForm";
            this.Deactivate += new System.EventHandler(this.FloatingForm_Deactivate);
            this.SizeChanged += new System.EventHandler(this.FloatingForm_SizeChanged);
            this.Activated += new System.EventHandler(this.FloatingForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FloatingForm_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FloatingForm_LocationChanged);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}

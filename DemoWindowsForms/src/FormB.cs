/*
 * Blank window titled AircraftScatterSharp. It owns a public ToolTip created inside its component
 * container, and closing it blanks its title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    public partial class FormB : Form
    {
        public FormB()
        {
            InitializeComponent();
        }

        // MainForm takes an empty Text for a closed form.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Text = "";
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent creates it; when set, disposing it
            // also disposes the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();

            this.ClientSize = new Size(284, 161);
            this.Name = "FormB";
            this.Text = "AircraftScatterSharp";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Public so other code can attach tips to controls.
        /// </summary>
        public ToolTip toolTip1;
    }
}

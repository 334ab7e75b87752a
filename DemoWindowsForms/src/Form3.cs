/*
 * Empty window titled Grid with a 284 by 261 client area and no controls or event handlers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ClientSize = new Size(284, 261);
            this.Name = "Form3";
            this.Text = "Grid";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}

/*
 * Buttonless single-field lookup form whose flight box is public for callers to read; like the
 * airframe form, it blanks its title when closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Airline lookup window: the flight.
    public partial class Form5 : Form
    {
        public Form5()
        {
            InitializeComponent();
        }

        // MainForm takes an empty Text for a closed form.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before base.OnFormClosed so FormClosed handlers see the empty title.
            Text = "";
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Flight";

            this.textBox1.Location = new Point(80, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(150, 20);
            this.textBox1.TabIndex = 0;

            this.ClientSize = new Size(244, 46);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1 });
            this.Name = "Form5";
            this.Text = "Airline lookup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        public TextBox textBox1;
    }
}

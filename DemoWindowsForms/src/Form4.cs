/*
 * Buttonless lookup form whose three text boxes are public so a caller can read the hex code, user
 * and password; closing it blanks its title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Airframe lookup window: the hex code and the credentials of the lookup service.
    public partial class Form4 : Form
    {
        public Form4()
        {
            InitializeComponent();
        }

        // MainForm takes an empty Text for a closed form.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cleared before base.OnFormClosed raises FormClosed, so its handlers already see the
            // empty title.
            Text = "";
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.userBox = new TextBox();
            this.label3 = new Label();
            this.passBox = new TextBox();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Hex";

            this.textBox1.Location = new Point(80, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(150, 20);
            this.textBox1.TabIndex = 0;

            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Text = "User";

            this.userBox.Location = new Point(80, 38);
            this.userBox.Name = "userBox";
            this.userBox.Size = new Size(150, 20);
            this.userBox.TabIndex = 1;

            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Text = "Password";

            this.passBox.Location = new Point(80, 64);
            this.passBox.Name = "passBox";
            this.passBox.Size = new Size(150, 20);
            this.passBox.TabIndex = 2;
            this.passBox.UseSystemPasswordChar = true;

            this.ClientSize = new Size(244, 98);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2,
                this.userBox, this.label3, this.passBox });
            this.Name = "Form4";
            this.Text = "Airframe lookup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        public TextBox textBox1;
        private Label label2;
        public TextBox userBox;
        private Label label3;
        /// <summary>
        /// The text is masked on screen by UseSystemPasswordChar, but callers read it in full
        /// through Text.
        /// </summary>
        public TextBox passBox;
    }
}

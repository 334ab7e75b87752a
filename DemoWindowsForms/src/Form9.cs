/*
 * Two-value limit dialog. Home and DX minimum elevations load from settings, and both must pass
 * Form7.ParseLimit before either static field is written and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Minimum elevation dialog: on OK the numbers are in homeElLimit and DXElLimit.
    public partial class Form9 : Form
    {
        public Form9()
        {
            InitializeComponent();
            textBox1.Text = Properties.Settings.Default.minHomeEl.ToString();
            textBox2.Text = Properties.Settings.Default.minDXEl.ToString();
        }

        /// <summary>
        /// Static and shared by every instance; kept unchanged when the dialog is cancelled.
        /// </summary>
        public static double homeElLimit;
        public static double DXElLimit;

        private void okButton_Click(object sender, EventArgs e)
        {
            double v0, v1;
            // Short-circuit: if the first box fails, the second is not parsed. Either failure
            // leaves both fields unchanged, so they are never updated one at a time.
            if (!Form7.ParseLimit(textBox1.Text, out v0) || !Form7.ParseLimit(textBox2.Text, out v1))
            {
                MessageBox.Show(this, "Please enter a number", Text);
                return;
            }
            homeElLimit = v0;
            DXElLimit = v1;
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Text = "Minimum Home elevation";

            this.textBox1.Location = new Point(170, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(80, 20);
            this.textBox1.TabIndex = 0;

            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "Minimum DX elevation";

            this.textBox2.Location = new Point(170, 41);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(80, 20);
            this.textBox2.TabIndex = 1;

            this.okButton.Location = new Point(94, 75);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.cancelButton.Location = new Point(175, 75);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(262, 109);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2,
                this.textBox2, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form9";
            this.ShowInTaskbar = false;
            this.Text = "Minimum elevations";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private TextBox textBox1;
        private Label label2;
        private TextBox textBox2;
        private Button okButton;
        private Button cancelButton;
    }
}

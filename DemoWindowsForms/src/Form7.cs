/*
 * Modal limit dialog: the box starts from the saved minAlt setting, and OK stores the value only
 * if ParseLimit accepts it. Cancel closes through its DialogResult and leaves the field alone. The
 * RCS and elevation dialogs share this parser.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Minimum altitude dialog: on OK the number is in form7AltLimit.
    public partial class Form7 : Form
    {
        public Form7()
        {
            InitializeComponent();
            // Formatted in the current culture, which ParseLimit's second attempt accepts back.
            textBox1.Text = Properties.Settings.Default.minAlt.ToString();
        }

        /// <summary>
        /// Static, so the value outlives the dialog; it keeps its previous value on Cancel or
        /// refused input.
        /// </summary>
        public static double form7AltLimit;

        private void okButton_Click(object sender, EventArgs e)
        {
            double v0;
            if (!ParseLimit(textBox1.Text, out v0))
            {
                // Returning without setting DialogResult keeps the dialog open for another try.
                MessageBox.Show(this, "Please enter a number", Text);
                return;
            }
            form7AltLimit = v0;
            DialogResult = DialogResult.OK;
        }
        // A number in invariant or current culture notation; NaN and infinities are refused.
        internal static bool ParseLimit(string text, out double value)
        {
            // Invariant is tried first, so "1.500" is 1.5 even where a dot groups thousands. Float
            // allows no group separator, so "1,5" fails the invariant pass and then parses as 1.5
            // under a comma-decimal culture.
            return (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ||
                    double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)) &&
                   !double.IsNaN(value) && !double.IsInfinity(value);
        }


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Text = "Minimum altitude";

            this.textBox1.Location = new Point(170, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(80, 20);
            this.textBox1.TabIndex = 0;

            this.okButton.Location = new Point(94, 49);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.cancelButton.Location = new Point(175, 49);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(262, 83);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.okButton,
                this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form7";
            this.ShowInTaskbar = false;
            this.Text = "Minimum altitude";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private TextBox textBox1;
        private Button okButton;
        private Button cancelButton;
    }
}

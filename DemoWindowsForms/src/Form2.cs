/*
 * Shows a small form of latitude and longitude text boxes, one row per hot key, which code outside
 * the form fills in through its public fields; the form itself reads nothing back. The Home,
 * Insert and Delete rows have both columns, Up and Down have only a latitude box, and Right and
 * Left only a longitude box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Map positions written by the Home/Up/Down/Left/Right/Insert/Delete hot keys.
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        // MainForm takes an empty Text for a closed form.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Text is cleared before base.OnFormClosed runs, so FormClosed handlers already see
            // the empty Text.
            Text = "";
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, so disposing the form releases the tooltip as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox5 = new TextBox();
            this.textBox6 = new TextBox();
            this.label4 = new Label();
            this.textBox7 = new TextBox();
            this.label5 = new Label();
            this.textBox9 = new TextBox();
            this.label6 = new Label();
            this.textBox8 = new TextBox();
            this.label7 = new Label();
            this.textBox10 = new TextBox();
            this.label8 = new Label();
            this.textBox15 = new TextBox();
            this.textBox17 = new TextBox();
            this.label9 = new Label();
            this.textBox16 = new TextBox();
            this.textBox18 = new TextBox();
            this.button1 = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(80, 9);
            this.label1.Text = "Latitude";

            this.label2.AutoSize = true;
            this.label2.Location = new Point(196, 9);
            this.label2.Text = "Longitude";

            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 33);
            this.label3.Text = "Home";

            this.textBox5.Location = new Point(80, 30);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(110, 20);
            this.textBox5.TabIndex = 0;

            this.textBox6.Location = new Point(196, 30);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(110, 20);
            this.textBox6.TabIndex = 1;

            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 59);
            this.label4.Text = "Up";

            this.textBox7.Location = new Point(80, 56);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Size(110, 20);
            this.textBox7.TabIndex = 2;

            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 85);
            this.label5.Text = "Down";

            this.textBox9.Location = new Point(80, 82);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Size(110, 20);
            this.textBox9.TabIndex = 3;

            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 111);
            this.label6.Text = "Right";

            this.textBox8.Location = new Point(196, 108);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Size(110, 20);
            this.textBox8.TabIndex = 4;

            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 137);
            this.label7.Text = "Left";

            this.textBox10.Location = new Point(196, 134);
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Size(110, 20);
            this.textBox10.TabIndex = 5;

            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 163);
            this.label8.Text = "Insert";

            this.textBox15.Location = new Point(80, 160);
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new Size(110, 20);
            this.textBox15.TabIndex = 6;

            this.textBox17.Location = new Point(196, 160);
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new Size(110, 20);
            this.textBox17.TabIndex = 7;

            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 189);
            this.label9.Text = "Delete";

            this.textBox16.Location = new Point(80, 186);
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new Size(110, 20);
            this.textBox16.TabIndex = 8;

            this.textBox18.Location = new Point(196, 186);
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new Size(110, 20);
            this.textBox18.TabIndex = 9;

            this.button1.Location = new Point(231, 212);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "Close";
            this.button1.Click += new EventHandler(this.button1_Click);

            this.toolTip1.SetToolTip(this.label3, "Hot key Home");
            this.toolTip1.SetToolTip(this.label4, "Hot key Up");
            this.toolTip1.SetToolTip(this.label5, "Hot key Down");
            this.toolTip1.SetToolTip(this.label6, "Hot key Right");
            this.toolTip1.SetToolTip(this.label7, "Hot key Left");
            this.toolTip1.SetToolTip(this.label8, "Hot key Insert");
            this.toolTip1.SetToolTip(this.label9, "Hot key Delete");
            this.ClientSize = new Size(318, 247);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3,
                this.textBox5, this.textBox6, this.label4, this.textBox7, this.label5,
                this.textBox9, this.label6, this.textBox8, this.label7, this.textBox10, this.label8,
                this.textBox15, this.textBox17, this.label9, this.textBox16, this.textBox18,
                this.button1 });
            this.Name = "Form2";
            this.Text = "Map positions";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private Label label2;
        private Label label3;
        public TextBox textBox5;
        public TextBox textBox6;
        private Label label4;
        public TextBox textBox7;
        private Label label5;
        public TextBox textBox9;
        private Label label6;
        public TextBox textBox8;
        private Label label7;
        public TextBox textBox10;
        private Label label8;
        public TextBox textBox15;
        public TextBox textBox17;
        private Label label9;
        public TextBox textBox16;
        public TextBox textBox18;
        public Button button1;
        public ToolTip toolTip1;
    }
}

/*
 * Read-only, docked, monospaced text listing the hot keys. The title starts empty, is set when the
 * form first loads and is cleared on close, so it is non-empty only while the form is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo.WindowsForms
{
    // Key capture help: the hot keys MainForm.WndProc handles.
    public partial class Form6 : Form
    {
        public Form6()
        {
            InitializeComponent();
        }

        // Titled only while shown, so the unshown instance MainForm creates counts as closed too.
        protected override void OnLoad(EventArgs e)
        {
            // OnLoad runs before the form is first shown, so the title appears together with the
            // window.
            Text = "Key capture help";
            base.OnLoad(e);
        }

        // MainForm takes an empty Text for a closed form.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs before base.OnFormClosed so FormClosed handlers see the empty title.
            Text = "";
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.SuspendLayout();

            this.textBox1.TabStop = false;
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(440, 370);
            this.textBox1.TabIndex = 0;
            this.textBox1.Lines = new string[] {
                "Hot keys work while key capture is on (button9).",
                "Map position = mouse position on the map.",
                "",
                "F1      map position -> Home (Home lat/long mode)",
                "F2      map position -> DX (DX lat/long mode)",
                "F3      terrain altitude of map position",
                "Alt+F4  terrain altitude of map position, in a message box",
                "F4      show the last altitude check",
                "F5      tool tips on",
                "F6      tool tips off",
                "F7      airframe lookup (selected aircraft)",
                "F8      airline lookup (selected flight)",
                "F9      this help",
                "Home    map position lat/long -> Form2 Home",
                "Up      map position latitude -> Form2 Up",
                "Down    map position latitude -> Form2 Down",
                "Right   map position longitude -> Form2 Right",
                "Left    map position longitude -> Form2 Left",
                "Insert  map position lat/long -> Form2 Insert",
                "Delete  map position lat/long -> Form2 Delete",
                "A       minimum altitude",
                "R       minimum RCS",
                "E       minimum Home/DX elevations",
                "M       mouse elevation lookup on/off",
                "D       long Doppler plot on/off"};

            this.ClientSize = new Size(440, 370);
            this.Controls.AddRange(new Control[] { this.textBox1 });
            this.Name = "Form6";
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TextBox textBox1;
    }
}

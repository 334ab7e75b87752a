// Designer part of the main window: creates, places, captions and wires the controls
// that the MainForm partial files use.
namespace Demo.WindowsForms
{
    partial class MainForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainMap = new GMap.NET.WindowsForms.GMapControl();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dopGraph = new LiveCharts.WinForms.CartesianChart();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Text3 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Text17 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Text25 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Text14 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.Text16 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.Text32 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.Text19 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.Text23 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.Text24 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.rcsBox = new System.Windows.Forms.TextBox();
            this.autoRCS = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.Text12 = new System.Windows.Forms.TextBox();
            this.Text6 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.Text11 = new System.Windows.Forms.TextBox();
            this.Text5 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.Text10 = new System.Windows.Forms.TextBox();
            this.Text4 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.HomeAltBox = new System.Windows.Forms.TextBox();
            this.DXAltBox = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.panel8 = new System.Windows.Forms.Panel();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.MidAltBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.Text7 = new System.Windows.Forms.TextBox();
            this.Text8 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.Text9 = new System.Windows.Forms.TextBox();
            this.Text13 = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.Text15 = new System.Windows.Forms.TextBox();
            this.Text26 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.Text17a = new System.Windows.Forms.TextBox();
            this.Text18a = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.homeDop = new System.Windows.Forms.TextBox();
            this.dxDop = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBox25 = new System.Windows.Forms.TextBox();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.textBox21 = new System.Windows.Forms.TextBox();
            this.textBox22 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.Text20a = new System.Windows.Forms.TextBox();
            this.Text21a = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.Text15a = new System.Windows.Forms.TextBox();
            this.Text16a = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.Text15b = new System.Windows.Forms.TextBox();
            this.Text16b = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.homeRcvBWBox = new System.Windows.Forms.TextBox();
            this.dxRcvBWBox = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.textBox11 = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.dopChangeBox = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.textBox23 = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Text14a = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.radioButton50 = new System.Windows.Forms.RadioButton();
            this.radioButtonFlight = new System.Windows.Forms.RadioButton();
            this.panel10 = new System.Windows.Forms.Panel();
            this.radioButton222 = new System.Windows.Forms.RadioButton();
            this.radioButtonPlanePlotter = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.selectDbFileBut = new System.Windows.Forms.Button();
            this.textBox28 = new System.Windows.Forms.TextBox();
            this.textBox31 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.dopFreqBox = new System.Windows.Forms.TextBox();
            this.dopOnBut = new System.Windows.Forms.Button();
            this.useCurrBut = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.Check1a = new System.Windows.Forms.CheckBox();
            this.checkBox100 = new System.Windows.Forms.CheckBox();
            this.manParamBox = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.buttonZoomDown = new System.Windows.Forms.Button();
            this.textBoxZoomCurrent = new System.Windows.Forms.TextBox();
            this.buttonZoomUp = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Text39 = new System.Windows.Forms.TextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker4 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker5 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker6 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker7 = new System.ComponentModel.BackgroundWorker();
            this.flightWorker = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // MainMap
            // 
            this.MainMap.Location = new System.Drawing.Point(8, 8);
            this.MainMap.MaxZoom = 20;
            this.MainMap.MinZoom = 1;
            this.MainMap.Name = "MainMap";
            this.MainMap.Size = new System.Drawing.Size(900, 620);
            this.MainMap.TabIndex = 0;
            this.MainMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseClick);
            this.MainMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseMove);
            this.MainMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseUp);
            this.MainMap.OnMapZoomChanged += new GMap.NET.MapZoomChanged(this.MainMap_OnMapZoomChanged);
            this.MainMap.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.MainMap_OnMarkerClick);
            // 
            // chart1
            // 
            this.chart1.Location = new System.Drawing.Point(8, 636);
            this.chart1.Name = "chart1";
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("Terrain"));
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("Home"));
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("DX"));
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("Plane"));
            this.chart1.Size = new System.Drawing.Size(446, 316);
            this.chart1.TabIndex = 1;
            // 
            // dopGraph
            // 
            this.dopGraph.BackColor = System.Drawing.Color.White;
            this.dopGraph.Location = new System.Drawing.Point(462, 636);
            this.dopGraph.Name = "dopGraph";
            this.dopGraph.Size = new System.Drawing.Size(446, 316);
            this.dopGraph.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Text3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.Text17);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox9);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBox12);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.Text25);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.Text14);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.Text16);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.Text32);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.textBox30);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.Text19);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.Text23);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.Text24);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.rcsBox);
            this.groupBox1.Controls.Add(this.autoRCS);
            this.groupBox1.Location = new System.Drawing.Point(916, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 236);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.Text = "Selected aircraft";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Hex";
            // 
            // Text3
            // 
            this.Text3.Location = new System.Drawing.Point(80, 20);
            this.Text3.Name = "Text3";
            this.Text3.ReadOnly = true;
            this.Text3.Size = new System.Drawing.Size(76, 20);
            this.Text3.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(164, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Flight";
            // 
            // Text17
            // 
            this.Text17.Location = new System.Drawing.Point(228, 20);
            this.Text17.Name = "Text17";
            this.Text17.ReadOnly = true;
            this.Text17.Size = new System.Drawing.Size(84, 20);
            this.Text17.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Registration";
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(80, 46);
            this.textBox9.Name = "textBox9";
            this.textBox9.ReadOnly = true;
            this.textBox9.Size = new System.Drawing.Size(76, 20);
            this.textBox9.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(164, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Type";
            // 
            // textBox12
            // 
            this.textBox12.Location = new System.Drawing.Point(228, 46);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(84, 20);
            this.textBox12.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Time";
            // 
            // Text25
            // 
            this.Text25.Location = new System.Drawing.Point(80, 72);
            this.Text25.Name = "Text25";
            this.Text25.ReadOnly = true;
            this.Text25.Size = new System.Drawing.Size(226, 20);
            this.Text25.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 101);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Latitude";
            // 
            // Text14
            // 
            this.Text14.Location = new System.Drawing.Point(80, 98);
            this.Text14.Name = "Text14";
            this.Text14.ReadOnly = true;
            this.Text14.Size = new System.Drawing.Size(76, 20);
            this.Text14.TabIndex = 11;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(164, 101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Longitude";
            // 
            // Text16
            // 
            this.Text16.Location = new System.Drawing.Point(228, 98);
            this.Text16.Name = "Text16";
            this.Text16.ReadOnly = true;
            this.Text16.Size = new System.Drawing.Size(84, 20);
            this.Text16.TabIndex = 13;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 127);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(28, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Grid";
            // 
            // Text32
            // 
            this.Text32.Location = new System.Drawing.Point(80, 124);
            this.Text32.Name = "Text32";
            this.Text32.ReadOnly = true;
            this.Text32.Size = new System.Drawing.Size(76, 20);
            this.Text32.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(164, 127);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 13);
            this.label11.TabIndex = 16;
            this.label11.Text = "Age s";
            // 
            // textBox30
            // 
            this.textBox30.Location = new System.Drawing.Point(228, 124);
            this.textBox30.Name = "textBox30";
            this.textBox30.ReadOnly = true;
            this.textBox30.Size = new System.Drawing.Size(84, 20);
            this.textBox30.TabIndex = 17;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 153);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(64, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Altitude m";
            // 
            // Text19
            // 
            this.Text19.Location = new System.Drawing.Point(80, 150);
            this.Text19.Name = "Text19";
            this.Text19.Size = new System.Drawing.Size(76, 20);
            this.Text19.TabIndex = 19;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(164, 153);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 20;
            this.label13.Text = "Track deg";
            // 
            // Text23
            // 
            this.Text23.Location = new System.Drawing.Point(228, 150);
            this.Text23.Name = "Text23";
            this.Text23.Size = new System.Drawing.Size(84, 20);
            this.Text23.TabIndex = 21;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 179);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 13);
            this.label14.TabIndex = 22;
            this.label14.Text = "Speed m/s";
            // 
            // Text24
            // 
            this.Text24.Location = new System.Drawing.Point(80, 176);
            this.Text24.Name = "Text24";
            this.Text24.Size = new System.Drawing.Size(76, 20);
            this.Text24.TabIndex = 23;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(164, 179);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 13);
            this.label15.TabIndex = 24;
            this.label15.Text = "RCS m2";
            // 
            // rcsBox
            // 
            this.rcsBox.Location = new System.Drawing.Point(228, 176);
            this.rcsBox.Name = "rcsBox";
            this.rcsBox.Size = new System.Drawing.Size(84, 20);
            this.rcsBox.TabIndex = 25;
            // 
            // autoRCS
            // 
            this.autoRCS.AutoSize = true;
            this.autoRCS.Location = new System.Drawing.Point(228, 204);
            this.autoRCS.Name = "autoRCS";
            this.autoRCS.Size = new System.Drawing.Size(72, 17);
            this.autoRCS.TabIndex = 26;
            this.autoRCS.Text = "Auto RCS";
            this.autoRCS.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.Text12);
            this.groupBox3.Controls.Add(this.Text6);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.Text11);
            this.groupBox3.Controls.Add(this.Text5);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.Text10);
            this.groupBox3.Controls.Add(this.Text4);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.HomeAltBox);
            this.groupBox3.Controls.Add(this.DXAltBox);
            this.groupBox3.Controls.Add(this.panel7);
            this.groupBox3.Controls.Add(this.panel8);
            this.groupBox3.Controls.Add(this.checkBox2);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.MidAltBox);
            this.groupBox3.Location = new System.Drawing.Point(916, 250);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(320, 252);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.Text = "Stations";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(96, 16);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Home";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(206, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 13);
            this.label17.TabIndex = 1;
            this.label17.Text = "DX";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 37);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(52, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Latitude";
            // 
            // Text12
            // 
            this.Text12.Location = new System.Drawing.Point(96, 34);
            this.Text12.Name = "Text12";
            this.Text12.Size = new System.Drawing.Size(104, 20);
            this.Text12.TabIndex = 3;
            // 
            // Text6
            // 
            this.Text6.Location = new System.Drawing.Point(206, 34);
            this.Text6.Name = "Text6";
            this.Text6.Size = new System.Drawing.Size(104, 20);
            this.Text6.TabIndex = 4;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 63);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(58, 13);
            this.label19.TabIndex = 5;
            this.label19.Text = "Longitude";
            // 
            // Text11
            // 
            this.Text11.Location = new System.Drawing.Point(96, 60);
            this.Text11.Name = "Text11";
            this.Text11.Size = new System.Drawing.Size(104, 20);
            this.Text11.TabIndex = 6;
            // 
            // Text5
            // 
            this.Text5.Location = new System.Drawing.Point(206, 60);
            this.Text5.Name = "Text5";
            this.Text5.Size = new System.Drawing.Size(104, 20);
            this.Text5.TabIndex = 7;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 89);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(28, 13);
            this.label20.TabIndex = 8;
            this.label20.Text = "Grid";
            // 
            // Text10
            // 
            this.Text10.Location = new System.Drawing.Point(96, 86);
            this.Text10.Name = "Text10";
            this.Text10.Size = new System.Drawing.Size(104, 20);
            this.Text10.TabIndex = 9;
            // 
            // Text4
            // 
            this.Text4.Location = new System.Drawing.Point(206, 86);
            this.Text4.Name = "Text4";
            this.Text4.Size = new System.Drawing.Size(104, 20);
            this.Text4.TabIndex = 10;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 115);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(64, 13);
            this.label21.TabIndex = 11;
            this.label21.Text = "Altitude m";
            // 
            // HomeAltBox
            // 
            this.HomeAltBox.Location = new System.Drawing.Point(96, 112);
            this.HomeAltBox.Name = "HomeAltBox";
            this.HomeAltBox.Size = new System.Drawing.Size(104, 20);
            this.HomeAltBox.TabIndex = 12;
            // 
            // DXAltBox
            // 
            this.DXAltBox.Location = new System.Drawing.Point(206, 112);
            this.DXAltBox.Name = "DXAltBox";
            this.DXAltBox.Size = new System.Drawing.Size(104, 20);
            this.DXAltBox.TabIndex = 13;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioButton5);
            this.panel7.Controls.Add(this.radioButton1);
            this.panel7.Location = new System.Drawing.Point(96, 138);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(104, 44);
            this.panel7.TabIndex = 14;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(0, 2);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(102, 17);
            this.radioButton5.TabIndex = 0;
            this.radioButton5.Text = "Home lat/long";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(0, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(78, 17);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Home grid";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.radioButton6);
            this.panel8.Controls.Add(this.radioButton3);
            this.panel8.Location = new System.Drawing.Point(206, 138);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(104, 44);
            this.panel8.TabIndex = 15;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(0, 2);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(90, 17);
            this.radioButton6.TabIndex = 0;
            this.radioButton6.Text = "DX lat/long";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(0, 24);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(66, 17);
            this.radioButton3.TabIndex = 1;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "DX grid";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(8, 192);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(108, 17);
            this.checkBox2.TabIndex = 16;
            this.checkBox2.Text = "Use saved home";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(206, 188);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(104, 26);
            this.button2.TabIndex = 17;
            this.button2.Text = "Calculate";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 225);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(88, 13);
            this.label23.TabIndex = 18;
            this.label23.Text = "Midpoint alt m";
            // 
            // MidAltBox
            // 
            this.MidAltBox.Location = new System.Drawing.Point(96, 222);
            this.MidAltBox.Name = "MidAltBox";
            this.MidAltBox.ReadOnly = true;
            this.MidAltBox.Size = new System.Drawing.Size(104, 20);
            this.MidAltBox.TabIndex = 19;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.Text7);
            this.groupBox2.Controls.Add(this.Text8);
            this.groupBox2.Controls.Add(this.label31);
            this.groupBox2.Controls.Add(this.Text9);
            this.groupBox2.Controls.Add(this.Text13);
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Controls.Add(this.Text15);
            this.groupBox2.Controls.Add(this.Text26);
            this.groupBox2.Controls.Add(this.label33);
            this.groupBox2.Controls.Add(this.Text17a);
            this.groupBox2.Controls.Add(this.Text18a);
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.Controls.Add(this.homeDop);
            this.groupBox2.Controls.Add(this.dxDop);
            this.groupBox2.Controls.Add(this.label35);
            this.groupBox2.Controls.Add(this.textBox25);
            this.groupBox2.Controls.Add(this.textBox26);
            this.groupBox2.Controls.Add(this.label36);
            this.groupBox2.Controls.Add(this.textBox14);
            this.groupBox2.Controls.Add(this.textBox15);
            this.groupBox2.Controls.Add(this.label37);
            this.groupBox2.Controls.Add(this.textBox16);
            this.groupBox2.Controls.Add(this.textBox17);
            this.groupBox2.Controls.Add(this.label38);
            this.groupBox2.Controls.Add(this.textBox21);
            this.groupBox2.Controls.Add(this.textBox22);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.Text20a);
            this.groupBox2.Controls.Add(this.Text21a);
            this.groupBox2.Controls.Add(this.label40);
            this.groupBox2.Controls.Add(this.Text15a);
            this.groupBox2.Controls.Add(this.Text16a);
            this.groupBox2.Controls.Add(this.label41);
            this.groupBox2.Controls.Add(this.Text15b);
            this.groupBox2.Controls.Add(this.Text16b);
            this.groupBox2.Controls.Add(this.label42);
            this.groupBox2.Controls.Add(this.homeRcvBWBox);
            this.groupBox2.Controls.Add(this.dxRcvBWBox);
            this.groupBox2.Controls.Add(this.label43);
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.textBox29);
            this.groupBox2.Controls.Add(this.label45);
            this.groupBox2.Controls.Add(this.textBox11);
            this.groupBox2.Controls.Add(this.label46);
            this.groupBox2.Controls.Add(this.dopChangeBox);
            this.groupBox2.Controls.Add(this.label47);
            this.groupBox2.Controls.Add(this.textBox23);
            this.groupBox2.Controls.Add(this.label48);
            this.groupBox2.Controls.Add(this.textBox24);
            this.groupBox2.Controls.Add(this.label49);
            this.groupBox2.Controls.Add(this.textBox18);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.Text14a);
            this.groupBox2.Location = new System.Drawing.Point(1244, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(328, 590);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.Text = "Path, Doppler and signal";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(166, 16);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(28, 13);
            this.label28.TabIndex = 0;
            this.label28.Text = "Home";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(246, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(16, 13);
            this.label29.TabIndex = 1;
            this.label29.Text = "DX";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 37);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(124, 13);
            this.label30.TabIndex = 2;
            this.label30.Text = "Distance to plane km";
            // 
            // Text7
            // 
            this.Text7.Location = new System.Drawing.Point(166, 34);
            this.Text7.Name = "Text7";
            this.Text7.ReadOnly = true;
            this.Text7.Size = new System.Drawing.Size(74, 20);
            this.Text7.TabIndex = 3;
            // 
            // Text8
            // 
            this.Text8.Location = new System.Drawing.Point(246, 34);
            this.Text8.Name = "Text8";
            this.Text8.ReadOnly = true;
            this.Text8.Size = new System.Drawing.Size(74, 20);
            this.Text8.TabIndex = 4;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(8, 63);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(124, 13);
            this.label31.TabIndex = 5;
            this.label31.Text = "Azimuth to plane deg";
            // 
            // Text9
            // 
            this.Text9.Location = new System.Drawing.Point(166, 60);
            this.Text9.Name = "Text9";
            this.Text9.ReadOnly = true;
            this.Text9.Size = new System.Drawing.Size(74, 20);
            this.Text9.TabIndex = 6;
            // 
            // Text13
            // 
            this.Text13.Location = new System.Drawing.Point(246, 60);
            this.Text13.Name = "Text13";
            this.Text13.ReadOnly = true;
            this.Text13.Size = new System.Drawing.Size(74, 20);
            this.Text13.TabIndex = 7;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 89);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(118, 13);
            this.label32.TabIndex = 8;
            this.label32.Text = "Plane elevation deg";
            // 
            // Text15
            // 
            this.Text15.Location = new System.Drawing.Point(166, 86);
            this.Text15.Name = "Text15";
            this.Text15.ReadOnly = true;
            this.Text15.Size = new System.Drawing.Size(74, 20);
            this.Text15.TabIndex = 9;
            // 
            // Text26
            // 
            this.Text26.Location = new System.Drawing.Point(246, 86);
            this.Text26.Name = "Text26";
            this.Text26.ReadOnly = true;
            this.Text26.Size = new System.Drawing.Size(74, 20);
            this.Text26.TabIndex = 10;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(8, 115);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(52, 13);
            this.label33.TabIndex = 11;
            this.label33.Text = "Skew deg";
            // 
            // Text17a
            // 
            this.Text17a.Location = new System.Drawing.Point(166, 112);
            this.Text17a.Name = "Text17a";
            this.Text17a.ReadOnly = true;
            this.Text17a.Size = new System.Drawing.Size(74, 20);
            this.Text17a.TabIndex = 12;
            // 
            // Text18a
            // 
            this.Text18a.Location = new System.Drawing.Point(246, 112);
            this.Text18a.Name = "Text18a";
            this.Text18a.ReadOnly = true;
            this.Text18a.Size = new System.Drawing.Size(74, 20);
            this.Text18a.TabIndex = 13;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(8, 141);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(64, 13);
            this.label34.TabIndex = 14;
            this.label34.Text = "Doppler Hz";
            // 
            // homeDop
            // 
            this.homeDop.Location = new System.Drawing.Point(166, 138);
            this.homeDop.Name = "homeDop";
            this.homeDop.ReadOnly = true;
            this.homeDop.Size = new System.Drawing.Size(74, 20);
            this.homeDop.TabIndex = 15;
            // 
            // dxDop
            // 
            this.dxDop.Location = new System.Drawing.Point(246, 138);
            this.dxDop.Name = "dxDop";
            this.dxDop.ReadOnly = true;
            this.dxDop.Size = new System.Drawing.Size(74, 20);
            this.dxDop.TabIndex = 16;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 167);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(112, 13);
            this.label35.TabIndex = 17;
            this.label35.Text = "Take-off angle deg";
            // 
            // textBox25
            // 
            this.textBox25.Location = new System.Drawing.Point(166, 164);
            this.textBox25.Name = "textBox25";
            this.textBox25.Size = new System.Drawing.Size(74, 20);
            this.textBox25.TabIndex = 18;
            // 
            // textBox26
            // 
            this.textBox26.Location = new System.Drawing.Point(246, 164);
            this.textBox26.Name = "textBox26";
            this.textBox26.Size = new System.Drawing.Size(74, 20);
            this.textBox26.TabIndex = 19;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 193);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(106, 13);
            this.label36.TabIndex = 20;
            this.label36.Text = "Horizon angle deg";
            // 
            // textBox14
            // 
            this.textBox14.Location = new System.Drawing.Point(166, 190);
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new System.Drawing.Size(74, 20);
            this.textBox14.TabIndex = 21;
            // 
            // textBox15
            // 
            this.textBox15.Location = new System.Drawing.Point(246, 190);
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new System.Drawing.Size(74, 20);
            this.textBox15.TabIndex = 22;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 219);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(118, 13);
            this.label37.TabIndex = 23;
            this.label37.Text = "Horizon distance km";
            // 
            // textBox16
            // 
            this.textBox16.Location = new System.Drawing.Point(166, 216);
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(74, 20);
            this.textBox16.TabIndex = 24;
            // 
            // textBox17
            // 
            this.textBox17.Location = new System.Drawing.Point(246, 216);
            this.textBox17.Name = "textBox17";
            this.textBox17.ReadOnly = true;
            this.textBox17.Size = new System.Drawing.Size(74, 20);
            this.textBox17.TabIndex = 25;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(8, 245);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(100, 13);
            this.label38.TabIndex = 26;
            this.label38.Text = "Horizon height m";
            // 
            // textBox21
            // 
            this.textBox21.Location = new System.Drawing.Point(166, 242);
            this.textBox21.Name = "textBox21";
            this.textBox21.ReadOnly = true;
            this.textBox21.Size = new System.Drawing.Size(74, 20);
            this.textBox21.TabIndex = 27;
            // 
            // textBox22
            // 
            this.textBox22.Location = new System.Drawing.Point(246, 242);
            this.textBox22.Name = "textBox22";
            this.textBox22.ReadOnly = true;
            this.textBox22.Size = new System.Drawing.Size(74, 20);
            this.textBox22.TabIndex = 28;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 271);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(112, 13);
            this.label39.TabIndex = 29;
            this.label39.Text = "Received power dBm";
            // 
            // Text20a
            // 
            this.Text20a.Location = new System.Drawing.Point(166, 268);
            this.Text20a.Name = "Text20a";
            this.Text20a.ReadOnly = true;
            this.Text20a.Size = new System.Drawing.Size(74, 20);
            this.Text20a.TabIndex = 30;
            // 
            // Text21a
            // 
            this.Text21a.Location = new System.Drawing.Point(246, 268);
            this.Text21a.Name = "Text21a";
            this.Text21a.ReadOnly = true;
            this.Text21a.Size = new System.Drawing.Size(74, 20);
            this.Text21a.TabIndex = 31;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(8, 297);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(40, 13);
            this.label40.TabIndex = 32;
            this.label40.Text = "SNR dB";
            // 
            // Text15a
            // 
            this.Text15a.Location = new System.Drawing.Point(166, 294);
            this.Text15a.Name = "Text15a";
            this.Text15a.ReadOnly = true;
            this.Text15a.Size = new System.Drawing.Size(74, 20);
            this.Text15a.TabIndex = 33;
            // 
            // Text16a
            // 
            this.Text16a.Location = new System.Drawing.Point(246, 294);
            this.Text16a.Name = "Text16a";
            this.Text16a.ReadOnly = true;
            this.Text16a.Size = new System.Drawing.Size(74, 20);
            this.Text16a.TabIndex = 34;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(8, 323);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(76, 13);
            this.label41.TabIndex = 35;
            this.label41.Text = "SNR + FSE dB";
            // 
            // Text15b
            // 
            this.Text15b.Location = new System.Drawing.Point(166, 320);
            this.Text15b.Name = "Text15b";
            this.Text15b.ReadOnly = true;
            this.Text15b.Size = new System.Drawing.Size(74, 20);
            this.Text15b.TabIndex = 36;
            // 
            // Text16b
            // 
            this.Text16b.Location = new System.Drawing.Point(246, 320);
            this.Text16b.Name = "Text16b";
            this.Text16b.ReadOnly = true;
            this.Text16b.Size = new System.Drawing.Size(74, 20);
            this.Text16b.TabIndex = 37;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 349);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(94, 13);
            this.label42.TabIndex = 38;
            this.label42.Text = "Rx bandwidth Hz";
            // 
            // homeRcvBWBox
            // 
            this.homeRcvBWBox.Location = new System.Drawing.Point(166, 346);
            this.homeRcvBWBox.Name = "homeRcvBWBox";
            this.homeRcvBWBox.Size = new System.Drawing.Size(74, 20);
            this.homeRcvBWBox.TabIndex = 39;
            this.homeRcvBWBox.Text = "2500";
            // 
            // dxRcvBWBox
            // 
            this.dxRcvBWBox.Location = new System.Drawing.Point(246, 346);
            this.dxRcvBWBox.Name = "dxRcvBWBox";
            this.dxRcvBWBox.Size = new System.Drawing.Size(74, 20);
            this.dxRcvBWBox.TabIndex = 40;
            this.dxRcvBWBox.Text = "2500";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 375);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(118, 13);
            this.label43.TabIndex = 41;
            this.label43.Text = "Distance to path km";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(166, 372);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(74, 20);
            this.textBox3.TabIndex = 42;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(8, 401);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(112, 13);
            this.label44.TabIndex = 43;
            this.label44.Text = "Time to path mm:ss";
            // 
            // textBox29
            // 
            this.textBox29.Location = new System.Drawing.Point(166, 398);
            this.textBox29.Name = "textBox29";
            this.textBox29.ReadOnly = true;
            this.textBox29.Size = new System.Drawing.Size(74, 20);
            this.textBox29.TabIndex = 44;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(8, 427);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(154, 13);
            this.label45.TabIndex = 45;
            this.label45.Text = "Distance from midpoint km";
            // 
            // textBox11
            // 
            this.textBox11.Location = new System.Drawing.Point(166, 424);
            this.textBox11.Name = "textBox11";
            this.textBox11.ReadOnly = true;
            this.textBox11.Size = new System.Drawing.Size(74, 20);
            this.textBox11.TabIndex = 46;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 453);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(106, 13);
            this.label46.TabIndex = 47;
            this.label46.Text = "Doppler rate Hz/s";
            // 
            // dopChangeBox
            // 
            this.dopChangeBox.Location = new System.Drawing.Point(166, 450);
            this.dopChangeBox.Name = "dopChangeBox";
            this.dopChangeBox.ReadOnly = true;
            this.dopChangeBox.Size = new System.Drawing.Size(74, 20);
            this.dopChangeBox.TabIndex = 48;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(8, 479);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(106, 13);
            this.label47.TabIndex = 49;
            this.label47.Text = "Scatter angle deg";
            // 
            // textBox23
            // 
            this.textBox23.Location = new System.Drawing.Point(166, 476);
            this.textBox23.Name = "textBox23";
            this.textBox23.ReadOnly = true;
            this.textBox23.Size = new System.Drawing.Size(74, 20);
            this.textBox23.TabIndex = 50;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(8, 505);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(142, 13);
            this.label48.TabIndex = 51;
            this.label48.Text = "Forward scatter gain dB";
            // 
            // textBox24
            // 
            this.textBox24.Location = new System.Drawing.Point(166, 502);
            this.textBox24.Name = "textBox24";
            this.textBox24.ReadOnly = true;
            this.textBox24.Size = new System.Drawing.Size(74, 20);
            this.textBox24.TabIndex = 52;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(8, 531);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(142, 13);
            this.label49.TabIndex = 53;
            this.label49.Text = "Tropo scatter angle deg";
            // 
            // textBox18
            // 
            this.textBox18.Location = new System.Drawing.Point(166, 528);
            this.textBox18.Name = "textBox18";
            this.textBox18.ReadOnly = true;
            this.textBox18.Size = new System.Drawing.Size(74, 20);
            this.textBox18.TabIndex = 54;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 557);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 55;
            this.label8.Text = "Path loss dB";
            // 
            // Text14a
            // 
            this.Text14a.Location = new System.Drawing.Point(166, 554);
            this.Text14a.Name = "Text14a";
            this.Text14a.ReadOnly = true;
            this.Text14a.Size = new System.Drawing.Size(74, 20);
            this.Text14a.TabIndex = 56;
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.radioButton50);
            this.panel6.Controls.Add(this.radioButtonFlight);
            this.panel6.Location = new System.Drawing.Point(916, 510);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(320, 28);
            this.panel6.TabIndex = 6;
            // 
            // radioButton50
            // 
            this.radioButton50.AutoSize = true;
            this.radioButton50.Checked = true;
            this.radioButton50.Location = new System.Drawing.Point(6, 4);
            this.radioButton50.Name = "radioButton50";
            this.radioButton50.Size = new System.Drawing.Size(42, 17);
            this.radioButton50.TabIndex = 0;
            this.radioButton50.TabStop = true;
            this.radioButton50.Text = "Off";
            this.radioButton50.UseVisualStyleBackColor = true;
            // 
            // radioButtonFlight
            // 
            this.radioButtonFlight.AutoSize = true;
            this.radioButtonFlight.Location = new System.Drawing.Point(80, 4);
            this.radioButtonFlight.Name = "radioButtonFlight";
            this.radioButtonFlight.Size = new System.Drawing.Size(102, 17);
            this.radioButtonFlight.TabIndex = 1;
            this.radioButtonFlight.Text = "Live aircraft";
            this.radioButtonFlight.UseVisualStyleBackColor = true;
            this.radioButtonFlight.CheckedChanged += new System.EventHandler(this.radioButtonFlight_CheckedChanged);
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.radioButton222);
            this.panel10.Controls.Add(this.radioButtonPlanePlotter);
            this.panel10.Location = new System.Drawing.Point(916, 544);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(320, 28);
            this.panel10.TabIndex = 7;
            // 
            // radioButton222
            // 
            this.radioButton222.AutoSize = true;
            this.radioButton222.Checked = true;
            this.radioButton222.Location = new System.Drawing.Point(6, 4);
            this.radioButton222.Name = "radioButton222";
            this.radioButton222.Size = new System.Drawing.Size(72, 17);
            this.radioButton222.TabIndex = 0;
            this.radioButton222.TabStop = true;
            this.radioButton222.Text = "Internet";
            this.radioButton222.UseVisualStyleBackColor = true;
            // 
            // radioButtonPlanePlotter
            // 
            this.radioButtonPlanePlotter.AutoSize = true;
            this.radioButtonPlanePlotter.Location = new System.Drawing.Point(80, 4);
            this.radioButtonPlanePlotter.Name = "radioButtonPlanePlotter";
            this.radioButtonPlanePlotter.Size = new System.Drawing.Size(96, 17);
            this.radioButtonPlanePlotter.TabIndex = 1;
            this.radioButtonPlanePlotter.Text = "PlanePlotter";
            this.radioButtonPlanePlotter.UseVisualStyleBackColor = true;
            this.radioButtonPlanePlotter.CheckedChanged += new System.EventHandler(this.radioButtonPlanePlotter_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(916, 578);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 26);
            this.button3.TabIndex = 8;
            this.button3.Text = "Record";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radioButton10);
            this.panel5.Controls.Add(this.radioButton11);
            this.panel5.Location = new System.Drawing.Point(1000, 578);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(110, 26);
            this.panel5.TabIndex = 9;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Location = new System.Drawing.Point(4, 4);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(42, 17);
            this.radioButton10.TabIndex = 0;
            this.radioButton10.Text = "csv";
            this.radioButton10.UseVisualStyleBackColor = true;
            this.radioButton10.CheckedChanged += new System.EventHandler(this.radioButton10_CheckedChanged);
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Checked = true;
            this.radioButton11.Location = new System.Drawing.Point(56, 4);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(42, 17);
            this.radioButton11.TabIndex = 1;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = "sql";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // selectDbFileBut
            // 
            this.selectDbFileBut.Location = new System.Drawing.Point(1114, 578);
            this.selectDbFileBut.Name = "selectDbFileBut";
            this.selectDbFileBut.Size = new System.Drawing.Size(122, 26);
            this.selectDbFileBut.TabIndex = 10;
            this.selectDbFileBut.Text = "Replay recording";
            this.selectDbFileBut.UseVisualStyleBackColor = true;
            this.selectDbFileBut.Click += new System.EventHandler(this.selectDbFileBut_Click);
            // 
            // textBox28
            // 
            this.textBox28.Location = new System.Drawing.Point(916, 612);
            this.textBox28.Name = "textBox28";
            this.textBox28.ReadOnly = true;
            this.textBox28.Size = new System.Drawing.Size(320, 20);
            this.textBox28.TabIndex = 11;
            // 
            // textBox31
            // 
            this.textBox31.Location = new System.Drawing.Point(916, 638);
            this.textBox31.Name = "textBox31";
            this.textBox31.ReadOnly = true;
            this.textBox31.Size = new System.Drawing.Size(320, 20);
            this.textBox31.TabIndex = 12;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(916, 671);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(82, 13);
            this.label24.TabIndex = 13;
            this.label24.Text = "Frequency MHz";
            // 
            // dopFreqBox
            // 
            this.dopFreqBox.Location = new System.Drawing.Point(1012, 668);
            this.dopFreqBox.Name = "dopFreqBox";
            this.dopFreqBox.Size = new System.Drawing.Size(80, 20);
            this.dopFreqBox.TabIndex = 14;
            this.dopFreqBox.Text = "144.300";
            // 
            // dopOnBut
            // 
            this.dopOnBut.Location = new System.Drawing.Point(916, 694);
            this.dopOnBut.Name = "dopOnBut";
            this.dopOnBut.Size = new System.Drawing.Size(110, 26);
            this.dopOnBut.TabIndex = 15;
            this.dopOnBut.Text = "Rig Doppler";
            this.dopOnBut.UseVisualStyleBackColor = true;
            this.dopOnBut.Click += new System.EventHandler(this.dopOnBut_Click);
            // 
            // useCurrBut
            // 
            this.useCurrBut.Location = new System.Drawing.Point(1032, 694);
            this.useCurrBut.Name = "useCurrBut";
            this.useCurrBut.Size = new System.Drawing.Size(120, 26);
            this.useCurrBut.TabIndex = 16;
            this.useCurrBut.Text = "Use current freq";
            this.useCurrBut.UseVisualStyleBackColor = true;
            this.useCurrBut.Click += new System.EventHandler(this.useCurrBut_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(1244, 606);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(104, 26);
            this.button6.TabIndex = 17;
            this.button6.Text = "Alert 2";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(1356, 606);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(104, 26);
            this.button8.TabIndex = 18;
            this.button8.Text = "Skew lines";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(1468, 606);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(104, 26);
            this.button9.TabIndex = 19;
            this.button9.Text = "Key capture";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click_1);
            // 
            // Check1a
            // 
            this.Check1a.AutoSize = true;
            this.Check1a.Location = new System.Drawing.Point(1244, 640);
            this.Check1a.Name = "Check1a";
            this.Check1a.Size = new System.Drawing.Size(102, 17);
            this.Check1a.TabIndex = 20;
            this.Check1a.Text = "Mouse control";
            this.Check1a.UseVisualStyleBackColor = true;
            this.Check1a.CheckedChanged += new System.EventHandler(this.Check1a_CheckedChanged);
            // 
            // checkBox100
            // 
            this.checkBox100.AutoSize = true;
            this.checkBox100.Location = new System.Drawing.Point(1400, 640);
            this.checkBox100.Name = "checkBox100";
            this.checkBox100.Size = new System.Drawing.Size(90, 17);
            this.checkBox100.TabIndex = 21;
            this.checkBox100.Text = "Auto center";
            this.checkBox100.UseVisualStyleBackColor = true;
            this.checkBox100.CheckedChanged += new System.EventHandler(this.checkBox100_CheckedChanged);
            // 
            // manParamBox
            // 
            this.manParamBox.AutoSize = true;
            this.manParamBox.Location = new System.Drawing.Point(1244, 664);
            this.manParamBox.Name = "manParamBox";
            this.manParamBox.Size = new System.Drawing.Size(126, 17);
            this.manParamBox.TabIndex = 22;
            this.manParamBox.Text = "Manual parameters";
            this.manParamBox.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(1400, 664);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(54, 17);
            this.checkBox3.TabIndex = 23;
            this.checkBox3.Text = "Tropo";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(1244, 699);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(28, 13);
            this.label25.TabIndex = 24;
            this.label25.Text = "Zoom";
            // 
            // buttonZoomDown
            // 
            this.buttonZoomDown.Location = new System.Drawing.Point(1282, 694);
            this.buttonZoomDown.Name = "buttonZoomDown";
            this.buttonZoomDown.Size = new System.Drawing.Size(28, 26);
            this.buttonZoomDown.TabIndex = 25;
            this.buttonZoomDown.Text = "-";
            this.buttonZoomDown.UseVisualStyleBackColor = true;
            this.buttonZoomDown.Click += new System.EventHandler(this.buttonZoomDown_Click_1);
            // 
            // textBoxZoomCurrent
            // 
            this.textBoxZoomCurrent.Location = new System.Drawing.Point(1314, 697);
            this.textBoxZoomCurrent.Name = "textBoxZoomCurrent";
            this.textBoxZoomCurrent.ReadOnly = true;
            this.textBoxZoomCurrent.Size = new System.Drawing.Size(44, 20);
            this.textBoxZoomCurrent.TabIndex = 26;
            // 
            // buttonZoomUp
            // 
            this.buttonZoomUp.Location = new System.Drawing.Point(1362, 694);
            this.buttonZoomUp.Name = "buttonZoomUp";
            this.buttonZoomUp.Size = new System.Drawing.Size(28, 26);
            this.buttonZoomUp.TabIndex = 27;
            this.buttonZoomUp.Text = "+";
            this.buttonZoomUp.UseVisualStyleBackColor = true;
            this.buttonZoomUp.Click += new System.EventHandler(this.buttonZoomUp_Click_1);
            // 
            // trackBar1
            // 
            this.trackBar1.LargeChange = 100;
            this.trackBar1.Location = new System.Drawing.Point(1396, 692);
            this.trackBar1.Maximum = 2000;
            this.trackBar1.Minimum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(176, 45);
            this.trackBar1.SmallChange = 100;
            this.trackBar1.TabIndex = 28;
            this.trackBar1.TickFrequency = 100;
            this.trackBar1.Value = 100;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(1244, 742);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            this.textBox1.TabIndex = 29;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(1244, 768);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(328, 20);
            this.textBox2.TabIndex = 30;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(1244, 797);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(106, 13);
            this.label27.TabIndex = 31;
            this.label27.Text = "Ground altitude m";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(1356, 794);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(80, 20);
            this.textBox4.TabIndex = 32;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1244, 823);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Spare";
            // 
            // Text39
            // 
            this.Text39.Location = new System.Drawing.Point(1356, 820);
            this.Text39.Name = "Text39";
            this.Text39.ReadOnly = true;
            this.Text39.Size = new System.Drawing.Size(80, 20);
            this.Text39.TabIndex = 34;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.WorkerSupportsCancellation = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.WorkerReportsProgress = true;
            this.backgroundWorker3.WorkerSupportsCancellation = true;
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker3_ProgressChanged);
            this.backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            // 
            // backgroundWorker4
            // 
            this.backgroundWorker4.WorkerReportsProgress = true;
            this.backgroundWorker4.WorkerSupportsCancellation = true;
            this.backgroundWorker4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker4_DoWork);
            this.backgroundWorker4.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker4_ProgressChanged);
            this.backgroundWorker4.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker4_RunWorkerCompleted);
            // 
            // backgroundWorker5
            // 
            this.backgroundWorker5.WorkerReportsProgress = true;
            this.backgroundWorker5.WorkerSupportsCancellation = true;
            this.backgroundWorker5.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker5_DoWork);
            this.backgroundWorker5.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker5_ProgressChanged);
            this.backgroundWorker5.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker5_RunWorkerCompleted);
            // 
            // backgroundWorker6
            // 
            this.backgroundWorker6.WorkerReportsProgress = true;
            this.backgroundWorker6.WorkerSupportsCancellation = true;
            this.backgroundWorker6.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker6_DoWork);
            this.backgroundWorker6.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker6_ProgressChanged);
            this.backgroundWorker6.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker6_RunWorkerCompleted);
            // 
            // backgroundWorker7
            // 
            this.backgroundWorker7.WorkerReportsProgress = true;
            this.backgroundWorker7.WorkerSupportsCancellation = true;
            this.backgroundWorker7.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker7_DoWork);
            this.backgroundWorker7.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker7_ProgressChanged);
            this.backgroundWorker7.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker7_RunWorkerCompleted);
            // 
            // flightWorker
            // 
            this.flightWorker.WorkerReportsProgress = true;
            this.flightWorker.WorkerSupportsCancellation = true;
            this.flightWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.flightWorker_DoWork);
            this.flightWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.flightWorker_ProgressChanged);
            this.flightWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.flightWorker_RunWorkerCompleted);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "SQLite recording (*.sqlite;*.db)|*.sqlite;*.db|All files (*.*)|*.*";
            // 
            // toolTip1
            // 
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1580, 960);
            this.Controls.Add(this.MainMap);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.dopGraph);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel10);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.selectDbFileBut);
            this.Controls.Add(this.textBox28);
            this.Controls.Add(this.textBox31);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.dopFreqBox);
            this.Controls.Add(this.dopOnBut);
            this.Controls.Add(this.useCurrBut);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.Check1a);
            this.Controls.Add(this.checkBox100);
            this.Controls.Add(this.manParamBox);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.buttonZoomDown);
            this.Controls.Add(this.textBoxZoomCurrent);
            this.Controls.Add(this.buttonZoomUp);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Text39);
            this.Name = "MainForm";
            this.Text = "Aircraft Scatter";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

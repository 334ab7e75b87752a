using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Demo.WindowsForms;
using GMap.NET;
using GMap.NET.WindowsForms;
using HamLibSharp;
using Xunit;
using static System.Math;

namespace DemoWindowsForms.Tests
{
    /// <summary>
    /// Selection, Ctrl+click and the clock tick on a known geometry at the equator: home (0, 10.12) at 100 m, DX (0, 10.92) at
    /// 300 m, an aircraft at (0.2, 10.52), 250 m/s heading south (180) towards the path midpoint.
    /// Near the equator a degree is a·π/180 km east and a(1-e²)·π/180 km north, so each box is
    /// checked against plane trigonometry in those kilometres.
    /// </summary>
    public class SelectionTests
    {
        const double A = 6378.137, KmE = A * PI / 180, KmN = A * (1 - 0.00669438) * PI / 180;
        const double KR2 = 2 * A * 4 / 3, Lambda = 299792458 / 144.3e6, Deg = 180 / PI;
        static readonly PointLatLng P = new PointLatLng(0.2, 10.52);

        // [distance km, azimuth, elevation (4/3 earth), east, north] of the aircraft at lat seen from a station at lon.
        static double[] View(double lat, double slon, double hKm)
        {
            double e = (P.Lng - slon) * KmE, n = lat * KmN, d = Sqrt(e * e + n * n);
            return new[] { d, (Atan2(e, n) * Deg + 360) % 360, Atan((hKm - d * d / KR2) / d) * Deg, e, n };
        }

        // Bistatic Doppler (Hz) of the southbound aircraft: speed along each line of sight over lambda.
        static double Doppler(double lat)
        {
            double[] h = View(lat, 10.12, 9.9), x = View(lat, 10.92, 9.7);
            return 250 * (Cos(h[2] / Deg) * h[4] / h[0] + Cos(x[2] / Deg) * x[4] / x[0]) / Lambda;
        }

        static TestForm Open()
        {
            TestForm form = TestForm.Open(s => { s.homelatman = 0; s.homelngman = 10.12; s.dxlatman = 0; s.dxlngman = 10.92; s.homealtman = 100; s.dxaltman = 300; s.homebackmastheight = 0; s.dxbackmastheight = 0; });
            form.Get<Timer>("displayclock").Stop(); // tests tick by hand
            form.Get<Timer>("displayclock2").Stop();
            return form;
        }

        // Terrain 100 m with a 600 m ridge along lat 0.1 west of lon 10.52 (crossed by the home profile only).
        static void Tile(TestForm form) =>
            TestForm.WriteTile(form.userFilePath, "N00E010", (row, column) => (short)(row == 1080 && column < 624 ? 600 : 100));

        // An aircraft arriving from the live download, as flightWorker reports it.
        static GMapMarkerImage2 Plane(TestForm form)
        {
            MainForm.DownloadOn = true;
            var f = new FlightRadarData { Id = 7, hex = "4CA123", fltno = "EIN12", registr = "EI-ABC", airtype = "A320", point = P, altitude = 10000, speed = 250, bearing = 180, RCS = 100, fltime = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() };
            form.Call("flightWorker_ProgressChanged", null, new ProgressChangedEventArgs(0, new List<FlightRadarData> { f }));
            return form.Get<Dictionary<int, GMapMarkerImage2>>("flightMarkers")[7];
        }

        // A left click on the map where the aircraft is (the map centred on it).
        static void Click(TestForm form, GMapMarkerImage2 m)
        {
            var map = form.Get<GMapControl>("MainMap");
            map.Zoom = 10;
            map.Position = m.Position;
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, map.Width / 2, map.Height / 2, 0) });
        }

        static void CtrlClick(TestForm form, string altitude, double lng = 10.52)
        {
            form.Box("Text19").Text = altitude;
            form.Box("Text23").Text = "180";
            form.Box("Text24").Text = "250";
            form.Box("rcsBox").Text = "100";
            form.Call("staticMouseClick", new PointLatLng(P.Lat, lng));
        }

        static void WaitProfiles(TestForm form) => Assert.True(TestForm.Pump(() =>
            !form.Get<BackgroundWorker>("backgroundWorker4").IsBusy && !form.Get<BackgroundWorker>("backgroundWorker5").IsBusy));

        static double Num(TestForm form, string box) => double.Parse(form.Box(box).Text, CultureInfo.InvariantCulture);
        static void Near(TestForm form, string box, double expected, double tol) => Assert.InRange(Num(form, box), expected - tol, expected + tol);

        // The boxes both clicks fill for the aircraft at P, 10000 m.
        static void Geometry(TestForm form)
        {
            double[] h = View(0.2, 10.12, 9.9), x = View(0.2, 10.92, 9.7);
            Near(form, "Text7", h[0], 0.06); Near(form, "Text9", h[1], 0.02); Near(form, "Text15", h[2], 0.02);
            Near(form, "Text8", x[0], 0.06); Near(form, "Text13", x[1], 0.02); Near(form, "Text26", x[2], 0.02);
            Near(form, "Text17a", 90 - h[1], 0.02); Near(form, "Text18a", x[1] - 270, 0.02); // skews off the 90°/270° path
            Near(form, "textBox3", h[4], 0.06); Near(form, "textBox11", h[4], 0.06);      // path and midpoint straight south
            TimeSpan t = TimeSpan.FromSeconds(h[4] / 0.25);
            Assert.Equal($"{(int)t.TotalMinutes:D2}:{t.Seconds:D2}", form.Box("textBox29").Text);
            Assert.Equal("JJ50ge", form.Box("Text32").Text); // lon 190.52 = J,5,g(0.52*12); lat 90.2 = J,0,e(0.2*24)
        }

        // Scatter angle (180° minus the angle at the aircraft between home and DX) and FSE.
        static double[] Scatter()
        {
            double[] h = View(0.2, 10.12, 9.9);
            double[] ah = { -h[3], -h[4], -9.9 }, ad = { 0.8 * KmE - h[3], -h[4], 0.2 - 9.9 };
            double dot = ah[0] * ad[0] + ah[1] * ad[1] + ah[2] * ad[2];
            double s = 180 - Acos(dot / Sqrt((ah[0] * ah[0] + ah[1] * ah[1] + ah[2] * ah[2]) * (ad[0] * ad[0] + ad[1] * ad[1] + ad[2] * ad[2]))) * Deg;
            return new[] { s, Max(0, 20 * Log10(90 / s) - 3) };
        }

        // Bistatic radar equation, 20 kW and 22.14 dBi at each end, RCS 100 m², 2500 Hz, NF 4.93 dB:
        // [path loss, SNR dB] (the same at both ends here).
        static double[] Levels()
        {
            double r1 = View(0.2, 10.12, 0)[0] * 1000, r2 = View(0.2, 10.92, 0)[0] * 1000;
            double loss = 30 * Log10(4 * PI) + 20 * Log10(r1) + 20 * Log10(r2) - 20 * Log10(Lambda) - 20;
            return new[] { loss, 73.0103 + 44.28 - loss - (-174 + 10 * Log10(2500) + 4.93) };
        }

        [Fact]
        public void AClickOnAnAircraftFillsTheBoxes()
        {
            TestForm form = Open();
            try
            {
                Tile(form);
                GMapMarkerImage2 m = Plane(form);
                Click(form, m);
                WaitProfiles(form);
                Assert.Equal("4CA123", form.Box("Text3").Text);
                Assert.Equal("EI-ABC", form.Box("Text17").Text);
                Geometry(form);
                double ahead = 0.2 - 0.25 / KmN; // Doppler is shown for one second ahead
                Near(form, "homeDop", Doppler(ahead), 0.1);
                Near(form, "dopChangeBox", Doppler(ahead) - Doppler(0.2), 0.01);
                double dh = View(0.2, 10.12, 0)[0] / 2, dx = View(0.2, 10.92, 0)[0];
                Near(form, "textBox25", ((0.6 - 0.1) / dh - dh / KR2) * Deg, 0.02); // home: the ridge halfway
                Near(form, "textBox26", ((0.1 - 0.3) / dx - dx / KR2) * Deg, 0.02); // DX: the far end of flat 100 m
                Near(form, "textBox23", Scatter()[0], 0.15);
                Near(form, "textBox24", Scatter()[1], 0.1);
                // The levels of the selected aircraft come with the path calculation (Calculate).
                form.Get<Button>("button2").PerformClick();
                Assert.True(TestForm.Pump(() => !form.Get<BackgroundWorker>("backgroundWorker2").IsBusy));
                Near(form, "Text15a", Levels()[1], 0.06);
                // An aircraft reporting no speed (on the ground): the time to the path as at 1 m/s.
                m.Speed = 0;
                Click(form, m);
                WaitProfiles(form);
                Assert.InRange(form.SecondsToPath(), View(0.2, 10.12, 0)[4] * 1000 - 60, View(0.2, 10.12, 0)[4] * 1000 + 60);
            }
            finally { MainForm.DownloadOn = false; form.Dispose(); }
        }

        [Fact]
        public void ACtrlClickOnAPointFillsTheBoxesAndLevels()
        {
            TestForm form = Open();
            try
            {
                Tile(form);
                CtrlClick(form, "10000");
                WaitProfiles(form);
                Geometry(form);
                Assert.Equal(P, form.Get<Dictionary<int, GMapMarkerImage2>>("flightMarkers")[-1000].Position);
                double[] l = Levels();
                Near(form, "Text14a", l[0], 0.06); Near(form, "Text15a", l[1], 0.06); Near(form, "Text16a", l[1], 0.06);
                Near(form, "Text15b", l[1] + Scatter()[1], 0.15);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void EachTickMovesThePlaneCountsDownGrowsTheGraphAndRetunesTheRig()
        {
            TestForm form = Open();
            try
            {
                GMapMarkerImage2 m = Plane(form);
                Rig rig = form.Get<Rig>("rig");
                rig.SetFrequency(144300000, 1 << 29); // the radio as the user tuned it
                form.Get<Button>("dopOnBut").PerformClick();
                Assert.Equal(Color.Red, form.Get<Button>("dopOnBut").BackColor);
                Click(form, m);
                TestForm.Pump(() => false, 1100);
                Action tick = () => { form.Call("displayclock_Tick", null, EventArgs.Empty); TestForm.Pump(() => false, 50); };
                tick(); tick();
                Assert.InRange(m.Position.Lat, 0.2 - 3 * 0.25 / KmN, 0.2 - 1.1 * 0.25 / KmN);
                Assert.Equal(10.52, m.Position.Lng, 4);
                TimeSpan left = TimeSpan.ParseExact(form.Box("textBox29").Text, @"mm\:ss", null);
                Assert.InRange(left.TotalSeconds, View(0.2, 10.12, 0)[4] / 0.25 - 3, View(0.2, 10.12, 0)[4] / 0.25 - 1);
                Assert.Equal(2, form.dopplerPt.Count);
                // The Doppler one second ahead of where the last quick calculation had the plane.
                double next = Doppler(m.Position.Lat - 0.25 / KmN) - 1, first = Doppler(0.2 - 0.25 / KmN) + 1;
                Assert.InRange(rig.GetFrequency(1 << 29) - 144300000, next, first);
                form.Get<Button>("useCurrBut").PerformClick();
                Assert.Equal(Color.Red, form.Get<Button>("useCurrBut").BackColor);
                tick();
                Assert.InRange(rig.GetFrequency(1 << 29) - 144300000, next - Doppler(0.2), first - Doppler(0.2)); // the change since the click
                WaitProfiles(form);
            }
            finally { MainForm.DownloadOn = false; form.Dispose(); }
        }

        [Fact]
        public void MouseControlManualAnglesAndTropoChangeTheResults()
        {
            TestForm form = Open();
            try
            {
                GMapMarkerImage2 m = Plane(form);
                form.Get<CheckBox>("Check1a").Checked = true;
                Click(form, m);
                form.Call("displayclock_Tick", null, EventArgs.Empty);
                Assert.Equal("", form.Box("Text7").Text);
                Assert.Empty(form.dopplerPt);
                Assert.Equal(P, m.Position);

                form.Get<CheckBox>("Check1a").Checked = false;
                form.Get<CheckBox>("manParamBox").Checked = true;
                form.Get<CheckBox>("checkBox3").Checked = true;
                form.Box("textBox25").Text = "0.5";
                form.Box("textBox26").Text = "0.7";
                Click(form, m);
                WaitProfiles(form);
                Assert.Equal("0.5", form.Box("textBox25").Text);
                Near(form, "textBox23", Scatter()[0], 0.15);
                Assert.Equal("***", form.Box("Text15b").Text);
                Assert.Equal("***", form.Box("Text16b").Text);
                Assert.Contains(",0.50,0.70,", Assert.Single(File.ReadAllLines(Path.Combine(form.userFilePath, "scatterparams.csv"))));
            }
            finally { MainForm.DownloadOn = false; form.Dispose(); }
        }

        [Fact]
        public void AMissingTileAndAPathBelowTheTakeOffAngle()
        {
            TestForm form = Open();
            try
            {
                // No tile: sea-level terrain. Home at 100 m peaks at d = sqrt(0.1·KR2); DX at 300 m at the far end.
                CtrlClick(form, "10000");
                WaitProfiles(form);
                double dx = View(0.2, 10.92, 0)[0];
                Near(form, "textBox25", -2 * Sqrt(0.1 / KR2) * Deg, 0.01);
                Near(form, "textBox26", (-0.3 / dx - dx / KR2) * Deg, 0.01);

                // West across lon 10: the missing N00E009 is sea level too, not the 1000 m north-east corner of N00E010.
                TestForm.WriteTile(form.userFilePath, "N00E010", (row, column) => (short)(row < 1000 && column > 1000 ? 1000 : 0));
                CtrlClick(form, "10000", 9.9);
                WaitProfiles(form);
                double h = form.GreatCircleDistVincenty(0, 10.12, 0.2, 9.9, 0, 0)[0];
                Near(form, "textBox25", (-0.1 / h - h / KR2) * Deg, 0.01);
                Near(form, "textBox26", -2 * Sqrt(0.3 / KR2) * Deg, 0.01);

                Tile(form);
                // A slow home profile (DX one done first) must still be the one the check uses.
                form.Get<BackgroundWorker>("backgroundWorker4").DoWork += (s, e) => System.Threading.Thread.Sleep(300);
                CtrlClick(form, "600"); // above the horizon, below the ridge seen from home
                WaitProfiles(form);
                Assert.Equal("****", form.Box("textBox23").Text);
                Assert.Equal("****", form.Box("textBox24").Text);
                Assert.Equal(Color.Red, form.Box("textBox25").BackColor);
                Assert.Equal(Color.Red, form.Box("Text15").BackColor);
                Assert.Equal(SystemColors.ControlLight, form.Box("Text26").BackColor);
            }
            finally { form.Dispose(); }
        }
    }
}

/*
 * Tests for the path calculation and terrain lookups. Tile writes an elevation tile into the user
 * folder, where each row has one height for every column. The tests then set the home and DX
 * fields, press the calculate button or the F3 hot key, wait for the named background workers, and
 * check the computed figures, the overlays, the terrain chart and the text boxes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class PathTests
    {
        /// <summary>
        /// Every column of a row gets the same height, so a tile varies only from north to south.
        /// </summary>
        private static void Tile(TestForm form, string name, Func<int, short> heightOfRow) =>
            TestForm.WriteTile(form.Get<string>("userFilePath"), name, (row, column) => heightOfRow(row));

        /// <summary>
        /// Asserts that all the named workers became idle while messages were pumped.
        /// </summary>
        private static void Wait(TestForm form, params string[] workers) =>
            Assert.True(TestForm.Pump(() => workers.All(w => !form.Get<BackgroundWorker>(w).IsBusy)));

        [Fact]
        public void CalculateSetsUpThePathItsTerrainProfileAndMidpointAltitude()
        {
            TestForm form = TestForm.Open();
            try
            {
                // flat sea level with a 1000 m ridge from 50.49 to 50.51 N, across the middle of the path
                Tile(form, "N50E001", row => (short)(row >= 588 && row <= 612 ? 1000 : 0));
                // Home is at 50.2, 1.2 and DX at 50.8, 1.8, both at altitude 0.
                foreach (var b in new[] { ("Text12", "50.2"), ("Text11", "1.2"), ("Text6", "50.8"), ("Text5", "1.8"), ("HomeAltBox", "0"), ("DXAltBox", "0") })
                    form.Box(b.Item1).Text = b.Item2;
                form.Get<Button>("button2").PerformClick();
                Wait(form, "backgroundWorker2", "backgroundWorker6");

                // These are the locator squares computed for home and DX.
                Assert.Equal("JO00oe JO00vt", form.Box("Text10").Text + " " + form.Box("Text4").Text);
                // The distance is about 79.163 km and the bearing 32.299°. The reverse heading,
                // 212.762°, is 180.463° more than the bearing, not exactly 180°.
                Assert.InRange(form.Get<double>("homedxdist"), 79.1626, 79.1628);
                Assert.InRange(form.Get<double>("homedxbearing"), 32.299, 32.2992);
                Assert.InRange(form.Get<double>("dxheading"), 212.762, 212.7622);
                Assert.InRange(form.Get<double>("midpointlat"), 50.5003, 50.5005);
                Assert.InRange(form.Get<double>("midpointlong"), 1.498, 1.4982);
                GMapRoute path = form.Get<GMapOverlay>("routes").Routes.Single();
                Assert.Equal(new[] { new PointLatLng(50.2, 1.2), new PointLatLng(50.8, 1.8) }, new[] { path.Points.First(), path.Points.Last() });
                // The four skew routes each carry points after the calculation.
                Assert.Equal(4, form.Get<GMapOverlay>("skewOverlay").Routes.Count(r => r.Points.Count > 0));
                // The circle polygons around the midpoint hold 360 points in total.
                Assert.Equal(360, form.Get<GMapOverlay>("midcircleOverlay").Polygons.Sum(p => p.Points.Count));

                Series terrain = form.Get<Chart>("chart1").Series[0];
                // The profile has 10000 samples. A peak of exactly 1000 shows the ridge was
                // sampled.
                Assert.Equal(10000, terrain.Points.Count);
                Assert.Equal(1000, terrain.Points.Max(p => p.YValues[0]));
                // take-off angles over the ridge's near edge (38.2 km from home, 38.3 km from DX) and the TSA
                Assert.Equal(new[] { "1.4", "1.37", "38.2", "38.3", "3.3", "1000" },
                    new[] { "textBox14", "textBox15", "textBox16", "textBox17", "textBox18", "MidAltBox" }.Select(b => form.Box(b).Text));

                // Along the ridge into the missing N50E002: that half is sea level, not the ridge of the tile before.
                foreach (var b in new[] { ("Text12", "50.5"), ("Text11", "1.5"), ("Text6", "50.5"), ("Text5", "2.5") })
                    form.Box(b.Item1).Text = b.Item2;
                // The new path runs along 50.5 N from 1.5 to 2.5 E, so its second half lies where
                // no tile was written.
                form.Get<Button>("button2").PerformClick();
                Wait(form, "backgroundWorker2", "backgroundWorker6");
                terrain = form.Get<Chart>("chart1").Series[0];
                // The first sample is on the ridge at 1000. The last is at 0.
                Assert.Equal(new double[] { 1000, 0 }, new[] { terrain.Points.First().YValues[0], terrain.Points.Last().YValues[0] });
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ANonNumberOrIdenticalGridsShowTheirMessageAndChangeNothing()
        {
            TestForm form = TestForm.Open();
            try
            {
                // The distance is saved so the test can show that the rejected clicks computed
                // nothing.
                double distance = form.Get<double>("homedxdist");
                string lat = form.Box("Text12").Text;
                // The text contains the letter l, so it does not parse as a number.
                form.Box("Text12").Text = "5l.5";
                Action click = () => form.Get<Button>("button2").PerformClick();
                // Exactly one dialog appears for the bad number, and it is closed with OK.
                Assert.Equal(new[] { "AircraftScatterSharp" }, TestForm.WithDialogs(click, f => f.DialogResult = DialogResult.OK));
                form.Box("Text12").Text = lat;
                // Unchecking both radio buttons makes home and DX come from their grid boxes.
                // Copying one grid into the other then makes them identical.
                form.Get<RadioButton>("radioButton5").Checked = false;
                form.Get<RadioButton>("radioButton6").Checked = false;
                form.Box("Text4").Text = form.Box("Text10").Text;
                Assert.Equal(new[] { "AircraftScatterSharp" }, TestForm.WithDialogs(click, f => f.DialogResult = DialogResult.OK));
                // The distance is unchanged, so neither rejected input replaced the earlier
                // result.
                Assert.Equal(distance, form.Get<double>("homedxdist"));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void F3ShowsTheTerrainHeightUnderTheMouseAndNAForAVoid()
        {
            // Key capture is on from the start, so the F3 hot key is handled.
            TestForm form = TestForm.Open(s => s.keyCapture = true);
            try
            {
                // Rows below 600 hold the void value -32768 and the rest hold 321. The expected
                // results show 50.25 reading 321 and 50.75 reading N/A.
                Tile(form, "N50E001", row => (short)(row < 600 ? -32768 : 321));
                // N51W001 covers 51–52 N and 1–0 W, so 51.5, -0.5 falls in this flat 77 m tile.
                Tile(form, "N51W001", row => 77);
                var map = form.Get<GMapControl>("MainMap");
                foreach (var c in new[] { (50.25, 1.5, "321"), (50.75, 1.5, "N/A"), (51.5, -0.5, "77") })
                {
                    var p = map.FromLatLngToLocal(new PointLatLng(c.Item1, c.Item2));
                    // The test feeds the pointer position at the target point before pressing F3.
                    form.MainMap_MouseMove(map, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                    form.HotKey(3);
                    // The F3 lookup runs on backgroundWorker3, so the test waits for it before
                    // reading textBox4.
                    Wait(form, "backgroundWorker3");
                    Assert.Equal(c.Item3, form.Box("textBox4").Text);
                }
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}

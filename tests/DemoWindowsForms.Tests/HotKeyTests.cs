/*
 * Drives the main window's hot keys through TestForm.HotKey, which sends a WM_HOTKEY message with
 * a given id. Each test checks what the ids change: home and DX positions, altitude look-ups, tool
 * tips, the Doppler plot length, the lookup and help windows, the second form's boxes and the
 * limit dialogs. Map positions reach the handlers through the static MainForm.form2text string,
 * which is set before each key. Every test opens its form through the local Open, which writes an
 * elevation tile and turns key capture on. Each test ends in Close, which clears the statics,
 * waits for workers 2, 3, 6 and 7 and deletes the temporary folder.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Demo.WindowsForms;
using Demo.WindowsForms.Properties;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class HotKeyTests
    {
        // Key capture on; an SRTM3 tile N50E001 whose height is its row number.
        private static TestForm Open(Action<Settings> settings = null) => TestForm.Open(s =>
        {
            // The height equals the tile row, and row 0 is the north edge at 51 degrees. So
            // latitude 50.5 falls on row (51 − 50.5) × 1200 = 600 and 50.25 on row 900: these are
            // the altitudes the tests expect.
            TestForm.WriteTile(s.userFilePath, "N50E001", (row, column) => (short)row);
            s.keyCapture = true;
            settings?.Invoke(s);
        });

        private static void Close(TestForm form)
        {
            // These statics outlive the form, so they are cleared here; otherwise the next test's
            // form would start with this one's map position and download flag.
            MainForm.form2text = null;
            MainForm.DownloadOn = false;
            // AirFrames and AirLines stay null until their keys open them, hence the null checks;
            // KeyCapHelp is disposed without one.
            form.AirFrames?.Dispose(); form.AirLines?.Dispose(); form.KeyCapHelp.Dispose();
            // Dialogs that a finishing worker raises are answered OK so the pump can reach idle;
            // the pump's result, false after its default 15 seconds, is ignored.
            TestForm.WithDialogs(() => TestForm.Pump(() => new[] { 2, 3, 6, 7 }.All(i => Idle(form, i))), f => f.DialogResult = DialogResult.OK);
            form.Dispose();
            // The folder is read back from the form's own userFilePath, which is the temporary
            // folder Open created for this test.
            Directory.Delete(form.Get<string>("userFilePath"), true);
        }

        private static bool Idle(TestForm form, int worker) => !form.Get<BackgroundWorker>("backgroundWorker" + worker).IsBusy;

        private static string[] Texts(TestForm form, params string[] boxes) => boxes.Select(b => form.Box(b).Text).ToArray();

        /// <summary>
        /// Sends one hot key and answers the dialog it opens. With no values it cancels; otherwise
        /// it fills the dialog's text boxes in the order Controls lists them and clicks the accept
        /// button.
        /// </summary>
        private static void Limit(TestForm form, int id, params string[] values) => TestForm.WithDialogs(() => form.HotKey(id), f =>
        {
            if (values.Length == 0) { f.DialogResult = DialogResult.Cancel; return; }
            var boxes = f.Controls.OfType<TextBox>().ToList();
            for (int i = 0; i < values.Length; i++) boxes[i].Text = values[i];
            ((Button)f.AcceptButton).PerformClick();
        });

        [Fact]
        public void F1AndF2MoveHomeAndDxToTheMapPositionWithItsAltitude()
        {
            TestForm form = Open();
            try
            {
                // form2text holds a map position in PointLatLng's text form; ids 1 and 2 read it
                // and move home and DX to it.
                MainForm.form2text = "{Lat=50.5, Lng=1.5}";
                form.HotKey(1);
                Assert.True(TestForm.Pump(() => Idle(form, 3)));
                MainForm.form2text = "{Lat=50.25, Lng=1.25}";
                form.HotKey(2);
                Assert.True(TestForm.Pump(() => Idle(form, 3)));
                // The grid squares follow from the positions. For 50.5, 1.5: longitude 181.5 gives
                // J, 0 and s (1.5 / (5/60) = 18); latitude 140.5 gives O, 0 and m (0.5 / (2.5/60)
                // = 12), so JO00sm. In the same way 50.25, 1.25 gives JO00pg.
                Assert.Equal(new[] { "50.5", "1.5", "JO00sm", "610", "50.25", "1.25", "JO00pg", "910" }, // 600/900 m + 10 m mast
                    Texts(form, "Text12", "Text11", "Text10", "HomeAltBox", "Text6", "Text5", "Text4", "DXAltBox"));
                // 0.25 degrees of latitude is about 27.8 km and 0.25 degrees of longitude at 50.4
                // degrees about 17.8 km, so sqrt(27.8² + 17.8²) ≈ 33 km.
                Assert.InRange(form.Get<double>("homedxdist"), 32.9, 33.1);
            }
            finally { Close(form); }
        }

        [Fact]
        public void F3AltF4F4AndMLookUpAltitudesAndLeaveTheStations()
        {
            TestForm form = Open();
            try
            {
                TextBox altitude = form.Box("textBox4");
                var dialogs = TestForm.WithDialogs(() =>
                {
                    form.HotKey(4); // nothing looked up yet
                    MainForm.form2text = "{Lat=50.5, Lng=1.5}";
                    form.HotKey(3);
                    TestForm.Pump(() => Idle(form, 3));
                    // Id 3 looks up the height under form2text: 600 from row 600 at latitude 50.5.
                    Assert.Equal("600", altitude.Text);
                    form.HotKey(4);
                    MainForm.form2text = "{Lat=50.25, Lng=1.25}";
                    // Id 0x15 does its look-up on worker 7; the pump waits for that worker and for
                    // 900 (row 900 at 50.25) to reach textBox4.
                    form.HotKey(0x15);
                    TestForm.Pump(() => Idle(form, 7) && altitude.Text == "900");
                }, f => f.DialogResult = DialogResult.OK);
                Assert.Equal(2, dialogs.Count);
                // Home keeps its starting latitude and altitude: these keys fill only textBox4,
                // unlike ids 1 and 2.
                Assert.Equal(new[] { "900", "51.5", "30" }, Texts(form, "textBox4", "Text12", "HomeAltBox"));

                GMapControl map = form.Get<GMapControl>("MainMap");
                // Pixel of the point 50.5, 1.5, where the tile height is 600.
                System.Drawing.Point at = map.FromLatLngToLocal(new PointLatLng(50.5, 1.5));
                // Id 0x13 is pressed once per pass. The first move, at the point itself, is read
                // with mouse elevation on. The second move is 40 pixels lower with mouse elevation
                // off, so the box must keep the first reading.
                foreach (int y in new[] { at.Y, at.Y + 40 })
                {
                    form.HotKey(0x13); // on, then off
                    form.Call("MainMap_MouseMove", map, new MouseEventArgs(MouseButtons.None, 0, at.X, y, 0));
                    Assert.True(TestForm.Pump(() => Idle(form, 3)));
                    // A range rather than exactly 600, since the pixel rounds the position.
                    Assert.InRange(int.Parse(altitude.Text), 560, 640);
                }
            }
            finally { Close(form); }
        }

        [Fact]
        public void F6F5TurnToolTipsOffAndOnAndDKeepsTheLongDopplerPlot()
        {
            TestForm form = Open();
            try
            {
                // The main window's tool tip and those of secondForm and formB; ids 6 and 5 must
                // switch all three.
                ToolTip[] tips = { form.Get<ToolTip>("toolTip1"), form.secondForm.toolTip1, form.formB.toolTip1 };
                form.HotKey(6);
                Assert.All(tips, t => Assert.False(t.Active));
                form.HotKey(5);
                Assert.All(tips, t => Assert.True(t.Active));

                form.Box("Text19").Text = form.Box("Text23").Text = form.Box("Text24").Text = "100";
                var plot = form.Get<ICollection>("dopplerPt");
                // Of the 95 points drawn before id 0x14, only 90 are kept. After the key, ten more
                // points bring the plot to 100, so it no longer stops at 90.
                for (int i = 0; i < 95; i++) form.Call("drawEstimatedDoppler", (double)i, 1.0);
                Assert.Equal(90, plot.Count);
                form.HotKey(0x14);
                for (int i = 95; i < 105; i++) form.Call("drawEstimatedDoppler", (double)i, 1.0);
                Assert.Equal(100, plot.Count);
            }
            finally { Close(form); }
        }

        [Fact]
        public void F7F8AndF9OpenTheLookupAndHelpWindowsOnce()
        {
            // Stored credentials that the airframe window must receive in userBox and passBox.
            TestForm form = Open(s => { s.airFrameUser = "me"; s.airFramePass = "pw"; });
            try
            {
                // With Text3 empty, id 7 opens no window.
                form.HotKey(7); // no aircraft selected
                Assert.Null(form.AirFrames);
                form.Box("Text3").Text = "4CA1B2";
                form.Box("Text17").Text = "EI123";
                form.HotKey(7);
                Form4 frames = form.AirFrames;
                form.Box("Text3").Text = "400ABC";
                // Pressing 7 again and 9 twice must reuse the open windows: AirFrames stays the
                // same object and only one Form6 exists.
                foreach (int id in new[] { 7, 8, 9, 9 }) form.HotKey(id);
                Assert.Same(frames, form.AirFrames);
                // The airframe window that was already open shows the new hex 400ABC, so a
                // repeated press updates it.
                Assert.Equal(new[] { "400ABC", "me", "pw", "EI123" }, new[] { frames.textBox1, frames.userBox, frames.passBox, form.AirLines.textBox1 }.Select(b => b.Text));
                Assert.True(frames.Visible && form.AirLines.Visible && form.KeyCapHelp.Visible);
                Assert.Single(Application.OpenForms.OfType<Form6>());
            }
            finally { Close(form); }
        }

        [Fact]
        public void HomeArrowInsertAndDeleteFillForm2sBoxes()
        {
            TestForm form = Open();
            try
            {
                // Each id is fed latitude 40+i and longitude i. The expected texts show that 0x0C,
                // 0x0A and 0x0B fill a pair of boxes. Ids 0x0D and 0x0E write only a latitude, and
                // 0x0F and 0x10 only a longitude.
                int[] ids = { 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x0A, 0x0B };
                for (int i = 0; i < ids.Length; i++)
                {
                    MainForm.form2text = "{Lat=" + (40 + i) + ", Lng=" + i + "}";
                    form.HotKey(ids[i]);
                }
                Form2 f = form.secondForm;
                Assert.Equal(new[] { "40", "0", "41", "42", "3", "4", "45", "5", "46", "6" },
                    new[] { f.textBox5, f.textBox6, f.textBox7, f.textBox9, f.textBox8, f.textBox10, f.textBox15, f.textBox17, f.textBox16, f.textBox18 }.Select(b => b.Text));
                // the map-positions window is open from the start, owned by the main window
                Assert.True(f.Visible && Application.OpenForms.Cast<Form>().Contains(f));
                // The window is owned by the main window, so it closes and minimises with it.
                Assert.Same(form, f.Owner);
            }
            finally { Close(form); }
        }

        [Fact]
        public void AREDialogsSaveTheLimitAndRemoveMarkersUnderItOnOk()
        {
            TestForm form = Open();
            // Close sets DownloadOn back to false for later tests.
            MainForm.DownloadOn = true;
            try
            {
                // Four planes given as (lat, lng, altitude, RCS) and numbered 1 to 4. Plane 1 is
                // low at 3000, plane 2 has RCS 5, plane 3 lies far away at 44, 12, and plane 4
                // passes every limit.
                var planes = new[] { (50.2, 1.1, 3000, 40), (50.2, 1.0, 9000, 5), (44.0, 12.0, 9000, 40), (50.0, 1.2, 9000, 40) }.Select((p, i) => new FlightRadarData
                    { Id = i + 1, fltime = "0", point = new PointLatLng(p.Item1, p.Item2), altitude = p.Item3, RCS = p.Item4 }).ToList();
                form.Call("flightWorker_ProgressChanged", null, new ProgressChangedEventArgs(0, planes));
                var markers = form.Get<GMapOverlay>("markersOverlay").Markers;
                string State() => string.Join(",", markers.Select(m => m.Tag)) + ";" + form.Box("textBox28").Text + ";" + form.Box("textBox31").Text;
                string start = State();
                // Cancelling each of the three dialogs must change neither the markers nor the
                // limit texts.
                foreach (int id in new[] { 0x11, 0x12, 0x16 }) Limit(form, id);
                Assert.Equal(start, State());
                Limit(form, 0x11, "5000");
                // A minimum altitude of 5000 removes only plane 1, at 3000.
                Assert.Equal("2,3,4;Min Alt 5000  | Min RCS 0;Min H El -90  | Min DX El -90", State());
                Limit(form, 0x12, "10");
                // Dialog 0x16 has two boxes: the minimum home and DX elevations.
                Limit(form, 0x16, "0", "-1");
                // RCS 10 removes plane 2 (RCS 5), and a minimum home elevation of 0 removes the
                // distant plane 3, which leaves plane 4.
                Assert.Equal("4;Min Alt 5000  | Min RCS 10;Min H El 0  | Min DX El -1", State());
                Settings d = Settings.Default;
                // OK also stores the four limits in the settings.
                Assert.Equal(new[] { 5000.0, 10, 0, -1 }, new[] { d.minAlt, d.minRCS, d.minHomeEl, d.minDXEl });
            }
            finally { Close(form); }
        }

        [Fact]
        public void WithKeyCaptureTurnedOffNoKeyChangesAnything()
        {
            TestForm form = Open();
            try
            {
                // button9 turns off the key capture that Open turned on; after that, every hot key
                // must leave State unchanged.
                form.Get<Button>("button9").PerformClick();
                MainForm.form2text = "{Lat=50.5, Lng=1.5}";
                form.Box("Text3").Text = form.Box("Text17").Text = "X1";
                // altposition is given a value, so a key that read it would have something to
                // change.
                form.Set("altposition", new PPLib.GeoElevation.Model.AltitudeProfile(new PointLatLng(50.5, 1.5), 0, 600));
                string State() => string.Join("|", Texts(form, "Text12", "Text6", "HomeAltBox", "DXAltBox", "textBox4", "textBox28", "textBox31")
                    .Concat(form.secondForm.Controls.OfType<TextBox>().Select(b => b.Text))) + form.Get<ToolTip>("toolTip1").Active + form.Get<bool>("mouseelev") + form.Get<bool>("longDop");
                string before = State();
                // Every id from 1 to 0x16 is pressed, and none may open a dialog.
                Assert.Empty(TestForm.WithDialogs(() => { for (int id = 1; id <= 0x16; id++) form.HotKey(id); }, f => f.DialogResult = DialogResult.OK));
                Assert.True(Idle(form, 3) && Idle(form, 7));
                Assert.Equal(before, State());
                Assert.True(form.AirFrames == null && form.AirLines == null && !form.KeyCapHelp.Visible);
            }
            finally { Close(form); }
        }
    }
}

/*
 * Tests for recording live aircraft data and replaying it. Fetch optionally ticks the record timer
 * handler, then delivers a list of planes as a flight worker progress report. Recording starts and
 * stops with button3. The tests check which fetches reach the CSV and SQLite files, that a replay
 * loads the same rows, and that clicking a replayed aircraft fills the detail boxes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Demo.WindowsForms;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class RecordingTests
    {
        private const long T0 = 1767268800; // 2026-01-01 12:00:00 UTC

        /// <summary>
        /// Each field is derived from the id, so rows can be told apart. Plane 2 is the only one
        /// marked local, and the apostrophe in fltno must survive both formats unchanged.
        /// </summary>
        private static FlightRadarData Plane(int id, double lat, double lng, long t) => new FlightRadarData
        {
            Id = id, hex = "H" + id, fltno = "O'K" + id, registr = "G-" + id, fltime = t.ToString(), point = new PointLatLng(lat, lng),
            altitude = 9000 + id, speed = 220, bearing = 90, vertsp = 1.5, airtype = "A320", squawk = "7000", RCS = 20 + id, local = id == 2
        };

        /// <summary>
        /// The row is formatted in invariant culture, in the CSV's column order, so replayed
        /// records compare directly with the expected file lines.
        /// </summary>
        private static string Row(FlightRadarData f) => FormattableString.Invariant(
            $"{f.hex},{f.fltno},{f.registr},{f.fltime},{f.point.Lat},{f.point.Lng},{f.altitude},{f.speed},{f.bearing},{f.vertsp},{f.airtype},{f.squawk},{f.RCS},{(f.local ? 1 : 0)}");

        // A flight worker fetch, after a record timer tick if tick.
        private static void Fetch(TestForm form, bool tick, params FlightRadarData[] planes)
        {
            // write_planedata is the record timer's handler, called by name.
            if (tick) form.Call("write_planedata", null, EventArgs.Empty);
            // The planes arrive as the UserState of a progress report, as a flight worker fetch
            // would deliver them.
            form.Call("flightWorker_ProgressChanged", null, new ProgressChangedEventArgs(0, planes.ToList()));
        }

        private static string[] Files(TestForm form, string pattern) => Directory.GetFiles(form.Get<string>("userFilePath"), pattern);

        [Fact]
        public void ARecordOfTwoFetchesHoldsItsRowsInEachFormatAndItsReplaySelectsARecordedAircraft()
        {
            TestForm form = TestForm.Open(s => s.openSkyUrl = "http://127.0.0.1:9/");
            try
            {
                // Stopping _timewatch leaves the explicit calls in Fetch as the only timer ticks.
                form.Get<System.Timers.Timer>("_timewatch").Stop();
                form.Get<RadioButton>("radioButtonFlight").Checked = true;
                form.Get<Button>("button3").PerformClick();
                // Each format gets two fetches with a tick before each one.
                foreach (string format in new[] { "radioButton10", "radioButton11" })
                {
                    form.Get<RadioButton>(format).Checked = true;
                    Fetch(form, true, Plane(1, 50.0, 0.0, T0), Plane(2, 49.0, 2.0, T0));
                    Fetch(form, true, Plane(1, 50.8, 0.0, T0 + 10), Plane(2, 49.8, 2.0, T0 + 10));
                }
                // Times are written as UTC yyyyMMddHHmmss: T0 becomes 20260101120000 and T0 + 10
                // becomes 20260101120010. Latitude 50.0 is written as 50.
                string[] expected =
                {
                    "H1,O'K1,G-1,20260101120000,50,0,9001,220,90,1.5,A320,7000,21,0", "H2,O'K2,G-2,20260101120000,49,2,9002,220,90,1.5,A320,7000,22,1",
                    "H1,O'K1,G-1,20260101120010,50.8,0,9001,220,90,1.5,A320,7000,21,0", "H2,O'K2,G-2,20260101120010,49.8,2,9002,220,90,1.5,A320,7000,22,1",
                };
                // All four rows end up in a single CSV file.
                Assert.Equal(expected, File.ReadAllLines(Files(form, "planes*.csv").Single()));

                var dialog = form.Get<OpenFileDialog>("openFileDialog1");
                // The file name is set before the button is pressed. WithDialogs then accepts the
                // dialog that opens.
                dialog.FileName = Files(form, "planes*.sqlite").Single();
                TestForm.WithDialogs(() => form.Get<Button>("selectDbFileBut").PerformClick(), f => ((Button)f.AcceptButton).PerformClick());
                Assert.Equal(expected, form.dataflights.Select(Row));
                GMapControl map = form.Get<GMapControl>("MainMap");
                GMapOverlay replay = form.Get<GMapOverlay>("dataplaneOverlay");
                Assert.Contains(replay, map.Overlays);
                // There is one replay marker for each of the four recorded rows.
                Assert.Equal(4, replay.Markers.Count);
                Assert.Empty(form.Get<GMapOverlay>("markersOverlay").Markers); // live mode ended

                // A click on the recorded H2 of the first fetch.
                System.Drawing.Point at = map.FromLatLngToLocal(new PointLatLng(49.0, 2.0));
                // Invoking the protected OnMouseClick raises MouseClick at the recorded H2's first
                // position.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
                // The altitude shows two decimals, the time is shown in UTC, and 22 is plane 2's
                // RCS.
                Assert.Equal(new[] { "H2", "O'K2", "G-2", "A320", "9002.00", "01/01/2026 12:00:00 UTC", "22" },
                    new[] { "Text3", "Text17", "textBox9", "textBox12", "Text19", "Text25", "rcsBox" }.Select(b => form.Box(b).Text));
                // The time to the path is its distance at the recorded 220 m/s, in minutes and seconds.
                Assert.InRange(form.SecondsToPath(), double.Parse(form.Box("textBox3").Text) / 0.22 - 1.5, double.Parse(form.Box("textBox3").Text) / 0.22 + 1.5);
                // The click starts backgroundWorker4 and backgroundWorker5, and the test waits for
                // both before disposing the form.
                Assert.True(TestForm.Pump(() => !form.Get<BackgroundWorker>("backgroundWorker4").IsBusy && !form.Get<BackgroundWorker>("backgroundWorker5").IsBusy));
            }
            finally
            {
                // DownloadOn is static, so it is reset here to keep it off for later tests.
                MainForm.DownloadOn = false;
                form.Dispose();
            }
        }

        [Fact]
        public void AFetchIsRecordedOnlyOnceATimerTickWhileRecordIsOn()
        {
            TestForm form = TestForm.Open();
            MainForm.DownloadOn = true;
            try
            {
                form.Get<System.Timers.Timer>("_timewatch").Stop();
                form.Get<RadioButton>("radioButton10").Checked = true;
                form.Get<Button>("button3").PerformClick();
                // This tick comes while recording, so the T0 row is written.
                Fetch(form, true, Plane(1, 50.0, 0.0, T0));
                // There is no tick, so the T0 + 5 fetch is not written.
                Fetch(form, false, Plane(1, 50.1, 0.0, T0 + 5));
                Fetch(form, true, Plane(1, 50.2, 0.0, T0 + 10));
                // Pressing button3 again stops recording, so the ticked T0 + 20 fetch after it is
                // not written.
                form.Get<Button>("button3").PerformClick();
                Fetch(form, true, Plane(1, 50.3, 0.0, T0 + 20));
                Assert.Equal(new[] { "20260101120000", "20260101120010" }, File.ReadAllLines(Files(form, "planes*.csv").Single()).Select(l => l.Split(',')[3]));
            }
            finally
            {
                MainForm.DownloadOn = false;
                form.Dispose();
            }
        }
    }
}

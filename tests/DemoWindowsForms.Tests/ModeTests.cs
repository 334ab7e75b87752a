/*
 * Tests for three modes the user toggles: centring the map on the calculated path, swapping in a
 * saved home position, and key capture for hot keys. Each test also reloads Settings.Default, so a
 * check passes only if the form's handler stored the change. Calculate and Idle press the
 * calculate button and then wait for its two background workers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Demo.WindowsForms.Properties;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Pumps messages until backgroundWorker2 and backgroundWorker6 are both idle, so later
        /// asserts see the finished results.
        /// </summary>
        private static void Idle(TestForm f) => TestForm.Pump(() => !f.Get<BackgroundWorker>("backgroundWorker2").IsBusy && !f.Get<BackgroundWorker>("backgroundWorker6").IsBusy);

        private static void Calculate(TestForm form)
        {
            form.Get<Button>("button2").PerformClick();
            Idle(form);
        }

        [Fact]
        public void AutocenterCentresTheMapOnThePathAndIsSaved()
        {
            TestForm form = TestForm.Open();
            try
            {
                GMapControl map = form.Get<GMapControl>("MainMap");
                CheckBox autocenter = form.Get<CheckBox>("checkBox100");
                autocenter.Checked = true;
                // Reload rereads the stored settings, so this check passes only if the checkbox
                // handler saved autocenter.
                Settings.Default.Reload();
                Assert.True(Settings.Default.autocenter);
                Calculate(form);
                // With autocenter on, the finished calculation moves the map centre to the form's
                // midposit.
                Assert.Equal(form.Get<PointLatLng>("midposit"), map.Position);

                autocenter.Checked = false;
                Settings.Default.Reload();
                Assert.False(Settings.Default.autocenter);
                // The test moves the map away first. With autocenter off, it must still be here
                // after the calculation.
                map.Position = new PointLatLng(10, 10);
                Calculate(form);
                Assert.Equal(new PointLatLng(10, 10), map.Position);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void SavedHomeSwapsInAndOutOnlyForALatLongHome()
        {
            TestForm form = TestForm.Open(s =>
            {
                // The manual home is at 52, 1 with altitude 20. The saved home is at 40, -3 with
                // altitude 100 and mast height 10.
                s.homeLatLong = true; s.homelatman = 52; s.homelngman = 1; s.homealtman = 20;
                s.homebacklat = 40; s.homebacklong = -3; s.homebackalt = 100; s.homebackmastheight = 10;
            });
            try
            {
                CheckBox saved = form.Get<CheckBox>("checkBox2");
                void Home(string lat, string lng, string alt)
                {
                    Assert.Equal(new[] { lat, lng, alt }, new[] { form.Box("Text12").Text, form.Box("Text11").Text, form.Box("HomeAltBox").Text });
                    Assert.Equal(double.Parse(lat), form.Get<double>("homelat"));
                }

                saved.Checked = true;
                // The altitude box shows 110, which is 100 + 10 with the mast height added. Later
                // the manual home shows 30, which is 20 + 10.
                Home("40", "-3", "110");
                Calculate(form);
                // After the calculation, the first marker in the objects overlay sits at the saved
                // home.
                Assert.Equal(new PointLatLng(40, -3), form.Get<GMapOverlay>("objects").Markers[0].Position);
                saved.Checked = false;
                Home("52", "1", "30");

                form.Get<RadioButton>("radioButton5").Checked = false; // home from its grid: only the flag changes
                saved.Checked = true;
                Home("52", "1", "30");
                // Only usesavedhome changes: the text boxes still hold the manual home.
                Assert.True(form.Get<bool>("usesavedhome"));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void KeyCaptureLetsHotKeysTakeThePointerPositionAndIsSaved()
        {
            TestForm form = TestForm.Open(s => s.homeLatLong = true);
            try
            {
                GMapControl map = form.Get<GMapControl>("MainMap");
                // The target point lies a quarter of the way across the map and a third of the way
                // down, converted to latitude and longitude.
                PointLatLng point = map.FromLocalToLatLng(map.Width / 4, map.Height / 3);
                // Invoking the protected OnMouseMove raises MouseMove, so the form's handler
                // records the pointer position.
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(map, new object[] { new MouseEventArgs(MouseButtons.None, 0, map.Width / 4, map.Height / 3, 0) });
                Assert.Equal(point.ToString(), form.Box("textBox2").Text); // the position readout
                string lat = form.Box("Text12").Text;
                form.HotKey(1); // F1 (pointer position to home) is ignored without key capture
                Assert.Equal(lat, form.Box("Text12").Text);

                Button button9 = form.Get<Button>("button9");
                // button9 toggles key capture and turns red while it is on.
                button9.PerformClick();
                Assert.Equal(Color.Red, button9.BackColor);
                Settings.Default.Reload();
                Assert.True(Settings.Default.keyCapture);
                form.HotKey(1);
                // The test waits for the workers before reading the home latitude the hot key
                // filled in.
                Idle(form);
                // The home latitude must match the pointer latitude to 9 decimal places.
                Assert.Equal(point.Lat, double.Parse(form.Box("Text12").Text), 9);

                button9.PerformClick();
                Assert.Equal(SystemColors.Control, button9.BackColor);
                Settings.Default.Reload();
                Assert.False(Settings.Default.keyCapture);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}

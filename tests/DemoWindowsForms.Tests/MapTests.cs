/*
 * Tests that open the demo's main form through TestForm, drive its zoom buttons, track bar and
 * grid toggle, and check the map, the zoom readout, the bounds fields and the overlays. Each test
 * reads the form's named members with form.Get, and disposes the form in a finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class MapTests
    {
        [Fact]
        public void ZoomButtonsAndTrackBarSetZoomBoxAndTheBoundsStuffFiltersBy()
        {
            // The setting starts the map at zoom 6, so before the first click the bar stands at
            // 600.
            TestForm form = TestForm.Open(s => s.mapZoom = 6);
            try
            {
                GMapControl map = form.Get<GMapControl>("MainMap");
                TrackBar bar = form.Get<TrackBar>("trackBar1");
                // Span is the longitude width of the bounds the form keeps in minlon and maxlon.
                // The asserts below expect it to halve for each zoom step.
                double Span() => form.Get<double>("maxlon") - form.Get<double>("minlon");
                // Setting Value alone does not raise Scroll, so the protected OnScroll is invoked
                // by reflection. This runs the form's Scroll handler as a user drag would.
                void Scroll(int value) { bar.Value = value; typeof(TrackBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { EventArgs.Empty }); }
                // Checks the map zoom, the zoom text box, the bar value and that the map centre
                // lies inside the stored bounds.
                void Shows(double zoom, int barValue)
                {
                    Assert.Equal(zoom, map.Zoom);
                    Assert.Equal(zoom.ToString(), form.Box("textBoxZoomCurrent").Text);
                    Assert.Equal(barValue, bar.Value);
                    Assert.InRange(map.Position.Lat, form.Get<double>("minlat"), form.Get<double>("maxlat"));
                    Assert.InRange(map.Position.Lng, form.Get<double>("minlon"), form.Get<double>("maxlon"));
                }

                form.Get<Button>("buttonZoomUp").PerformClick();
                Shows(7, 700);
                double span7 = Span();
                form.Get<Button>("buttonZoomDown").PerformClick();
                Shows(6, 600);
                // Going from zoom 7 down to 6 doubles the span. The comparison holds to 6 decimal
                // places.
                Assert.Equal(2 * span7, Span(), 6);
                Scroll(850); // zoom 8.5; the bar snaps to 800
                Shows(8.5, 800);
                // Zoom 8.5 is 1.5 steps above 7, so the span is span7 / 2^1.5, about span7 / 2.83.
                Assert.Equal(span7 / Math.Pow(2, 1.5), Span(), 6);
                form.Get<Button>("buttonZoomUp").PerformClick();
                Shows(9, 900);
                // The map goes back to the fractional zoom 8.5 so that the next zoom-down starts
                // from a value between two whole steps.
                Scroll(850);
                form.Get<Button>("buttonZoomDown").PerformClick(); // 8.5 rounds up first: 8, not 7
                Shows(8, 800);
            }
            finally
            {
                // Disposing in finally closes the form even when an assert throws.
                form.Dispose();
            }
        }

        [Fact]
        public void TheWorldGridIsDrawnAndButton8HidesAndShowsSkewlinesAndCircle()
        {
            TestForm form = TestForm.Open();
            try
            {
                // The TReKtop overlay holds the world grid drawn on the main map.
                GMapOverlay grid = form.Get<GMapOverlay>("TReKtop");
                Assert.Contains(grid, form.Get<GMapControl>("MainMap").Overlays);
                Assert.Equal(36, grid.Routes.Count); // 19 meridians, 17 parallels
                // Meridians run every 20° from -180 to 180, which gives 19 of them, each drawn
                // from -85 to 85. Parallels run every 10° from -80 to 80, which gives 17, and the
                // last of them is 80.
                Assert.Equal(new[] { new PointLatLng(-85, -180), new PointLatLng(85, -180) }, grid.Routes.First().Points);
                Assert.Equal(new[] { new PointLatLng(80, -180), new PointLatLng(80, 180) }, grid.Routes.Last().Points);
                Assert.Equal(324, form.Get<System.Collections.IList>("PunkteW").Count);

                Button button8 = form.Get<Button>("button8");
                void Shown(bool on)
                {
                    Assert.Equal(on, form.Get<GMapOverlay>("skewOverlay").IsVisibile);
                    Assert.Equal(on, form.Get<GMapOverlay>("midcircleOverlay").IsVisibile);
                    // The button is red while the overlays show and has the system control colour
                    // while they are hidden.
                    Assert.Equal(on ? Color.Red : SystemColors.Control, button8.BackColor);
                }
                Shown(true);
                button8.PerformClick();
                Shown(false);
                form.Get<Button>("button2").PerformClick(); // a new path keeps them hidden
                // The calculation runs on two background workers, so the test pumps messages until
                // both finish before it checks the overlays again.
                TestForm.Pump(() => !form.Get<BackgroundWorker>("backgroundWorker2").IsBusy && !form.Get<BackgroundWorker>("backgroundWorker6").IsBusy);
                Shown(false);
                button8.PerformClick();
                Shown(true);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}

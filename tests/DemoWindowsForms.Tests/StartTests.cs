/*
 * Opens the main form with home and DX coordinates given through the settings, then checks its
 * start-up state. That state is the home locator, the two station markers in order, a single route
 * from home to DX and the stored path distance in kilometres.
 */
using System.Linq;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheWindowOpensWithTheStationsAndPathOfTheSettings()
        {
            TestForm form = TestForm.Open(s => { s.homelatman = 52.0; s.homelngman = 1.0; s.dxlatman = 50.0; s.dxlngman = 4.0; });
            try
            {
                Assert.True(form.Visible);
                // 52.0, 1.0: lon 181 → J, 0, 1 × 12 = 12 → m; lat 142 → O, 2, 0 → a.
                Assert.Equal("JO02ma", form.Box("Text10").Text);
                GMapOverlay objects = form.Get<GMapOverlay>("objects");
                Assert.Equal(new[] { "HomeStation", "DXStation" }, objects.Markers.Select(m => (string)m.Tag));
                Assert.Equal(new PointLatLng(52.0, 1.0), objects.Markers[0].Position);
                GMapRoute path = form.Get<GMapOverlay>("routes").Routes.Single();
                Assert.Equal(new PointLatLng(52.0, 1.0), path.Points.First());
                Assert.Equal(new PointLatLng(50.0, 4.0), path.Points.Last());
                // Roughly 222 km north-south and 210 km east-west at 51°, so about 306 km.
                Assert.InRange(form.Get<double>("homedxdist"), 305, 307);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}

/*
 * Checks the form's standalone calculations against values worked out by hand. These are Vincenty
 * distance and the direct problem, Maidenhead locators both ways, folded angle differences, where
 * an aircraft track meets the home–DX great circle, marker image choice by RCS and the
 * radar-equation result boxes. Every test runs inside With, so each gets a fresh form that is
 * disposed even when an assertion throws. Members without public access are reached through
 * form.Call, Get and Set with name strings. Angles are built from degrees, minutes and seconds,
 * and distances are in kilometres.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// The sign comes from the degree part alone, so minutes and seconds add to the magnitude:
        /// Dms(-37, 57, 3.7203) = -(37 + 0.95 + 0.0010334) ≈ -37.951033.
        /// </summary>
        private static double Dms(double d, double m, double s) => Math.Sign(d) * (Math.Abs(d) + m / 60 + s / 3600);
        /// <summary>
        /// The range is closed at both ends and the tolerance is in the units of the value (km,
        /// degrees).
        /// </summary>
        private static void Near(double expected, double actual, double tolerance) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

        /// <summary>
        /// The form is disposed in finally, so a failed assertion still closes the window before
        /// the next test opens another.
        /// </summary>
        private static void With(Action<TestForm> test)
        {
            TestForm form = TestForm.Open();
            try { test(form); }
            finally { form.Dispose(); }
        }

        [Fact]
        public void VincentyInverseAndDirectGiveKnownGeodesics()
        {
            With(form =>
            {
                // Flinders Peak -> Buninyong: 54972.271 m, azimuth 306 52 05.37, reverse 127 10 25.07 (final 307 10 25.07)
                double lat1 = Dms(-37, 57, 3.7203), lon1 = Dms(144, 25, 29.5244), lat2 = Dms(-37, 39, 10.1561), lon2 = Dms(143, 55, 35.3839);
                // The distance comes back in kilometres (54.972271 for 54972.271 m), followed by
                // the forward and reverse azimuths in degrees; the fourth element is checked only
                // against 250 for the arguments 100 and 350.
                double[] r = form.GreatCircleDistVincenty(lat1, lon1, lat2, lon2, 100, 350);
                Near(54.972271, r[0], 1e-6);
                Near(Dms(306, 52, 5.37), r[1], 1e-5);
                Near(Dms(127, 10, 25.07), r[2], 1e-5);
                Assert.Equal(250, r[3]);
                // Starting from Flinders Peak with the found distance and azimuth must land within
                // 1e-7° (about 1 cm) of Buninyong; d[2] is the final azimuth, the reverse azimuth
                // plus 180 (127°10'25.07" + 180°).
                double[] d = form.TwoDimensionalDirectCalculation(lat1, lon1, 54.972271, Dms(306, 52, 5.37));
                Near(lat2, d[0], 1e-7);
                Near(lon2, d[1], 1e-7);
                Near(Dms(307, 10, 25.07), d[2], 1e-5);
                // along the equator (cos^2 alpha = 0) and across the date line: 0.2 degrees is a * 0.2 * pi / 180
                r = form.GreatCircleDistVincenty(0, 179.9, 0, -179.9, 0, 0);
                // 6378.137 × 0.2 × π / 180 = 22.263898 km, so the short way across the date line
                // is measured, not the 359.8° the other way.
                Near(22.263898, r[0], 1e-6);
                // Exactly east: the crossing from 179.9 to -179.9 is treated as 0.2° eastwards.
                Near(90, r[1], 1e-9);
                d = form.TwoDimensionalDirectCalculation(0, 179.9, 22.2638982, 90);
                // The result longitude wraps into the -180..180 range instead of coming out as
                // 180.1.
                Near(-179.9, d[1], 1e-7);
                // one point twice: no distance, no NaN
                Assert.Equal(new double[] { 0, 0, 0, 0 }, form.GreatCircleDistVincenty(lat1, lon1, lat1, lon1, 5, 5));
            });
        }

        [Fact]
        public void TheLocatorGoesBothWays()
        {
            With(form =>
            {
                // Worked: lon + 180 = 179.88 → 179.88 / 20 = 8.99 → I, 19.88 / 2 = 9.94 → 9, 1.88
                // × 12 = 22.56 → w; lat + 90 = 141.5 → O, 1 → 1, 0.5 × 24 = 12 → m.
                Assert.Equal("IO91wm", form.LatLong2Maidenhead(51.5, -0.12));
                Assert.Equal("QF56od", form.LatLong2Maidenhead(-33.86, 151.21));
                // The north-east corner (90, 180) stays in the last field, square and subsquare
                // (R, 9, x) rather than running past them.
                Assert.Equal("AA00aa RR99xx", form.LatLong2Maidenhead(-90, -180) + " " + form.LatLong2Maidenhead(90, 180));
                // Lower case is accepted, and the centre of the subsquare is returned: the corner
                // 51.5, -0.1667 plus half a subsquare (1/48° lat, 1/24° lon) gives 51.5208,
                // -0.125.
                double[] c = form.Maidenhead2LatLong("io91wm");
                Near(51.5 + 1 / 48.0, c[0], 1e-9);
                Near(-0.125, c[1], 1e-9);
                // Four characters give the centre of the square: J → lon 0, plus digit 0, plus 1 =
                // 1.0; O → lat 50, plus digit 2, plus 0.5 = 52.5.
                Assert.Equal(new[] { 52.5, 1.0 }, form.Maidenhead2LatLong("JO02"));
                // Two characters give the centre of the field: Q → lon 140 + 10 = 150, F → lat -40
                // + 5 = -35.
                Assert.Equal(new[] { -35.0, 150.0 }, form.Maidenhead2LatLong("QF"));
                // An odd-length locator is rejected with FormatException.
                Assert.Throws<FormatException>(() => form.Maidenhead2LatLong("IO9"));
            });
        }

        [Fact]
        public void AngleDiffFoldsAcrossNorth()
        {
            With(form =>
            {
                Func<double, double, double> diff = (a, b) => (double)form.Call("angleDiff", a, b);
                // angleDiff returns a − b folded into (-180, 180]: 350 − 10 = 340 → -20, 0 − 180 =
                // -180 → 180, 0 − 181 = -181 → 179.
                Assert.Equal(new double[] { -20, 20, 90, 180, 179 }, new[] { diff(350, 10), diff(10, 350), diff(100, 10), diff(0, 180), diff(0, 181) });
            });
        }

        [Fact]
        public void ATrackCrossesThePathAtItsGreatCircleIntersection()
        {
            With(form =>
            {
                // Home (10, 100) to DX (20, 110); a plane at (16, 105) flying south crosses the path on the 105° meridian.
                form.Set("homeposit", new GMap.NET.PointLatLng(10, 100));
                form.Set("dxposit", new GMap.NET.PointLatLng(20, 110));
                // homeposit and dxposit must be set first. The great circle from home to DX bulges
                // toward the pole, so on the 105° meridian it passes near 15.17° rather than the
                // 15° of a straight line drawn in degrees.
                var crossing = (Tuple<GMap.NET.PointLatLng, bool>)form.Call("GCIntersectSegment", new GMap.NET.PointLatLng(16, 105), 180.0);
                Assert.True(crossing.Item2);
                Near(105, crossing.Item1.Lng, 1e-6);
                Near(15.1726, crossing.Item1.Lat, 1e-3); // on the sphere
            });
        }

        [Fact]
        public void MarkerImagesFollowTheRcsBands()
        {
            With(form =>
            {
                // A key equal to selmarkertag ("7") gets the "sel" variant of the same image.
                Func<int, double, bool, Tuple<int, Bitmap>> image = (key, rcs, local) => (Tuple<int, Bitmap>)form.Call("setmarkerimage", key, rcs, local);
                Func<string, Bitmap> plane = name => form.Get<Bitmap>(name + "planeimage");
                form.Set("selmarkertag", "7");
                // The image changes at RCS 10, 30 and 50, with each bound counted in the upper
                // band. The size changes at other points: 10.0 and 29.9 are both "small", yet
                // their sizes are 18 and 25.
                foreach (var c in new[] { (9.9, "tiny", 18), (10.0, "small", 18), (29.9, "small", 25), (30.0, "medium", 25), (49.9, "medium", 32), (50.0, "large", 32) })
                {
                    Assert.Equal(c.Item3, image(8, c.Item1, false).Item1);
                    Assert.Same(plane(c.Item2), image(8, c.Item1, false).Item2);
                    Assert.Same(plane(c.Item2 + "sel"), image(7, c.Item1, false).Item2);
                }
                // unknown RCS (0), local planes, and the temporary marker
                Assert.Equal(15, image(8, 0, false).Item1);
                // For local planes the local image is used whatever the RCS (60 would otherwise be
                // "large").
                Assert.Same(plane("local"), image(8, 60, true).Item2);
                Assert.Same(plane("localsel"), image(7, 60, true).Item2);
                Assert.Equal(35, image(8, 60, true).Item1);
                // Key -1000 is the temporary marker; it gets markerimage at size 35, like local
                // planes.
                Assert.Same(form.Get<Bitmap>("markerimage"), image(-1000, 60, false).Item2);
                Assert.Equal(35, image(-1000, 60, false).Item1);
            });
        }

        [Fact]
        public void TheRadarEquationMatchesACaseWorkedByHand()
        {
            With(form =>
            {
                string[] boxes = { "Text14a", "Text20a", "Text21a", "Text15a", "Text16a" };
                Action<double> calc = dxEl => form.Call("Calculate_RF_Values", 100.0, 200.0, 1.0, dxEl);
                // 2 m, 100 m2, 100 and 200 km: loss 10 log((4 pi)^3 1e10 4e10 / 400) = 213.0 dB, antennas 2 x 22.14 dBi;
                // DX 1 kW (60 dBm) at home -108.7 dBm, SNR 26.4 (noise -174 + 10 log 2500 + 4.93);
                // home 20 kW (73.0 dBm) at DX -95.7 dBm, SNR 53.4 (noise -174 + 10 log 100 + 4.93)
                form.Set("lambda5", 2.0);
                // Powers are in watts: 20000 W is 73.0 dBm and 1000 W is 60 dBm.
                form.Set("HomeTxPower", 20000.0);
                form.Set("DxTxPower", 1000.0);
                form.Box("homeRcvBWBox").Text = "2500";
                form.Box("dxRcvBWBox").Text = "100";
                // An empty RCS box keeps the RCS it had (1000 m2 at start: 10 dB less loss)
                form.Box("rcsBox").Text = "";
                // The form starts with 1000 m² of RCS, so an empty box leaves that value in use.
                calc(2);
                // With 1000 m², each box moves by 10 dB from the 100 m² case: loss 213.0 → 203.0
                // and received level -108.7 → -98.7.
                Assert.Equal(new[] { "203.0", "-98.7", "-85.7", "36.4", "63.4" }, boxes.Select(b => form.Box(b).Text));
                form.Box("rcsBox").Text = "100";
                calc(2);
                Assert.Equal(new[] { "213.0", "-108.7", "-95.7", "26.4", "53.4" }, boxes.Select(b => form.Box(b).Text));
                // Auto RCS takes the selected plane's (1000 m2: 10 dB less loss)
                form.Get<CheckBox>("autoRCS").Checked = true;
                // With autoRCS checked, this value is used instead of the 100 in rcsBox.
                form.Set("autoRCSvalue", 1000.0);
                calc(2);
                Assert.Equal("203.0", form.Box("Text14a").Text);
                // a plane below the DX horizon
                calc(-0.1);
                Assert.All(boxes, b => Assert.Equal("***", form.Box(b).Text));
            });
        }
    }
}

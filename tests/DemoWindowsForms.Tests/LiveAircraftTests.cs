/*
 * Tests the live-aircraft path from three sources and the helpers behind it. The theory writes a
 * traffic file of three planes and feeds it to the form, either through the PLANEPLOTTER_TRAFFIC
 * variable or through a FlightServer.exe process on a free local port. It checks that only the
 * plane inside the view and above the minimum altitude gets a marker, moves, raises the midpoint
 * alarm, keeps being fetched and is removed when turned off. A second test calls
 * Stuff.GetFlightRadarData against an in-process HttpListener to check units, fallbacks and
 * filters. A third places markers directly and calls calcAlarms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Demo.WindowsForms;
using Demo.WindowsForms.Properties;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class LiveAircraftTests
    {
        // Live aircraft from each source; the live markers raise the midpoint alarm.
        [Theory]
        [InlineData("OpenSky")]
        [InlineData("ADSBExchange")]
        [InlineData("PlanePlotter")]
        public void LiveAircraftInsideTheMapAndHighEnoughShowMoveAndLeaveWhenTurnedOff(string source)
        {
            // The port is chosen before the form opens, so the URLs stored in the settings can
            // point at it.
            int port = FreePort();
            TestForm form = TestForm.Open(s =>
            {
                // A one-second interval lets several replies arrive within the pump timeouts.
                // minAlt is in metres, so the 5000 ft plane (1524 m) falls below 3000.
                s.openSkyIntervalSec = 1; s.mapZoom = 8; s.minAlt = 3000;
                // The PlanePlotter run keeps OpenSky here and is selected by its radio button
                // below.
                s.server = source == "ADSBExchange" ? source : "OpenSky";
                s.openSkyUrl = "http://127.0.0.1:" + port + "/api/states/all";
                s.adsbExchUrl = "http://127.0.0.1:" + port;
            });
            Process server = null;
            BackgroundWorker worker = form.Get<BackgroundWorker>("flightWorker");
            try
            {
                GMapControl map = form.Get<GMapControl>("MainMap");
                PointLatLng c = map.Position;
                // Just above the view: inside the whole-degree box asked of OpenSky and the proxy's radius.
                double above = (map.ViewArea.Top + Math.Ceiling(map.ViewArea.Top)) / 2;
                string traffic = Path.Combine(TestForm.NewTempDir(), "traffic.json");
                // 4ca1fa is inside the view at 30000 ft, 400a0b is just above the view, and 3c4dd2
                // is inside but only at 5000 ft, so only the first may get a marker.
                File.WriteAllText(traffic, "[" + Plane("4ca1fa", c.Lat + 0.1, c.Lng, 30000, 400) + "," + Plane("400a0b", above, c.Lng, 30000, 400) + ","
                    + Plane("3c4dd2", c.Lat - 0.1, c.Lng, 5000, 400) + "]");
                if (source == "PlanePlotter")
                {
                    // The variable names the file read for the PlanePlotter source; with this
                    // source, useinternet must be off.
                    Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", traffic);
                    form.Get<RadioButton>("radioButtonPlanePlotter").Checked = true;
                    Assert.False(form.Get<bool>("useinternet"));
                }
                else server = StartFlightServer(traffic, port);

                form.Get<RadioButton>("radioButtonFlight").Checked = true;
                var markers = form.Get<Dictionary<int, GMapMarkerImage2>>("flightMarkers");
                Assert.True(TestForm.Pump(() => markers.Count > 0));
                // Single fails if either filtered plane got a marker too.
                GMapMarkerImage2 m = markers.Values.Single();
                Assert.Equal(0x4ca1fa, (int)m.Tag);
                Assert.Contains(m, form.Get<GMapOverlay>("markersOverlay").Markers);
                // The file's feet and knots become metres and m/s: 30000 × 0.3048 = 9144 m and 400
                // × 0.514444 ≈ 205.8 m/s.
                Assert.Equal(30000 * 0.3048, m.Altitude, 0);
                Assert.InRange(m.Speed, 400 * 0.51444 - 0.01, 400 * 0.514444 + 0.01);
                Assert.InRange(m.Position.Lat, c.Lat + 0.09, c.Lat + 0.11);
                double lng = m.Position.Lng;
                // Every plane in the file has track 90, so the reckoned position must move the
                // marker's longitude upward.
                Assert.True(TestForm.Pump(() => m.Position.Lng > lng + 0.002, 5000), "the marker moves east");
                Assert.True(TestForm.Pump(() => form.Get<bool[]>("alarmbool")[0], 5000), "the midpoint alarm");
                // The fetches go on past the second: each reply's time is a second or more after the one before.
                Func<DateTime, bool> twoRepliesAfter = t => TestForm.Pump(() => markers.Count > 0 && markers.Values.Single().Markertime >= t.AddSeconds(2), 10000);
                Assert.True(twoRepliesAfter(m.Markertime), "a third reply");
                // Off and on again while the worker is still busy: it goes on fetching.
                Assert.True(worker.IsBusy);
                // radioButton50 turns live aircraft off; flight is checked again at once, while
                // the worker is still running.
                form.Get<RadioButton>("radioButton50").Checked = true;
                form.Get<RadioButton>("radioButtonFlight").Checked = true;
                Assert.True(TestForm.Pump(() => markers.Count > 0));
                Assert.True(twoRepliesAfter(markers.Values.Single().Markertime), "fetches after off and on");

                form.Get<RadioButton>("radioButton50").Checked = true;
                // The markers go as soon as the source is turned off, and none come back once the
                // worker has stopped.
                Assert.Empty(markers);
                Assert.True(TestForm.Pump(() => !worker.IsBusy, 5000));
                Assert.Empty(markers);
                Assert.Empty(form.Get<GMapOverlay>("markersOverlay").Markers.OfType<GMapMarkerImage2>());
            }
            finally
            {
                // Turns the source off and waits for the worker, so it does not report to a
                // disposed form.
                form.Get<RadioButton>("radioButton50").Checked = true;
                TestForm.Pump(() => !worker.IsBusy, 5000);
                form.Dispose();
                Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", null);
                // The server process is killed and waited for so it does not outlive the test.
                if (server != null) { server.Kill(); server.WaitForExit(); }
            }
        }

        // The rules the online sources rest on: units, fallbacks for missing fields, the filters, an unchanged reply.
        [Fact]
        public void RepliesAreConvertedFallBackOnMissingFieldsAndAnUnchangedOneIsSkipped()
        {
            // No form is opened here: the settings and MainForm's static bounds (latitude 49 to
            // 51, longitude 0 to 2) are set directly.
            Settings.Default.Reset();
            Settings.Default.userFilePath = TestForm.NewTempDir();
            // abc126 at 3000 ft is 914 m, below this 1000 m minimum.
            Settings.Default.minAlt = 1000;
            MainForm.minlat = 49; MainForm.maxlat = 51; MainForm.minlon = 0; MainForm.maxlon = 2;
            // abc123 has every field and a ~ before its hex, abc124 has only barometric values,
            // abc125 lacks gs, abc126 is too low, and abc127 at 51.1 lies outside the bounds.
            string adsb = "{\"now\":1700000000500,\"ac\":["
                + "{\"hex\":\"~abc123\",\"lat\":50.2,\"lon\":1.1,\"gs\":250,\"track\":90,\"alt_geom\":35000,\"alt_baro\":34000,\"geom_rate\":1000,\"seen_pos\":2.5,\"flight\":\"baw1\"},"
                + "{\"hex\":\"abc124\",\"lat\":50.3,\"lon\":1.2,\"gs\":300,\"track\":180,\"alt_baro\":30000,\"baro_rate\":-500},"
                + "{\"hex\":\"abc125\",\"lat\":50.1,\"lon\":1.0,\"track\":10,\"alt_geom\":30000},"
                + "{\"hex\":\"abc126\",\"lat\":50.1,\"lon\":1.0,\"gs\":200,\"alt_geom\":3000},"
                + "{\"hex\":\"abc127\",\"lat\":51.1,\"lon\":1.0,\"gs\":200,\"alt_geom\":30000}]}";
            // OpenSky state arrays by index: 0 icao24, 1 callsign, 3 time_position, 4
            // last_contact, 5 longitude, 6 latitude, 7 baro_altitude, 9 velocity, 10 true_track,
            // 11 vertical_rate, 13 geo_altitude.
            string opensky = "{\"time\":1700000000,\"states\":["
                + "[\"abc128\",\"\",\"France\",null,1700000000,1.1,50.2,9000.0,false,200.0,45.0,-2.5,null,null,\"1234\",false,0],"
                + "[\"abc129\",\"AFR1\",\"France\",1699999990,1700000000,1.1,50.2,9000.0,false,null,45.0,0,null,9100.0,\"1234\",false,0],"
                + "[\"abc12a\",null,\"France\",1700000000,1700000000,1.1,50.2,9000.0,false,200.0,45.0,0,null,9000.0,\"1234\",false,0]]}";
            string path = null;
            int port = FreePort();
            // Any request whose path starts with /lat/ gets the ADSBExchange reply and any other
            // request the OpenSky reply; the last path is kept for the assert.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext throws once the listener is stopped in finally, and the empty
                        // catch then ends the thread.
                        HttpListenerContext context = listener.GetContext();
                        path = context.Request.Url.AbsolutePath;
                        byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.StartsWith("/lat/") ? adsb : opensky);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            // The culture is saved so finally can restore it after the de-DE run.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Settings.Default.adsbExchUrl = "http://127.0.0.1:" + port;
                Settings.Default.openSkyUrl = "http://127.0.0.1:" + port + "/api/states/all";
                Settings.Default.server = "ADSBExchange";
                Settings.Default.mapcenterLat = 50.25;
                Settings.Default.mapcenterLng = 1.5;
                var list = new List<FlightRadarData>();
                // The proxy is asked for the map centre with a decimal point in any locale.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Stuff.GetFlightRadarData(list, true);
                // The map centre 50.25, 1.5 is written with points, not the commas of de-DE.
                Assert.Equal("/lat/50.25/lon/1.5/", path);
                // Without speed, too low (914 m) or outside the bounds: left out.
                Assert.Equal(new[] { 0xabc123, 0xabc124 }, list.Select(f => f.Id));
                FlightRadarData a = list[0], b = list[1];
                // The ~ is dropped and the hex is upper-cased.
                Assert.Equal("ABC123", a.hex);
                // 250 kn × 0.514444 = 128.61 m/s; alt_geom 35000 ft is used rather than alt_baro,
                // giving 10668 m.
                Assert.Equal(250 * 0.514444, a.speed, 6);
                Assert.Equal(35000 * 0.3048, a.altitude, 6);
                // geom_rate 1000 ft/min × 0.3048 / 60 = 5.08 m/s.
                Assert.Equal(5.08, a.vertsp, 6);
                // now is in milliseconds; 1700000000.5 s less seen_pos 2.5 s gives 1699999998.
                Assert.Equal("1699999998", a.fltime);
                Assert.Equal("BAW1", a.fltno);
                // No alt_geom, geom_rate, seen_pos or flight: the barometric values, the reply's time, the id.
                Assert.Equal(30000 * 0.3048, b.altitude, 6);
                // baro_rate −500 ft/min × 0.3048 / 60 = −2.54 m/s.
                Assert.Equal(-2.54, b.vertsp, 6);
                Assert.Equal("1700000000", b.fltime);
                Assert.Equal(0xabc124.ToString(CultureInfo.InvariantCulture), b.fltno);
                // The same reply a second time counts as unchanged, so no aircraft are added.
                Stuff.GetFlightRadarData(list, true);
                Assert.Empty(list);

                // OpenSky is in metres and m/s; a missing geo altitude or position time falls back.
                Settings.Default.server = "OpenSky";
                Stuff.GetFlightRadarData(list, true);
                // abc129 is also left out; its velocity is null.
                Assert.Equal(new[] { 0xabc128, 0xabc12a }, list.Select(f => f.Id)); // a null callsign is no callsign
                FlightRadarData o = list[0];
                Assert.Equal(0xabc128, o.Id);
                // OpenSky's values pass unconverted. With geo_altitude null the baro_altitude 9000
                // is taken, and with time_position null the time is 1700000000.
                Assert.Equal(9000.0, o.altitude);
                Assert.Equal(200.0, o.speed);
                Assert.Equal(-2.5, o.vertsp);
                Assert.Equal("1700000000", o.fltime);
                Assert.Equal(0xabc128.ToString(CultureInfo.InvariantCulture), o.fltno);
                Assert.Equal(0xabc12a.ToString(CultureInfo.InvariantCulture), list[1].fltno);
                Stuff.GetFlightRadarData(list, true);
                Assert.Empty(list);

                // An error reply without the aircraft array, and OpenSky's reply for an empty box: no aircraft.
                adsb = "{\"now\":1700000001000,\"msg\":\"Too many requests\"}";
                opensky = "{\"time\":1700000001,\"states\":null}";
                foreach (string server in new[] { "ADSBExchange", "OpenSky" })
                {
                    Settings.Default.server = server;
                    Stuff.GetFlightRadarData(list, true);
                    Assert.Empty(list);
                }

                // PlanePlotter's records have decimal points too.
                string traffic = Path.Combine(TestForm.NewTempDir(), "traffic.json");
                File.WriteAllText(traffic, "[" + Plane("abc12b", 50.25, 1.5, 30000, 400) + "]");
                Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", traffic);
                Settings.Default.UsePlanePlotter = true;
                Stuff.GetFlightRadarData(list, false);
                Assert.Equal(50.25, list.Single().point.Lat, 2);
            }
            finally
            {
                // Restores the caller's culture, stops the listener (ending its thread), clears
                // the variable and resets the settings.
                Thread.CurrentThread.CurrentCulture = culture;
                listener.Stop();
                Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", null);
                Settings.Default.Reset();
            }
        }

        // The alarm rule: alarm 1 for a plane near the midpoint, alarm 2 only for one also inside both stations' wedges.
        [Fact]
        public void AlarmsFlagPlanesNearTheMidpointAndInsideTheSkewWedge()
        {
            // The alarm rule reads these settings: a 50 km radius around the midpoint and a 5
            // degree wedge.
            TestForm form = TestForm.Open(s => { s.alert1km = 50; s.alert2deg = 5; });
            try
            {
                var markers = form.Get<Dictionary<int, GMapMarkerImage2>>("flightMarkers");
                double midLat = form.Get<double>("midpointlat"), midLng = form.Get<double>("midpointlong"), bearing = form.Get<double>("homedxbearing");
                // Points are built with the form's own direct calculation from a start point, a
                // distance in km and a bearing.
                Func<double, double, double, double, PointLatLng> at = (lat, lng, km, brg) =>
                {
                    double[] p = form.TwoDimensionalDirectCalculation(lat, lng, km, brg);
                    return new PointLatLng(p[0], p[1]);
                };
                Func<PointLatLng[], bool[]> alarms = points =>
                {
                    markers.Clear();
                    for (int i = 0; i < points.Length; i++)
                        markers[i + 1] = new GMapMarkerImage2(points[i], null, 10, "", DateTime.UtcNow, "", 10000, 1, false, 0, 0, points[i], 0, 0, "", "");
                    return ((bool[])form.Call("calcAlarms")).Take(2).ToArray();
                };
                // 10 km along the path from the midpoint: inside the radius and inside both
                // wedges.
                PointLatLng onPathAtMid = at(midLat, midLng, 10, bearing);
                // 30 km at a right angle to the path: inside the 50 km radius but off the path.
                PointLatLng besideMid = at(midLat, midLng, 30, bearing + 90);
                // 40 km from home along the path: within the wedge but too far from the midpoint
                // for alarm 1.
                PointLatLng onPathNearHome = at(form.Get<double>("homelat"), form.Get<double>("homelong"), 40, bearing);
                PointLatLng far = new PointLatLng(55, 10);
                Assert.Equal(new[] { true, true }, alarms(new[] { onPathAtMid }));
                Assert.Equal(new[] { true, false }, alarms(new[] { besideMid }));
                Assert.Equal(new[] { false, false }, alarms(new[] { onPathNearHome }));
                // Alarm 2 needs one plane in both; two planes each in one do not raise it.
                Assert.Equal(new[] { true, false }, alarms(new[] { besideMid, onPathNearHome }));
                Assert.Equal(new[] { false, false }, alarms(new[] { far }));
                // Cleared so the form is disposed without these hand-made markers.
                markers.Clear();
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// The invariant culture writes the coordinates with points; track 90 and vertical rate 0
        /// make every plane fly due east at a constant height.
        /// </summary>
        private static string Plane(string hex, double lat, double lon, int feet, int knots)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{{\"hex\":\"{0}\",\"flight\":\"T{0}\",\"type\":\"A320\",\"lat\":{1},\"lon\":{2},\"altitude\":{3},\"speed\":{4},\"track\":90,\"vertical_rate\":0,\"squawk\":\"1000\"}}",
                hex, lat, lon, feet, knots);
        }

        /// <summary>
        /// Port 0 makes the system pick a free port, which is read and then released before the
        /// server or listener uses it.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static Process StartFlightServer(string traffic, int port)
        {
            // FlightServer.exe is looked for beside the test assembly and run under mono with the
            // traffic file and port as arguments.
            string dir = Path.GetDirectoryName(new Uri(typeof(LiveAircraftTests).Assembly.CodeBase).LocalPath);
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "FlightServer.exe") + "\" \"" + traffic + "\" " + port) { UseShellExecute = false });
            var watch = Stopwatch.StartNew();
            // Polls the server's OpenSky path every 100 ms until it answers; after 10 seconds the
            // WebException is no longer caught and the test fails.
            while (true)
            {
                try
                {
                    using (var web = new WebClient()) web.DownloadString("http://127.0.0.1:" + port + "/api/states/all");
                    return p;
                }
                catch (WebException) when (watch.ElapsedMilliseconds < 10000) { Thread.Sleep(100); }
            }
        }
    }
}

/*
 * The constructor builds the overlays, marker images and Doppler chart, and loads the saved
 * stations, alerts and map view into fields and controls. It then starts the display and
 * background timers and registers the hot keys. It ends with GridtoLat, which needs those boxes
 * already filled. GridtoLat turns the home and DX entries into positions, computes the path with
 * Vincenty's inverse and direct formulas on WGS-84, draws it, and starts terrain lookups for
 * points along it. Maidenhead conversion runs both ways for the station boxes, and every marker
 * filter goes through removeMarkers under the flightMarkers lock. The rest covers the bistatic
 * link budget, the terrain-profile marker, settings saving, a csv log, rigctl calls, alert sounds
 * and button toggles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Demo.WindowsForms.Properties;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using PPLib.GeoElevation.Model;
using Vector = System.Windows.Vector;

namespace Demo.WindowsForms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Ticks every second on the UI thread once the constructor starts it.
        /// </summary>
        private System.Windows.Forms.Timer displayclock;

        /// <summary>
        /// Hot-key id, modifiers (MOD_ALT = 1) and virtual key, as the ids' names give them.
        /// </summary>
        private static readonly int[,] hotKeys =
        {
            { MYACTION_HOTKEY_ID_F1, 0, (int)Keys.F1 }, { MYACTION_HOTKEY_ID_F2, 0, (int)Keys.F2 },
            { MYACTION_HOTKEY_ID_F3, 0, (int)Keys.F3 }, { MYACTION_HOTKEY_ID_F4, 0, (int)Keys.F4 },
            { MYACTION_HOTKEY_ID_F5, 0, (int)Keys.F5 }, { MYACTION_HOTKEY_ID_F6, 0, (int)Keys.F6 },
            { MYACTION_HOTKEY_ID_F7, 0, (int)Keys.F7 }, { MYACTION_HOTKEY_ID_F8, 0, (int)Keys.F8 },
            { MYACTION_HOTKEY_ID_F9, 0, (int)Keys.F9 }, { MYACTION_HOTKEY_ID_Insert, 0, (int)Keys.Insert },
            { MYACTION_HOTKEY_ID_Delete, 0, (int)Keys.Delete }, { MYACTION_HOTKEY_ID_Home, 0, (int)Keys.Home },
            { MYACTION_HOTKEY_ID_Up, 0, (int)Keys.Up }, { MYACTION_HOTKEY_ID_Down, 0, (int)Keys.Down },
            { MYACTION_HOTKEY_ID_Right, 0, (int)Keys.Right }, { MYACTION_HOTKEY_ID_Left, 0, (int)Keys.Left },
            { MYACTION_HOTKEY_ID_A, 0, (int)Keys.A }, { MYACTION_HOTKEY_ID_R, 0, (int)Keys.R },
            { MYACTION_HOTKEY_ID_M, 0, (int)Keys.M }, { MYACTION_HOTKEY_ID_D, 0, (int)Keys.D },
            { MYACTION_HOTKEY_ID_F4_Alt, 1, (int)Keys.F4 }, { MYACTION_HOTKEY_ID_E, 0, (int)Keys.E },
        };

        /// <summary>
        /// InitializeComponent must come first, since everything below uses its controls; GridtoLat
        /// comes last, after the station boxes are filled.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // Created before the timers and workers start, as flightMarkers is also the lock
            // object for the marker code.
            flightMarkers = new Dictionary<int, GMapMarkerImage2>();
            flights = new List<FlightRadarData>();

            // Of the new overlays only markersOverlay is added to the map here; dataplaneOverlay
            // is added by loadRecording.
            markersOverlay = new GMapOverlay("markers");
            skewOverlay = new GMapOverlay("skewlines");
            midcircleOverlay = new GMapOverlay("midcircles");
            dataplaneOverlay = new GMapOverlay("dataplanes");
            MainMap.Overlays.Add(routes);
            MainMap.Overlays.Add(objects);
            MainMap.Overlays.Add(markersOverlay);

            // Embedded resources under Demo.WindowsForms.Resources; a misspelt name gives a null
            // stream, and the Bitmap constructor then throws.
            tinyplaneimage = resourceImage("tinyplane.png");
            smallplaneimage = resourceImage("smallplane.png");
            mediumplaneimage = resourceImage("mediumplane.png");
            largeplaneimage = resourceImage("largeplane.png");
            tinyselplaneimage = resourceImage("tinyselplane.png");
            smallselplaneimage = resourceImage("smallselplane.png");
            mediumselplaneimage = resourceImage("mediumselplane.png");
            largeselplaneimage = resourceImage("largeselplane.png");
            localplaneimage = resourceImage("localplane.png");
            localselplaneimage = resourceImage("localselplane.png");
            hoverplaneimage = resourceImage("hoverplane.png");
            markerimage = resourceImage("marker.png");

            // Points added to these three lists appear in the matching line series of dopGraph.
            dopplerPt = new ChartValues<ScatterPoint>();
            speedPt = new ChartValues<ScatterPoint>();
            headingPt = new ChartValues<ScatterPoint>();
            dopplerPlots = new SeriesCollection
            {
                new LineSeries { Title = "Doppler", Values = dopplerPt },
                new LineSeries { Title = "Speed", Values = speedPt },
                new LineSeries { Title = "Heading", Values = headingPt }
            };
            dopGraph.Series = dopplerPlots;

            checkForUpdate = new CheckForUpdate(this);
            // The second form is shown, owned by this one, once the main form is first displayed.
            Shown += (sender, e) => secondForm.Show(this);

            // the inverse of savetodisk
            userFilePath = Settings.Default.userFilePath;
            // An empty setting becomes a DemoWindowsForms folder under localAppData and is stored
            // back, so it is saved next time.
            if (userFilePath == "")
            {
                userFilePath = Path.Combine(localAppData, "DemoWindowsForms");
                Settings.Default.userFilePath = userFilePath;
            }
            try
            {
                // A failure here is only logged; writeRecord and writescatterparams call
                // CreateDirectory again before writing.
                Directory.CreateDirectory(userFilePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            homebacklat = Settings.Default.homebacklat;
            homebacklong = Settings.Default.homebacklong;
            homebackalt = Settings.Default.homebackalt;
            homebackmastheight = Settings.Default.homebackmastheight;
            dxbackmastheight = Settings.Default.dxbackmastheight;
            homealt = Settings.Default.homealtman;
            dxalt = Settings.Default.dxaltman;
            radioButton5.Checked = Settings.Default.homeLatLong;
            Text12.Text = Settings.Default.homelatman.ToString("G12");
            Text11.Text = Settings.Default.homelngman.ToString("G12");
            Text10.Text = Settings.Default.homegridman;
            // The box shows ground altitude plus mast height: 120 and 10 show "130", and GridtoLat
            // subtracts the mast again to get 120.
            HomeAltBox.Text = (homealt + homebackmastheight).ToString("F0");
            radioButton6.Checked = Settings.Default.dxLatLong;
            Text6.Text = Settings.Default.dxlatman.ToString("G12");
            Text5.Text = Settings.Default.dxlngman.ToString("G12");
            Text4.Text = Settings.Default.dxgridman;
            DXAltBox.Text = (dxalt + dxbackmastheight).ToString("F0");
            checkBox2.Checked = Settings.Default.usesavedhome;
            dopFreqBox.Text = Settings.Default.dopFreq;
            alert1km = Settings.Default.alert1km;
            alert2deg = Settings.Default.alert2deg;
            alert1on = Settings.Default.alert1on;
            alert2on = Settings.Default.alert2on;
            alert1wav = Settings.Default.alert1wav;
            alert2wav = Settings.Default.alert2wav;
            // Red marks a state that is on.
            if (alert2on) button6.BackColor = Color.Red;
            button8.BackColor = Color.Red;
            button9state = Settings.Default.keyCapture;
            if (button9state) button9.BackColor = Color.Red;
            radioButtonPlanePlotter.Checked = Settings.Default.UsePlanePlotter;
            // Anything but "csv" is written as SQLite by writeRecord.
            kindoffile = radioButton10.Checked ? "csv" : "sql";
            textBox28.Text = "Min Alt " + Settings.Default.minAlt + "  | Min RCS " + Settings.Default.minRCS;
            textBox31.Text = "Min H El " + Settings.Default.minHomeEl + "  | Min DX El " + Settings.Default.minDXEl;

            MainMap.Position = new PointLatLng(Settings.Default.mapcenterLat, Settings.Default.mapcenterLng);
            MainMap.Zoom = Settings.Default.mapZoom;
            // 100 track-bar units per zoom level; the cast applies before the multiply, so zoom
            // 12.6 gives 1200.
            trackBar1.Value = (int)MainMap.Zoom * 100;
            textBoxZoomCurrent.Text = Convert.ToString(MainMap.Zoom);

            displayclock = new System.Windows.Forms.Timer { Interval = 1000 };
            displayclock.Tick += displayclock_Tick;
            displayclock.Start();
            displayclock2 = new System.Windows.Forms.Timer { Interval = 1000 };
            displayclock2.Tick += displayclock2_Tick;
            displayclock2.Start();
            // System.Timers.Timer raises Elapsed on a thread-pool thread: write_planedata every 10
            // s and oldflightcheck every 30 s.
            saveinterval = 10;
            _timewatch = new System.Timers.Timer(saveinterval * 1000);
            _timewatch.Elapsed += write_planedata;
            _timewatch.Start();
            _timewatch2 = new System.Timers.Timer(30000);
            _timewatch2.Elapsed += oldflightcheck;
            _timewatch2.Start();

            // Each row registers one key with the window handle; an exception stops the loop and
            // leaves the later rows unregistered.
            for (int i = 0; i < hotKeys.GetLength(0); i++)
            {
                try
                {
                    RegisterHotKey(Handle, hotKeys[i, 0], hotKeys[i, 1], hotKeys[i, 2]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    break;
                }
            }

            // Computes the path from the boxes just loaded.
            gpx();
            GridtoLat();
            checkBox100.Checked = Settings.Default.autocenter;
            checkForUpdate.StartThread();
        }

        /// <summary>
        /// Unregisters by the same ids, stopping at the first exception as the registration loop
        /// does.
        /// </summary>
        private void unregisterHotKeys()
        {
            for (int i = 0; i < hotKeys.GetLength(0); i++)
            {
                try
                {
                    UnregisterHotKey(Handle, hotKeys[i, 0]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    break;
                }
            }
        }

        private static Bitmap resourceImage(string name)
        {
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Demo.WindowsForms.Resources." + name));
        }

        #region geodesy
        /// <summary>
        /// WGS-84 semi-major and semi-minor axes in metres; FLATTENING, DE2RA and RA2DE are defined
        /// in the rest of the class.
        /// </summary>
        private const double WGS84_A = 6378137.0;
        private const double WGS84_B = 6356752.314245;

        /// <summary>
        /// Vincenty's inverse formula on WGS-84. Returns [distance km, azimuth 1->2, reverse
        /// azimuth 2->1, alt2 - alt1 m]; azimuths in degrees 0..360.
        /// </summary>
        public double[] GreatCircleDistVincenty(double lat1, double lon1, double lat2, double lon2, double alt1, double alt2)
        {
            double L = (lon2 - lon1) * DE2RA;
            // Reduced latitudes on the auxiliary sphere.
            double U1 = Math.Atan((1 - FLATTENING) * Math.Tan(lat1 * DE2RA));
            double U2 = Math.Atan((1 - FLATTENING) * Math.Tan(lat2 * DE2RA));
            double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1), sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
            double lambda = L, lambdaP, sinLambda, cosLambda, sinSigma, cosSigma, sigma, sinAlpha, cos2Alpha, cos2SigmaM;
            int iterations = 0;
            // Iterates the longitude on the auxiliary sphere until it changes by at most 1e-12 rad
            // or 200 passes are done; nearly antipodal points may not settle, and the last values
            // are then used.
            do
            {
                sinLambda = Math.Sin(lambda);
                cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt((cosU2 * sinLambda) * (cosU2 * sinLambda) + (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
                // Coincident points: distance and azimuths are 0, and only the height difference
                // is returned.
                if (sinSigma == 0)
                    return new double[] { 0, 0, 0, alt2 - alt1 };
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cos2Alpha = 1 - sinAlpha * sinAlpha;
                // cos2Alpha is 0 on an equatorial line; cos2SigmaM is then set to 0 to avoid
                // dividing by zero.
                cos2SigmaM = cos2Alpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cos2Alpha;
                double C = FLATTENING / 16 * cos2Alpha * (4 + FLATTENING * (4 - 3 * cos2Alpha));
                lambdaP = lambda;
                lambda = L + (1 - C) * FLATTENING * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - lambdaP) > 1e-12 && ++iterations < 200);

            double uSq = cos2Alpha * (WGS84_A * WGS84_A - WGS84_B * WGS84_B) / (WGS84_B * WGS84_B);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            // s is in metres here and is returned in km.
            double s = WGS84_B * A * (sigma - deltaSigma);
            double az1 = Math.Atan2(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * RA2DE;
            double az2 = Math.Atan2(cosU1 * sinLambda, -sinU1 * cosU2 + cosU1 * sinU2 * cosLambda) * RA2DE;
            // az1 is brought into 0..360, e.g. -90 becomes 270. Adding 180 to the forward azimuth
            // at point 2 turns it into the bearing back to point 1, so 90 becomes 270.
            return new double[] { s / 1000.0, (az1 + 360) % 360, (az2 + 180) % 360, alt2 - alt1 };
        }

        /// <summary>
        /// Vincenty's direct formula on WGS-84: from a point, a distance in km and a bearing,
        /// returns [lat, lon, final bearing] in degrees.
        /// </summary>
        public double[] TwoDimensionalDirectCalculation(double lat, double lon, double distance, double bearing)
        {
            // Distance goes from km to metres and bearing from degrees to radians.
            double alpha1 = bearing * DE2RA, s = distance * 1000.0;
            double sinAlpha1 = Math.Sin(alpha1), cosAlpha1 = Math.Cos(alpha1);
            double tanU1 = (1 - FLATTENING) * Math.Tan(lat * DE2RA);
            double cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosAlpha1);
            double sinAlpha = cosU1 * sinAlpha1;
            double cos2Alpha = 1 - sinAlpha * sinAlpha;
            double uSq = cos2Alpha * (WGS84_A * WGS84_A - WGS84_B * WGS84_B) / (WGS84_B * WGS84_B);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            // First guess of the angular distance, refined in the loop until it changes by at most
            // 1e-12 or 200 passes are done.
            double sigma = s / (WGS84_B * A), sigmaP, cos2SigmaM, sinSigma, cosSigma;
            int iterations = 0;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma);
                cosSigma = Math.Cos(sigma);
                double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = s / (WGS84_B * A) + deltaSigma;
            } while (Math.Abs(sigma - sigmaP) > 1e-12 && ++iterations < 200);

            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
            double lat2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1, (1 - FLATTENING) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
            double C = FLATTENING / 16 * cos2Alpha * (4 + FLATTENING * (4 - 3 * cos2Alpha));
            double L = lambda - (1 - C) * FLATTENING * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            // Adding 540 before the modulo keeps the operand positive and wraps the result to
            // -180..180: lon 179 plus 2° gives 721 % 360 = 1, minus 180 = -179.
            double lon2 = (lon + L * RA2DE + 540) % 360 - 180;
            double finalBearing = Math.Atan2(sinAlpha, -tmp) * RA2DE;
            // The final bearing is the direction of travel at the end point, wrapped to 0..360.
            return new double[] { lat2 * RA2DE, lon2, (finalBearing + 360) % 360 };
        }

        /// <summary>
        /// The 6-character Maidenhead locator of a point, e.g. IO91wm.
        /// </summary>
        public string LatLong2Maidenhead(double lat, double lon)
        {
            // Longitude and latitude are shifted to 0..360 and 0..180 and clamped just below the
            // top, so 180° E still falls in field R. Example: lon -1.5, lat 51.5 gives x 178.5 and
            // y 141.5. Then 178.5/20 → 8 → I, 141.5/10 → 14 → O, 18.5/2 → 9, 1.5 → 1, 0.5·12 = 6 →
            // g, and 0.5·24 = 12 → m, giving IO91gm.
            double x = Math.Min(Math.Max(lon + 180, 0), 359.99999), y = Math.Min(Math.Max(lat + 90, 0), 179.99999);
            return new string(new[]
            {
                (char)('A' + (int)(x / 20)), (char)('A' + (int)(y / 10)),
                (char)('0' + (int)(x % 20 / 2)), (char)('0' + (int)(y % 10)),
                (char)('a' + (int)(x % 2 * 12)), (char)('a' + (int)(y % 1 * 24))
            });
        }

        /// <summary>
        /// The centre of a 2-, 4- or 6-character Maidenhead locator as [lat, lon].
        /// </summary>
        public double[] Maidenhead2LatLong(string grid)
        {
            // Trimmed and upper-cased, so "io91wm" is read like "IO91WM", and the subsquare
            // letters are then counted from 'A'.
            grid = grid.Trim().ToUpperInvariant();
            // Only lengths 2, 4 and 6 are accepted; anything else throws FormatException, which
            // GridtoLat catches.
            if (grid.Length < 2 || grid.Length % 2 != 0 || grid.Length > 6)
                throw new FormatException("Not a locator: " + grid);
            // A field is 20° of longitude by 10° of latitude, counted from -180 and -90.
            double lon = -180 + (grid[0] - 'A') * 20, lat = -90 + (grid[1] - 'A') * 10, w = 20, h = 10;
            if (grid.Length >= 4)
            {
                lon += (grid[2] - '0') * 2;
                lat += grid[3] - '0';
                w = 2;
                h = 1;
            }
            if (grid.Length == 6)
            {
                lon += (grid[4] - 'A') * 2.0 / 24;
                lat += (grid[5] - 'A') * 1.0 / 24;
                w = 2.0 / 24;
                h = 1.0 / 24;
            }
            // Half a cell is added to give the centre: IO91 is lon -180+160+18 = -2 and lat
            // -90+140+1 = 51, in a 2° by 1° cell, so the result is [51.5, -1].
            return new double[] { lat + h / 2, lon + w / 2 };
        }
        #endregion

        /// <summary>
        /// Sets up the home-DX path from the station boxes: positions, bearing, distance,
        /// midpoint, wavelength, the drawing, and the terrain profile and midpoint altitude
        /// lookups.
        /// </summary>
        public void GridtoLat()
        {
            // A bad number or locator is logged and the method returns, leaving every derived
            // value as it was.
            try
            {
                double[] home = stationPosition(radioButton5.Checked, Text12, Text11, Text10);
                homelat = home[0];
                homelong = home[1];
                double[] dx = stationPosition(radioButton6.Checked, Text6, Text5, Text4);
                dxlat = dx[0];
                dxlong = dx[1];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return;
            }
            // On a failed parse, TryParse sets homealttotal to 0 and homealt keeps its value;
            // otherwise the mast height is subtracted again.
            if (double.TryParse(HomeAltBox.Text, out homealttotal)) homealt = homealttotal - homebackmastheight;
            if (double.TryParse(DXAltBox.Text, out dxalttotal)) dxalt = dxalttotal - dxbackmastheight;
            homealt1 = homealttotal;
            dxalt1 = dxalttotal;

            homeposit = new PointLatLng(homelat, homelong);
            dxposit = new PointLatLng(dxlat, dxlong);
            // Vectors with X = latitude and Y = longitude, for the flat projection in
            // updateProfile.
            Home = new Vector(homelat, homelong);
            Dx = new Vector(dxlat, dxlong);
            // [2] is the bearing from DX back towards home, stored as dxheading.
            double[] path = GreatCircleDistVincenty(homelat, homelong, dxlat, dxlong, homealttotal, dxalttotal);
            homedxdist = path[0];
            homedxbearing = path[1];
            dxheading = path[2];
            // The midpoint is found by going half the distance along the initial bearing with the
            // direct formula.
            midpointdist = homedxdist / 2;
            double[] mid = TwoDimensionalDirectCalculation(homelat, homelong, midpointdist, homedxbearing);
            midpointlat = mid[0];
            midpointlong = mid[1];
            midposit = new PointLatLng(midpointlat, midpointlong);
            midpointgrid = LatLong2Maidenhead(midpointlat, midpointlong);
            // The box is in MHz: 144 gives 1.44e8 Hz and a wavelength of about 2.08 m.
            if (double.TryParse(dopFreqBox.Text, out freq))
            {
                freq = freq * 1e6;
                lambda5 = 299792458.0 / freq;
            }

            // Markers and the route are cleared and rebuilt, so repeated calls do not stack
            // copies.
            objects.Markers.Clear();
            currentMarker = new GMarkerGoogle(homeposit, GMarkerGoogleType.green) { Tag = "HomeStation", ToolTipText = "Home " + Text10.Text };
            dxMarker = new GMarkerGoogle(dxposit, GMarkerGoogleType.red) { Tag = "DXStation", ToolTipText = "DX " + Text4.Text };
            objects.Markers.Add(currentMarker);
            objects.Markers.Add(dxMarker);
            routes.Routes.Clear();
            Home2DxPath = makeGreatCirclePath(homeposit, dxposit);
            routes.Routes.Add(new GMapRoute(Home2DxPath, "Home2Dx") { Stroke = new Pen(Color.Blue, 3) });
            drawskewlines();
            if (autocenter1) MainMap.Position = midposit;
            MainMap.Refresh();

            var profile = new List<AltitudeProfile>();
            for (int i = 0; i < numpathpts; i++)
            {
                // Points sit at (i+1)/numpathpts of the path, so home itself is left out and the
                // last point is the DX: 4 points on 100 km sit at 25, 50, 75 and 100 km.
                double dist = homedxdist * ((i + 1.0) / numpathpts);
                double[] p = TwoDimensionalDirectCalculation(homelat, homelong, dist, homedxbearing);
                profile.Add(new AltitudeProfile(new PointLatLng(p[0], p[1]), dist, 0));
            }
            // A worker still busy with an earlier lookup is left alone, and this path's profile is
            // then not requested.
            if (!backgroundWorker2.IsBusy)
            {
                backgroundWorker2.RunWorkerAsync(profile);
                mCompleted2 = false;
            }
            if (!backgroundWorker6.IsBusy)
            {
                backgroundWorker6.RunWorkerAsync(new List<AltitudeProfile> { new AltitudeProfile(midposit, 0, 0) });
                mCompleted6 = false;
            }
        }

        /// <summary>
        /// A station's [lat, lon] from its lat/long boxes or from its grid, the other
        /// representation written back.
        /// </summary>
        private double[] stationPosition(bool latLong, TextBox lat, TextBox lon, TextBox grid)
        {
            if (latLong)
            {
                // double.Parse uses the current culture and throws on bad text; GridtoLat catches
                // it.
                double[] position = { double.Parse(lat.Text), double.Parse(lon.Text) };
                grid.Text = LatLong2Maidenhead(position[0], position[1]);
                return position;
            }
            double[] centre = Maidenhead2LatLong(grid.Text);
            // The other representation is written back, keeping the grid and lat/long boxes in
            // step.
            lat.Text = centre[0].ToString("G12");
            lon.Text = centre[1].ToString("G12");
            return centre;
        }

        /// <summary>
        /// The bounds Stuff filters by come from the map's view; the centre goes into the settings
        /// the ADS-B Exchange query reads.
        /// </summary>
        private void getmapbounds()
        {
            // minlat..maxlon are the bounds that cleanAfterZoom tests against.
            RectLatLng area = MainMap.ViewArea;
            minlat = area.Bottom;
            maxlat = area.Top;
            minlon = area.Left;
            maxlon = area.Right;
            Settings.Default.mapcenterLat = MainMap.Position.Lat;
            Settings.Default.mapcenterLng = MainMap.Position.Lng;
        }

        /// <summary>
        /// Takes the flight markers that match off the map.
        /// </summary>
        private void removeMarkers(Func<GMapMarkerImage2, bool> leaves)
        {
            lock (flightMarkers)
            {
                // Keys are copied with ToList before removing, as a Dictionary cannot change while
                // it is enumerated.
                foreach (int k in flightMarkers.Where(kvp => leaves(kvp.Value)).Select(kvp => kvp.Key).ToList())
                {
                    // Hidden as well as removed from the overlay and the dictionary.
                    flightMarkers[k].IsVisible = false;
                    markersOverlay.Markers.Remove(flightMarkers[k]);
                    flightMarkers.Remove(k);
                }
            }
        }

        private void cleanAfterZoom()
        {
            getmapbounds();
            removeMarkers(m => m.Position.Lat < minlat || m.Position.Lat > maxlat || m.Position.Lng < minlon || m.Position.Lng > maxlon);
        }

        private void cleanAlt()
        {
            removeMarkers(m => m.Altitude < Settings.Default.minAlt);
        }

        private void cleanRCS()
        {
            removeMarkers(m => m.RCS < Settings.Default.minRCS);
        }

        private void cleanElev()
        {
            // A marker is removed when either station sees it below that station's minimum
            // elevation.
            removeMarkers(m => m.HomeEl < Settings.Default.minHomeEl || m.DxEl < Settings.Default.minDXEl);
        }

        private void savetodisk()
        {
            // With usesavedhome set, the home position in settings is left untouched; the DX
            // position is always saved.
            if (!usesavedhome)
            {
                Settings.Default.homelatman = homelat;
                Settings.Default.homelngman = homelong;
                Settings.Default.homealtman = homealt;
            }
            Settings.Default.homegridman = Text10.Text;
            Settings.Default.homeLatLong = radioButton5.Checked;
            Settings.Default.usesavedhome = checkBox2.Checked;
            Settings.Default.dxlatman = dxlat;
            Settings.Default.dxlngman = dxlong;
            Settings.Default.dxaltman = dxalt;
            Settings.Default.dxgridman = Text4.Text;
            Settings.Default.dxLatLong = radioButton6.Checked;
            Settings.Default.dopFreq = dopFreqBox.Text;
            Settings.Default.alert1on = alert1on;
            Settings.Default.alert2on = alert2on;
            Settings.Default.autocenter = checkBox100.Checked;
            Settings.Default.keyCapture = button9state;
            Settings.Default.mapcenterLat = MainMap.Position.Lat;
            Settings.Default.mapcenterLng = MainMap.Position.Lng;
            Settings.Default.mapZoom = MainMap.Zoom;
            // Nothing above persists until Save writes the settings.
            Settings.Default.Save();
        }

        /// <summary>
        /// Projects the plane onto the Home-Dx line and marks it on the terrain profile at that
        /// distance from home and at its altitude.
        /// </summary>
        public void updateProfile(Vector plane)
        {
            // Projects onto the segment in plain lat/lon space. t is clamped to 0..1, so a plane
            // past either end maps to that station, and a zero-length path gives t = 0. Example:
            // Home (0,0), Dx (0,10) and plane (3,4) give a dot product of 40 over 100, so t = 0.4
            // and the point is (0,4).
            Vector path = Dx - Home;
            double t = path.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((plane - Home) * path) / path.LengthSquared));
            closestpoint = Home + t * path;
            // Only the distance [0] is used; the two altitudes passed are equal.
            home2closestpoint = GreatCircleDistVincenty(Home.X, Home.Y, closestpoint.X, closestpoint.Y, homealttotal, homealttotal);
            // Plane altitude comes from Text19; text that does not parse gives 0.
            double.TryParse(Text19.Text, out double planealt);
            // Series 3 holds the single plane point, replaced on each call.
            chart1.Series[3].Points.Clear();
            chart1.Series[3].Points.AddXY(home2closestpoint[0], planealt);
            chart1.Update();
        }

        /// <summary>
        /// Bistatic radar equation, Pr = Pt Gt Gr lambda^2 sigma / ((4 pi)^3 R1^2 R2^2), for DX
        /// transmitting to home (Text20a, SNR Text15a) and home to DX (Text21a, SNR Text16a);
        /// Text14a is the path loss without the antennas. Noise is kTB with the noise figure.
        /// </summary>
        private void Calculate_RF_Values(double homeDist, double dxDist, double homeEl, double dxEl)
        {
            // A station below the horizon or a zero distance shows "***" in all five boxes.
            if (homeEl < 0 || dxEl < 0 || homeDist <= 0 || dxDist <= 0)
            {
                Text14a.Text = Text20a.Text = Text21a.Text = Text15a.Text = Text16a.Text = "***";
                return;
            }
            if (autoRCS.Checked) RadarCS = autoRCSvalue;
            else if (double.TryParse(rcsBox.Text, out double rcs)) RadarCS = rcs;
            double.TryParse(homeRcvBWBox.Text, out double homeBW);
            double.TryParse(dxRcvBWBox.Text, out double dxBW);
            // Path loss in dB with distances in metres: doubling one distance adds about 6 dB, and
            // doubling the RCS takes off about 3 dB.
            double pathloss = 10 * Math.Log10(Math.Pow(4 * Math.PI, 3) * Math.Pow(homeDist * 1000, 2) * Math.Pow(dxDist * 1000, 2) / (lambda5 * lambda5 * RadarCS));
            // 10·log10(P·1000) turns watts into dBm, e.g. 100 W gives 50 dBm; both directions use
            // the same loss and gains, with only the transmitter power swapped.
            double homePr = 10 * Math.Log10(DxTxPower * 1000) + DxAntGain + HomeAntGain - pathloss;
            double dxPr = 10 * Math.Log10(HomeTxPower * 1000) + HomeAntGain + DxAntGain - pathloss;
            // Noise floor in dBm: -174 dBm/Hz thermal noise, plus the bandwidth in dB scaled by
            // BWFactor, plus the noise figure. 2500 Hz with factor 1 gives about -140 dBm plus the
            // figure.
            double homeNoise = -174 + 10 * Math.Log10(homeBW * BWFactor) + homenf;
            double dxNoise = -174 + 10 * Math.Log10(dxBW * BWFactor) + dxnf;
            Text14a.Text = string.Format("{0:F1}", pathloss);
            Text20a.Text = string.Format("{0:F1}", homePr);
            Text21a.Text = string.Format("{0:F1}", dxPr);
            // SNR in dB is the received power less the noise floor.
            Text15a.Text = string.Format("{0:F1}", homePr - homeNoise);
            Text16a.Text = string.Format("{0:F1}", dxPr - dxNoise);
        }

        private void writescatterparams()
        {
            try
            {
                Directory.CreateDirectory(userFilePath);
                // One line per call with a UTC timestamp; the fields are written as the boxes show
                // them.
                File.AppendAllText(Path.Combine(userFilePath, "scatterparams.csv"), string.Join(",", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    Text3.Text, Text7.Text, Text8.Text, Text15.Text, Text26.Text, hometakeoff.ToString("F2"), dxtakeoff.ToString("F2"),
                    textBox23.Text, textBox24.Text, Text15a.Text, Text16a.Text) + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs Hamlib's rigctl with the arguments and logs what it prints.
        /// </summary>
        public void runCommand(string args)
        {
            try
            {
                // Output and error are redirected so they can be logged, and no window is shown.
                var info = new ProcessStartInfo("rigctl", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
                using (Process process = Process.Start(info))
                {
                    // Error is read asynchronously while output is read to the end, so a full pipe
                    // on either stream cannot block rigctl and this call.
                    Task<string> errors = process.StandardError.ReadToEndAsync();
                    Console.WriteLine("rigctl " + args + ": " + process.StandardOutput.ReadToEnd() + errors.Result);
                    // Returns only after the process has exited.
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private async Task calcAlarmsAsync()
        {
            // calcAlarms runs on the thread pool; [0] is for alert 1 and [1] for alert 2, and each
            // sounds only if it is enabled.
            bool[] alarms = await Task.Run(() => calcAlarms());
            if (alert1on && alarms[0]) playAlert(alert1wav);
            if (alert2on && alarms[1]) playAlert(alert2wav);
        }

        private void playAlert(string wav)
        {
            try
            {
                // A missing wav file falls back to the system beep; Play returns without waiting
                // for the sound to finish.
                if (File.Exists(wav)) new SoundPlayer(wav).Play();
                else SystemSounds.Beep.Play();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void dopOnBut_Click(object sender, EventArgs e)
        {
            // Each press flips the flag, with red showing it is on.
            if (rigDopOn) { rigDopOn = false; dopOnBut.BackColor = SystemColors.Control; }
            else { rigDopOn = true; dopOnBut.BackColor = Color.Red; }
        }

        private void useCurrBut_Click(object sender, EventArgs e)
        {
            if (useCurrentFreq) { useCurrentFreq = false; useCurrBut.BackColor = SystemColors.Control; }
            else { useCurrentFreq = true; useCurrBut.BackColor = Color.Red; }
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            tropo = checkBox3.Checked;
        }

        private void radioButtonPlanePlotter_CheckedChanged(object sender, EventArgs e)
        {
            // The PlanePlotter and internet sources exclude each other; useinternet is passed to
            // GetFlightRadarData.
            Settings.Default.UsePlanePlotter = radioButtonPlanePlotter.Checked;
            useinternet = !radioButtonPlanePlotter.Checked;
        }
    }
}

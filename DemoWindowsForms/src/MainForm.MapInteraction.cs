/*
 * Handles what happens when the user clicks, moves over or zooms the map, plus a few form-level
 * actions. A map click drops a mouse marker and measures distance, bearing and elevation angle
 * from the home and DX stations to that point. It samples points along both paths and hands them
 * to background workers to build elevation profiles, then passes the results to
 * Calculate_RF_Values. The mouse marker lives in flightMarkers under key -1000, and the mCompleted
 * flags record which workers are still busy. The same file also covers the flight-download toggle,
 * the Doppler plot, shutdown, loading the GPX grid overlay and showing or hiding the path-distance
 * boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Concurrent;
using GMap.NET;
using GMap.NET.ObjectModel;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using LiveCharts.Defaults;
using Newtonsoft.Json.Linq;
using PPLib.GeoElevation.Model;
using PPLib.Net;
using RestSharp;
using Vector = System.Windows.Vector;

namespace Demo.WindowsForms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// didcalcdist is cleared first and set again only as the last step, so it is true only
        /// after a click has been fully processed. The order matters: the old mouse marker is
        /// removed before the new one is stored under the same key -1000.
        /// </summary>
        private void staticMouseClick(PointLatLng clickposition)
        {
            didcalcdist = false;
            planepassedline = false;
            planepassedline2 = false;
            selectedDopplerCounter = 0;

            // The three Doppler series are emptied so the chart starts fresh for the newly clicked
            // point.
            dopGraph.Series[0].Values.Clear();
            dopGraph.Series[1].Values.Clear();
            dopGraph.Series[2].Values.Clear();
            dopGraph.Update();

            Console.WriteLine("Entered staticMouseClick");

            double planeeldx;
            double planeelhome;
            double homeel;
            double dxel;
            double calclat, calclong;
            var LatLondx4 = new List<AltitudeProfile>();
            var LatLonghome4 = new List<AltitudeProfile>();
            var AltProfPt = new AltitudeProfile(new PointLatLng(0, 0), 0, 0);

            Text24.ReadOnly = false;
            Text23.ReadOnly = false;
            Text19.ReadOnly = false;

            //calculate distance from origin to selected point
            Text14.Text=clickposition.Lat.ToString("F6", CultureInfo.InvariantCulture);
            Text16.Text=clickposition.Lng.ToString("F6", CultureInfo.InvariantCulture);
            Text32.Text = LatLong2Maidenhead(clickposition.Lat, clickposition.Lng);

            try
            {
                // Keys are gathered first and removed in a second loop, because removing entries
                // from a dictionary while enumerating it throws. Any exception in this block is
                // ignored so the click still goes ahead.
                lock (flightMarkers)
                {
                    var rm = new List<int>();
                    foreach (KeyValuePair<int, GMapMarkerImage2> item in flightMarkers)
                    {
                        if (item.Value.Tag.ToString() == "-1000")
                            rm.Add(item.Key);
                    }

                    foreach (int k in rm)
                    {
                        flightMarkers[k].IsVisible = false;
                        markersOverlay.Markers.Remove(flightMarkers[k]);
                        flightMarkers.Remove(k);
                    }
                }

                MainMap.Refresh();
            }
            catch (Exception)
            {}
            
            try
            {
                // Restores the normal image of the previously selected flight, found by its Id and
                // then its marker by hex code, using setmarkerimage with -1. If no flight matches
                // selmarkertag, First throws; the exception is only logged.
                var oldplane = flights.First(item => item.Id.ToString() == selmarkertag);
                int index = flightMarkers.SingleOrDefault(k => k.Value.Hexcode == oldplane.hex).Key;
                var ht = setmarkerimage(-1, oldplane.RCS, oldplane.local);

                flightMarkers[index].Planesize = ht.Item1;
                flightMarkers[index].image = ht.Item2;
            }
            catch (Exception ke)
            {
                Console.WriteLine(ke.ToString());
            }

            // From here on the mouse point counts as the current selection, under the same "-1000"
            // tag used in the removal loop above.
            selmarkertag = "-1000";

            selmarkertime = DateTime.UtcNow;
           
            if (Text12.Text == "") Text12.Text= "0";
            if (Text11.Text == "") Text11.Text = "0";
            if (Text14.Text == "") Text14.Text = "0";
            if (Text16.Text == "") Text16.Text = "0";
            if (Text19.Text == "") Text19.Text = "0";
            if (!double.TryParse(Text19.Text, out altitude)) 
                altitude = 0;
            if (Text39.Text == "") Text39.Text = "0";
            if (Text5.Text == "") Text5.Text = "0";
            if (Text6.Text == "") Text6.Text = "0";
            if (HomeAltBox.Text == "") HomeAltBox.Text = "0";
            if (DXAltBox.Text == "") DXAltBox.Text = "0";
            if (MidAltBox.Text == "") MidAltBox.Text = "0";
            if(!double.TryParse(HomeAltBox.Text, out homealt1)) 
                homealt1 = 0;
            if(!double.TryParse(DXAltBox.Text, out dxalt1)) 
                dxalt1 = 0;

            // The Vector holds latitude as X and longitude as Y.
            Plane = new Vector(clickposition.Lat, clickposition.Lng);

            updateProfile(Plane);

            selCalcTime = DateTime.UtcNow;

            // Speed falls back to 1 when it is zero or fails to parse (TryParse leaves 0), so the
            // time division below cannot divide by zero and the spd != 0 test always passes.
            double spd = 1;
            double.TryParse(Text24.Text, out spd);
            if (spd == 0) spd = 1;
            if (!double.TryParse(Text23.Text, out var heading))
                heading = 0;
            if(!double.TryParse(Text19.Text, out var altsel)) 
                altsel = 0;
            // Index 0 of the Vincenty result is used as the distance and index 1 as the bearing
            // from the click to the intersection point.
            PointLatLng SelLocinter = simpleintersection(clickposition, heading).Item1;
            double[] seldistcalc = GreatCircleDistVincenty(clickposition.Lat, clickposition.Lng, SelLocinter.Lat, SelLocinter.Lng, altsel, altsel);

            seldist2path = seldistcalc[0];
            if (spd != 0)
            {
                // Dividing by spd/1000 turns the distance into seconds. For example, 12 with a
                // speed of 250 gives 12 / 0.25 = 48 s.
                var seltimePath = seldist2path / (spd / 1000.0);
                planeTimeSpan = TimeSpan.FromSeconds(seltimePath);
                // A heading within 50 degrees of the bearing to the intersection counts as not yet
                // passed; anything else counts as passed. The else-if test is simply the opposite
                // case.
                if (Math.Abs(angleDiff(heading, seldistcalc[1])) < 50)
                {
                    planepassedline = false;
                }
                else if (Math.Abs(angleDiff(heading, seldistcalc[1])) >= 50)
                {
                    planepassedline = true;
                }

                // Shown as minutes:seconds, so 48 s becomes "00:48" and 125 s becomes "02:05".
                seltimeToPath =
                    $"{(int)planeTimeSpan.TotalMinutes:D2}:{planeTimeSpan.Seconds:D2}";

                Text14.Text = clickposition.Lat.ToString("F6", CultureInfo.InvariantCulture);
                Text16.Text = clickposition.Lng.ToString("F6", CultureInfo.InvariantCulture);
            }

            var homeplanecalc = GreatCircleDistVincenty(homelat, homelong,
                clickposition.Lat, clickposition.Lng, homealttotal, altsel);
            // The click coordinates are parsed back from the F6 text, so the locator is built from
            // values rounded to six decimals.
            calclat = Convert.ToDouble(Text14.Text, CultureInfo.InvariantCulture);
            calclong = Convert.ToDouble(Text16.Text, CultureInfo.InvariantCulture);
            Text32.Text = LatLong2Maidenhead(calclat, calclong);

            homeplanedist = homeplanecalc[0];
            Text7.Text = $"{homeplanedist:F1}";
            Text9.Text = $"{homeplanecalc[1]:F2}";
            homePlaneRevBearing = homeplanecalc[2];

            // Home - Plane path
            homePlaneAz = homeplanecalc[1];

            // The absolute angle between the home-to-DX bearing and the home-to-plane azimuth,
            // computed by angleDiff.
            double homeskew = Math.Abs(angleDiff(homedxbearing, homePlaneAz));
            Text17a.Text = $"{homeskew:F2}";

            // estimate of plane elevation above horizon
            homeel = homeplanecalc[3] - 1000 * (homeplanecalc[0] * homeplanecalc[0]) / EffectiveRadioRadius;
            planeelhome = One80divPi * Math.Atan(homeel / (1000 * homeplanecalc[0]));
            Text15.Text = $"{planeelhome:F2}";

            // Home itself is left out because of i+1, and the last sample lands on the clicked
            // point. For example, numpathpts = 4 and a distance of 100 give samples at 25, 50, 75
            // and 100.
            for (int i = 0; i < numpathpts; i++)
            {
                // Each step is one numpathpts-th of the path, so the samples cover all of it.
                double pathdist2 = homeplanedist * ((i + 1.0) / numpathpts);
                double[] point2 = TwoDimensionalDirectCalculation(homelat, homelong,
                    pathdist2, homeplanecalc[1]);

                var Point2 = new AltitudeProfile(new PointLatLng(point2[0], point2[1]), pathdist2, 0);
                LatLonghome4.Add(Point2);
            }

            // The profile job starts only if the worker is idle; otherwise this click's sample
            // list is dropped. Clearing mCompleted4 marks the job as pending for OnFormClosing.
            if (!backgroundWorker4.IsBusy)
            {
                backgroundWorker4.RunWorkerAsync(LatLonghome4);
                mCompleted4 = false;
            }

            // Does the same distance, azimuth, skew and elevation steps as for home, this time
            // from the DX station.
            var planedxcalc = GreatCircleDistVincenty(dxlat, dxlong, clickposition.Lat, clickposition.Lng,
                dxalt, altsel);

            dxplanedist = planedxcalc[0];
            Text8.Text = $"{dxplanedist:F1}";
            Text13.Text = $"{planedxcalc[1]:F2}";
            dxPlaneRevBearing = planedxcalc[2];
            dxPlaneAz = planedxcalc[1];

            double dxskew = Math.Abs(angleDiff(dxheading, dxPlaneAz));
            Text18a.Text = $"{dxskew:F2}";

            // estimate of plane elevation above horizon
            dxel = planedxcalc[3] - 1000 * (planedxcalc[0] * planedxcalc[0]) / EffectiveRadioRadius;
            planeeldx = One80divPi * Math.Atan(dxel / (1000 * planedxcalc[0]));
            Text26.Text = $"{planeeldx:F2}";

            for (int i = 0; i < numpathpts; i++)
            {
                double pathdist2 = dxplanedist * ((i + 1.0) / numpathpts);
                double[] point2 = TwoDimensionalDirectCalculation(dxlat, dxlong, pathdist2, planedxcalc[1]);

                var Point2 = new AltitudeProfile(new PointLatLng(point2[0], point2[1]), pathdist2, 0);
                LatLondx4.Add(Point2);
            }

            // Same rule as for backgroundWorker4: a busy worker means this DX profile is skipped.
            if (!backgroundWorker5.IsBusy)
            {
                backgroundWorker5.RunWorkerAsync(LatLondx4);
                mCompleted5 = false;
            }

            // calculate distance from middle point to destination
            double[] pointmid = GreatCircleDistVincenty(midpointlat, midpointlong, clickposition.Lat,
                clickposition.Lng, midpointalt, altsel);
            textBox11.Text = $"{pointmid[0]:F1}";

            textBox3.Text = $"{seldist2path:F1}";
            textBox29.Text = seltimeToPath;
            // Both distances and both elevation angles computed above go to the RF calculation.
            Calculate_RF_Values(homeplanedist, dxplanedist, planeelhome, planeeldx);

            // Holds map redraws while the marker is added, so the Refresh further down redraws
            // everything once.
            MainMap.HoldInvalidation = true;

            // show a "marker" on displayed location
            double markerheading = 0;
            double.TryParse(Text23.Text, out markerheading);

            // Speed is read again with the same fall-back to 1, for the marker.
            spd = 1;
            double.TryParse(Text24.Text, out spd);
            if (spd == 0) 
                spd = 1;

            marker = new GMapMarkerImage2(clickposition, markerimage, 35, "Mouse1",
                selmarkertime, "Mouse", altitude, RadarCS, false, markerheading, spd,
                clickposition, planeelhome, planeeldx,textBox12.Text, nationality);
            marker.Tag = -1000; // mouseclick tag -1000
            marker.Markertime = selmarkertime;
            marker.Registr = "Mouse";
            marker.Local = false;

            //stop mouse for overlapping planes
            marker.ToolTipMode = MarkerTooltipMode.Never;
            marker.setRotation((float) markerheading);
            marker.IsHitTestVisible = true;
            marker.DisableRegionCheck = false;
            marker.IsVisible = true;

            // The indexer assignment replaces any existing -1000 entry, where Add would throw on a
            // duplicate key.
            flightMarkers[-1000]=marker;
            markersOverlay.Markers.Add(marker);

            MainMap.Refresh();

            didcalcdist = true;

            Console.WriteLine("Ended staticMouseClick");
        }

        /// <summary>
        /// A point is added only when heading and speed are filled in and the altitude box is not
        /// "0". Values that fail to parse are plotted as 0. The background colour shows whether the
        /// 90-point limit is in force.
        /// </summary>
        private void drawEstimatedDoppler(double xvalue, double estDoppler)
        {
            if (Text23.Text != "" && Text24.Text != "" && Text19.Text != "0")
            {
                double heading = 0;
                double.TryParse(Text23.Text, out heading);
                double speed = 0;
                double.TryParse(Text24.Text, out speed);
                dopplerPt.Add(new ScatterPoint(xvalue, estDoppler));
                headingPt.Add(new ScatterPoint(xvalue, heading));
                speedPt.Add(new ScatterPoint(xvalue, speed));
                if (!longDop)
                {
                    // Limit to only the most recent 90 points
                    while (dopplerPt.Count > 90 || speedPt.Count > 90 ||
                           headingPt.Count > 90 || dopplerPlots.Count > 90)
                    {
                        if (dopplerPt.Count > 90)
                            dopplerPt.RemoveAt(0);
                        if (speedPt.Count > 90)
                            speedPt.RemoveAt(0);
                        if (headingPt.Count > 90)
                            headingPt.RemoveAt(0);
                        if (dopplerPlots.Count > 90)
                            dopplerPlots.RemoveAt(0);
                    }

                    dopGraph.BackColor = SystemColors.ControlLightLight;
                }
                else
                    dopGraph.BackColor = Color.LightCyan;
            }
        }

        /// <summary>
        /// Sums, for the home leg and the DX leg, the speed times the cosine of the elevation times
        /// the cosine of the angle between the station-to-plane azimuth and the reverse heading
        /// (180 + heading). The sum is then divided by lambda5.
        /// </summary>
        private double calcDoppler(double planeelhome, double planeeldx)
        {
            // planeel is plane elevation relative to horizon
            // estimate doppler shift from radial velocity
            double planeheading = 0;
            double.TryParse(Text23.Text, out planeheading);
            double planespeed = 0;
            double.TryParse(Text24.Text, out planespeed);
            return (planespeed * (Math.Cos(DE2RA * planeelhome) * Math.Cos(angleDiff(DE2RA * homePlaneAz, DE2RA * (180 + planeheading))) +
                                  Math.Cos(DE2RA * planeeldx) * Math.Cos(angleDiff(DE2RA * dxPlaneAz, DE2RA * (180 + planeheading))))) / lambda5;
        }

        /// <summary>
        /// Returns the absolute difference when it is at most 180. Past 180 it wraps and takes a
        /// sign: final 350 and initial 10 give 340, so the result is -20, while final 10 and
        /// initial 350 give 20. Without wrapping, the result is never negative.
        /// </summary>
        private double angleDiff(double final, double initial)
        {
            var diff = Math.Abs(final - initial);
            double answer = 0;
            if (diff <= 180) answer = diff;
            else if (final > initial)
                answer = (diff - 360);
            else
                answer = (360 - diff);
            return answer;
        }

        public void MainMap_MouseMove(object sender, MouseEventArgs e)
        {
            // The displayed coordinate text is also kept in form2text. When mouseelev is on, that
            // text is parsed into latitude3 and longitude3 to request one point's elevation.
            textBox2.Text = MainMap.FromLocalToLatLng(e.X, e.Y).ToString();
            form2text = textBox2.Text;
            if (mouseelev)
            {
                MainMap.FromLocalToLatLng(e.X, e.Y);
                var LatLonghome5 = new List<AltitudeProfile>();
                main1position2latlon(form2text);
                double latsel = Convert.ToDouble(latitude3);
                double lonsel = Convert.ToDouble(longitude3);
                var AltProfPt = new AltitudeProfile(new PointLatLng(latsel, lonsel), 0, 0);
                LatLonghome5.Add(AltProfPt);
                // The single-point elevation lookup is skipped whenever backgroundWorker3 is still
                // busy.
                if (!backgroundWorker3.IsBusy)
                {
                    backgroundWorker3.RunWorkerAsync(LatLonghome5);
                    mCompleted3 = false;
                }
            }
        }

        // update zoom track bar
        private void MainMap_OnMapZoomChanged()
        {
            // The cast applies before the multiplication, so zoom 12.7 gives a track bar value of
            // 1200. The fresh map bounds are copied into the ...42 fields.
            trackBar1.Value = (int) MainMap.Zoom * 100;
            textBoxZoomCurrent.Text = Convert.ToString(MainMap.Zoom);
            getmapbounds();
            minlon42 = minlon;
            maxlon42 = maxlon;
            minlat42 = minlat;
            maxlat42 = maxlat;
        }

        private void buttonZoomUp_Click_1(object sender, EventArgs e)
        {
            // Cuts off the fraction and then adds one, so 12.7 becomes 13, with a cap at 20.
            MainMap.Zoom = ((int) MainMap.Zoom) + 1;
            if (MainMap.Zoom > 20) MainMap.Zoom = 20;
            trackBar1.Value = (int) MainMap.Zoom * 100;
            textBoxZoomCurrent.Text = Convert.ToString(MainMap.Zoom);
            cleanAfterZoom();
            setDisplayClockTwoInterval();
        }

        private void buttonZoomDown_Click_1(object sender, EventArgs e)
        {
            // Adding 0.99 before truncating and then subtracting 1 moves to the next lower whole
            // level: 12.3 becomes 12 and 12.0 becomes 11. The floor is 1.
            MainMap.Zoom = ((int) (MainMap.Zoom + 0.99)) - 1;
            if (MainMap.Zoom < 1) MainMap.Zoom = 1;
            trackBar1.Value = (int) MainMap.Zoom * 100;
            textBoxZoomCurrent.Text = Convert.ToString(MainMap.Zoom);
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // The track bar runs at 100 steps per zoom level, so 1250 gives zoom 12.5.
            MainMap.Zoom = trackBar1.Value / 100.0;
            textBoxZoomCurrent.Text = Convert.ToString(MainMap.Zoom);
        }

        /// <summary>
        /// Checking the button turns on flight download and starts flightWorker if it is idle, with
        /// firstLoadFlight set. Unchecking cancels the download and removes every marker, the mouse
        /// marker included. It also clears the Doppler chart and disconnects or cancels the other
        /// workers. GridtoLat runs in both cases.
        /// </summary>
        private void radioButtonFlight_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonFlight.Checked)
            {
                DownloadOn = true;
                getmapbounds();

                usingdata = false;
                panel6.BackColor = Color.Red;

                // remove local mode overlay, no planes
                if (dataplaneOverlay != null)
                    MainMap.Overlays.Remove(dataplaneOverlay);

                if (!flightWorker.IsBusy)
                {
                    firstLoadFlight = true;
                    flightWorker.RunWorkerAsync();
                }
            }
            else
            {
                DownloadOn = false;
                flightWorker.CancelAsync();

                panel6.BackColor = Control.DefaultBackColor;
                filesave1 = false;
                button3.BackColor = Control.DefaultBackColor;
                // remove flightmarkers
                try
                {
                    lock (flightMarkers)
                    {
                        var rm = new List<int>();
                        foreach (KeyValuePair<int, GMapMarkerImage2> item in flightMarkers)
                        {
                            rm.Add(item.Key);
                        }

                        foreach (int k in rm)
                        {
                            flightMarkers[k].IsVisible = false;
                            markersOverlay.Markers.Remove(flightMarkers[k]);
                            flightMarkers.Remove(k);
                        }
                    }    
                }
                catch
                { }
                
                dopGraph.Series[0].Values.Clear();
                dopGraph.Series[1].Values.Clear();
                dopGraph.Series[2].Values.Clear();
                dopGraph.Update();

                if (eventclient != null)
                    eventclient.Disconnect();
                if (backgroundWorker1 != null)
                    backgroundWorker1.CancelAsync();

                if (backgroundWorker4 != null)
                    backgroundWorker4.CancelAsync();
                if (backgroundWorker5 != null)
                    backgroundWorker5.CancelAsync();

            }

            GridtoLat();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // On Windows shutdown, and when Application.Exit below raises these events again, cancelling and saving are skipped.
            if (e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.ApplicationExitCall) return;

            // Global.pquit is raised before the workers and threads below are stopped.
            Global.pquit = true;
            unregisterHotKeys();
            
            //shutdown terminaltcp client thread
            if (eventclient != null)
                eventclient.Disconnect();
            //s2 client thread
            if (backgroundWorker1 != null)
                backgroundWorker1.CancelAsync();
            // kill thread for checking for software update
            checkForUpdate.StopThread();

            filesave1 = false;

            //tell FlightRadar24's thread to stop fetching data
            DownloadOn = false;
            flightWorker.CancelAsync();

            button15_on = false;
            button3.BackColor = Control.DefaultBackColor;


            // Any worker still running is asked to cancel. The one-second sleep plus DoEvents
            // gives those cancellations time to run before the data is saved. mClosePending is set
            // only after that, so completion handlers run by DoEvents do not close the form again
            // from inside this close (on Mono that disposes it, and Application.Exit then never
            // ends the message loop).
            if (!mCompleted1 || !mCompleted2 || !mCompleted3 || !mCompleted4 || !mCompleted5 || !mCompleted6 ||
                !mCompleted7 || !mCompleted8)
            {
                if (!mCompleted1) backgroundWorker1.CancelAsync();
                if (!mCompleted2) backgroundWorker2.CancelAsync();
                if (!mCompleted3) backgroundWorker3.CancelAsync();
                if (!mCompleted4) backgroundWorker4.CancelAsync();
                if (!mCompleted5) backgroundWorker5.CancelAsync();
                if (!mCompleted6) backgroundWorker6.CancelAsync();
                if (!mCompleted7) backgroundWorker7.CancelAsync();
            }
            Thread.Sleep(1000);
            Application.DoEvents();
            mClosePending = true;

            // The save comes after the wait above, so cancelled workers have had a chance to
            // finish first.
            savetodisk();

            if (secondForm != null)
                secondForm.button1.PerformClick();
            // This raises the closing events again with ApplicationExitCall, and the early return
            // above then skips everything.
            Application.Exit();
        }

        /// <summary>
        /// The four coordinate boxes must parse and the two grid texts must differ, compared
        /// exactly as written, before GridtoLat runs. The first failure shows a message and stops.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(Text6.Text, out _))
            {
                MessageBox.Show("DX Latitude not a valid number", "AircraftScatterSharp");
                return;
            }

            if (!double.TryParse(Text5.Text, out _))
            {
                MessageBox.Show("DX Longitude not a valid number", "AircraftScatterSharp");
                return;
            }

            if (!double.TryParse(Text12.Text, out _))
            {
                MessageBox.Show("Home Latitude not a valid number", "AircraftScatterSharp");
                return;
            }

            if (!double.TryParse(Text11.Text, out _))
            {
                MessageBox.Show("Home Longitude not a valid number", "AircraftScatterSharp");
                return;
            }

            if (Text10.Text == Text4.Text)
            {
                MessageBox.Show("Home and DX Grids Cannot be the same", "AircraftScatterSharp");
                return;
            }

            GridtoLat();
        }

        /// <summary>
        /// Reads the embedded Worldwide.gpx and draws each track segment as a one-pixel route on
        /// the TReKtop overlay. Waypoints are collected into PunkteW. TReKtop is reused across
        /// calls: its routes are cleared and it is taken off and put back on the map.
        /// </summary>
        public void gpx()
        {
            var file = new gpxType {trk = default, wpt = default};
            var localWorldFile = new StringBuilder();
            string datastring;

            PointLatLng point1;
            point1 = new PointLatLng();

            PunkteW = new List<wptType>();

            if (TReKtop != null)
            {
                TReKtop.Routes.Clear();

                MainMap.Overlays.Remove(TReKtop);
            }

            else
                TReKtop = new GMapOverlay("TReKtop");

            MainMap.Overlays.Add(TReKtop);

            if (RTList == null)
                RTList = new List<GMapRoute>();


            var re = new StreamReader(Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("Demo.WindowsForms.Resources.Worldwide.gpx"));

            // The lines are joined with no line breaks in between. The do-while reads at least
            // once, even from an empty stream.
            do
            {
                datastring = re.ReadLine();
                localWorldFile.Append(datastring);
            } while (re.Peek() != -1);

            if (re != null)
                re.Close();
            file.trk = GMaps.Instance.DeserializeGPX(localWorldFile.ToString()).trk;
            file.wpt = GMaps.Instance.DeserializeGPX(localWorldFile.ToString()).wpt;

            GridCorners = new List<PointLatLng>();

            if (file.trk != null)
                foreach (var trk in file.trk)
                {
                    foreach (var trkseg in trk.trkseg)
                    {
                        // GridCorners is cleared for each segment before it is refilled with that
                        // segment's points.
                        GridCorners.Clear();
                        foreach (var trkpt in trkseg.trkpt)
                        {
                            point1.Lat = Convert.ToDouble(trkpt.lat);
                            point1.Lng = Convert.ToDouble(trkpt.lon);
                            GridCorners.Add(point1);
                        }

                        // Because RTList is cleared per segment, after the loops it holds only the
                        // last route, while TReKtop.Routes keeps all of them.
                        RTList.Clear();
                        RT = new GMapRoute(GridCorners, "trk1") {Stroke = {Width = 1}, IsVisible = true};

                        RTList.Add(RT);
                        TReKtop.Routes.Add(RT);
                    }
                }

            if (file.wpt != null)
                foreach (var wpt in file.wpt)
                {
                    PunkteW.Add(wpt);
                }
        }

        /// <summary>
        /// Checking hides and blanks the path distance and time boxes. Unchecking brings them back,
        /// filled from seldist2path and seltimeToPath as staticMouseClick last left them, and
        /// removes the selobject overlay.
        /// </summary>
        private void Check1a_CheckedChanged(object sender, EventArgs e)
        {
            if (Check1a.Checked)
            {
                textBox3.Enabled = false;
                textBox3.Visible = false;
                textBox29.Enabled = false;
                textBox29.Visible = false;
                textBox29.Text = "";
                textBox3.Text = "";
            }
            else
            {
                textBox3.Enabled = true;
                textBox3.Visible = true;
                textBox29.Enabled = true;
                textBox29.Visible = true;
                textBox29.Text = seltimeToPath;
                textBox3.Text = $"{seldist2path:F1}";
                selobject.Markers.Clear();
                MainMap.Overlays.Remove(selobject);
                MainMap.Refresh();
            }
        }
    }
}

/*
 * Tests aircraft against the path between a home station and a dx station, draws that path's
 * tolerance lines and a circle around its midpoint on the GMap control, and runs the timer
 * handlers that move markers and refresh the selected plane's readouts. calcAlarms reads
 * flightMarkers under a lock and writes the shared alarmbool array, while GCIntersectSegment finds
 * where a plane's track crosses the station path using 3-D unit vectors and ApproxDistance.
 * drawskewlines rebuilds skewOverlay from makeGreatCirclePath points and then calls CreateCircle,
 * which rebuilds midcircleOverlay; both follow the skewlineson flag toggled by button8_Click. Two
 * timer handlers only raise the timetick and timetick2 flags, while displayclock_Tick and
 * displayclock2_Tick do work only when DownloadOn is set and Check1a is unchecked.
 * displayclock_Tick also turns the selected plane's Doppler value into a rig frequency.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;
using System.Xml.Linq;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using HamLibSharp;
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json;
namespace Demo.WindowsForms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Index 0 of the result latches true if any marker lies within alert1km of the midpoint.
        /// Index 1 latches true only if one and the same marker is near the midpoint and also
        /// inside the angle test. The method returns the alarmbool field itself rather than a new
        /// array, and writes only its first two slots. With no markers, both slots become false.
        /// </summary>
        private bool[] calcAlarms()                                                               // checks the latest plane positions against the skewlines and the shortpath midpoint
        {
            bool alert_midpoint = false;
            bool alert_crossing = false;
            bool alert_midpoint_snr = false;
            bool alert_precalc = false;
            double[] lltemp = new double[3];
            double homeplanebearing = 0;
            double dxplanebearing = 0;
            double homeplane2deg = 0.0;
            double dxplane2deg = 0.0;
            // The lock keeps other code that locks flightMarkers from changing the collection
            // while it is enumerated here.
            lock (flightMarkers)
            {
                foreach (var p in flightMarkers)
                {
                    // Index 1 of the GreatCircleDistVincenty result is used as the bearing and
                    // index 0 as the distance.
                    lltemp = GreatCircleDistVincenty(homelat, homelong, p.Value.Position.Lat, p.Value.Position.Lng, homealttotal, p.Value.Altitude);
                    homeplanebearing = lltemp[1];
                    homeplane2deg = Math.Abs(angleDiff(homedxbearing, homeplanebearing));
                    lltemp = GreatCircleDistVincenty(dxlat, dxlong, p.Value.Position.Lat, p.Value.Position.Lng, dxalt, p.Value.Altitude);
                    dxplanebearing = lltemp[1];
                    dxplane2deg = Math.Abs(angleDiff(dxheading, dxplanebearing));
                    // Both angular deviations must be under alert2deg: the home-to-plane bearing
                    // from homedxbearing and the dx-to-plane bearing from dxheading. For example,
                    // deviations of 1.5 and 0.8 with alert2deg at 2 give a maximum of 1.5, so the
                    // plane counts as crossing.
                    if (Math.Max(Math.Abs(homeplane2deg), Math.Abs(dxplane2deg)) < alert2deg)
                    {
                        alert_crossing = true;
                    }
                    else
                    {
                        // alert_crossing and alert_midpoint are reset for every marker. Only
                        // alert_precalc and alert_midpoint_snr carry a true result across markers.
                        alert_crossing = false;
                    }

                    if (GreatCircleDistVincenty(midpointlat, midpointlong, p.Value.Position.Lat, p.Value.Position.Lng, midpointalt, p.Value.Altitude)[0] < alert1km)
                    {
                        alert_midpoint = true;
                        alert_precalc = true;
                    }
                    else
                    {
                        alert_midpoint = false;
                    }
                    if (alert_midpoint & alert_crossing )
                    {
                        alert_midpoint_snr = true;
                    }
                }
            }
            alarmbool[0] = alert_precalc;
            alarmbool[1] = alert_midpoint_snr;
            return alarmbool;
        }
        /// <summary>
        /// Treats latitude and longitude as flat x/y coordinates. It intersects the straight line
        /// through the two stations with the line from the plane to a point projected along its
        /// bearing.
        /// </summary>
        private Tuple<PointLatLng, bool> simpleintersection(PointLatLng plane, double bearing)      // not used this technique proved unreliable
        {
            double[] homepath = TwoDimensionalDirectCalculation(plane.Lat, plane.Lng, 1000, bearing);                      // should create a long path that will cross the line between the stations

            PointLatLng homepathpt = new PointLatLng();
            homepathpt.Lat = homepath[0];
            homepathpt.Lng = homepath[1];

            double deltahomeLat = dxposit.Lat - homeposit.Lat;
            double deltahomeLng = dxposit.Lng - homeposit.Lng;
            double deltaplaneLat = homepathpt.Lat - plane.Lat;
            double deltaplaneLng = homepathpt.Lng - plane.Lng;

            // Replacing a zero delta with 0.0001 keeps the slope divisions below finite for due
            // north-south or east-west lines.
            if (deltahomeLat == 0) { deltahomeLat = 0.0001; }
            if (deltaplaneLat == 0) { deltaplaneLat = 0.0001; }
            if (deltahomeLng == 0) { deltahomeLng = 0.0001; }
            if (deltaplaneLng == 0) { deltaplaneLng = 0.0001; }

            // Solves homeLat + sH*(x - homeLng) = planeLat + sP*(x - planeLng) for the longitude
            // x, where sH and sP are the lat-per-lng slopes of the two lines.
            double xinter = (homeposit.Lng * deltahomeLat / deltahomeLng - plane.Lng * deltaplaneLat / deltaplaneLng + plane.Lat - homeposit.Lat) / ((deltahomeLat / deltahomeLng) - (deltaplaneLat / deltaplaneLng));
            double yinter = homeposit.Lat + deltahomeLat / deltahomeLng * (xinter - homeposit.Lng);

            PointLatLng intersectpoint = new PointLatLng();
            intersectpoint.Lat = yinter;
            intersectpoint.Lng = xinter;
            bool intercept = true;
            // The point is reported as an intercept unless either coordinate came out NaN.
            if (Double.IsNaN(yinter)) { intercept = false; } else if (Double.IsNaN(xinter)) { intercept = false; }
            return new Tuple<PointLatLng, bool>(intersectpoint, intercept);
        }

        /// <summary>
        /// Returns one of the two antipodal points where the station great circle meets the plane's
        /// track circle. The bool is true only when that point passed the segment test below.
        /// </summary>
        private Tuple<PointLatLng, bool> GCIntersectSegment(PointLatLng plane, double bearing)        // the main algorithm to calculate where the skewlines cross the shortpath
        {
            bool intercept = false;
            var u = Vector<double>.Build;
            var h = u.Dense(3);
            var d = u.Dense(3);
            var p = u.Dense(3);
            var i1 = u.Dense(3);
            var i2 = u.Dense(3);
            double a, b, trueguess, falseguess;
            // sdt is the station-to-station distance. A true crossing must lie closer than this to
            // both stations.
            double sdt = ApproxDistance(homeposit.Lat, homeposit.Lng, dxposit.Lat, dxposit.Lng);
            // A crossing must also lie within 1000, in ApproxDistance units, of both the plane and
            // its projected track point.
            double sdtalt = 1000;

            double ila1 = 0;
            double iln1 = 0;
            double ila2 = 0;
            double iln2 = 0;
            //home station 3-dim point
            h[0] = Math.Cos(homeposit.Lat * DE2RA) * Math.Cos(homeposit.Lng * DE2RA);
            h[1] = Math.Sin(homeposit.Lat * DE2RA);
            h[2] = Math.Cos(homeposit.Lat * DE2RA) * Math.Sin(homeposit.Lng * DE2RA);
            //dx station 3-dim point
            d[0] = Math.Cos(dxposit.Lat * DE2RA) * Math.Cos(dxposit.Lng * DE2RA);
            d[1] = Math.Sin(dxposit.Lat * DE2RA);
            d[2] = Math.Cos(dxposit.Lat * DE2RA) * Math.Sin(dxposit.Lng * DE2RA);
            //home x dx vector
            i1[0] = (h[1] * d[2]) - (h[2] * d[1]);
            i1[1] = (h[2] * d[0]) - (h[0] * d[2]);
            i1[2] = (h[0] * d[1]) - (h[1] * d[0]);
            //airplane position 3-dim point
            p[0] = Math.Cos(plane.Lat * DE2RA) * Math.Cos(plane.Lng * DE2RA);
            p[1] = Math.Sin(plane.Lat * DE2RA);
            p[2] = Math.Cos(plane.Lat * DE2RA) * Math.Sin(plane.Lng * DE2RA);

            //airplane path 3-dim point
            double[] airpath = TwoDimensionalDirectCalculation(plane.Lat, plane.Lng, 1000, bearing);
            PointLatLng airpathpt = new PointLatLng();
            airpathpt.Lat = airpath[0];
            airpathpt.Lng = airpath[1];
            d[0] = Math.Cos(airpathpt.Lat * DE2RA) * Math.Cos(airpathpt.Lng * DE2RA);
            d[1] = Math.Sin(airpathpt.Lat * DE2RA);
            d[2] = Math.Cos(airpathpt.Lat * DE2RA) * Math.Sin(airpathpt.Lng * DE2RA);
            //airplane x heading vector
            i2[0] = (p[1] * d[2]) - (p[2] * d[1]);
            i2[1] = (p[2] * d[0]) - (p[0] * d[2]);
            i2[2] = (p[0] * d[1]) - (p[1] * d[0]);
            //cross new vector with intersect vector
            p[0] = ((i1[1] * i2[2]) - (i1[2] * i2[1]));
            p[1] = ((i1[2] * i2[0]) - (i1[0] * i2[2]));
            p[2] = ((i1[0] * i2[1]) - (i1[1] * i2[0]));
            a = Math.Sqrt((p[0] * p[0]) + (p[1] * p[1]) + (p[2] * p[2]));
            p[0] = p[0] / a;
            p[1] = p[1] / a;
            p[2] = p[2] / a;
            // Latitude is the arcsine of the polar component, and longitude is atan2(z, x).
            ila1 = Math.Asin(p[1]);
            if (ila1 > EPS || -ila1 > EPS)
            {
                iln1 = Math.Atan2(p[2], p[0]);
            }
            else
            {
                iln1 = 0;
            }
            //creat positive crossing vector
            d[0] = ((i2[1] * i1[2]) - (i2[2] * i1[1]));
            d[1] = ((i2[2] * i1[0]) - (i2[0] * i1[2]));
            d[2] = ((i2[0] * i1[1]) - (i2[1] * i1[0]));
            b = Math.Sqrt((d[0] * d[0]) + (d[1] * d[1]) + (d[2] * d[2]));
            d[0] = d[0] / b;
            d[1] = d[1] / b;
            d[2] = d[2] / b;
            ila2 = Math.Asin(d[1]);
            if (ila2 > EPS || -ila2 > EPS)
            {
                iln2 = Math.Atan2(d[2], d[0]);
            }
            else
            {
                iln2 = 0;
            }
            // The candidates are compared in degrees, as ApproxDistance takes them.
            ila1 = ila1 * RA2DE;
            iln1 = iln1 * RA2DE;
            ila2 = ila2 * RA2DE;
            iln2 = iln2 * RA2DE;
            // trueguess and falseguess total each candidate's distances to the four reference
            // points. They decide between the candidates only when neither passes the segment
            // test.
            trueguess = ApproxDistance(homeposit.Lat, homeposit.Lng, ila1, iln1) +
                ApproxDistance(dxposit.Lat, dxposit.Lng, ila1, iln1) +
                ApproxDistance(plane.Lat, plane.Lng, ila1, iln1) +
                ApproxDistance(airpathpt.Lat, airpathpt.Lng, ila1, iln1);

            falseguess = ApproxDistance(homeposit.Lat, homeposit.Lng, ila2, iln2) +
                ApproxDistance(dxposit.Lat, dxposit.Lng, ila2, iln2) +
                ApproxDistance(plane.Lat, plane.Lng, ila2, iln2) +
                ApproxDistance(airpathpt.Lat, airpathpt.Lng, ila2, iln2);
            //verify the proper solution
            double cndst1 = ApproxDistance(homeposit.Lat, homeposit.Lng, ila1, iln1);
            double cnddx1 = ApproxDistance(dxposit.Lat, dxposit.Lng, ila1, iln1);
            double cndplane1 = ApproxDistance(plane.Lat, plane.Lng, ila1, iln1);
            double cndair1 = ApproxDistance(airpathpt.Lat, airpathpt.Lng, ila1, iln1);
            double cndst2 = ApproxDistance(homeposit.Lat, homeposit.Lng, ila2, iln2);
            double cnddx2 = ApproxDistance(dxposit.Lat, dxposit.Lng, ila2, iln2);
            double cndplane2 = ApproxDistance(plane.Lat, plane.Lng, ila2, iln2);
            double cndair2 = ApproxDistance(airpathpt.Lat, airpathpt.Lng, ila2, iln2);

            // Candidate 1 is preferred when it passes. If candidate 2 passes instead, it is
            // swapped into ila1/iln1. If neither passes, intercept stays false and the candidate
            // with the smaller distance sum is returned.
            if (cndst1 < sdt && cnddx1 < sdt && cndplane1 < sdtalt && cndair1 < sdtalt)
            {
                intercept = true;
            }
            else if (cndst2 < sdt && cnddx2 < sdt && cndplane2 < sdtalt && cndair2 < sdtalt)
            {
                intercept = true;
                a = ila1;
                ila1 = ila2;
                ila2 = a;
                a = iln1;
                iln1 = iln2;
                iln2 = a;
            }
            else if (trueguess > falseguess)
            {
                a = ila1;
                ila1 = ila2;
                ila2 = a;
                a = iln1;
                iln1 = iln2;
                iln2 = a;
            }
            PointLatLng mid = new PointLatLng();
            mid.Lat = ila1;
            mid.Lng = iln1;
            return new Tuple<PointLatLng, bool>(mid, intercept);
        }
        /// <summary>
        /// Ellipsoidal distance: takes the spherical central angle 2*ca, scales it by ERAD, and
        /// applies a first-order FLATTENING correction. The result is in ERAD's units. Negating
        /// both longitudes does not change the result, since only squared sines and cosines of
        /// their half-difference are used.
        /// </summary>
        private double ApproxDistance(double lat1, double lon1, double lat2, double lon2)
        {
            lat1 = DE2RA * lat1;
            lon1 = -DE2RA * lon1;
            lat2 = DE2RA * lat2;
            lon2 = -DE2RA * lon2;

            double clat = (lat1 + lat2) / 2;
            double cdlat = (lat1 - lat2) / 2;
            double cdlon = (lon1 - lon2) / 2;
            double cslat = Math.Sin(cdlat);
            double cslon = Math.Cos(cdlon);
            double cclat = Math.Cos(clat);
            double csdlon = Math.Sin(cdlon);
            double csclat = Math.Sin(clat);
            double ccdlat = Math.Cos(cdlat);
            // a and c are the squared sine and cosine of half the central angle, written with the
            // mean latitude, half latitude difference and half longitude difference.
            double a = cslat * cslat * cslon * cslon + cclat * cclat * csdlon * csdlon;
            double c = ccdlat * ccdlat * cslon * cslon + csclat * csclat * csdlon * csdlon;
            double ca = Math.Atan2(Math.Sqrt(a), Math.Sqrt(c));
            double GCan = Math.Sqrt(a * c) / ca;
            double f1 = (3 * GCan - 1) / (2 * c);
            double g1 = (3 * GCan + 1) / (2 * a);
            return 2 * ca * ERAD * (1 + FLATTENING * f1 * csclat * csclat * ccdlat * ccdlat - FLATTENING * g1 * cclat * cclat * cslat * cslat);
        }
        /// <summary>
        /// Only the flag and the button colour change here; red marks the on state.
        /// </summary>
        private void button6_Click(object sender, EventArgs e) // turns off and on the alt threshold for the skewlines
        {
            if (alert2on) { alert2on = false; button6.BackColor = System.Drawing.SystemColors.Control; }
            else if (!alert2on) { alert2on = true; button6.BackColor = System.Drawing.Color.Red; }
        }
        private void button8_Click(object sender, EventArgs e) // turns the skewlines on and off
        {
            // Visibility is set on both the skewline and midpoint-circle overlays. Any exception
            // is written to the console, and the flag and colour still change.
            if (skewlineson) { skewlineson = false; try { skewOverlay.IsVisibile = false; midcircleOverlay.IsVisibile = false; } catch (Exception e7) { Console.WriteLine(e7.ToString()); } button8.BackColor = System.Drawing.SystemColors.Control; }
            else if (!skewlineson) { skewlineson = true; try { skewOverlay.IsVisibile = true; midcircleOverlay.IsVisibile = true; } catch (Exception e7) { Console.WriteLine(e7.ToString()); } button8.BackColor = System.Drawing.Color.Red; }
        }
        /// <summary>
        /// Each station gets two lines of length midpointdist*2, at its path bearing plus and minus
        /// alert2deg. They mark the angular band that calcAlarms tests with alert2deg.
        /// </summary>
        private void drawskewlines()  // places the skewlines and midpoint circle on the map, must also remove previous drawings from overlays
        {
            PointLatLng homeplus = new PointLatLng();
            PointLatLng homeminus = new PointLatLng();
            PointLatLng dxplus = new PointLatLng();
            PointLatLng dxminus = new PointLatLng();
            double[] lltemp = new double[3];
            double[] homepluserly = new double[3];
            double[] dxpluserly = new double[3];
            homepluserly = TwoDimensionalDirectCalculation(homeposit.Lat, homeposit.Lng, midpointdist * 2, homedxbearing + alert2deg);
            homeplus = new PointLatLng(homepluserly[0], homepluserly[1]);
            lltemp = TwoDimensionalDirectCalculation(homeposit.Lat, homeposit.Lng, midpointdist * 2, homedxbearing - alert2deg);
            homeminus = new PointLatLng(lltemp[0], lltemp[1]);
            dxpluserly = TwoDimensionalDirectCalculation(dxposit.Lat, dxposit.Lng, midpointdist * 2, dxheading + alert2deg);
            dxplus = new PointLatLng(dxpluserly[0], dxpluserly[1]);
            lltemp = TwoDimensionalDirectCalculation(dxposit.Lat, dxposit.Lng, midpointdist * 2, dxheading - alert2deg);
            dxminus = new PointLatLng(lltemp[0], lltemp[1]);

            // The old overlay is removed before a new one replaces the field, so each redraw
            // leaves only one set of lines on the map.
            MainMap.Overlays.Remove(skewOverlay);
            skewOverlay = new GMapOverlay("skewlines");
            GMapRoute homeplusroute = new GMapRoute("Home2DxPlus");
            GMapRoute homeminusroute = new GMapRoute("Home2DxMinus");
            GMapRoute dxplusroute = new GMapRoute("Dx2HomePlus");
            GMapRoute dxminusroute = new GMapRoute("Dx2HomeMinus");
            GMapRoute homeplusroute2 = new GMapRoute("Home2DxPlus2");
            GMapRoute homeminusroute2 = new GMapRoute("Home2DxMinus2");
            GMapRoute dxplusroute2 = new GMapRoute("Dx2HomePlus2");
            GMapRoute dxminusroute2 = new GMapRoute("Dx2HomeMinus2");
            // Lines from home are drawn lime and lines from dx are drawn red.
            homeplusroute.Stroke = new Pen(Color.Lime, 3);
            homeminusroute.Stroke = new Pen(Color.Lime, 3);
            dxplusroute.Stroke = new Pen(Color.Red, 3);
            dxminusroute.Stroke = new Pen(Color.Red, 3);
            homeplusroute2.Stroke = new Pen(Color.Lime, 3);
            homeminusroute2.Stroke = new Pen(Color.Lime, 3);
            dxplusroute2.Stroke = new Pen(Color.Red, 3);
            dxminusroute2.Stroke = new Pen(Color.Red, 3);
            List<PointLatLng> homeplusPy1 = new List<PointLatLng>();
            List<PointLatLng> homeplusPy2 = new List<PointLatLng>();
            List<PointLatLng> homeminusPy1 = new List<PointLatLng>();
            List<PointLatLng> homeminusPy2 = new List<PointLatLng>();
            List<PointLatLng> dxplusPy1 = new List<PointLatLng>();
            List<PointLatLng> dxplusPy2 = new List<PointLatLng>();
            List<PointLatLng> dxminusPy1 = new List<PointLatLng>();
            List<PointLatLng> dxminusPy2 = new List<PointLatLng>();
            // each line is split in two routes at the 0 degree meridian
            List<PointLatLng> circlepoints = makeGreatCirclePath(homeposit, homeplus);
            homeplusPy1 = circlepoints.Where(a => a.Lng >= 0).ToList();
            homeplusPy2 = circlepoints.Where(a => a.Lng < 0).ToList();
            List<PointLatLng> circlepoints2 = makeGreatCirclePath(homeposit, homeminus);
            homeminusPy1 = circlepoints2.Where(a => a.Lng >= 0).ToList();
            homeminusPy2 = circlepoints2.Where(a => a.Lng < 0).ToList();
            List<PointLatLng> circlepoints3 = makeGreatCirclePath(dxposit, dxplus);
            dxplusPy1 = circlepoints3.Where(a => a.Lng >= 0).ToList();
            dxplusPy2 = circlepoints3.Where(a => a.Lng < 0).ToList();
            List<PointLatLng> circlepoints4 = makeGreatCirclePath(dxposit, dxminus);
            dxminusPy1 = circlepoints4.Where(a => a.Lng >= 0).ToList();
            dxminusPy2 = circlepoints4.Where(a => a.Lng < 0).ToList();

            homeplusroute.Points.AddRange(homeplusPy1);
            homeplusroute2.Points.AddRange(homeplusPy2);
            homeminusroute.Points.AddRange(homeminusPy1);
            homeminusroute2.Points.AddRange(homeminusPy2);
            dxplusroute.Points.AddRange(dxplusPy1);
            dxplusroute2.Points.AddRange(dxplusPy2);
            dxminusroute.Points.AddRange(dxminusPy1);
            dxminusroute2.Points.AddRange(dxminusPy2);
            skewOverlay.Routes.Add(homeplusroute);
            skewOverlay.Routes.Add(homeplusroute2);
            skewOverlay.Routes.Add(homeminusroute);
            skewOverlay.Routes.Add(homeminusroute2);
            skewOverlay.Routes.Add(dxplusroute);
            skewOverlay.Routes.Add(dxplusroute2);
            skewOverlay.Routes.Add(dxminusroute);
            skewOverlay.Routes.Add(dxminusroute2);
            MainMap.Overlays.Add(skewOverlay);
            // The circle uses alert1km, the same radius calcAlarms uses around the midpoint.
            CreateCircle(midposit, alert1km, 360);
            if (skewlineson) { skewOverlay.IsVisibile = true; } else { skewOverlay.IsVisibile = false; }
        }
        /// <summary>
        /// draw circle on map.
        /// </summary>
        /// <param name="pointLL">circle center</param>
        /// <param name="radius">in meter</param>
        /// <param name="segments">how many segments circle should have - more segments - looks like more like a circle but requires more processing, start at 36 and see how you like it.</param>
        private void CreateCircle(PointLatLng pointLL, double radius, int segments)
        {
            double[] lltemp = new double[3];
            List<PointLatLng> gpollist = new List<PointLatLng>();
            // Integer division sets the step between points. For example, 360 segments give 1
            // degree, 36 give 10, and 7 give 51, which leaves a 54-degree gap between the last
            // point and the first.
            int segdegs = 360 / segments;

            // As in drawskewlines, the previous overlay is removed before the field is replaced.
            MainMap.Overlays.Remove(midcircleOverlay);
            midcircleOverlay = new GMapOverlay("midcircles");

            for (int i = 0; i < segments; i++)
            {
                int degs = segdegs * i;
                lltemp = TwoDimensionalDirectCalculation(pointLL.Lat, pointLL.Lng, radius, degs);
                PointLatLng pt = new PointLatLng(lltemp[0], lltemp[1]);
                gpollist.Add(pt);
            }
            // Points are split by longitude sign into two polygons. Only the first is kept in the
            // midcircle field.
            var circlepoints1 = gpollist.Where(a => a.Lng >= 0).ToList();
            var circlepoints2 = gpollist.Where(a => a.Lng < 0).ToList();

            midcircle = new GMapPolygon(circlepoints1, "gpollist");
            midcircle.Stroke = new Pen(Color.Red, 3);
            midcircle.Fill = new SolidBrush(Color.Transparent);
            midcircleOverlay.Polygons.Add(midcircle);

            GMapPolygon midcircle2 = new GMapPolygon(circlepoints2, "gpollist2");
            midcircle2.Stroke = new Pen(Color.Red, 3);
            midcircle2.Fill = new SolidBrush(Color.Transparent);
            midcircleOverlay.Polygons.Add(midcircle2);

            MainMap.Overlays.Add(midcircleOverlay);
            if (skewlineson) { midcircleOverlay.IsVisibile = true; } else { midcircleOverlay.IsVisibile = false; }
        }
        private void write_planedata(object sender, EventArgs e)             // flags the timer tick and clears the hover state after 120 seconds
        {
            timetick = true;
            // hover is cleared once more than 120 seconds have passed since hovertime was set.
            if (DateTime.UtcNow.Subtract(hovertime).TotalSeconds > 120)
            {
                hover = false;
            }
        }
        private void oldflightcheck(object sender, EventArgs e)              // flags the check that removes markers or updates them if they have moved
        {
            timetick2 = true;
        }
        private void radioButton10_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton10.Checked)
            {
                // Any unchecked state selects "sql".
                kindoffile = "csv";
            }
            else { kindoffile = "sql"; }
        }
        /// <summary>
        /// Returns 1000 points: start, 998 interpolated points, then end. The interpolated points
        /// are found by spherical linear interpolation along the great circle.
        /// </summary>
        private List<PointLatLng> makeGreatCirclePath(PointLatLng start, PointLatLng end)     //the skewline ellipses are computed here
        {
            List<PointLatLng> points = new List<PointLatLng>();
            points.Add(start);
            double increment = 0.001;
            double lat1 = start.Lat * DE2RA;
            double lon1 = start.Lng * DE2RA;
            double lat2 = end.Lat * DE2RA;
            double lon2 = end.Lng * DE2RA;
            double sinlat1 = Math.Sin(lat1);
            double coslat1 = Math.Cos(lat1);
            double sinlng1 = Math.Sin(lon1);
            double coslng1 = Math.Cos(lon1);
            double sinlat2 = Math.Sin(lat2);
            double coslat2 = Math.Cos(lat2);
            double sinlng2 = Math.Sin(lon2);
            double coslng2 = Math.Cos(lon2);
            double dlat = lat2 - lat1;
            double dlon = lon2 - lon1;
            double ga = Math.Sin(dlat / 2) * Math.Sin(dlat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dlon / 2) * Math.Sin(dlon / 2);
            // gam is the central angle between the endpoints, computed with the haversine formula.
            double gam = 2 * Math.Atan2(Math.Sqrt(ga), Math.Sqrt(1 - ga));
            for (int n = 1; n < 999; n++)
            {
                // On pass n the fraction is n*0.001. The weights sin((1-f)gam)/sin(gam) and sin(f
                // gam)/sin(gam) blend the two endpoint unit vectors, so points stay on the great
                // circle.
                double a = Math.Sin((1 - increment) * gam) / Math.Sin(gam);
                double b = Math.Sin(increment * gam) / Math.Sin(gam);
                double x = a * coslat1 * coslng1 + b * coslat2 * coslng2;
                double y = a * coslat1 * sinlng1 + b * coslat2 * sinlng2;
                double lati = Math.Atan2(a * sinlat1 + b * sinlat2, Math.Sqrt(x * x + y * y));
                double longi = Math.Atan2(y, x);
                // Longitude is wrapped into -180..180. For example, 190 becomes (730 % 360) - 180
                // = -170.
                PointLatLng p = new PointLatLng((lati * RA2DE), ((longi * RA2DE + 540) % 360 - 180));
                points.Add(p);
                increment = increment + 0.001;
            }
            points.Add(end);
            return points;
        }
        private void button3_Click(object sender, EventArgs e)    // turns on and off the file save mode
        {
            // Only the flag and the button colour change here; red marks save mode on.
            if (filesave1)
            { filesave1 = false; button3.BackColor = System.Drawing.SystemColors.Control; }
            else
            { filesave1 = true; button3.BackColor = System.Drawing.Color.Red; }
        }
        private void displayclock_Tick(object myObject, EventArgs myEventArgs)    //this updates the display on the hover plane info box and the selected plane info box, as well as setting the rigcontrol so that the CAT/ system can tune your radio to the doppler shifted frequency.
        {
            textBox1.Text = DateTime.UtcNow.ToString("MM/dd/yyyy HH:mm:ss") + " UTC";
            TimeSpan timeToPath = TimeSpan.Zero;
            double selectedbistatsnr = 0;
            // The time-to-path and Doppler work runs only with DownloadOn set and Check1a
            // unchecked. The clock text above is updated on every tick regardless.
            if (DownloadOn && !Check1a.Checked)
            {
                moveSel();
                if (didcalcdist)
                {
                    double slow_measure = 0;
                    double.TryParse(Text24.Text, out slow_measure);
                    // planeTimeSpan is measured from selCalcTime, so the elapsed time since then
                    // is compared against it.
                    TimeSpan nowabtime = DateTime.UtcNow - selCalcTime;
                    if (!planepassedline)
                    {
                        // Once elapsed time exceeds planeTimeSpan, the display counts up from
                        // closest approach and planepassedline2 latches. For example, with
                        // planeTimeSpan 90 s, 30 s elapsed shows "01:00" remaining, and 120 s
                        // elapsed shows "00:30" past.
                        if (planeTimeSpan < nowabtime)                                              //airplane T-closest
                        {
                            timeToPath = nowabtime.Subtract(planeTimeSpan);
                            planepassedline2 = true;
                        }
                        else if (!planepassedline2)
                        {
                            timeToPath = planeTimeSpan.Subtract(nowabtime);
                        }
                        else if (planepassedline2)                                              //airplane is receeding from closest point
                        {
                            timeToPath = planeTimeSpan.Add(nowabtime);
                        }
                    }
                    else if (planepassedline)                                                   //if the airplane has passed across the path closest line, the time will get very large rapidly
                    {
                        timeToPath = planeTimeSpan.Add(nowabtime);
                    }
                    // Shows whole total minutes and the seconds remainder. For example, 90 s shows
                    // "01:30".
                    seltimeToPath = string.Format("{0:D2}:{1:D2}", (int)timeToPath.TotalMinutes, timeToPath.Seconds);
                    // A Text24 value that does not parse counts as 0. For example, 60 s with
                    // Text24 at 50 gives 3.0.
                    selectedbistatsnr = (timeToPath.TotalSeconds * slow_measure) / 1000;   // in kHz

                    if (!Check1a.Checked)
                    {
                        textBox3.Enabled = true;
                        textBox3.Visible = true;
                        textBox29.Enabled = true;
                        textBox29.Visible = true;
                        textBox29.Text = seltimeToPath;
                        textBox3.Text = string.Format("{0:F1}", selectedbistatsnr);
                    }
                    else
                    {
                        textBox3.Enabled = false;
                        textBox3.Visible = false;
                        textBox29.Enabled = false;
                        textBox29.Visible = false;
                        textBox29.Text = "";
                        textBox3.Text = "";
                    }
                }
                try
                {
                    // At most 2000 Doppler samples are drawn and stored. After that the counter
                    // stops, so later values still reach the rig but not the plot.
                    if (selectedDopplerCounter < 2000)
                    {
                        drawEstimatedDoppler(selectedDopplerCounter, newestSelDopplerGlobal);

                        DopplerList.Add(new Tuple<double, double>(selectedDopplerCounter, newestSelDopplerGlobal));
                        oldDoppler = newestSelDopplerGlobal;       //not currently in use, could be used to implement wideband correction, time delay differences, or dispersion
                        selectedDopplerCounter++;
                    }
                    if (rigDopOn)
                    {
                        try
                        {
                            if (!useCurrentFreq)
                            {
                                // Without useCurrentFreq, the rig is set to the start frequency
                                // plus the full Doppler value. With it, only the change since
                                // dopplerValueAtStartTime is added.
                                rigFrequency = rigFrequencyStart + newestSelDopplerGlobal;
                            }
                            else
                            {
                                rigFrequency = rigFrequencyStart + (newestSelDopplerGlobal - dopplerValueAtStartTime);
                            }
                            // The frequency is rounded to a whole number before it is sent. Rig
                            // errors are written to the console and do not stop the tick.
                            rig.SetFrequency(Math.Round(rigFrequency), 0x20000000);
                        }
                        catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                    }
                }
                catch (Exception e3) { Console.WriteLine(e3.ToString()); }
            }
        }
        /// <summary>
        /// Larger marker counts give a longer interval in milliseconds. For example, 600 markers
        /// fall in the over-500 band and give 10000.
        /// </summary>
        private void setDisplayClockTwoInterval()       //to avoid clogging the processor we need to adjust the refresh rate of the overall marker positions based on numbers of markers
        {
            if (flightMarkers.Count > 1500) { displayclock2.Interval = 20000; }
            else if (flightMarkers.Count > 1000) { displayclock2.Interval = 15000; }
            else if (flightMarkers.Count > 500) { displayclock2.Interval = 10000; }
            else if (flightMarkers.Count > 250) { displayclock2.Interval = 5000; }
            else if (flightMarkers.Count > 100) { displayclock2.Interval = 3000; }
            else { displayclock2.Interval = 1000; }
        }
        private void displayclock2_Tick(object myObject, EventArgs myEventArgs)       //moves non selected flights
        {
            if (DownloadOn && !Check1a.Checked)
            {
                // Neither call is awaited, so the tick returns while that work is still running.
                movenonselAsync();
                calcAlarmsAsync();
            }
        }
        private void moveSel()                  //moves selected plane
        {
            lock (flightMarkers)
            {
                if (flightMarkers.Count != 0)
                {
                    try
                    {
                        // selmarkertag must parse to an int key present in flightMarkers. A bad
                        // tag or missing key throws, and the exception is written to the console.
                        var pm = flightMarkers[Int32.Parse(selmarkertag)];
                        double seconds = (DateTime.UtcNow - pm.Markertime).TotalSeconds;
                        // Dead reckoning from InitPos along Bearing, covering elapsed seconds
                        // times Speed/1000. For example, 60 s at speed 250 gives 15.
                        double[] gmcalc2 = TwoDimensionalDirectCalculation(pm.InitPos.Lat, pm.InitPos.Lng, seconds * pm.Speed / 1000, pm.Bearing);
                        pm.Position = new PointLatLng(gmcalc2[0], gmcalc2[1]);
                        quickSelCalcAsync(selmarkertag, seconds);
                    }
                    catch (Exception e1) { Console.WriteLine(e1.ToString()); }
                }
            }
        }
        private async Task movenonselAsync()
        {
            // moveNonSel runs on a thread-pool thread and its task is discarded. The returned task
            // therefore completes at once, and exceptions from moveNonSel are not seen here.
            _ = Task.Run(() => { moveNonSel(); });
        }
    }
}

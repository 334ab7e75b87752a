/*
 * Dead-reckons the aircraft markers on the map, computes the selected aircraft's geometry against
 * the home and DX stations, handles the global hotkeys and draws the terrain profile with its
 * elevation angles. moveNonSel and quickSelCalc both lock flightMarkers, so repositioning the
 * unselected markers and reading the selected one never overlap. quickSelCalc runs off the UI
 * thread and pushes every display change through BeginInvoke, while it also writes shared fields
 * such as homeplanedist and dxplanedist that backgroundWorker2_RunWorkerCompleted later passes to
 * Calculate_RF_Values. WndProc acts on hotkeys only while button9state is set, and most handlers
 * call main1position2latlon first, because latitude3 and longitude3 are only filled by that call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Demo.WindowsForms.Properties;
using System.ComponentModel;
using System.Windows.Input;
using RestSharp;
using PPLib;
using PPLib.GeoElevation.Model;

using RestSharp.Serialization;
using System.ComponentModel.Design;
using MathNet.Numerics.LinearAlgebra;
using HamLibSharp;
using System.Threading.Tasks;
using LiveCharts;
using LiveCharts.Wpf;
using Point = System.Drawing.Point;
using LineSeries = LiveCharts.Wpf.LineSeries;
using SelectionMode = System.Windows.Forms.SelectionMode;
using View = System.Windows.Forms.View;
using LiveCharts.Defaults;
using MathNet.Numerics.LinearAlgebra.Single.Solvers;
using System.Security.Cryptography;

namespace Demo.WindowsForms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Divisor for the curvature drop: 1000 times the squared distance in km, divided by this
        /// value, gives a drop in metres. For example, 100 km gives 1000 × 10000 / 17008.37 ≈ 587.9
        /// m, which is subtracted from the height difference before an elevation angle is taken.
        /// </summary>
        private const double EffectiveRadioRadius = 17008.36533333333d; //4/3 earth diameter in km

        /// <summary>
        /// Moves every marker except the selected one along its own track. Each position is rebuilt
        /// from the marker's InitPos rather than from its last position, so repeated calls do not
        /// build up error.
        /// </summary>
        private void moveNonSel()
        {
            DateTime timeAtStart = DateTime.UtcNow;
            // An empty dictionary skips the lock entirely.
            if (flightMarkers.Count != 0)
            {
                lock (flightMarkers)
                {
                    // A null or empty selection is written back into the field as "0", which
                    // quickSelCalc also treats as "nothing selected".
                    if (string.IsNullOrEmpty(selmarkertag) == true)
                    {
                        selmarkertag = "0";
                    }
                    // int.Parse runs once per element inside the filter, so a non-numeric
                    // selmarkertag throws here while the lock is held.
                    foreach (KeyValuePair<int, GMapMarkerImage2> kvp in flightMarkers.Where(kvp => kvp.Key != int.Parse(selmarkertag)))
                    {
                        // Seconds since the marker's reference time. Multiplied by Speed and
                        // divided by 1000, this is the distance handed to
                        // TwoDimensionalDirectCalculation along the marker's Bearing. For example,
                        // 30 s at a Speed of 200 gives 6.
                        double difference = (DateTime.UtcNow - kvp.Value.Markertime).TotalSeconds;
                        double[] atpd = TwoDimensionalDirectCalculation(kvp.Value.InitPos.Lat, kvp.Value.InitPos.Lng, difference * kvp.Value.Speed / 1000, kvp.Value.Bearing);
                        // Elements 0 and 1 of the returned array are taken as the new latitude and
                        // longitude.
                        kvp.Value.Position = new PointLatLng(atpd[0], atpd[1]);
                    }
                }
                DateTime timeAtEnd = DateTime.UtcNow;
                TimeSpan timeDiff = timeAtEnd.Subtract(timeAtStart);
            }

        }

        /// <summary>
        /// Queues quickSelCalc on the thread pool and returns without waiting for it, so the caller
        /// goes on before any display has changed.
        /// </summary>
        private async Task quickSelCalcAsync(string selmarkertag, double timediff42)
        {
            Task.Run(() =>
            {
                quickSelCalc(selmarkertag, timediff42);
            });
        }

        /// <summary>
        /// Computes the selected aircraft's distance, azimuth, skew, elevation and Doppler as seen
        /// from home and from DX. It stores these in shared fields and queues the text box updates
        /// to the UI thread. When Check1a is ticked (mouse control mode), the position and geometry
        /// boxes are left alone, but the shared fields are still written.
        /// </summary>
        private void quickSelCalc(string seltag, double timediff42)
        {
            // Null and "0" are both treated as no selection, and nothing happens.
            string selmarkertest = (seltag == null) ? "0" : seltag;
            if (selmarkertest != "0")
            {
                // This is the same lock that moveNonSel takes, so the selected marker's values
                // cannot change part-way through this calculation.
                lock (flightMarkers)
                {
                    try
                    {
                        // First throws when the key is absent, and int.Parse throws on a
                        // non-numeric tag. Either way control jumps to the catch below and every
                        // later step is skipped.
                        KeyValuePair<int, GMapMarkerImage2> kvp = flightMarkers.First(kvp1 => kvp1.Key == int.Parse(selmarkertest));
                        // Each BeginInvoke posts its lambda to the UI thread and returns at once.
                        // The lambda reads kvp when it runs, not when it is queued.
                        Text23.BeginInvoke(new Action(() => Text23.Text = kvp.Value.Bearing.ToString("F3"))); //selected plane track	
                        Text24.BeginInvoke(new Action(() => Text24.Text = kvp.Value.Speed.ToString("F3"))); //selected plane speed	
                        Text19.BeginInvoke(new Action(() => Text19.Text = kvp.Value.Altitude.ToString("F2"))); //selected plane altitude
                        // Check1a is read directly here from the worker thread.
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            textBox30.BeginInvoke(new Action(() => textBox30.Text = timediff42.ToString("F0"))); //seconds difference	
                            Text14.BeginInvoke(new Action(() => Text14.Text = string.Format("{0:F6}", kvp.Value.Position.Lat))); //selected plane latitude
                            Text16.BeginInvoke(new Action(() => Text16.Text = string.Format("{0:F6}", kvp.Value.Position.Lng))); //selected plane longitude
                            Text32.BeginInvoke(new Action(() => Text32.Text = LatLong2Maidenhead(kvp.Value.Position.Lat, kvp.Value.Position.Lng))); //selected plane grid loc
                        }

                        // Element 0 of the result is the distance used as km below, 1 is the
                        // azimuth from home to the aircraft, 2 is the reverse bearing and 3 is the
                        // height term for the elevation angle. homealttotal includes the mast
                        // height.
                        double[] selectedPlanevalsHome = GreatCircleDistVincenty(homelat, homelong, kvp.Value.Position.Lat, kvp.Value.Position.Lng, homealttotal, kvp.Value.Altitude); //selected home calcs

                        // This is stored for backgroundWorker2_RunWorkerCompleted, which passes it
                        // to Calculate_RF_Values.
                        homeplanedist = selectedPlanevalsHome[0]; //selected home plane distance
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text7.BeginInvoke(new Action(() => Text7.Text = string.Format("{0:F1}", homeplanedist)));
                            Text9.BeginInvoke(new Action(() => Text9.Text = string.Format("{0:F2}", selectedPlanevalsHome[1])));  //selarea_home_bear ok
                        }
                        homePlaneRevBearing = selectedPlanevalsHome[2];
                        homePlaneAz = selectedPlanevalsHome[1]; //selected bearing from home to plane
                        // Skew is the angular difference between the home-to-DX bearing and the
                        // bearing to the aircraft. The display shows only its magnitude.
                        selhomeskew = angleDiff(homedxbearing, homePlaneAz);
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text17a.BeginInvoke(new Action(() => Text17a.Text = string.Format("{0:F2}", Math.Abs(selhomeskew))));
                        }

                        // This removes the curvature drop from the height term. For example, with
                        // a distance of 100 km and element 3 at 9000, the drop is about 587.9,
                        // which leaves 8412.1.
                        double newhomeDEV = selectedPlanevalsHome[3] - 1000.0d * (selectedPlanevalsHome[0] * selectedPlanevalsHome[0]) / EffectiveRadioRadius; //newDEV selected
                        // The distance is turned into metres so the tangent is metres over metres.
                        // Continuing the example, 8412.1 / 100000 = 0.0841, and its Math.Atan is
                        // scaled by One80divPi.
                        double planeelhome2 = One80divPi * Math.Atan(newhomeDEV / (1000.0d * selectedPlanevalsHome[0])); //fvalELhome2
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text15.BeginInvoke(new Action(() => Text15.Text = string.Format("{0:F2}", planeelhome2))); //selected home el
                        }

                        // This repeats the home calculation from the DX station, using dxalt and
                        // no separate mast term.
                        double[] selectedPlanevalsDx = GreatCircleDistVincenty(dxlat, dxlong, kvp.Value.Position.Lat, kvp.Value.Position.Lng, dxalt, kvp.Value.Altitude); //selected dx calcs

                        dxplanedist = selectedPlanevalsDx[0]; //selected dx plane distance
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text8.BeginInvoke(new Action(() => Text8.Text = string.Format("{0:F1}", dxplanedist)));
                            Text13.BeginInvoke(new Action(() => Text13.Text = string.Format("{0:F2}", selectedPlanevalsDx[1])));
                        }
                        dxPlaneRevBearing = selectedPlanevalsDx[2];
                        dxPlaneAz = selectedPlanevalsDx[1]; //selected bearing from dx to plane
                        // The reference direction for the DX skew is dxheading.
                        seldxskew = angleDiff(dxheading, dxPlaneAz);
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text18a.BeginInvoke(new Action(() => Text18a.Text = string.Format("{0:F2}", Math.Abs(seldxskew))));
                        }

                        // This is the same curvature correction and tangent as for home, using the
                        // DX distance and height term.
                        double newdxDEV = selectedPlanevalsDx[3] - 1000.0d * (selectedPlanevalsDx[0] * selectedPlanevalsDx[0]) / EffectiveRadioRadius; //newDEV selected
                        double planeeldx = One80divPi * Math.Atan(newdxDEV / (1000.0d * selectedPlanevalsDx[0]));
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            Text26.BeginInvoke(new Action(() => Text26.Text = string.Format("{0:F2}", planeeldx))); //selected dx el
                        }

                        // Both elevations and azimuths, together with the aircraft's position,
                        // speed, track and altitude, feed the Doppler calculation. Element 1 of
                        // the result is kept globally and element 2 is shown as the rate of
                        // change.
                        double[] dopResults = newCalcDoppler(planeelhome2, homePlaneAz, planeeldx, dxPlaneAz, kvp.Value.Position.Lat,
                            kvp.Value.Position.Lng, kvp.Value.Speed, kvp.Value.Bearing, kvp.Value.Altitude);
                        newestSelDopplerGlobal = dopResults[1];

                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            // Both Doppler boxes are filled from element 1 of the same result
                            // array.
                            homeDop.BeginInvoke(new Action(() => homeDop.Text = dopResults[1].ToString("F2")));
                            dxDop.BeginInvoke(new Action(() =>dxDop.Text = dopResults[1].ToString("F2")));
                            dopChangeBox.BeginInvoke(new Action(() => dopChangeBox.Text = dopResults[2].ToString("F3"))); //dopplerdiff  seldopchange 1
                        }

                        // The distance to the path midpoint is only displayed and is not stored in
                        // a field.
                        double[] selectedPlanevalsMid = GreatCircleDistVincenty(midpointlat, midpointlong, kvp.Value.Position.Lat, kvp.Value.Position.Lng, midpointalt, kvp.Value.Altitude); //selected midpoint distance
                        if (Check1a.Checked == false)  //not mouse control mode
                        {
                            textBox11.BeginInvoke(new Action(() => textBox11.Text = string.Format("{0:F1}", selectedPlanevalsMid[0])));  //seldistfmp
                        }
                    }
                    catch (Exception e)
                    {
                        // A marker removed between selection and lookup lands here. The exception
                        // is written to the console, and boxes already queued still update.
                        Console.WriteLine(e.ToString()); //plane no longer in db and removed
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the checkbox into autocenter1 and persists settings through savetodisk on every
        /// change.
        /// </summary>
        private void checkBox100_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox100.Checked == true)
            {
                autocenter1 = true;
            }
            else
            {
                autocenter1 = false;
            }
            savetodisk();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the home station between the remembered home values and the manually saved
            // settings. Either way the position is applied only when radioButton5 is checked, but
            // usesavedhome always follows the box.
            if (checkBox2.Checked == true)  //save home mode on
            {
                if (radioButton5.Checked == true)
                {
                    Text11.Text = homebacklong.ToString("G12"); //home long
                    Text12.Text = homebacklat.ToString("G12"); //home lat
                    // The altitude box shows ground altitude plus mast height, which matches
                    // homealttotal set below.
                    HomeAltBox.Text = (homebackalt + homebackmastheight).ToString("F0");
                    homelong = homebacklong;
                    homelat = homebacklat;
                    homealt = homebackalt;
                    homealttotal = homealt + homebackmastheight;
                }
                usesavedhome = true;
            }
            else
            {
                // Restores the manually entered home position from the application settings.
                if (radioButton5.Checked == true)
                {
                    homelong = Settings.Default.homelngman;
                    homelat = Settings.Default.homelatman;
                    homealt = Settings.Default.homealtman;
                    // The mast height is taken from homebackmastheight in both branches, so only
                    // the ground altitude changes between modes.
                    homealttotal = homealt + homebackmastheight;
                    Text11.Text = homelong.ToString("G12");
                    Text12.Text = homelat.ToString("G12");
                    HomeAltBox.Text = (homealt + homebackmastheight).ToString("F0");
                }
                usesavedhome = false;
            }

        }

        /// <summary>
        /// Toggles hotkey capture. Red marks it on, and the state is saved at once so it survives a
        /// restart. WndProc ignores almost every hotkey while button9state is false.
        /// </summary>
        private void button9_Click_1(object sender, EventArgs e)
        {
            if (button9state == false)
            {
                button9state = true;
                button9.BackColor = Color.Red;
            }
            else
            {
                button9state = false;
                button9.BackColor = SystemColors.Control;
            }
            Properties.Settings.Default.keyCapture = button9state;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// WM_HOTKEY carries the registered hotkey id in WParam. The branches are separate ifs, not
        /// else-if, so every id must be unique.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // This is the Windows message number for a registered hotkey press.
            const int WM_HOTKEY = 0x0312;
            if (m.Msg == WM_HOTKEY)
            {
                // F1 sets the home station from the current map position. It needs key capture on
                // and radioButton5 checked.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F1) //copy map position to home
                {
                    // form2text is the map position text that main1position2latlon splits into
                    // latitude3 and longitude3.
                    if (form2text != null)
                    {
                        if (radioButton5.Checked == true && button9state == true)
                        {
                            // homemapset marks that home came from the map rather than from typed
                            // input.
                            homemapset = true;
                            main1position2latlon(form2text);
                            double latitude = Convert.ToDouble(latitude3);
                            double longitude = Convert.ToDouble(longitude3);
                            Text12.Text = latitude.ToString("G12"); //home lat
                            Text11.Text = longitude.ToString("G12"); //home long
                            homelat = latitude;
                            homelong = longitude;
                            // A one-point profile with distance 0 asks backgroundWorker3 for the
                            // ground altitude at the new home.
                            List<AltitudeProfile> sampleList = new List<AltitudeProfile>();
                            AltitudeProfile sampleObject = new AltitudeProfile(new PointLatLng(latitude, longitude), 0.0d, 0);
                            sampleList.Add(sampleObject);
                            // When the worker is already busy the lookup is dropped without retry.
                            // Home is still moved and button2_Click still runs.
                            if (backgroundWorker3.IsBusy != true)
                            {
                                backgroundWorker3.RunWorkerAsync(sampleList);
                                mCompleted3 = false;
                            }
                            // button2_Click is invoked as if clicked, after the new coordinates
                            // are in place.
                            button2_Click(this, EventArgs.Empty);
                        }
                    }
                }


                // F2 does the same as F1 for the DX station, gated on radioButton6 instead of
                // radioButton5.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F2) //copy map position to dx
                {
                    if (form2text != null)
                    {
                        if (radioButton6.Checked == true && button9state == true)
                        {
                            dxmapset = true;
                            main1position2latlon(form2text);
                            double latitude = Convert.ToDouble(latitude3);
                            double longitude = Convert.ToDouble(longitude3);
                            Text6.Text = latitude.ToString("G12"); //dx lat
                            Text5.Text = longitude.ToString("G12"); //dx long
                            dxlat = latitude;
                            dxlong = longitude;
                            List<AltitudeProfile> sampleList = new List<AltitudeProfile>();
                            AltitudeProfile sampleObject = new AltitudeProfile(new PointLatLng(latitude, longitude), 0.0d, 0);
                            sampleList.Add(sampleObject);

                            if (backgroundWorker3.IsBusy != true)
                            {
                                backgroundWorker3.RunWorkerAsync(sampleList);
                                mCompleted3 = false;
                            }
                            button2_Click(this, EventArgs.Empty);
                        }
                    }
                }

                // F3 only looks up the ground altitude at the map position and changes neither
                // station.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F3) //altitude of map position
                {
                    if (form2text != null)
                    {
                        if (button9state == true)
                        {
                            main1position2latlon(form2text);
                            double latitude = Convert.ToDouble(latitude3);
                            double longitude = Convert.ToDouble(longitude3);
                            List<AltitudeProfile> sampleList = new List<AltitudeProfile>();
                            AltitudeProfile sampleObject = new AltitudeProfile(new PointLatLng(latitude, longitude), 0.0d, 0);
                            sampleList.Add(sampleObject);

                            // mCompleted3 is cleared only when a lookup was actually started.
                            if (backgroundWorker3.IsBusy != true)
                            {
                                backgroundWorker3.RunWorkerAsync(sampleList);
                                mCompleted3 = false;
                            }
                        }
                    }
                }

                // F4 reports the last altitude lookup held in altposition. It does nothing if no
                // lookup has finished yet.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F4) //last altitude check
                {
                    if (altposition != null)
                    {
                        if (button9state == true)
                        {
                            // The Maidenhead grid is computed from the stored point, so it matches
                            // the reported latitude and longitude.
                            MessageBox.Show("For last altitude check" + Environment.NewLine + "Latitude = " + altposition.Pathpoint.Lat + Environment.NewLine + "Longitude = " + altposition.Pathpoint.Lng + Environment.NewLine + "Altitude = " + altposition.Altitude + Environment.NewLine + "Grid = " + LatLong2Maidenhead(altposition.Pathpoint.Lat, altposition.Pathpoint.Lng));
                        }
                    }
                }

                // F6 turns tooltips off on this form and on secondForm and formB, touching each
                // only when it exists and its Text is non-empty. F5 below reverses it.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F6) //tool tips off
                {
                    if (button9state == true)
                    {
                        tooltipon = false;
                        toolTip1.Active = false;
                        // tooltipon keeps the choice, separate from each form's toolTip1.Active.
                        if (secondForm != null)
                        {
                            if (secondForm.Text != "")
                            {
                                secondForm.toolTip1.Active = false;
                            }
                        }
                        if (formB != null)
                        {
                            if (formB.Text != "")
                            {
                                formB.toolTip1.Active = false;
                            }
                        }
                    }
                }

                // F5 turns tooltips on, with the same per-form checks as F6.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F5) //tool tips on
                {
                    if (button9state == true)
                    {
                        tooltipon = true;
                        toolTip1.Active = true;
                        if (secondForm != null)
                        {
                            if (secondForm.Text != "")
                            {
                                secondForm.toolTip1.Active = true;
                            }
                        }
                        if (formB != null)
                        {
                            if (formB.Text != "")
                            {
                                formB.toolTip1.Active = true;
                            }
                        }
                    }
                }

                // F7 opens or reuses the airframe lookup form and fills it from Text3. Nothing
                // happens when Text3 is empty.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F7) //airframe lookup
                {
                    if (button9state == true)
                    {
                        if (Text3.Text != "")
                        {
                            // A new Form4 is created when none exists or the existing one has
                            // empty Text. Otherwise the open one is reused and brought to focus.
                            if (AirFrames == null || AirFrames.Text == "")
                            {
                                AirFrames = new Form4();
                                AirFrames.Show();
                            }
                            if (AirFrames != null)
                            {
                                AirFrames.textBox1.Text = Text3.Text;
                                // The lookup user name and password are copied from application
                                // settings into the form on each press.
                                AirFrames.userBox.Text = Settings.Default.airFrameUser;
                                AirFrames.passBox.Text = Settings.Default.airFramePass;
                                AirFrames.Focus();
                            }
                        }
                    }
                }

                // F8 does the same as F7 for airline lookup, taking its query from Text17 and
                // opening Form5.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F8) //airline lookup
                {
                    if (button9state == true)
                    {
                        if (Text17.Text != "")
                        {
                            // This uses the same create-or-reuse test as the airframe form.
                            if (AirLines == null || AirLines.Text == "")
                            {
                                AirLines = new Form5();
                                AirLines.Show();
                            }
                            if (AirLines != null)
                            {
                                AirLines.textBox1.Text = Text17.Text;
                                AirLines.Focus();
                            }
                        }
                    }
                }

                // F9 opens the key capture help form unless one is already showing with non-empty
                // Text.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F9) //key capture help
                {
                    if (button9state == true)
                    {
                        // A help form that exists and has a title is left as it is, so repeated
                        // presses do not stack windows.
                        if (KeyCapHelp == null || KeyCapHelp.Text == "")
                        {
                            KeyCapHelp = new Form6();
                            KeyCapHelp.Show();
                        }
                    }
                }

                // Home copies both coordinates into secondForm's first pair of boxes.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Home)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            // Unlike F1–F3, this has no null check on form2text.
                            // main1position2latlon leaves latitude3 and longitude3 unchanged on
                            // null, so the previous values are copied.
                            main1position2latlon(form2text);
                            secondForm.textBox5.Text = latitude3;
                            secondForm.textBox6.Text = longitude3;
                        }
                    }
                }

                // Up and Down copy only the latitude, while Right and Left copy
                // only the longitude, each into its own box on secondForm.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Up)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox7.Text = latitude3;
                        }
                    }
                }

                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Down)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox9.Text = latitude3;
                        }
                    }
                }

                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Right)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox8.Text = longitude3;
                        }
                    }
                }

                // Left fills secondForm's textBox10 with the longitude only.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Left) //left
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox10.Text = longitude3;
                        }
                    }
                }

                // Insert copies both coordinates into secondForm's textBox15 and textBox17.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Insert)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox15.Text = latitude3;
                            secondForm.textBox17.Text = longitude3;
                        }
                    }
                }

                // Delete copies both coordinates into secondForm's textBox16 and textBox18.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_Delete)
                {
                    if (button9state == true)
                    {
                        if (secondForm != null)
                        {
                            main1position2latlon(form2text);
                            secondForm.textBox16.Text = latitude3;
                            secondForm.textBox18.Text = longitude3;
                        }
                    }
                }

                // A opens the minimum-altitude dialog as a modal child centred on this form.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_A)
                {
                    if (button9state == true)
                    {
                        Form7 form = new Form7();
                        form.StartPosition = FormStartPosition.CenterParent;
                        // ShowDialog blocks this message handler until the dialog closes.
                        var dlgresult = form.ShowDialog(this);

                        // Only OK saves the limit and calls cleanAlt, which runs after the save so
                        // it sees the new minAlt.
                        if (dlgresult == DialogResult.OK)
                        {
                            // The limit is read from a static on Form7, not from the form
                            // instance.
                            Properties.Settings.Default.minAlt = Form7.form7AltLimit;
                            Properties.Settings.Default.Save();
                            cleanAlt();
                            textBox28.Text = "Min Alt " + Settings.Default.minAlt + "  | Min RCS " + Settings.Default.minRCS;
                        }
                        else
                        {
                            // A cancelled dialog returns before base.WndProc, so the message is
                            // not passed on to the base handler.
                            form.Dispose();
                            return;
                        }
                        form.Dispose();
                    }
                }

                // R follows the same dialog pattern as A for the minimum RCS, calling cleanRCS
                // after saving.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_R)
                {
                    if (button9state == true)
                    {
                        Form8 form = new Form8();
                        form.StartPosition = FormStartPosition.CenterParent;
                        var dlgresult = form.ShowDialog(this);

                        if (dlgresult == DialogResult.OK)
                        {
                            Properties.Settings.Default.minRCS = Form8.form8RCSLimit;
                            Properties.Settings.Default.Save();
                            cleanRCS();
                            textBox28.Text = "Min Alt " + Settings.Default.minAlt + "  | Min RCS " + Settings.Default.minRCS;
                        }
                        else
                        {
                            form.Dispose();
                            return;
                        }
                        form.Dispose();
                    }
                }

                // E sets the two minimum elevation limits, for home and for DX, in one dialog.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_E)
                {
                    if (button9state == true)
                    {
                        Form9 form = new Form9();
                        form.StartPosition = FormStartPosition.CenterParent;
                        var dlgresult = form.ShowDialog(this);

                        if (dlgresult == DialogResult.OK)
                        {
                            // Both limits are saved before cleanElev runs, and the summary box is
                            // then rebuilt from the saved settings.
                            Properties.Settings.Default.minHomeEl = Form9.homeElLimit;
                            Properties.Settings.Default.minDXEl = Form9.DXElLimit;
                            Properties.Settings.Default.Save();
                            cleanElev();
                            textBox31.Text = "Min H El " + Settings.Default.minHomeEl + "  | Min DX El " + Settings.Default.minDXEl;
                        }
                        else
                        {
                            form.Dispose();
                            return;
                        }
                        form.Dispose();
                    }
                }

                // M flips mouseelev on each press, with no other effect here.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_M)
                {
                    if (button9state == true)
                    {
                        mouseelev = !mouseelev;
                    }
                }

                // D flips longDop on each press.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_D)
                {
                    if (button9state == true)
                    {
                        longDop = !longDop;
                    }
                }

                // The same single-point lookup as F3, but run on backgroundWorker7, so it is not
                // blocked while backgroundWorker3 is busy.
                if (m.WParam.ToInt32() == MYACTION_HOTKEY_ID_F4_Alt)
                {
                    if (form2text != null)
                    {
                        if (button9state == true)
                        {
                            main1position2latlon(form2text);
                            double latitude = Convert.ToDouble(latitude3);
                            double longitude = Convert.ToDouble(longitude3);
                            List<AltitudeProfile> sampleList = new List<AltitudeProfile>();
                            AltitudeProfile sampleObject = new AltitudeProfile(new PointLatLng(latitude, longitude), 0.0d, 0);
                            sampleList.Add(sampleObject);

                            // mCompleted7 is cleared only when backgroundWorker7 was idle and the
                            // lookup started.
                            if (backgroundWorker7.IsBusy != true)
                            {
                                backgroundWorker7.RunWorkerAsync(sampleList);
                                mCompleted7 = false;
                            }
                        }
                    }
                }

            }
            // Every message, hotkey or not, reaches the base handler unless a dialog branch
            // returned early.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Splits the map position text into latitude3 and longitude3 by position. A null input
        /// leaves both fields unchanged.
        /// </summary>
        private void main1position2latlon(string mapposit)
        {
            if (mapposit != null)
            {
                // This is one before the first '='. The + 2 below turns it back into one past the
                // '='.
                int indexOfEqualTo = (mapposit.IndexOf('=') - 1);
                int indexOfg = mapposit.IndexOf('g');

                // The latitude runs from just after the first '=' for indexOfg - 9 characters. If
                // 'g' is absent or sits before index 9, the length is negative and Substring
                // throws.
                latitude3 = mapposit.Substring(indexOfEqualTo + 2, indexOfg - 9);
                // The longitude starts two characters after the first 'g' and stops one character
                // before the end of the string.
                longitude3 = mapposit.Substring(indexOfg + 2, mapposit.Length - (indexOfg + 3));
            }
        }


        /// <summary>
        /// Draws the terrain profile returned by backgroundWorker2. It plots, for each profile
        /// point, the ground altitude and the elevation angle from home and from DX. It then takes
        /// the horizon angles, which are computed in automatic mode or read from the boxes in
        /// manual mode, and passes them into the TSA and the RF calculation.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mCompleted2 = true;
            // A close requested while the worker ran is carried out now that it has finished.
            if (mClosePending)
            {
                Close();
            }

            // The -20 starting values are the floor that a point's horizon angle must exceed to be
            // picked.
            double newDev, fvalEL1, newDEV1, fvalEL2, tempHome = -20.0d, tempDx = -20.0d, tempAlt = 0.0d, tempDist = 0.0d, tempAlt2 = 0.0d, tempDist2 = 0.0d, tempVal = -20.0d, tempVal2 = -20.0d;
            // e.Result is expected to hold a list of AltitudeProfile points whose Distance is
            // measured from home.
            List<AltitudeProfile> sampleArray = (List<AltitudeProfile>)e.Result;
            // All three series are cleared before drawing, so each run replaces the previous
            // profile rather than adding to it.
            chart1.Series[0].Points.Clear();
            chart1.Series[1].Points.Clear();
            chart1.Series[2].Points.Clear();
            chart1.Update();
            // Automatic mode: the horizon angle for each station comes from the highest-angle
            // terrain point. Manual mode takes it from textBox14 and textBox15.
            if (manParamBox.Checked == false)
            {
                foreach (AltitudeProfile item in sampleArray)
                {
                    // Height of the point above home, less the curvature drop at its distance from
                    // home.
                    newDev = (item.Altitude - homealt1) - 1000.0d * (item.Distance * item.Distance) / EffectiveRadioRadius;
                    // At a point with Distance 0 the divisor is zero, and Math.Atan returns ±π/2
                    // or NaN for that point.
                    fvalEL1 = One80divPi * Math.Atan(newDev / (1000.0d * item.Distance));
                    // For the DX side the distance is homedxdist minus the point's distance from
                    // home.
                    newDEV1 = (item.Altitude - dxalt1) - 1000.0d * ((homedxdist - item.Distance) * (homedxdist - item.Distance)) / EffectiveRadioRadius;
                    fvalEL2 = One80divPi * Math.Atan(newDEV1 / (1000.0d * (homedxdist - item.Distance)));
                    chart1.Series[0].Color = Color.MediumSpringGreen;
                    chart1.Series[0].Points.AddXY(item.Distance, item.Altitude);
                    chart1.Series[1].Color = Color.Red;
                    chart1.Series[1].Points.AddXY(item.Distance, fvalEL1);
                    chart1.Series[2].Color = Color.Blue;
                    chart1.Series[2].Points.AddXY(item.Distance, fvalEL2);

                    // This is the angle of the point as seen from home, as rise over run in km
                    // minus the curvature term. For example, 500 m ground, homealt1 of 100 and 20
                    // km gives 0.02 − 0.001176 = 0.018824 before scaling by One80divPi.
                    tempHome = (((item.Altitude - homealt1) / 1000.0d / item.Distance) - item.Distance / EffectiveRadioRadius) * One80divPi;
                    // The largest angle so far wins, provided it is also below homedxdist. Its
                    // distance and altitude are kept for the recomputation after the loop.
                    if (tempHome > tempVal && tempHome < homedxdist)
                    {
                        tempVal = tempHome;
                        tempDist = item.Distance;
                        tempAlt = item.Altitude;
                    }
                    // This is the same angle test from the DX end, and tempDist2 keeps the
                    // distance from DX rather than from home.
                    tempDx = (((item.Altitude - dxalt1) / 1000.0d / (homedxdist - item.Distance)) - (homedxdist - item.Distance) / EffectiveRadioRadius) * One80divPi;
                    if (tempDx > tempVal2 && tempDx < homedxdist)
                    {
                        tempVal2 = tempDx;
                        tempDist2 = homedxdist - item.Distance;
                        tempAlt2 = item.Altitude;
                    }
                }

                // This recomputes the chosen home angle from the kept altitude and distance, using
                // the same formula as in the loop.
                tempVal = (((tempAlt / 1000.0d - homealt1 / 1000.0d) / tempDist) - (tempDist / EffectiveRadioRadius)) * One80divPi;   //homelocalelCalc ok

                tempVal2 = (((tempAlt2 / 1000.0d - dxalt1 / 1000.0d) / tempDist2) - (tempDist2 / EffectiveRadioRadius)) * One80divPi;  //homelocalelCalc ok
                textBox14.Text = string.Format("{0:F1}", tempVal);

                textBox15.Text = string.Format("{0:F2}", tempVal2);
                textBox16.Text = string.Format("{0:F1}", tempDist);
                textBox17.Text = string.Format("{0:F1}", tempDist2);
                textBox21.Text = string.Format("{0:F1}", tempAlt);
                textBox22.Text = string.Format("{0:F1}", tempAlt2);
            }
            else
            {
                // Manual mode draws the same three series but does no search.
                foreach (AltitudeProfile item in sampleArray)
                {
                    newDev = (item.Altitude - homealt1) - 1000.0d * (item.Distance * item.Distance) / EffectiveRadioRadius;
                    fvalEL1 = One80divPi * Math.Atan(newDev / (1000.0d * item.Distance));
                    newDEV1 = (item.Altitude - dxalt1) - 1000.0d * ((homedxdist - item.Distance) * (homedxdist - item.Distance)) / EffectiveRadioRadius;
                    fvalEL2 = One80divPi * Math.Atan(newDEV1 / (1000.0d * (homedxdist - item.Distance)));
                    chart1.Series[0].Color = Color.MediumSpringGreen;
                    chart1.Series[0].Points.AddXY(item.Distance, item.Altitude);
                    chart1.Series[1].Color = Color.Red;
                    chart1.Series[1].Points.AddXY(item.Distance, fvalEL1);
                    chart1.Series[2].Color = Color.Blue;
                    chart1.Series[2].Points.AddXY(item.Distance, fvalEL2);
                }

                // Non-numeric text in either angle box stops here, so no TSA or RF values are
                // computed.
                if (double.TryParse(textBox14.Text, out tempVal) == false) return;

                if (double.TryParse(textBox15.Text, out tempVal2) == false) return;
            }

            // The TSA is the path's angle at the centre, from homedxdist and RadioRadius, plus
            // both horizon angles.
            tsa = ((homedxdist / RadioRadius) * One80divPi) + tempVal + tempVal2;
            // Any magnitude above 360 is shown as "NoTropo" instead of a number, and tsa keeps the
            // computed value.
            if (Math.Abs(tsa) > 360) //TSA
            {
                textBox18.Text = "NoTropo"; //tsangle
            }
            else
            {
                textBox18.Text = string.Format("{0:F1}", tsa);
            }
 
            // This uses the distances that quickSelCalc last stored for the selected aircraft,
            // together with the selected elevation fields.
            Calculate_RF_Values(homeplanedist, dxplanedist, selected_planeelhome, selected_planeeldx);
        }

        /// <summary>
        /// Left empty, so progress reports from backgroundWorker2 change nothing on screen.
        /// </summary>
        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

    }
}

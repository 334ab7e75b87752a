/*
 * Handles map clicks for the main form. Clicking a flight marker other than those tagged "RTW",
 * "HomeStation", "DXStation" or "-1000" first removes every "-1000" marker, then fills the form
 * with the aircraft's position, its distances and azimuths from the home, DX and midpoint
 * stations, elevation angles, time to the path and Doppler values. It also restores the old
 * selection's icon and marks the new one. Live markers take the branch where `usingdata` is false;
 * recorded flights are looked up in `dataflights` instead. Both branches hand the points of the
 * two station-to-plane paths to `backgroundWorker4` and `backgroundWorker5`, then refresh the map
 * and call `updateProfile`. A plain Ctrl+click passes the clicked point to `staticMouseClick`.
 */
#region Using directives

using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using HamLibSharp;
using PPLib;
using PPLib.GeoElevation;
using PPLib.GeoElevation.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

#endregion

namespace Demo.WindowsForms
{

	public partial class MainForm : Form
	{

        void MainMap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
		{
			// `Convert.ToString` turns a null `Tag` into an empty string, so a marker without a
			// tag still passes this filter.
			if (item is GMapMarkerImage2 && Convert.ToString(item.Tag) != "RTW" && Convert.ToString(item.Tag) != "HomeStation" && Convert.ToString(item.Tag) != "DXStation" && Convert.ToString(item.Tag) != "-1000")
			{
				// Clear the selection flags before recomputing. Only the live branch sets
				// `didcalcdist` back to true.
				didcalcdist = false;
				planepassedline = false;
				planepassedline2 = false;
				selectedDopplerCounter = 0;
				// The Doppler graph is cleared only for live data; in data mode its three series
				// keep their values across selections.
				if (!usingdata)
				{
					dopGraph.Series[0].Values.Clear();
					dopGraph.Series[1].Values.Clear();
					dopGraph.Series[2].Values.Clear();
					dopGraph.Update();
				}

				Text19.ReadOnly = true;
				Text23.ReadOnly = true;
				Text24.ReadOnly = true;
				try
				{
					List<int> deletemarkerkeys = new List<int>();

					// Keys are collected first and removed in a second loop, because changing a
					// collection while `foreach` enumerates it throws. Each removed marker is
					// hidden and also taken off the overlay, so the map and the dictionary stay in
					// step.
					lock (flightMarkers)
					{

					   foreach (var key in flightMarkers)
						{
							if (key.Value.Tag.ToString() == "-1000")
							{
								deletemarkerkeys.Add(key.Key);
							}
						}

						foreach (var markerkey in deletemarkerkeys)
						{
							flightMarkers[markerkey].IsVisible = false;
							markersOverlay.Markers.Remove(flightMarkers[markerkey]);
							flightMarkers.Remove(markerkey);
						}

					}
				}
				catch
				{

				}

				// From here on, `m` is the clicked marker. It is never null here, since the type
				// was tested above.
				GMapMarkerImage2 m = item as GMapMarkerImage2;

				//This item needs to reset between different "itemS"

				if (!usingdata)
				{
					dopplerTimeLast = DateTime.MinValue;
					// With `Check1a` checked, the live branch does nothing beyond the graph reset
					// and marker cleanup. `Plane` then keeps its previous value for the
					// `updateProfile` call at the end.
					if (Check1a.Checked == false)
					{
						Text3.Text = "";//single plane hexcode
						Text7.Text = ""; //single plane distance from home
						Text8.Text = "";//single plane distance from dx
						Text9.Text = "";//single plane distance from home azimuth reciprocal
						Text13.Text = "";//single plane distance from DX azimuth
						Text14.Text = "0";
						Text15.Text = "";
						Text16.Text = "0";
						Text17.Text = "";
						Text19.Text = ""; //single plane altitude
						Text23.Text = "0";//single plane bearing
						Text24.Text = "0"; // single plane speed
						Text25.Text = "";//single plane timestamp
						Text26.Text = ""; //single plane dxelev
						Text32.Text = ""; //single plane maidenhead



						Text14a.Text = "";
						Text15a.Text = "";
						Text16a.Text = "";
						Text17a.Text = "";
						Text18a.Text = "";
						Text20a.Text = "";
						Text21a.Text = "";

						Text15b.Text = "";
						Text16b.Text = "";

						textBox3.Text = "0";
						textBox11.Text = "0";
						textBox29.Text = "0";
						homeDop.Text = "";
						dxDop.Text = "";









						// Empty boxes are set to "0" rather than left blank.
						if (Text5.Text == "")
						{
							Text5.Text = "0";
						}
						if (Text6.Text == "")
						{
							Text6.Text = "0";
						}
						if (Text12.Text == "")
						{
							Text12.Text = "0";
						}
						if (Text19.Text == "")
						{
							Text19.Text = "0";
						}

						if (Text39.Text == "")
						{
							Text39.Text = "0";
						}



						if (HomeAltBox.Text == "")
						{
							HomeAltBox.Text = "0";
						}
						if (DXAltBox.Text == "")
						{
							DXAltBox.Text = "0";
						}

						if (MidAltBox.Text == "")
						{
							MidAltBox.Text = "0";
						}

						double[] DXdirect = new double[3];
						AltitudeProfile point;
						List<AltitudeProfile> pathplotDX = new List<AltitudeProfile>();

						double[] dirHome = new double[3];
						AltitudeProfile rpointhome;
						List<AltitudeProfile> pathplot = new List<AltitudeProfile>();


						point = new AltitudeProfile(new PointLatLng(0, 0), 0, 0);



						Plane = new Vector(m.Position.Lat, m.Position.Lng);




						int selectedMarkerKey;
						selectedMarkerKey = Convert.ToInt32(m.Tag);


						// `selmarkertag` still holds the previously selected marker here. Its icon
						// is reset with key -1, which never equals a tag, so the unselected image
						// is chosen. A missing or unparsable tag is only logged.
						try
						{
							GMapMarkerImage2 markerToChange;
							markerToChange = flightMarkers[Int32.Parse(selmarkertag)];
							Tuple<int, Bitmap> picvalues = setmarkerimage(-1, markerToChange.RCS, markerToChange.Local);
							markerToChange.Planesize = picvalues.Item1;
							markerToChange.image = picvalues.Item2;
						}

						catch (Exception ef)
						{
							Console.WriteLine(ef.ToString());
						}



						Text23.Text = Convert.ToString(m.Bearing);
						Text24.Text = (m.Speed).ToString("F2");
						Text19.Text = m.Altitude.ToString("F2");
						textBox9.Text = m.Registr;
						Text17.Text = m.Registr;


						Text25.Text = m.Markertime.ToString("MM/dd/yyyy HH:mm:ss") + " UTC";
						Text32.Text = LatLong2Maidenhead(m.Position.Lat, m.Position.Lng);



						Text3.Text = m.Hexcode;

						// The age is measured against UTC now, matching the " UTC" label shown
						// with `Markertime`.
						double markerAge = System.DateTime.UtcNow.Subtract(m.Markertime).TotalSeconds;
						textBox30.Text = markerAge.ToString("F0");





						// `selmarkertag` is updated only after the old marker's icon is restored.
						// The `setmarkerimage` call near the end then sees this marker as
						// selected.
						selmarkertag = m.Tag.ToString();
						selmarkertime = m.Markertime;

						textBox12.Text = m.Airtype;
						autoRCSvalue = m.RCS;
						rcsBox.Text = Math.Round(autoRCSvalue).ToString();




						// An empty registration leaves the previous flight number and registration
						// in place.
						if (m.Registr != "")
						{
							selmarkerfltno = m.Registr;
						}

						if (m.Registr != "")
						{
							selmarkerreg = m.Registr;
						}



						// A box that does not parse as a number gives an altitude of 0.
						if (!Double.TryParse(HomeAltBox.Text, out homealt1))
						{    //OPTIONAL
							homealt1 = 0;
						}
						if (!Double.TryParse(DXAltBox.Text, out dxalt1))
						{    //OPTIONAL
							dxalt1 = 0;
						}


						selCalcTime = DateTime.UtcNow;

						PointLatLng pathCalcPoint;
						// `seldist2path` is the distance in km from the plane to the point
						// returned by `simpleintersection`, with both ends at the plane's
						// altitude. Speed is in m/s, so dividing by speed/1000 gives seconds. For
						// example, 30 km at 250 m/s is 30 / 0.25 = 120 s.
						pathCalcPoint = simpleintersection(m.Position, m.Bearing).Item1;
						double[] distResultPath = GreatCircleDistVincenty(m.Position.Lat, m.Position.Lng, pathCalcPoint.Lat, pathCalcPoint.Lng, m.Altitude, m.Altitude);
						seldist2path = distResultPath[0];
						double timeToPath = seldist2path / ((m.Speed == 0 ? 1 : m.Speed) / 1000); // a zero speed counts as 1 m/s, as for a Ctrl+click
						planeTimeSpan = TimeSpan.FromSeconds(timeToPath);
						// If the azimuth to the path point lies within 50° of the heading, the
						// plane is still approaching. Any other angle counts as passed. A NaN
						// angle matches neither test and leaves the false value set at the start.
						if (Math.Abs(angleDiff(m.Bearing, distResultPath[1])) < 50)
						{
							planepassedline = false;
						}
						else if (Math.Abs(angleDiff(m.Bearing, distResultPath[1])) >= 50)
						{
							planepassedline = true;
						}

						// Minutes are whole `TotalMinutes`, so 125 s shows as "02:05". Times of
						// 100 minutes or more show three digits.
						seltimeToPath = string.Format("{0:D2}:{1:D2}", (int)planeTimeSpan.TotalMinutes, planeTimeSpan.Seconds);
						didcalcdist = true;






						textBox3.Text = string.Format("{0:F1}", seldist2path);
						textBox29.Text = seltimeToPath;
						Text14.Text = m.Position.Lat.ToString("F6", CultureInfo.InvariantCulture);
						Text16.Text = m.Position.Lng.ToString("F6", CultureInfo.InvariantCulture);
						double[] DHc = GreatCircleDistVincenty(homelat, homelong, m.Position.Lat, m.Position.Lng, homealttotal, m.Altitude); //Distance calc between DXer and plane



						Text32.Text = LatLong2Maidenhead(m.Position.Lat, m.Position.Lng);



						homeplanedist = DHc[0];

						homePlaneAz = DHc[1];
						homePlaneRevBearing = DHc[2];


						Text7.Text = string.Format("{0:F1}", homeplanedist);
						Text9.Text = string.Format("{0:F2}", homePlaneAz);
						selhomeskew = angleDiff(homedxbearing, homePlaneAz);
						Text17a.Text = string.Format("{0:F2}", Math.Abs(selhomeskew));


						// The height difference in `DHc[3]` is reduced by
						// 1000·d²/`EffectiveRadioRadius` for the curve of the earth. The corrected
						// height over the distance in metres gives the elevation angle, and
						// `One80divPi` scales it into the units shown. For example, 5000 m over
						// 100 km gives atan(0.05) ≈ 0.05 rad. At a distance of 0 the divisor is
						// zero.
						double hcurve = DHc[3] - (1000 * (DHc[0] * DHc[0]) / EffectiveRadioRadius);



						double hrelelev = One80divPi * Math.Atan(hcurve / (1000 * DHc[0]));
						for (int i = 0; i < numpathpts; i++)
						{
							// Point i lies at (i+1)/numpathpts of the station-to-plane distance along
							// the station's azimuth, so the profile reaches the aircraft.
							double hdist = homeplanedist * ((i + 1.0) / numpathpts);
							dirHome = TwoDimensionalDirectCalculation(homelat, homelong, hdist, DHc[1]);

							rpointhome = new AltitudeProfile(new PointLatLng(dirHome[0], dirHome[1]), hdist, 0);
							pathplot.Add(rpointhome);

						}

						// The home profile is computed in the background only when the worker is
						// idle. A click while it is busy drops this path, and `mCompleted4` keeps
						// its value.
						if (!backgroundWorker4.IsBusy)
						{
							backgroundWorker4.RunWorkerAsync(pathplot);

							mCompleted4 = false;
						}

						Text15.Text = string.Format("{0:F2}", hrelelev);


						selected_planeelhome = hrelelev;

						double[] DXc = GreatCircleDistVincenty(dxlat, dxlong, m.Position.Lat, m.Position.Lng, dxalt, m.Altitude);
						dxplanedist = DXc[0];

						dxPlaneAz = DXc[1];

						dxPlaneRevBearing = DXc[2];



						Text8.Text = string.Format("{0:F1}", dxplanedist);
						Text13.Text = string.Format("{0:F2}", dxPlaneAz);

						seldxskew = angleDiff(dxheading, dxPlaneAz);
						Text18a.Text = string.Format("{0:F2}", Math.Abs(seldxskew));


						double DXcurve = DXc[3] - (1000 * (DXc[0] * DXc[0]) / EffectiveRadioRadius);


						double DXrelelev = One80divPi * Math.Atan(DXcurve / (1000 * DXc[0]));

						Text26.Text = string.Format("{0:F2}", DXrelelev);
						selected_planeeldx = DXrelelev;

						for (int i = 0; i < numpathpts; i++)
						{
							double DXdist = dxplanedist * ((i + 1.0) / numpathpts);
							DXdirect = TwoDimensionalDirectCalculation(dxlat, dxlong, DXdist, DXc[1]);



							point = new AltitudeProfile(new PointLatLng(DXdirect[0], DXdirect[1]), DXdist, 0);

							pathplotDX.Add(point);

						}


						// Doppler is taken from the position one second ahead (index 1), and index
						// 2 holds its change over that second. Both boxes show the same combined
						// value.
						double[] newdoppler = newCalcDoppler(selected_planeelhome, homePlaneAz, selected_planeeldx, dxPlaneAz, m.Position.Lat, m.Position.Lng, m.Speed, m.Bearing, m.Altitude);



						
						newestSelDopplerGlobal = newdoppler[1];

						homeDop.Text = newdoppler[1].ToString("F2");
					    dxDop.Text = newdoppler[1].ToString("F2");
					    dopChangeBox.Text = newdoppler[2].ToString("F3");




						if (!backgroundWorker5.IsBusy)
						{

							backgroundWorker5.RunWorkerAsync(pathplotDX);

							mCompleted5 = false;
						}

						// The distance to the midpoint feeds the RF values and the closeness test
						// below.
						double[] DMc = GreatCircleDistVincenty(midpointlat, midpointlong, m.Position.Lat, m.Position.Lng, midpointalt, m.Altitude);
						textBox11.Text = string.Format("{0:F1}", DMc[0]);
						selplanemiddist = DMc[0];
						Calculate_RF_Values(homeplanedist, dxplanedist, hrelelev, DXrelelev);

						// A plane counts as good only when both station skews are under
						// `alert2deg` and it is within `alert1km` of the midpoint. `selmaxskew`
						// keeps the larger absolute skew.
						if ((Math.Abs(selhomeskew) < alert2deg) && (Math.Abs(seldxskew) < alert2deg))
						{
							selgoodskew = true;
						}
						else
						{
							selgoodskew = false;
						}

						if (Math.Abs(seldxskew) > Math.Abs(selhomeskew))
						{
							selmaxskew = Math.Abs(seldxskew);
						}
						else
							selmaxskew = Math.Abs(selhomeskew);


						if (DMc[0] < alert1km)
						{
							selplaneclosetomidpoint = true;
						}
						else
							selplaneclosetomidpoint = false;

						if (selgoodskew && selplaneclosetomidpoint)
						{
							selgoodplane = true;
						}
						else
						{
							selgoodplane = false;
						}



						// `calcDoppler` sets the baseline value for the new selection's Doppler
						// timing.
						dopplerValueAtStartTime = calcDoppler(hrelelev, DXrelelev);
						try
						{
							// The rig's frequency at selection time is saved. If `GetFrequency` or
							// `runCommand` throws, the error is logged and `rigSaveFreq` is not
							// updated.
							const int currentVfo = 1 << 29;
							rigFrequencyStart = rig.GetFrequency(currentVfo);
							runCommand("-m 214 -r COM33 f");
							rigSaveFreq = rigFrequencyStart;
						}
						catch (Exception ex)
						{
							Console.WriteLine(ex.ToString());
						}
						try
						{
							// The `(int)` cast needs `Tag` to hold a boxed int; any exception,
							// such as an invalid cast, is only logged.
							Tuple<int, Bitmap> picvalues = setmarkerimage((int)m.Tag, m.RCS, m.Local);

							m.IsVisible = true;
							m.image = picvalues.Item2;
							m.Planesize = picvalues.Item1;
						}

						catch (Exception ex)
						{
							Console.WriteLine(ex.ToString());
						}
					}




				}

				else

				{



					// Data mode always clears the display. `Check1a` only decides which values are
					// written back further down.
					Text7.Text = "";
					Text8.Text = "";
					Text9.Text = "";
					Text13.Text = "";
					Text14.Text = "0";
					Text15.Text = "";
					Text16.Text = "0";
					Text17.Text = "";
					Text19.Text = "";
					Text23.Text = "0";
					Text24.Text = "1";
					Text25.Text = "";
					Text26.Text = "";
					Text32.Text = "";

					Text14a.Text = "";
					Text15a.Text = "";
					Text16a.Text = "";
					Text17a.Text = "";
					Text18a.Text = "";
					Text20a.Text = "";
					Text21a.Text = "";

					Text15b.Text = "";
					Text16b.Text = "";
					textBox3.Text = "0";
					textBox11.Text = "0";
					textBox29.Text = "0";
					homeDop.Text = "";
					dxDop.Text = "";


					if (Text5.Text == "")
					{
						Text5.Text = "0";
					}
					if (Text6.Text == "")
					{
						Text6.Text = "0";
					}
					if (Text12.Text == "")
					{
						Text12.Text = "0";
					}
					if (Text19.Text == "")
					{
						Text19.Text = "0";
					}

					if (Text39.Text == "")
					{
						Text39.Text = "0";
					}



					if (HomeAltBox.Text == "")
					{
						HomeAltBox.Text = "0";
					}
					if (DXAltBox.Text == "")
					{
						DXAltBox.Text = "0";
					}

					if (MidAltBox.Text == "")
					{
						MidAltBox.Text = "0";
					}



					double[] DXdirect = new double[3];
					AltitudeProfile point;
					List<AltitudeProfile> pathplotDX = new List<AltitudeProfile>();

					double[] dirHome = new double[3];
					AltitudeProfile rpointhome;
					List<AltitudeProfile> pathplot = new List<AltitudeProfile>();


					point = new AltitudeProfile(new PointLatLng(0, 0), 0, 0);




					Text14.Text = m.Position.Lat.ToString("F6", CultureInfo.InvariantCulture);
					Text16.Text = m.Position.Lng.ToString("F6", CultureInfo.InvariantCulture);
					// A record matches on hex code and on a fix time equal to `Markertime` in
					// yyyyMMddHHmmss form.
					FlightRadarData planeofinterest = dataflights.Find(r => r.hex == m.Hexcode && r.fltime == m.Markertime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
					// `SingleOrDefault` gives key 0 when no marker matches, and throws if more
					// than one matches.
					var dataMarkerKey = dataflightMarkers.SingleOrDefault(k => k.Value.Hexcode == planeofinterest.hex && k.Value.Position == planeofinterest.point).Key;
					selmarkertag = m.Tag.ToString();
					selmarkertime = m.Markertime;
					Plane = new Vector(m.Position.Lat, m.Position.Lng);
					Text17.Text = planeofinterest.fltno;
					textBox9.Text = m.Registr;
					Text23.Text = Convert.ToString(m.Bearing);
					Text24.Text = m.Speed.ToString();
					Text3.Text = m.Hexcode;
					textBox12.Text = planeofinterest.airtype;

					autoRCSvalue = planeofinterest.RCS;
					rcsBox.Text = Math.Round(autoRCSvalue).ToString();

					Text19.Text = m.Altitude.ToString("F2");
					Text25.Text = m.Markertime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " UTC";
					// The first selection in a data run also sets the Doppler start and last
					// times. Later ones move only the ADS-B timestamp.
					if (firstdata)
					{
						dopplerStartTime = m.Markertime;
						adsbTimeStamp = m.Markertime;
						dopplerLastTime = dopplerStartTime;
					}
					else
						adsbTimeStamp = m.Markertime;

					// The previous data marker gets its normal icon back unless `newdata` is set.
					// The current key then becomes the one restored on the next click.
					if ((dataoldmarkerkey != -1) && !newdata)
					{

						try
						{
							Tuple<int, Bitmap> picvalues = setmarkerimage(-1, dataflightMarkers[dataoldmarkerkey].RCS, dataflightMarkers[dataoldmarkerkey].Local);
							dataflightMarkers[dataoldmarkerkey].image = picvalues.Item2;
							dataflightMarkers[dataoldmarkerkey].Planesize = picvalues.Item1;
							dataflightMarkers[dataoldmarkerkey].IsVisible = true;
						}

						catch (Exception ex)
						{
							Console.WriteLine(ex.ToString());
						}
					}





					dataoldmarkerkey = dataMarkerKey;
					newdata = false;

					if (!double.TryParse(HomeAltBox.Text, out homealt1)) //THIS IS OPTIONAL
					{
						homealt1 = 0;
					}

					if (!double.TryParse(DXAltBox.Text, out dxalt1)) //THIS IS OPTIONAL
					{
						dxalt1 = 0;
					}

					PointLatLng pathCalcPoint;
					// The calculation matches the live branch, and also keeps the distance as text
					// with two decimals and a " km" suffix.
					pathCalcPoint = simpleintersection(m.Position, m.Bearing).Item1;
					double[] distResultPath = GreatCircleDistVincenty(m.Position.Lat, m.Position.Lng, pathCalcPoint.Lat, pathCalcPoint.Lng, m.Altitude, m.Altitude);
					seldist2path = distResultPath[0];
					double timeToPath = seldist2path / ((m.Speed == 0 ? 1 : m.Speed) / 1000); // a zero speed counts as 1 m/s, as for a Ctrl+click
					seldist2pathStr = seldist2path.ToString("F2", CultureInfo.InvariantCulture) + " km";
					TimeSpan dataPlaneTimeSpan = TimeSpan.FromSeconds(timeToPath);
					seltimeToPath = string.Format("{0:D2}:{1:D2}", (int)dataPlaneTimeSpan.TotalMinutes, dataPlaneTimeSpan.Seconds);



					double[] DHc = GreatCircleDistVincenty(homelat, homelong, m.Position.Lat, m.Position.Lng, homealttotal, m.Altitude); //Distance calc between DXer and plane
					if (!Check1a.Checked) Text32.Text = LatLong2Maidenhead(m.Position.Lat, m.Position.Lng);




					homeplanedist = DHc[0];
					// With `Check1a` checked, `homePlaneAz` and `homePlaneRevBearing` are not
					// refreshed. The skew and Doppler below then use the earlier azimuth.
					if (Check1a.Checked == false)
					{

						Text7.Text = string.Format("{0:F1}", homeplanedist);
						Text9.Text = string.Format("{0:F2}", DHc[1]);
						homePlaneRevBearing = DHc[2];
						homePlaneAz = DHc[1];// keep this
					}


					selhomeskew = angleDiff(homedxbearing, homePlaneAz);

					if (Check1a.Checked == false) Text17a.Text = string.Format("{0:F2}", Math.Abs(selhomeskew));


					double hcurve = DHc[3] - (1000 * (DHc[0] * DHc[0]) / EffectiveRadioRadius);
					double hrelelev = One80divPi * Math.Atan(hcurve / (1000 * DHc[0]));
					if (Check1a.Checked == false) Text15.Text = string.Format("{0:F2}", hrelelev);



					for (int i = 0; i < numpathpts; i++)
					{
						double hdist = homeplanedist * ((i + 1.0) / numpathpts);
						dirHome = TwoDimensionalDirectCalculation(homelat, homelong, hdist, DHc[1]);

						rpointhome = new AltitudeProfile(new PointLatLng(dirHome[0], dirHome[1]), hdist, 0);
						pathplot.Add(rpointhome);

					}

					if (!backgroundWorker4.IsBusy)
					{
						backgroundWorker4.RunWorkerAsync(pathplot);

						mCompleted4 = false;
					}



					double[] DXc = GreatCircleDistVincenty(dxlat, dxlong, m.Position.Lat, m.Position.Lng, dxalt, m.Altitude);
					dxplanedist = DXc[0];
					// The same holds here for `dxPlaneAz` and `dxPlaneRevBearing`.
					if (Check1a.Checked == false)
					{
						Text8.Text = string.Format("{0:F1}", dxplanedist);
						Text13.Text = string.Format("{0:F2}", DXc[1]);
						dxPlaneRevBearing = DXc[2];
						dxPlaneAz = DXc[1];// keep this
					}
					seldxskew = angleDiff(dxheading, dxPlaneAz);

					if (Check1a.Checked == false) Text18a.Text = string.Format("{0:F2}", Math.Abs(seldxskew));


					double DXcurve = DXc[3] - (1000 * (DXc[0] * DXc[0]) / EffectiveRadioRadius);


					double DXrelelev = One80divPi * Math.Atan(DXcurve / (1000 * DXc[0]));
					if (Check1a.Checked == false) Text26.Text = string.Format("{0:F2}", DXrelelev);



					for (int i = 0; i < numpathpts; i++)
					{
						double DXdist = dxplanedist * ((i + 1.0) / numpathpts);
						DXdirect = TwoDimensionalDirectCalculation(dxlat, dxlong, DXdist, DXc[1]);

						point = new AltitudeProfile(new PointLatLng(DXdirect[0], DXdirect[1]), DXdist, 0);

						pathplotDX.Add(point);

					}

					double[] newdoppler = newCalcDoppler(hrelelev, homePlaneAz, DXrelelev, dxPlaneAz, m.Position.Lat, m.Position.Lng, m.Speed, m.Bearing, m.Altitude);
					newestSelDopplerGlobal = newdoppler[1];



					homeDop.Text = newdoppler[1].ToString("F2");
					dxDop.Text = newdoppler[1].ToString("F2");
					dopChangeBox.Text = newdoppler[2].ToString("F3");


					if (!backgroundWorker5.IsBusy)
					{
						backgroundWorker5.RunWorkerAsync(pathplotDX);

						mCompleted5 = false;
					}

					// The plane's position is read back from the F6 invariant text written above,
					// so it is rounded to six decimals. The height used is the `altitude` field.
					double[] DMc = GreatCircleDistVincenty(midpointlat, midpointlong, Convert.ToDouble(Text14.Text, CultureInfo.InvariantCulture), Convert.ToDouble(Text16.Text, CultureInfo.InvariantCulture), midpointalt, altitude);
					if (Check1a.Checked == false) textBox11.Text = string.Format("{0:F1}", DMc[0]);
					selplanemiddist = DMc[0];
					if (Check1a.Checked == false) Calculate_RF_Values(homeplanedist, dxplanedist, hrelelev, DXrelelev);

					if ((Math.Abs(selhomeskew) < alert2deg) && (Math.Abs(seldxskew) < alert2deg))
					{
						selgoodskew = true;
					}
					else
					{
						selgoodskew = false;
					}

					if (Math.Abs(seldxskew) > Math.Abs(selhomeskew))
					{
						selmaxskew = Math.Abs(seldxskew);
					}
					else
						selmaxskew = Math.Abs(selhomeskew);


					if (DMc[0] < alert1km)
					{
						selplaneclosetomidpoint = true;
					}
					else
						selplaneclosetomidpoint = false;

					if (selgoodskew && selplaneclosetomidpoint)
					{
						selgoodplane = true;
					}
					else
					{
						selgoodplane = false;
					}



					// The icon size and image come from the flight record's Id, RCS and local
					// flag.
					Tuple<int, Bitmap> selpicvalues = setmarkerimage(planeofinterest.Id, planeofinterest.RCS, planeofinterest.local);

					m.IsVisible = true;
					m.image = selpicvalues.Item2;
					m.Planesize = selpicvalues.Item1;
					if (Check1a.Checked == false)
					{
						textBox3.Text = string.Format("{0:F1}", seldist2path);
						textBox29.Text = seltimeToPath;
					}
				}
				// Both branches end here, so the map redraws and the profile updates even when no
				// values were recomputed.
				MainMap.Refresh();

				updateProfile(Plane);
			}

		}

		/// <summary>
		/// Computes Doppler at the current position (index 0) and at the position one second on
		/// (index 1); index 2 is index 1 minus index 0. For each station, the plane's speed is
		/// scaled by cos(elevation) and by the cosine of the angle between the station-to-plane
		/// azimuth and the reverse heading, and the sum is divided by `lambda5`. Angles are in
		/// degrees.
		/// </summary>
		double[] newCalcDoppler(double planeelhome, double homeplaneaz, double planeeldx, double dxplaneaz, double planelat, double planelng, double speed, double bearing, double planealt)
		{

			double[] dopResult = new double[3];


			// Flying straight at a station puts the reverse heading on its azimuth, so that cosine
			// is 1. At 250 m/s with zero elevation toward both stations, the value is
			// 500/`lambda5`.
			dopResult[0] = (speed) * (Math.Cos(DE2RA * planeelhome) * Math.Cos(DE2RA * angleDiff(homeplaneaz, 180 + bearing)) + Math.Cos(DE2RA * planeeldx) * Math.Cos(DE2RA * angleDiff(dxplaneaz, 180 + bearing))) / lambda5;


			double seconds3 = 1;
			// Speed in m/s times one second gives metres, which are divided by 1000 because
			// `TwoDimensionalDirectCalculation` takes km here. A speed of 0 leaves the plane in
			// place.
			double distance3 = (speed) * seconds3;

			double distance4 = distance3 / 1000;

			double[] secondpoint = TwoDimensionalDirectCalculation(planelat, planelng, distance4, bearing);

			double planelat2 = secondpoint[0];
			double planelng2 = secondpoint[1];
			double planebrg2 = secondpoint[2];

			double[] homesecondpoint = GreatCircleDistVincenty(homelat, homelong, planelat2, planelng2, homealttotal, planealt);
			double homeplaneaz2 = homesecondpoint[1];

			double hcurve2 = homesecondpoint[3] - (1000 * (homesecondpoint[0] * homesecondpoint[0]) / EffectiveRadioRadius);
			double hrelelev2 = One80divPi * Math.Atan(hcurve2 / (1000 * homesecondpoint[0]));

			double[] dxsecondpoint = GreatCircleDistVincenty(dxlat, dxlong, planelat2, planelng2, dxalt, planealt);
			double dxplaneaz2 = dxsecondpoint[1];

			double dxecurve2 = dxsecondpoint[3] - (1000 * (dxsecondpoint[0] * dxsecondpoint[0]) / EffectiveRadioRadius);
			double dxrelelev2 = One80divPi * Math.Atan(dxecurve2 / (1000 * dxsecondpoint[0]));

			// The second term uses the bearing returned for the moved point, `secondpoint[2]`,
			// rather than the input bearing.
			dopResult[1] = (speed) * (Math.Cos(DE2RA * hrelelev2) * Math.Cos(DE2RA * angleDiff(homeplaneaz2, 180 + planebrg2)) + Math.Cos(DE2RA * dxrelelev2) * Math.Cos(DE2RA * angleDiff(dxplaneaz2, 180 + planebrg2))) / lambda5;
			dopResult[2] = dopResult[1] - dopResult[0];


			return dopResult;
		}

		/// <summary>
		/// Returns the icon's pixel size and bitmap. Key -1000 always gets the 35-pixel
		/// `markerimage`. The selected variant is chosen when the key as text equals
		/// `selmarkertag`, so key -1 always gets the unselected one.
		/// </summary>
		Tuple<int, Bitmap> setmarkerimage(int markerkey, double rcs, bool local)
		{

			int pixelsize;
			Bitmap picvalue;
			if (markerkey != -1000)
			{
				if (local)
				{
					// Size grows by one pixel per 3 of RCS: an RCS of 30 gives 25. `Math.Round`
					// rounds halves to even, so an RCS of 4.5 gives 16.5, which becomes 16.
					pixelsize = (int)Math.Round((15.0 + rcs / 3.0));
					if (markerkey.ToString() == selmarkertag)
					{
						picvalue = localselplaneimage;
					}
					else
					{
						picvalue = localplaneimage;
					}
				}
				else
				{
					// An RCS of 0 gives 15 either way. Below, images are chosen by RCS bands:
					// under 10, under 30, under 50, and 50 or more.
					if (rcs == 0)
					{
						pixelsize = 15;
					}
					else pixelsize = (int)Math.Round((15.0 + rcs / 3.0));
					if (markerkey.ToString() == selmarkertag)
					{
						if (rcs < 10)
						{
							picvalue = tinyselplaneimage;
						}
						else if (rcs < 30)
						{
							picvalue = smallselplaneimage;
						}
						else if (rcs < 50)
						{
							picvalue = mediumselplaneimage;
						}
						else
						{
							picvalue = largeselplaneimage;
						}
					}
					else if (rcs < 10)
					{
						picvalue = tinyplaneimage;
					}
					else if (rcs < 30)
					{
						picvalue = smallplaneimage;
					}
					else if (rcs < 50)
					{
						picvalue = mediumplaneimage;
					}
					else
					{
						picvalue = largeplaneimage;
					}
				}

			}
			else
			{
				pixelsize = 35;
				picvalue = markerimage;
			}
			return new Tuple<int, Bitmap>(pixelsize, picvalue);
		}

        void MainMap_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a left-button release ends the drag state.
			if (e.Button == MouseButtons.Left)
			{

				isMouseDown = false;
			}
		}

		void MainMap_MouseClick(object sender, MouseEventArgs e)
		{
			// The test needs Ctrl alone; Ctrl+Shift does not match. The pixel is converted to map
			// coordinates and kept in `clickposition`.
			if (ModifierKeys == Keys.Control)
			{
				clickposition = MainMap.FromLocalToLatLng(e.X, e.Y);
				staticMouseClick(clickposition);
			}
		}
	}
}

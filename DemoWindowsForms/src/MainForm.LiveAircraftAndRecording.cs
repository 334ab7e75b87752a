/*
 * A background worker polls for aircraft and hands each list to the UI thread. There, markers in
 * markersOverlay are added or updated by Id under a lock on flightMarkers. Stale markers are
 * dropped when timetick2 is set, all markers are filtered by altitude, RCS and elevation, and a
 * batch is recorded when filesave1 and timetick are set. Recording appends each batch to a
 * per-UTC-day csv or SQLite file whose columns follow RecordColumns; loadRecording reads such an
 * SQLite file back into dataflights and a separate overlay for replay. When the worker ends, it is
 * restarted if live mode is on again, otherwise a pending close goes ahead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Demo.WindowsForms.Properties;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace Demo.WindowsForms
{
    public partial class MainForm : Form
    {
        #region live aircraft
        /// <summary>
        /// Fetches the aircraft every openSkyIntervalSec while the download is on.
        /// </summary>
        private void flightWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each pass fetches once, reports, then waits; clearing DownloadOn or cancelling ends
            // the loop at the next check, even during the wait.
            while (DownloadOn && !flightWorker.CancellationPending)
            {
                try
                {
                    // A new list every pass: ReportProgress hands this object to ProgressChanged,
                    // so refilling one shared list could change it while the handler still reads
                    // it.
                    var fetched = new List<FlightRadarData>();
                    Stuff.GetFlightRadarData(fetched, useinternet);
                    flightWorker.ReportProgress(0, fetched);
                }
                catch (Exception ex)
                {
                    // A failed fetch is only logged; the loop goes on to the wait and tries again
                    // after the interval.
                    Console.WriteLine(ex.ToString());
                }
                // The interval is slept in 100 ms steps so a stop is seen within about 100 ms:
                // openSkyIntervalSec = 10 gives 100 steps, and 0 gives no wait at all.
                for (int i = 0; i < Settings.Default.openSkyIntervalSec * 10 && DownloadOn && !flightWorker.CancellationPending; i++)
                {
                    Thread.Sleep(100);
                }
            }
            // Marks the run as cancelled only when the stop came from a cancel request, not from
            // DownloadOn going false.
            e.Cancel = flightWorker.CancellationPending;
        }

        /// <summary>
        /// Puts the fetched aircraft on the map: new markers keyed by Id, the known ones updated,
        /// the ones gone removed on the oldflightcheck tick, and those under the limits dropped.
        /// </summary>
        private void flightWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var fetched = (List<FlightRadarData>)e.UserState;
            // An unchanged reply comes back empty: the markers keep moving on their last data.
            if (fetched.Count == 0 || !DownloadOn) return;
            // flights keeps the last non-empty reply for the rest of the form.
            flights = fetched;
            // The same lock that removeMarkers takes, and removeMarkers is called again inside it;
            // Monitor lets the same thread take a lock it already holds.
            lock (flightMarkers)
            {
                foreach (FlightRadarData flight in fetched)
                {
                    DateTime fltime = unixTime(flight.fltime);
                    double[] home = GreatCircleDistVincenty(homelat, homelong, flight.point.Lat, flight.point.Lng, homealttotal, flight.altitude);
                    // Elevation angle in degrees: the height difference (home[3], metres) less the
                    // curvature drop 1000·d²/EffectiveRadioRadius with d in km, over the ground
                    // distance in metres, through atan. A drop larger than the height difference
                    // gives a negative angle, below the horizon.
                    double homeEl = One80divPi * Math.Atan((home[3] - 1000 * home[0] * home[0] / EffectiveRadioRadius) / (1000 * home[0]));
                    // The same angle seen from the DX station; both angles go to the marker and
                    // are tested by cleanElev.
                    double[] dx = GreatCircleDistVincenty(dxlat, dxlong, flight.point.Lat, flight.point.Lng, dxalttotal, flight.altitude);
                    double dxEl = One80divPi * Math.Atan((dx[3] - 1000 * dx[0] * dx[0] / EffectiveRadioRadius) / (1000 * dx[0]));
                    Tuple<int, Bitmap> picvalues = setmarkerimage(flight.Id, flight.RCS, flight.local);
                    // A known Id keeps its marker object, so the overlay entry is reused rather
                    // than added twice.
                    if (flightMarkers.TryGetValue(flight.Id, out GMapMarkerImage2 m))
                    {
                        // InitPos and Position both restart at the reported fix.
                        m.InitPos = flight.point;
                        m.Position = flight.point;
                        m.Markertime = fltime;
                        m.Bearing = flight.bearing;
                        m.Speed = flight.speed;
                        m.Altitude = flight.altitude;
                        m.HomeEl = homeEl;
                        m.DxEl = dxEl;
                        m.image = picvalues.Item2;
                        m.Planesize = picvalues.Item1;
                    }
                    else
                    {
                        m = new GMapMarkerImage2(flight.point, picvalues.Item2, picvalues.Item1, flight.hex, fltime, flight.registr, flight.altitude,
                            flight.RCS, flight.local, flight.bearing, flight.speed, flight.point, homeEl, dxEl, flight.airtype, nationality);
                        // Tag holds the Id as an int; the stale check below casts it back.
                        m.Tag = flight.Id;
                        m.ToolTipText = flight.fltno;
                        m.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                        // Dictionary and overlay are filled together; removeMarkers takes markers
                        // out of both.
                        flightMarkers[flight.Id] = m;
                        markersOverlay.Markers.Add(m);
                    }
                    // Rotation is set on both paths from the reported bearing.
                    m.setRotation((float)flight.bearing);
                }
                // timetick2 is reset as it is used, so the stale check runs once per setting of
                // the flag, not on every reply.
                if (timetick2)
                {
                    timetick2 = false;
                    // Markers whose Id is absent from this reply are removed, except the one
                    // tagged -1000.
                    var ids = new HashSet<int>(fetched.Select(f => f.Id));
                    removeMarkers(m => !ids.Contains((int)m.Tag) && (int)m.Tag != -1000);
                }
            }
            // The filters run after the merge over all markers, so a changed threshold takes
            // effect on the next reply; each filter takes the lock itself.
            cleanAlt();
            cleanRCS();
            cleanElev();
            // One batch is recorded per setting of timetick, and only while filesave1 is on.
            if (filesave1 && timetick)
            {
                timetick = false;
                writeRecord(fetched);
            }
            setDisplayClockTwoInterval();
            MainMap.Refresh();
        }

        /// <summary>
        /// When DoWork returns, the worker is either started again or marked finished.
        /// </summary>
        private void flightWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Live mode turned off and on again while this run was still busy: go on fetching.
            if (DownloadOn && !mClosePending)
            {
                // The worker is no longer busy at this point, so RunWorkerAsync is accepted.
                flightWorker.RunWorkerAsync();
                return;
            }
            // mCompleted8 records that this worker has stopped; with a close pending, Close is
            // called again now that it has.
            mCompleted8 = true;
            if (mClosePending)
            {
                Close();
            }
        }
        #endregion

        #region recording and replay
        /// <summary>
        /// One column list drives the INSERT, the SELECT and recordValues, so their order must stay
        /// the same in all three.
        /// </summary>
        private const string RecordColumns = "hex, fltno, registr, fltime, lat, lon, altitude, speed, bearing, vertsp, airtype, squawk, RCS, local";

        /// <summary>
        /// Appends the aircraft to today's recording under userFilePath, as csv lines or as rows of
        /// an SQLite file; fltime is written as yyyyMMddHHmmss UTC.
        /// </summary>
        private void writeRecord(List<FlightRadarData> planes)
        {
            try
            {
                Directory.CreateDirectory(userFilePath);
                // The day is taken in UTC, so each kind of file switches at UTC midnight.
                string day = DateTime.UtcNow.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                if (kindoffile == "csv")
                {
                    // Opened in append mode for each batch and closed after it; the writer is also
                    // held in sw.
                    using (sw = new StreamWriter(Path.Combine(userFilePath, "planes" + day + ".csv"), true))
                    {
                        foreach (FlightRadarData f in planes)
                        {
                            // Invariant culture keeps '.' as the decimal mark, so a culture
                            // writing 1,5 cannot split one value over two csv fields.
                            sw.WriteLine(string.Join(",", recordValues(f).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
                        }
                    }
                    return;
                }
                string name = Path.Combine(userFilePath, "planes" + day + ".sqlite");
                // The connection stays open between batches and is replaced only when the day's
                // file name changes, e.g. on the first write after UTC midnight.
                if (Cnn == null || DBName != name)
                {
                    if (Cnn != null) Cnn.Dispose();
                    DBName = name;
                    Cnn = new SQLiteConnection("Data Source=" + DBName);
                    Cnn.Open();
                    // IF NOT EXISTS lets an existing day file be reopened and appended to.
                    using (var create = new SQLiteCommand("CREATE TABLE IF NOT EXISTS planes (hex TEXT, fltno TEXT, registr TEXT, fltime TEXT, lat REAL, lon REAL, altitude REAL, speed REAL, bearing REAL, vertsp REAL, airtype TEXT, squawk TEXT, RCS REAL, local INTEGER)", Cnn))
                    {
                        create.ExecuteNonQuery();
                    }
                }
                // All rows of a batch commit together; an exception before Commit leaves the
                // transaction uncommitted, and disposing it rolls those rows back.
                using (SQLiteTransaction transaction = Cnn.BeginTransaction())
                using (Cmd = new SQLiteCommand("INSERT INTO planes (" + RecordColumns + ") VALUES (@" + RecordColumns.Replace(", ", ", @") + ")", Cnn, transaction))
                {
                    string[] columns = RecordColumns.Split(new[] { ", " }, StringSplitOptions.None);
                    foreach (FlightRadarData f in planes)
                    {
                        // AddWithValue appends, so the previous row's parameters are cleared
                        // first.
                        Cmd.Parameters.Clear();
                        object[] values = recordValues(f);
                        for (int i = 0; i < columns.Length; i++) Cmd.Parameters.AddWithValue("@" + columns[i], values[i]);
                        Cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // A failed batch is logged and skipped; the next batch tries again.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// A download's fltime (Unix seconds as text) as UTC.
        /// </summary>
        private static DateTime unixTime(string fltime)
        {
            // Parsed as a double and truncated to whole seconds, so "12.7" gives 12 s after the
            // epoch; text that is not a number throws.
            return DateTimeOffset.FromUnixTimeSeconds((long)double.Parse(fltime, CultureInfo.InvariantCulture)).UtcDateTime;
        }

        /// <summary>
        /// One aircraft's values in the order of RecordColumns.
        /// </summary>
        private static object[] recordValues(FlightRadarData f)
        {
            // fltime becomes yyyyMMddHHmmss UTC, and local becomes 1 or 0 to fit the INTEGER
            // column.
            return new object[] { f.hex, f.fltno, f.registr, unixTime(f.fltime).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), f.point.Lat, f.point.Lng,
                f.altitude, f.speed, f.bearing, f.vertsp, f.airtype, f.squawk, f.RCS, f.local ? 1 : 0 };
        }

        private void selectDbFileBut_Click(object sender, EventArgs e)
        {
            // Only OK loads the file; cancelling keeps the current replay.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                loadRecording(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Reads an SQLite recording into dataflights and shows every row as a marker in
        /// dataplaneOverlay, so a click on one runs the recorded branch of the marker click.
        /// </summary>
        private void loadRecording(string file)
        {
            // The old replay is cleared before reading, even if the new file then fails.
            dataflights.Clear();
            dataflightMarkers.Clear();
            dataplaneOverlay.Markers.Clear();
            try
            {
                using (Cnn2 = new SQLiteConnection("Data Source=" + file))
                {
                    Cnn2.Open();
                    // yyyyMMddHHmmss sorts as text in time order, so ORDER BY fltime gives rows
                    // oldest first.
                    using (sqlite_cmd2 = new SQLiteCommand("SELECT " + RecordColumns + " FROM planes ORDER BY fltime", Cnn2))
                    using (SQLiteDataReader reader = sqlite_cmd2.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Ids run 1, 2, 3 in row order, so an Id minus one is that row's index
                            // in dataflights.
                            dataflights.Add(new FlightRadarData
                            {
                                Id = dataflights.Count + 1,
                                hex = reader.GetString(0),
                                fltno = reader.GetString(1),
                                registr = reader.GetString(2),
                                fltime = reader.GetString(3),
                                point = new PointLatLng(reader.GetDouble(4), reader.GetDouble(5)),
                                altitude = reader.GetDouble(6),
                                speed = reader.GetDouble(7),
                                bearing = reader.GetDouble(8),
                                vertsp = reader.GetDouble(9),
                                airtype = reader.IsDBNull(10) ? "Unknown" : reader.GetString(10),
                                squawk = reader.IsDBNull(11) ? "***" : reader.GetString(11),
                                RCS = reader.GetDouble(12),
                                local = reader.GetInt64(13) != 0
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // On a read error nothing is drawn; rows read before the error stay in dataflights
                // without markers.
                return;
            }
            foreach (FlightRadarData f in dataflights)
            {
                // Read back as UTC: AssumeUniversal with AdjustToUniversal yields a DateTime of
                // kind Utc.
                DateTime time = DateTime.ParseExact(f.fltime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                Tuple<int, Bitmap> picvalues = setmarkerimage(-1, f.RCS, f.local);
                // Home and DX elevations are 0 for recorded markers, since no geometry is computed
                // here.
                var m = new GMapMarkerImage2(f.point, picvalues.Item2, picvalues.Item1, f.hex, time, f.registr, f.altitude, f.RCS, f.local, f.bearing, f.speed, f.point, 0, 0, f.airtype, nationality);
                m.Tag = f.Id;
                // The tooltip adds the fix time, e.g. "XY1 14:05:09".
                m.ToolTipText = f.fltno + " " + time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                m.setRotation((float)f.bearing);
                dataflightMarkers[f.Id] = m;
                dataplaneOverlay.Markers.Add(m);
            }
            // The overlay is added once and stays for later loads.
            if (!MainMap.Overlays.Contains(dataplaneOverlay)) MainMap.Overlays.Add(dataplaneOverlay);
            radioButton50.Checked = true; // a replay ends live mode, as live mode ends a replay
            usingdata = true;
            newdata = true;
            firstdata = true;
            MainMap.Refresh();
        }
        #endregion
    }
}

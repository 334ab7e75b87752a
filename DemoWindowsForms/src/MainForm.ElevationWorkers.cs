/*
 * Looks up terrain heights for lists of AltitudeProfile points and uses them in the form. Each
 * DoWork handler runs on a worker thread and reads one-degree .hgt tiles from
 * userFilePath\ElevationData\SRTM3. It writes each point's sample into its Altitude and returns
 * the same list as e.Result. The RunWorkerCompleted handlers run on the UI thread and put those
 * heights into the home, DX and midpoint altitude fields, or turn the profiles into takeoff
 * angles. backgroundWorker4's completion sets hometakeoff, which backgroundWorker5's completion
 * reads, so backgroundWorker5_DoWork waits for backgroundWorker4 before it returns.
 */
namespace Demo.WindowsForms
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Drawing;
   using System.IO;
   using System.Linq;
   using System.Runtime.ConstrainedExecution;
   using System.Security.Policy;
   using System.Windows.Forms;
   using GMap.NET;
   using GMap.NET.WindowsForms;
   using GMap.NET.WindowsForms.Markers;
   using PPLib;
   using PPLib.GeoElevation.Model;

   public partial class MainForm : Form
   {
      #region backgroundworkers
      /// <summary>
      /// Fills Altitude on every point of the list passed as the argument and returns that list as
      /// the result. A missing or unreadable tile is replaced with zeros without any message, so
      /// its points come back as 0.
      /// </summary>
      private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
      {
         short[,] cellElevations = new short[1201, 1201]; //[row, column]
         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata
         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         // This cast sits outside every try block. An argument that is not a List<AltitudeProfile>
         // ends the worker before any point is read.
         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // Tiles are named from the floor of each coordinate, which is the tile's south-west
            // corner. Latitude 51.3 floors to 51 and gives "N51". Latitude -33.2 floors to -34,
            // formats as "-34", and Substring(1, 2) drops the minus sign to give "S34".
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            // Longitude is padded to three digits. 7.25 gives "E007". -0.5 floors to -1 and
            // formats as "-001", and Substring(1, 3) then gives "W001". Together with the latitude
            // example above, the file becomes N51E007.hgt or S34W001.hgt.
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            // An exception for one point is logged, and that point keeps whatever Altitude it
            // already had. The loop then moves on to the next point.
            try
            {
               // The tile is read from disk only when the name differs from the previous point's
               // tile. previousfilename starts empty, so the first point always loads. A path that
               // goes back and forth across a tile edge reloads on every crossing.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     // If the read fails, hgtdata is zero-filled, so the missing tile reads as sea
                     // level and not as the previous tile.
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch
                  {
                     hgtdata = new byte[2 * 1201 * 1201];
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // Column is the fraction of a degree east of the tile's west edge, times 1201.
                  // Longitude 7.25 gives 0.25 * 1201 = 300.25, which truncates to 300. The
                  // fraction lies in [0, 1), so the column lies in 0..1200.
                  short cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // Rows count down from the tile's north edge, and the row is multiplied by the
                  // 1201 samples per row. Latitude 51.25 gives 1 - 0.25 = 0.75, then 900.75,
                  // truncated to 900, which times 1201 is 1,080,900. A whole-number latitude gives
                  // row 1201, which the clamp below pulls back to the last row, 1200.
                  int celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // Each sample is two bytes. For the example above the offset is (1,080,900 +
                  // 300) * 2 = 2,162,400. The largest possible offset is (1,441,200 + 1200) * 2 =
                  // 2,884,800, so offset + 1 is the last index of the 2,884,802-byte buffer. A
                  // shorter file throws here and is logged by the outer catch.
                  int cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  // Samples are big-endian signed 16-bit values: the high byte comes first. The cast
                  // to Int16 keeps the sign bit, so 0x80 0x00 reads as -32768.
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  // Because the assignment goes through the foreach variable, AltitudeProfile is a
                  // reference type. The height is therefore stored on the list's own element,
                  // which is what the completion handler later reads.
                  pt.Altitude = cellvalue;
               }
               else
               {

                  // Same tile as the previous point, so the buffer already in hgtdata is reused
                  // without touching the disk. The index arithmetic here must stay identical to
                  // the branch above.
                  short cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  int celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  int cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  // Same big-endian decoding as in the branch above.
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // The result is the same list instance that came in as the argument, now with its
         // altitudes filled.
         e.Result = point_data;
      }

      /// <summary>
      /// Runs on the UI thread. It sets mCompleted3 and closes the form if a close is pending, then
      /// still goes on to use the results. Every valid point overwrites textBox4 and altposition,
      /// so the last valid point is what they end with. homemapset or dxmapset is cleared by the
      /// first valid point, so only that point fills HomeAltBox or DXAltBox. Home takes precedence
      /// when both flags are set.
      /// </summary>
      private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         mCompleted3 = true;
         if (mClosePending)
         {
            Close();
         }
         var resultlist = (List<AltitudeProfile>)e.Result;
         foreach (AltitudeProfile wp in resultlist)
         {
            // -32768 is treated as "no data" and shown as N/A. A tile that failed to load was
            // zero-filled, so its points read 0 and pass this test.
            if (wp.Altitude != -32768)
            {
               textBox4.Text = Convert.ToString(wp.Altitude);
               altposition = wp;
               if (homemapset)
               {
                  HomeAltBox.Text = ((Convert.ToDouble(textBox4.Text)) + homebackmastheight).ToString("F0");
                  homealt = Convert.ToDouble(textBox4.Text);
                  homealttotal = homealt + homebackmastheight;
                  homemapset = false;
               }
               else if (dxmapset)
               {
                  // dxalttotal, like homealttotal, is the ground height plus the mast height.
                  // backgroundWorker5's completion handler uses both to place the stations.
                  DXAltBox.Text = ((Convert.ToDouble(textBox4.Text)) + dxbackmastheight).ToString("F0");
                  dxalt = Convert.ToDouble(textBox4.Text);
                  dxalttotal = dxalt + dxbackmastheight;
                  dxmapset = false;
               }
            }
            else
            {
               textBox4.Text = "N/A";
            }
         }
      }
      /// <summary>
      /// backgroundWorker3_DoWork never calls ReportProgress, so this handler has nothing to do.
      /// </summary>
      private void backgroundWorker3_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
      }
      /// <summary>
      /// Same lookup as backgroundWorker2_DoWork. When a tile cannot be read and the SRTMWarning
      /// setting is on, it also shows a dialog naming the tile. That dialog is shown from the
      /// worker thread, so this worker waits until it is closed.
      /// </summary>
      private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
      {
         // elevations data structures

         // the following sequence of objects define the order of columns from left to right and rows top to bottom for a file
         short[,] cellElevations = new short[1201, 1201]; //[row, column]

         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         // represents 2 byte blocks in the hgt data as they are read in from the data array
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata

         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         short cellx;
         int celly, cellxy;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // Just south of the equator, -0.4 floors to -1, formats as "-01" and gives "S01".
            // Latitude 0.4 formats as "00" and gives "N00".
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            // At the antimeridian, 179.9 gives "E179". -179.9 floors to -180, formats as "-180"
            // and gives "W180".
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            try
            {
               // Only a change of tile triggers a read, so the warning dialog can appear at most
               // once per run of consecutive points in the same tile.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch
                  {
                     // The zero buffer stands in for the missing tile. previousfilename is still
                     // updated below, so later points in that tile neither retry the read nor warn
                     // again.
                     hgtdata = new byte[2 * 1201 * 1201];
                     if (Demo.WindowsForms.Properties.Settings.Default.SRTMWarning)
                     {
                        string warning = "SRTM3 File " + currentfilename + " required for this path is missing for BW3";
                        MessageBox.Show(warning, "AircraftScatterSharp");
                     }
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // The fraction is always measured east of the tile's west edge, even for
                  // negative longitudes. -0.5 minus its floor of -1 gives 0.5, and 0.5 * 1201 =
                  // 600.5 truncates to column 600.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // Latitude -33.2 floors to -34, which leaves a fraction of 0.8. Then 1 - 0.8 =
                  // 0.2, and 0.2 * 1201 = 240.2, which truncates to row 240. Times 1201 that is
                  // 288,240.
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // For the example above the offset is (288,240 + 600) * 2 = 577,680, which is
                  // well inside the 2,884,802-byte buffer.
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               else
               {
                  // Reuses the tile already loaded for the previous point. The arithmetic must
                  // match the branch above.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // The same list comes back as the result, and backgroundWorker3_RunWorkerCompleted reads
         // it.
         e.Result = point_data;
      }
      /// <summary>
      /// Same handling as backgroundWorker3_RunWorkerCompleted. In addition, each valid point opens
      /// a modal dialog with its latitude, longitude, altitude and the grid from
      /// LatLong2Maidenhead, so a list of N valid points opens N dialogs in turn.
      /// </summary>
      private void backgroundWorker7_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         mCompleted7 = true;
         if (mClosePending)
         {
            Close();
         }
         var resultlist = (List<AltitudeProfile>)e.Result;
         foreach (AltitudeProfile wp in resultlist)
         {
            if (wp.Altitude != -32768)
            {
               textBox4.Text = Convert.ToString(wp.Altitude);
               altposition = wp;
               // display map location and altitude for testing purposes only
               MessageBox.Show("For last altitude check" + System.Environment.NewLine + "Latitude = " + altposition.Pathpoint.Lat + System.Environment.NewLine + "Longitude = " + altposition.Pathpoint.Lng + System.Environment.NewLine + "Altitude = " + altposition.Altitude + System.Environment.NewLine + "Grid = " + LatLong2Maidenhead(altposition.Pathpoint.Lat, altposition.Pathpoint.Lng));
               // As in backgroundWorker3_RunWorkerCompleted, only the first valid point fills the
               // home or DX altitude, because the flag is cleared here.
               if (homemapset)
               {
                  HomeAltBox.Text = ((Convert.ToDouble(textBox4.Text)) + homebackmastheight).ToString("F0");
                  homealt = Convert.ToDouble(textBox4.Text);
                  homealttotal = homealt + homebackmastheight;
                  homemapset = false;
               }
               else if (dxmapset)
               {
                  DXAltBox.Text = ((Convert.ToDouble(textBox4.Text)) + dxbackmastheight).ToString("F0");
                  dxalt = Convert.ToDouble(textBox4.Text);
                  dxalttotal = dxalt + dxbackmastheight;
                  dxmapset = false;
               }
            }
            else
            {
               // A -32768 sample shows N/A and does not change altposition or the home and DX
               // fields.
               textBox4.Text = "N/A";
            }
         }
      }
      private void backgroundWorker7_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
      }
      /// <summary>
      /// Same lookup and missing-tile dialog as backgroundWorker3_DoWork, including the same
      /// warning text.
      /// </summary>
      private void backgroundWorker7_DoWork(object sender, DoWorkEventArgs e)
      {
         // elevations data structures

         // the following sequence of objects define the order of columns from left to right and rows top to bottom for a file
         short[,] cellElevations = new short[1201, 1201]; //[row, column]

         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         // represents 2 byte blocks in the hgt data as they are read in from the data array
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata

         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         short cellx;
         int celly, cellxy;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // A whole-number latitude such as 52.0 floors to itself and names tile N52, with a
            // fraction of 0.
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            try
            {
               // The tile is read only when the name changes, and the zero-filled buffer left by a
               // failed read is kept until the next change.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch
                  {
                     hgtdata = new byte[2 * 1201 * 1201];
                     if (Demo.WindowsForms.Properties.Settings.Default.SRTMWarning)
                     {
                        string warning = "SRTM3 File " + currentfilename + " required for this path is missing for BW3";
                        MessageBox.Show(warning, "AircraftScatterSharp");
                     }
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // A whole-number longitude gives a fraction of 0, which is column 0 on the
                  // tile's west edge.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // At latitude 52.0, 1201 * (1 - 0) = 1201 and 1201 * 1201 = 1,442,401. That is
                  // above 1,441,200, so it is clamped to row 1200, the southern row of tile N52.
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // With both clamps in place, the largest offset is 2,884,800. Its second byte is
                  // the last element of a full-size tile.
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               else
               {
                  // Same tile as the last point, so no disk read is needed. The index steps must
                  // match the branch above.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // The same list instance is handed on to backgroundWorker7_RunWorkerCompleted.
         e.Result = point_data;
      }
      /// <summary>
      /// Turns the profile into a home takeoff angle and stores it in hometakeoff, which
      /// backgroundWorker5_RunWorkerCompleted reads. In manual mode the angle is typed into
      /// textBox25 and only parsed here.
      /// </summary>
      private void backgroundWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         mCompleted4 = true;
         if (mClosePending)
         {
            Close();
         }
         // Calculate takeoff angle with fixed search region tied to geodesic parameters
         // -20 degrees is the starting floor for the search; any profile point giving a higher
         // angle replaces it.
         double theta = -20;
         // horizonalt and x remember the altitude and distance of the profile point that gives the
         // winning angle.
         double horizonalt = 0;
         double x = 0;
         double xmax = -20;
         var resultlist = (List<AltitudeProfile>)e.Result;
         if (!manParamBox.Checked)
         {
            foreach (AltitudeProfile ap in resultlist)
            {
               // The angle for one point is the height above homealt1, divided by 1000 and by the
               // distance, minus Distance / EffectiveRadioRadius, all scaled by One80divPi.
               theta = (((((ap.Altitude - homealt1) / 1000) / ap.Distance) - (ap.Distance / EffectiveRadioRadius)) * One80divPi);
               // xmax only rises, so after the loop it holds the largest theta that is below
               // homedxdist. Because the test is strictly greater, a tie keeps the earlier point.
               if (theta > xmax && theta < homedxdist)
               {
                  xmax = theta;
                  x = ap.Distance;
                  horizonalt = ap.Altitude;
               }
            }
            // Final solution
            xmax = ((((horizonalt / 1000) - (homealt1 / 1000)) / x) - (x / EffectiveRadioRadius)) * One80divPi;
            // Two decimals are written, and that text is what the manual path parses back on a
            // later run.
            textBox25.Text = string.Format("{0:F2}", xmax);
         }
         else
         {
            // If the text is not a number, the handler returns here and hometakeoff keeps its
            // previous value.
            if (!double.TryParse(textBox25.Text, out xmax))
            {
               return;
            }
         }
         hometakeoff = xmax;
      }
      private void backgroundWorker4_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
      }
      /// <summary>
      /// Same tile lookup as the other DoWork handlers. A failed read is zero-filled and logged to
      /// the console, with no dialog.
      /// </summary>
      private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
      {
         // elevations data structures

         // the following sequence of objects define the order of columns from left to right and rows top to bottom for a file
         short[,] cellElevations = new short[1201, 1201]; //[row, column]

         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         // represents 2 byte blocks in the hgt data as they are read in from the data array
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata

         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         short cellx;
         int celly, cellxy;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // Sign handling is as elsewhere. -12.7 floors to -13 and gives "S13". 12.7 gives
            // "N12".
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            try
            {
               // The tile is reloaded only when the point's tile name changes.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch (Exception ex)
                  {
                     // Zeros stand in for the unreadable tile, so its points later count as height
                     // 0 in the takeoff search.
                     hgtdata = new byte[2 * 1201 * 1201];
                     Console.WriteLine(ex.ToString());
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // The column is the fraction of a degree from the west edge times 1201, so 0.1
                  // gives 120.1, truncated to 120.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // The row counts from the north edge. A fraction of 0.5 gives 600.5, truncated
                  // to 600, which times 1201 is 720,600.
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // For the example above the offset is (720,600 + 120) * 2 = 1,441,440.
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               else
               {
                  // This else branch reuses the buffer. Keep its arithmetic identical to the
                  // branch above.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // This list becomes e.Result for backgroundWorker4_RunWorkerCompleted, which scans it for
         // the takeoff angle.
         e.Result = point_data;
      }
      /// <summary>
      /// Computes the DX takeoff angle the same way as the home one, using dxalt1 and textBox26,
      /// and stores it in dxtakeoff. It then compares the angles in Text15 and Text26 with both
      /// takeoff angles. If both are met it computes the scatter geometry and fills maxangle and
      /// maxfse. If not, it marks the failing side in red.
      /// </summary>
      private void backgroundWorker5_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         mCompleted5 = true;
         if (mClosePending)
         {
            Close();
         }

         double theta = -20;
         double horizonalt = 0;
         double x = 0;
         double xmax = -20;
         // Calculate takeoff angle with fixed search region tied to geodesic parameters
         var resultlist = (List<AltitudeProfile>)e.Result;
         if (!manParamBox.Checked)
         {
            foreach (AltitudeProfile ap in resultlist)
            {
               // Same formula as the home side, with dxalt1 as the reference height and the same
               // homedxdist bound.
               theta = (((((ap.Altitude - dxalt1) / 1000) / ap.Distance) - (ap.Distance / EffectiveRadioRadius)) * One80divPi);
               if (theta > xmax && theta < homedxdist)
               {
                  xmax = theta;
                  x = ap.Distance;
                  horizonalt = ap.Altitude;
               }
            }
            // Final solution
            xmax = ((((horizonalt / 1000) - (dxalt1 / 1000)) / x) - (x / EffectiveRadioRadius)) * One80divPi;
            textBox26.Text = string.Format("{0:F2}", xmax);
         }
         else
         {
            if (!double.TryParse(textBox26.Text, out xmax))
            {
               return;
            }
         }
         // dxtakeoff is stored before the try block, so it keeps this value even when the checks
         // below throw.
         dxtakeoff = xmax;
         // this is the MAIN CALCULATION BLOCK when calc is done with hard path details
         try
         {
            if (Convert.ToDouble(Text15.Text) >= hometakeoff && Convert.ToDouble(Text26.Text) >= dxtakeoff)
            {
               textBox23.BackColor = SystemColors.ControlLight;
               textBox24.BackColor = SystemColors.ControlLight;
               textBox25.BackColor = SystemColors.ControlLight;
               textBox26.BackColor = SystemColors.ControlLight;
               Text15.BackColor = SystemColors.ControlLight;
               Text26.BackColor = SystemColors.ControlLight;
               // airtheta and totalskew are stored in fields. Neither one feeds maxangle or maxfse
               // below.
               airtheta = Math.Abs(Convert.ToDouble(Text15.Text) + Convert.ToDouble(Text26.Text) + (180 * (homedxdist - 4.12 * (Math.Sqrt(homealttotal)) - 4.12 * (Math.Sqrt(dxalttotal))) / 26716.677790385653));
               totalskew = Math.Abs(Convert.ToDouble(Text17a.Text)) + Math.Abs(Convert.ToDouble(Text18a.Text));
               double deg2rad = (Math.PI / 180);
               // Aircraft
               double xa = Convert.ToDouble(Text7.Text) * 1000 * Math.Cos(deg2rad * Convert.ToDouble(Text9.Text));
               double ya = Convert.ToDouble(Text7.Text) * 1000 * Math.Sin(deg2rad * Convert.ToDouble(Text9.Text));
               double za = Convert.ToDouble(Text19.Text) - homealttotal;
               // Home Station
               double xh = homedxdist * 1000 * Math.Cos(deg2rad * homedxbearing);
               double yh = homedxdist * 1000 * Math.Sin(deg2rad * homedxbearing);
               double zh = dxalttotal - homealttotal;
               // carcular distances
               double dxdistance = Math.Sqrt(Math.Pow(xh, 2) + Math.Pow(yh, 2) + Math.Pow(zh, 2));
               double aircraftdist = Math.Sqrt(Math.Pow(xa, 2) + Math.Pow(ya, 2) + Math.Pow(za, 2));
               double homeaircraftdist = Math.Sqrt(Math.Pow((xh - xa), 2) + Math.Pow((yh - ya), 2) + Math.Pow((zh - za), 2));
               // carculate cos angles
               double acos2 = (Math.Pow(homeaircraftdist, 2) + Math.Pow(aircraftdist, 2) - Math.Pow(dxdistance, 2)) / (2 * homeaircraftdist * aircraftdist);
               double acos1 = (Math.Pow(dxdistance, 2) + Math.Pow(aircraftdist, 2) - Math.Pow(homeaircraftdist, 2)) / (2 * dxdistance * aircraftdist);
               double acos3 = (Math.Pow(dxdistance, 2) + Math.Pow(homeaircraftdist, 2) - Math.Pow(aircraftdist, 2)) / (2 * dxdistance * homeaircraftdist);
               // Inverse cosine, convert back to degrees
               double acosdeg2 = (Math.PI - Math.Acos(acos2)) / deg2rad;
               double acosdeg1 = Math.Acos(acos1) / deg2rad;
               double acosdeg3 = Math.Acos(acos3) / deg2rad;
               // The sum of the two end angles is the scattering angle. For example, 10 degrees at
               // each end gives 20.
               double maxangleskew = acosdeg1 + acosdeg3;
               // Planes
               // Home
               double xhp = homeplanedist * 1000 * Math.Cos(deg2rad * homePlaneRevBearing);
               double yhp = homeplanedist * 1000 * Math.Sin(deg2rad * homePlaneRevBearing);
               double zhp = (-1) * (Convert.ToDouble(Text19.Text) - homealttotal);
               // DX
               double xdp = dxplanedist * 1000 * Math.Cos(deg2rad * dxPlaneRevBearing);
               double ydp = dxplanedist * 1000 * Math.Sin(deg2rad * dxPlaneRevBearing);
               double zdp = (-1) * (Convert.ToDouble(Text19.Text) - dxalttotal);
               // Revised (not-used) calculations
               double dxdistancep = Math.Sqrt(Math.Pow(xdp, 2) + Math.Pow(ydp, 2) + Math.Pow(zdp, 2));
               double homeplanedist2 = Math.Sqrt(Math.Pow(xhp, 2) + Math.Pow(yhp, 2) + Math.Pow(zhp, 2));
               double dxhomedistp = Math.Sqrt(Math.Pow((xdp - xhp), 2) + Math.Pow((ydp - yhp), 2) + Math.Pow(zdp - zhp, 2));
               double acos2p = (Math.Pow(homeaircraftdist, 2) + Math.Pow(aircraftdist, 2) - Math.Pow(dxdistance, 2)) / (2 * homeaircraftdist * aircraftdist);
               double acos1p = (Math.Pow(dxdistance, 2) + Math.Pow(aircraftdist, 2) - Math.Pow(homeaircraftdist, 2)) / (2 * dxdistance * aircraftdist);
               double acos3p = (Math.Pow(dxdistance, 2) + Math.Pow(homeaircraftdist, 2) - Math.Pow(aircraftdist, 2)) / (2 * dxdistance * homeaircraftdist);
               double acosdeg2p = Math.Acos(acos2) / deg2rad;
               double acosdeg1p = Math.Acos(acos1) / deg2rad;
               double acosdeg3p = Math.Acos(acos3) / deg2rad;
               maxangle = maxangleskew;
               // With maxangle = 20: (90 / 20)^2 = 20.25, and 10 * log10(20.25) = 13.06.
               // Subtracting 3 gives 10.06, shown as "10.1". Any maxangle of about 63.7 degrees or
               // more drives this below zero, and the value is then clamped to 0.
               maxfse = Math.Pow((90 / maxangle), 2);
               maxfse = -3 + 10 * Math.Log10(maxfse);
               if (maxfse < 0)
               {
                  maxfse = 0;
               }
               textBox23.Text = string.Format("{0:F1}", maxangle);
               textBox24.Text = string.Format("{0:F1}", maxfse);
               // In tropo mode both results show "***". Otherwise maxfse is added to Text15a and
               // Text16a, and a parse failure leaves the old text in place.
               if (tropo)
               {
                  Text15b.Text = "***";
                  Text16b.Text = "***";
               }
               else
               {
                  try
                  {
                     Text15b.Text = string.Format("{0:F1}", (Convert.ToDouble(Text15a.Text) + maxfse));
                  }
                  catch (Exception)
                  {
                  }
                  try
                  {
                     Text16b.Text = string.Format("{0:F1}", (Convert.ToDouble(Text16a.Text) + maxfse));
                  }
                  catch (Exception)
                  {
                  }
               }
               //Write out scatter parameters to file for analysis
               if (manParamBox.Checked)
               {
                  // The scatter parameters are written only in manual mode.
                  writescatterparams();
               }
            }
            else
            {
               // Both result boxes show "****". Each side then turns red or back to the normal
               // colour by its own comparison, so only the side that failed is highlighted.
               textBox23.Text = "****";
               textBox24.Text = "****";
               textBox23.BackColor = Color.Red;
               textBox24.BackColor = Color.Red;
               if (Convert.ToDouble(Text15.Text) < hometakeoff)
               {
                  textBox25.BackColor = Color.Red;
                  Text15.BackColor = Color.Red;
               }
               else
               {
                  textBox25.BackColor = SystemColors.ControlLight;
                  Text15.BackColor = SystemColors.ControlLight;
               }
               if (Convert.ToDouble(Text26.Text) < dxtakeoff)
               {
                  textBox26.BackColor = Color.Red;
                  Text26.BackColor = Color.Red;
               }
               else
               {
                  textBox26.BackColor = SystemColors.ControlLight;
                  Text26.BackColor = SystemColors.ControlLight;
               }
            }
         }
         catch (Exception ex)
         {
            // The log is the only trace of a failure. Any boxes or fields set before the failing
            // line keep their new values.
            Console.WriteLine(ex.ToString());
         }
      }
      private void backgroundWorker5_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
      }
      /// <summary>
      /// Same lookup as backgroundWorker4_DoWork, with failed reads logged and no dialog. It also
      /// waits for backgroundWorker4 before returning its result.
      /// </summary>
      private void backgroundWorker5_DoWork(object sender, DoWorkEventArgs e)
      {
         // elevations data structures

         // the following sequence of objects define the order of columns from left to right and rows top to bottom for a file
         short[,] cellElevations = new short[1201, 1201]; //[row, column]

         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         // represents 2 byte blocks in the hgt data as they are read in from the data array
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata

         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         short cellx;
         int celly, cellxy;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // -33.2 floors to -34 and gives "S34". 33.2 gives "N33".
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            try
            {
               // The tile is read only on a change of name, and the buffer is kept for the points
               // that follow.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch (Exception ex)
                  {
                     // The zero-filled tile makes its points count as height 0 in the DX takeoff
                     // search.
                     hgtdata = new byte[2 * 1201 * 1201];
                     Console.WriteLine(ex.ToString());
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // A longitude fraction of 0.75 gives 900.75, which truncates to column 900.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // A latitude fraction of 0.25 gives 1 - 0.25 = 0.75, then 900.75, truncated to
                  // row 900, which times 1201 is 1,080,900.
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // For the example above the offset is (1,080,900 + 900) * 2 = 2,163,600.
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               else
               {
                  // Same arithmetic as the first branch, using the cached tile.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // The completion handler uses hometakeoff, so it must run after backgroundWorker4's.
         while (backgroundWorker4.IsBusy) System.Threading.Thread.Sleep(10);
         // The wait runs on this worker's thread, so the UI thread stays free to run
         // backgroundWorker4's completion. If backgroundWorker4 is not running, IsBusy is false
         // and there is no wait.
         e.Result = point_data;
      }
      /// <summary>
      /// Puts the profile height into MidAltBox and midpointalt. Every valid point overwrites them,
      /// so the last valid point wins. A -32768 sample shows " 0" but leaves midpointalt unchanged.
      /// </summary>
      private void backgroundWorker6_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         mCompleted6 = true;
         if (mClosePending)
         {
            Close();
         }
         var resultlist = (List<AltitudeProfile>)e.Result;
         foreach (AltitudeProfile wp in resultlist)
         {
            if (wp.Altitude != -32768)
            {
               // F0 prints the whole-number height with no decimals.
               MidAltBox.Text = wp.Altitude.ToString("F0");
               midpointalt = wp.Altitude;
            }
            else
            {
               MidAltBox.Text = " 0";
            }
         }
      }
      private void backgroundWorker6_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
      }
      /// <summary>
      /// Same lookup and missing-tile dialog as backgroundWorker3_DoWork. The result goes to
      /// backgroundWorker6_RunWorkerCompleted.
      /// </summary>
      private void backgroundWorker6_DoWork(object sender, DoWorkEventArgs e)
      {
         // elevations data structures

         // the following sequence of objects define the order of columns from left to right and rows top to bottom for a file
         short[,] cellElevations = new short[1201, 1201]; //[row, column]

         byte[] b = new byte[2];
         double[,] cints = new double[2, 10001];
         // read bytes form file here
         byte[] hgtdata = new byte[2 * 1201 * 1201]; // 16 bits per cell * 1201 columns * 1201 rows
         // represents 2 byte blocks in the hgt data as they are read in from the data array
         byte[] bytes = new byte[2];
         List<short> cells = new List<short>();
         // 1 degree by 1 degree cell, read into hgtdata

         string currentfilename, previousfilename, prefix, suffix, filename;
         string leafoutputdir;
         short cellx;
         int celly, cellxy;
         filename = "";
         previousfilename = "";
         double inlat = 0;
         double inlon = 0;
         int incrementcount = 0;
         leafoutputdir = userFilePath + @"\ElevationData\SRTM3\";
         bytes[0] = 0;
         bytes[1] = 0;

         List<AltitudeProfile> point_data = (List<AltitudeProfile>)e.Argument;
         foreach (AltitudeProfile pt in point_data)
         {
            inlat = pt.Pathpoint.Lat;
            inlon = pt.Pathpoint.Lng;
            // 0.9 gives "N00". -0.9 floors to -1 and gives "S01".
            if (inlat < 0.0)
            {
               prefix = "S" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 2);
            }
            else
            {
               prefix = "N" + Math.Floor(inlat).ToString("00", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 2);
            }
            if (inlon < 0.0)
            {
               suffix = "W" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(1, 3);
            }
            else
            {
               suffix = "E" + Math.Floor(inlon).ToString("000", System.Globalization.CultureInfo.InvariantCulture).Substring(0, 3);
            }
            currentfilename = prefix + suffix;
            try
            {
               // A reload happens only when the tile name changes.
               if (previousfilename != currentfilename)
               {
                  try
                  {
                     hgtdata = System.IO.File.ReadAllBytes(leafoutputdir + currentfilename + ".hgt");
                  }
                  catch
                  {
                     // After zero-filling, the optional dialog blocks this worker until it is
                     // closed.
                     hgtdata = new byte[2 * 1201 * 1201];
                     if (Demo.WindowsForms.Properties.Settings.Default.SRTMWarning)
                     {
                        string warning = "SRTM3 File " + currentfilename + " required for this path is missing for BW3";
                        MessageBox.Show(warning, "AircraftScatterSharp");
                     }
                  }
                  //read next chunk of data
                  previousfilename = currentfilename;
                  // A longitude fraction of 0.5 gives column 600.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  // A latitude fraction of 0.5 gives row 600, which times 1201 is 720,600.
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  // For the example above the offset is (720,600 + 600) * 2 = 1,442,400.
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               else
               {
                  // This branch uses the cached tile with the same arithmetic as the branch above.
                  cellx = (short)((inlon - Math.Floor(inlon)) * 1201);
                  if (cellx < 0) { cellx = 0; }
                  celly = (int)(1201 * (1 - (inlat - Math.Floor(inlat)))) * 1201;
                  if (celly < 0) { celly = 0; }
                  if (celly > 1200 * 1201) { celly = 1200 * 1201; }
                  cellxy = (celly + cellx) * 2;
                  bytes[0] = hgtdata[cellxy];
                  bytes[1] = hgtdata[cellxy + 1];
                  short cellvalue = (Int16)((bytes[0] << 8) | bytes[1]);
                  cells.Add(cellvalue);
                  pt.Altitude = cellvalue;
               }
               incrementcount++;
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
         }
         // The list is returned with its Altitude values filled, for the midpoint handler to read.
         e.Result = point_data;
      }
      #endregion backgroundworkers
   }
}

// PPLib.PlanePlotterInterface against the PlanePlotter stand-in. Each test writes its own traffic file and
// points PLANEPLOTTER_TRAFFIC at it (a new path makes the stand-in start afresh). One class: the tests run
// one after another, as they share the process environment.
using System;
using System.IO;
using Microsoft.Win32;
using PPLib;
using Xunit;

namespace PPLib.Tests
{
    public class PlanePlotterInterfaceTests
    {
        /// <summary>
        /// In the JSON, hex codes are lower case but are reported in upper case. The third aircraft
        /// has lat null and no lon, so it counts as having no position.
        /// </summary>
        private const string Traffic = @"[
 {""hex"":""4ca1fa"",""flight"":""RYR12AB"",""type"":""B738"",""lat"":51.6,""lon"":-0.5,""altitude"":36000,""speed"":450,""track"":90,""vertical_rate"":0,""squawk"":""2201""},
 {""hex"":""406b9c"",""flight"":""BAW45"",""type"":""A320"",""lat"":52.1,""lon"":0.3,""altitude"":12000,""speed"":300,""track"":270,""vertical_rate"":-1200,""squawk"":""7700""},
 {""hex"":""3c6444"",""flight"":""DLH9"",""type"":""A321"",""lat"":null,""altitude"":30000,""speed"":420,""track"":180,""squawk"":""1000""}]";

        private static PlanePlotterInterface Start(string map = null)
        {
            string path = Path.Combine(Path.GetTempPath(), "pplib-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(path, Traffic);
            Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", path);
            Environment.SetEnvironmentVariable("PLANEPLOTTER_HOME", "51.5,-0.1");
            Environment.SetEnvironmentVariable("PLANEPLOTTER_MAP", map);
            return new PlanePlotterInterface();
        }

        [Fact]
        public void PlaneListsAndCounts()
        {
            var pp = Start();
            // Three aircraft in all, two with a position and one without.
            Assert.Equal(new[] { 3, 2, 1 }, new[] { pp.GetAllPlaneCount(), pp.GetPlaneCount(), pp.GetNoPosPlaneCount() });
            PlanePlotterData[] all = pp.ReadAllPlaneData();
            Assert.Equal(new[] { "4CA1FA", "406B9C", "3C6444" }, Array.ConvertAll(all, p => p.Hex));
            PlanePlotterData b = all[1];
            // The altitude is rounded before comparing, and the squawk is held as a short.
            Assert.Equal(("BAW45", "A320", (short)7700, 12000f, 300f, 270f, -1200f), (b.Flight, b.Aircraft, b.Squak, (float)Math.Round(b.Alt), b.Speed, b.Heading, b.VertRate));
            Assert.Equal(52.1, b.Lat, 2);
            Assert.Equal(0.3, b.Lon, 2);
            // From home 51.5, -0.1: 66.7 km north and 27.5 km east (0.4° × 111.3 × cos 51.8°), so
            // an azimuth of about 22.4° and a range of about 72 km.
            Assert.InRange(b.Azimuth, 20, 25);                  // north-east of home
            Assert.InRange(b.RangeFromHome, 71, 74);            // km
            // 12000 ft is 3.66 km, or about 2.9° at 72 km, and a little less once Earth curvature
            // is allowed for.
            Assert.InRange(b.Elevation, 2, 3.2);
            Assert.Equal((300, 270f), (b.TrueSpeed, b.MagHeading));
            // ISA lapse of 1.98 °C per 1000 ft: 15 − 0.0019812 × 12000 = -8.8 °C.
            Assert.Equal(15 - 0.0019812 * 12000, b.Temp, 1);   // ISA temperature

            Assert.Equal(new[] { "4CA1FA", "406B9C" }, Array.ConvertAll(pp.ReadPlaneData(), p => p.Hex));
            PlanePlotterData np = Assert.Single(pp.ReadNoPosPlaneData());
            // A record with no position reports Lat 0 and Azimuth -999.
            Assert.Equal(("3C6444", 0f, -999f, 30000f), (np.Hex, np.Lat, np.Azimuth, np.Alt));

            // The on-screen list keeps to the map bounds.
            pp = Start("51,-1,52,0");
            Assert.Equal((3, 1), (pp.GetAllPlaneCount(), pp.GetPlaneCount()));
            Assert.Equal("4CA1FA", pp.ReadPlaneData()[0].Hex);
            Assert.Equal((51.0, -1.0, 52.0, 0.0), (pp.GetMinLat(), pp.GetMinLon(), pp.GetMaxLat(), pp.GetMaxLon()));

            // Clearing the variable empties the reads of the existing instance, so the traffic
            // source is looked up again on each read.
            Environment.SetEnvironmentVariable("PLANEPLOTTER_TRAFFIC", null);
            Assert.Empty(pp.ReadAllPlaneData());
        }

        [Fact]
        public void ByNameAndRecordLengthRules()
        {
            var pp = Start();
            // The lookup ignores case and also finds the aircraft that has no position.
            PlanePlotterData p = pp.ReadPlaneDataByName("3c6444");
            Assert.Equal(("3C6444", "DLH9", 420f), (p.Hex, p.Flight, p.Speed));
            // An unknown hex gives an empty string, which ReadPlaneDataByName turns into a record
            // of defaults.
            Assert.Equal("", pp.GetPlaneDataByName("ABCDEF", 98));
            p = pp.ReadPlaneDataByName("ABCDEF");                            // empty record: defaults
            Assert.Equal(("", 0f, 0), (p.Hex, p.Lat, p.TrueSpeed));
            // ReadData's guard lets index == count through; the stand-in has no record there.
            Assert.Throws<IndexOutOfRangeException>(() => pp.ReadData(1, pp.GetPlaneCount()));
        }

        [Fact]
        public void DesignatedPlane()
        {
            var pp = Start();
            // At start nothing is designated: index -1, null raw data, and an empty Hex.
            Assert.Equal(-1, pp.GetDesigIndex());
            Assert.Null(pp.GetDesigData(98));
            Assert.Equal("", pp.ReadDesigPlaneData().Hex);
            Assert.False(pp.SetDesigByHex("FFFFFF"));
            Assert.True(pp.SetDesigByHex("406b9c"));
            // The index is the aircraft's place in the traffic file.
            Assert.Equal(1, pp.GetDesigIndex());
            Assert.Equal(("406B9C", "BAW45"), (pp.ReadDesigPlaneData().Hex, pp.ReadDesigPlaneData().Flight));
            // Highlighting also moves the designation, here to index 0.
            pp.HighlightByHex("4CA1FA");
            Assert.Equal((0, "4CA1FA"), (pp.GetDesigIndex(), pp.ReadDesigPlaneData().Hex));
            pp.SetDisplayParameter(30, 1.5f, 2.5f);                            // 30: true speed
            // The reply is the designated plane's value (450 kt for RYR12AB), followed by the two
            // floats joined with ';' in the current culture's format.
            Assert.Equal("450;" + 1.5f + ";" + 2.5f, pp.GetDisplayParameter(30));
        }

        [Fact]
        public void HomeAndMouse()
        {
            var pp = Start();
            Assert.Equal((51.5f, -0.1f), (pp.GetHomeLat(), pp.GetHomeLon()));
            // Without PLANEPLOTTER_MAP the bounds cover the whole world.
            Assert.Equal((-90.0, 180.0), (pp.GetMinLat(), pp.GetMaxLon()));
            pp.HighlightByLatLon(10.5f, -3.25f);
            Assert.Equal((10.5f, -3.25f), (pp.GetMouseLat(), pp.GetMouseLon()));
        }

        [Fact]
        public void SettersChangeWhatIsReported()
        {
            var pp = Start();
            // Every ByHex setter returns false when no aircraft has that hex.
            Assert.False(pp.SetPlaneRegByHex("FFFFFF", "G-NONE"));
            Assert.True(pp.SetPlaneRegByHex("4ca1fa", "EI-ABC"));
            Assert.True(pp.SetPlaneTypeByHex("4ca1fa", "B38M"));
            Assert.True(pp.SetRouteByHex("4ca1fa", "EGSS-LEMD"));
            Assert.True(pp.SetPlaneInterestedByHex("4ca1fa", true));
            pp.MlatRequestByHex("4ca1fa");
            PlanePlotterData p = pp.ReadPlaneDataByName("4CA1FA");
            Assert.Equal(("EI-ABC", "B38M", "EGSS-LEMD", (short)1, (short)1), (p.Reg, p.Aircraft, p.Route, p.Interested, p.MlatScore));
            Assert.NotEqual("", p.RouteTime);

            // The ByReg setters take the new value first and the registration second, the other
            // way round from the ByHex setters.
            Assert.True(pp.SetPlaneTypeByReg("B737", "EI-ABC"));
            Assert.True(pp.SetRouteByReg("EGSS-EIDW", "EI-ABC"));
            Assert.True(pp.SetPlaneInterestedByHex("4ca1fa", false));
            // After the hex changes, the record stays first in the list and the old hex no longer
            // finds it.
            Assert.True(pp.SetPlaneHexByReg("4CA1FB", "EI-ABC"));
            p = pp.ReadAllPlaneData()[0];
            Assert.Equal(("4CA1FB", "B737", "EGSS-EIDW", (short)0), (p.Hex, p.Aircraft, p.Route, p.Interested));
            Assert.Equal("", pp.ReadPlaneDataByName("4CA1FA").Hex);

            // The program-wide calls answer or act without error.
            pp.SetCondex("1");
            pp.SetPGRgain(0, 40);
            pp.RefreshOutlineColours();
            Assert.Equal(("", ""), (pp.GetAltitudeFilters(), pp.GetWanIp()));
            string[] db = pp.RefreshDatabaseInfo().Split(';');                  // SQBFile;flights;aircraft;read at
            // All three aircraft count as flights and as aircraft, including the one without a
            // position.
            Assert.Equal(("3", "3"), (db[1], db[2]));
            string file = Path.Combine(Path.GetTempPath(), "pplib-info-" + Guid.NewGuid().ToString("N") + ".txt");
            pp.GetPlaneInfoFile(file);
            // The file holds one line per aircraft.
            Assert.Equal(3, File.ReadAllLines(file).Length);
            File.Delete(file);
        }

        [Fact]
        public void RegistryDirectories()
        {
            // CreateSubKey opens the key if it exists. Any earlier ChartDirectory value is put
            // back in finally; if there was none, the value stays deleted.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\COAA\PlanePlotter"))
            {
                object old = k.GetValue("ChartDirectory");
                try
                {
                    k.SetValue("ChartDirectory", "/tmp/charts");
                    Assert.Equal("/tmp/charts", PlanePlotterInterface.GetChartDirectory());
                    k.DeleteValue("ChartDirectory");
                    // With the value deleted, GetChartDirectory returns null.
                    Assert.Null(PlanePlotterInterface.GetChartDirectory());
                }
                finally { if (old != null) k.SetValue("ChartDirectory", old); }
            }
        }
    }
}

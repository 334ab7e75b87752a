// Stand-in for the PlanePlotter program (a host program: a plain stand-in). PPLib reaches the program's
// COM document object "Planeplotter.Document" by late binding; this class has that full name and every
// member PPLib.PlanePlotterInterface invokes, taking the arguments as PPLib passes them (strings, and an
// int for SetPlaneInterestedByHex).
// It tracks the aircraft of the traffic file named by the environment variable PLANEPLOTTER_TRAFFIC
// (see Traffic.cs; an entry whose lat or lon is null or missing is an aircraft without a position),
// dead-reckoned to the time of each call. The file is (re)read whenever the variable names another path;
// no variable or no file: no aircraft. Home position: PLANEPLOTTER_HOME="lat,lon" (else 0,0). Map bounds
// (the on-screen list): PLANEPLOTTER_MAP="minLat,minLon,maxLat,maxLon" (else the whole world).
// State is static: it is one running program, shared by every instance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;

namespace Planeplotter
{
    public class Document
    {
        /// <summary>What the program knows of one aircraft besides its track; the Set* members change it.</summary>
        private class Plane
        {
            public string Hex, Reg = "", Type, Route = "", RouteTime = "";
            public int Interested, MlatScore;
            public bool HasPos;
            public TrafficAircraft Now;   // dead-reckoned at the last call
        }

        private const double EarthKm = 6371.0;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly object sync = new object();
        private static string loadedPath;
        private static Traffic traffic;
        private static List<Plane> planes = new List<Plane>();
        private static DateTime loadedUtc;
        private static string desigHex;
        private static float mouseLat, mouseLon;
        private static string condex = "";
        private static readonly int[] pgrGain = new int[7];
        private static readonly Dictionary<string, string[]> displayParms = new Dictionary<string, string[]>();

        #region Traffic and lists
        private static void Load(string path)
        {
            planes = new List<Plane>();
            traffic = null;
            desigHex = null;
            loadedPath = null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            string text = File.ReadAllText(path);
            JArray items = JArray.Parse(text);
            var aircraft = JsonConvert.DeserializeObject<List<TrafficAircraft>>(text,
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            for (int i = 0; i < aircraft.Count; i++)
            {
                JToken lat = items[i]["lat"], lon = items[i]["lon"];
                planes.Add(new Plane
                {
                    Hex = (aircraft[i].hex ?? "").Trim().ToUpperInvariant(),
                    Type = (aircraft[i].type ?? "").Trim(),
                    HasPos = lat != null && lat.Type != JTokenType.Null && lon != null && lon.Type != JTokenType.Null
                });
            }
            traffic = new Traffic(aircraft);
            loadedUtc = DateTime.UtcNow;
            loadedPath = path;
        }

        /// <summary>Every aircraft, in file order, moved to now.</summary>
        private static List<Plane> All()
        {
            lock (sync)
            {
                string path = Environment.GetEnvironmentVariable("PLANEPLOTTER_TRAFFIC");
                if (path != loadedPath) Load(path);
                if (traffic == null) return new List<Plane>();
                List<TrafficAircraft> now = traffic.At(DateTime.UtcNow);
                for (int i = 0; i < now.Count; i++) planes[i].Now = now[i];
                return new List<Plane>(planes);
            }
        }

        /// <summary>The planes on screen: with a position inside the map bounds.</summary>
        private static List<Plane> OnScreen()
        {
            double[] b = Bounds();
            return All().Where(p => p.HasPos && p.Now.lat >= b[0] && p.Now.lat <= b[2] && p.Now.lon >= b[1] && p.Now.lon <= b[3]).ToList();
        }

        private static List<Plane> NoPos() => All().Where(p => !p.HasPos).ToList();

        private static Plane ByHex(string hex) => All().FirstOrDefault(p => p.Hex == (hex ?? "").Trim().ToUpperInvariant());

        private static Plane ByReg(string reg) => All().FirstOrDefault(p => p.Reg != "" && p.Reg == (reg ?? "").Trim().ToUpperInvariant());

        private static double[] EnvNumbers(string name, double[] otherwise)
        {
            string v = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrWhiteSpace(v)) return otherwise;
            double[] d = v.Split(',').Select(s => double.Parse(s.Trim(), Inv)).ToArray();
            return d.Length == otherwise.Length ? d : otherwise;
        }

        private static double[] Home() => EnvNumbers("PLANEPLOTTER_HOME", new double[] { 0, 0 });

        private static double[] Bounds() => EnvNumbers("PLANEPLOTTER_MAP", new double[] { -90, -180, 90, 180 });
        #endregion

        #region Parameters
        /// <summary>Range (km), azimuth and elevation (degrees) of the plane seen from home (at sea level).</summary>
        private static double[] FromHome(TrafficAircraft a)
        {
            double[] h = Home();
            double r = Math.PI / 180, lat1 = h[0] * r, lat2 = a.lat * r, dLon = (a.lon - h[1]) * r;
            double c = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2)));
            double az = Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) / r;
            double el = Math.Atan2(Math.Cos(c) - EarthKm / (EarthKm + a.altitude * 0.0003048), Math.Sin(c)) / r;
            return new[] { EarthKm * c, (az + 360) % 360, el };
        }

        /// <summary>The ';' record of parameters 20 and 98: Hex;Reg;Flight;Lat;Lon;Alt ft;Heading;Speed kt;MsgTime;
        /// ValidTime;Type;Azimuth;Elevation;Sharer;Aircraft;Route;Squawk;RouteTime;ShareList;VertRate ft/min;
        /// MlatScore;Interested;Tag;IID;Sig. Without a position: lat/lon/valid time empty, bearings -999.</summary>
        private static string Record(Plane p)
        {
            TrafficAircraft a = p.Now;
            string time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            double[] fh = p.HasPos ? FromHome(a) : new double[] { -999, -999, -999 };
            return string.Join(";", new[]
            {
                p.Hex, p.Reg, (a.flight ?? "").Trim(),
                p.HasPos ? a.lat.ToString("0.00000", Inv) : "", p.HasPos ? a.lon.ToString("0.00000", Inv) : "",
                a.altitude.ToString("0", Inv), a.track.ToString("0", Inv), a.speed.ToString("0", Inv),
                time, p.HasPos ? time : "", "0", fh[1].ToString("0.0", Inv), fh[2].ToString("0.00", Inv), "",
                p.Type, p.Route, (a.squawk ?? "").Trim(), p.RouteTime, "", a.vertical_rate.ToString("0", Inv),
                p.MlatScore.ToString(Inv), p.Interested.ToString(Inv), "", "0", "0"
            });
        }

        /// <summary>One HIVE parameter of a plane; an unknown parameter gives an empty string.</summary>
        private static object Value(Plane p, int parm)
        {
            TrafficAircraft a = p.Now;
            switch (parm)
            {
                case 20:
                case 98: return Record(p);
                case 21: return (float)a.vertical_rate;                                   // ft/min
                case 27: return 0;                                                        // selected altitude: not broadcast
                case 28: return 1013.25f;                                                 // baro setting: standard
                case 29: return 0f;                                                       // roll: not broadcast
                case 30: return (int)Math.Round(a.speed);                                 // true speed, kt
                case 31: return Math.Max(15 - 0.0019812 * a.altitude, -56.5);             // ISA temperature, deg C
                case 32: return (float)a.track;                                           // heading (no variation model)
                case 33: return p.HasPos ? (float)FromHome(a)[0] : -999f;                 // km from home
                default: return "";
            }
        }

        private static object Data(List<Plane> list, string index, string parm)
        {
            int i, n;
            if (!int.TryParse(index, out i) || !int.TryParse(parm, out n) || i < 0 || i >= list.Count) return "";
            return Value(list[i], n);
        }
        #endregion

        #region Lists and planes
        public int GetAllPlaneCount() => All().Count;

        public object GetAllPlaneData(string index, string parm) => Data(All(), index, parm);

        public int GetPlaneCount() => OnScreen().Count;

        public object GetPlaneData(string index, string parm) => Data(OnScreen(), index, parm);

        public int GetNoPosPlaneCount() => NoPos().Count;

        public object GetNoPosPlaneData(string index, string parm) => Data(NoPos(), index, parm);

        public object GetPlaneDataByName(string name, string parm)
        {
            Plane p = ByHex(name);
            int n;
            return p == null || !int.TryParse(parm, out n) ? "" : Value(p, n);
        }

        /// <summary>Index of the designated plane in the all-planes list, -1 when none.</summary>
        public int GetDesigIndex()
        {
            List<Plane> all = All();
            return desigHex == null ? -1 : all.FindIndex(p => p.Hex == desigHex);
        }

        /// <summary>A parameter of the designated plane; null when none is designated.</summary>
        public object GetDesigData(string parm)
        {
            Plane p = desigHex == null ? null : ByHex(desigHex);
            int n;
            return p == null || !int.TryParse(parm, out n) ? null : Value(p, n);
        }

        public bool SetDesigByHex(string hex)
        {
            Plane p = ByHex(hex);
            if (p != null) desigHex = p.Hex;
            return p != null;
        }

        /// <summary>Highlighting a plane designates it.</summary>
        public void HighlightByHex(string hex) => SetDesigByHex(hex);

        /// <summary>Writes the record (parameter 98) of every plane to the named file, one line each.</summary>
        public void GetPlaneInfoFile(string path) => File.WriteAllLines(path, All().Select(Record));
        #endregion

        #region Set by hex / registration
        // The *ByHex members take (hex, value); the *ByReg members take (value, registration), the order
        // PPLib names its arguments in.
        public bool SetPlaneRegByHex(string hex, string reg) => Change(ByHex(hex), p => p.Reg = (reg ?? "").Trim().ToUpperInvariant());

        public bool SetPlaneHexByReg(string hex, string reg) => Change(ByReg(reg), p =>
        {
            if (desigHex == p.Hex) desigHex = (hex ?? "").Trim().ToUpperInvariant();
            p.Hex = (hex ?? "").Trim().ToUpperInvariant();
        });

        public bool SetPlaneTypeByHex(string hex, string type) => Change(ByHex(hex), p => p.Type = (type ?? "").Trim());

        public bool SetPlaneTypeByReg(string type, string reg) => Change(ByReg(reg), p => p.Type = (type ?? "").Trim());

        public bool SetRouteByHex(string hex, string route) => Change(ByHex(hex), p => SetRoute(p, route));

        public bool SetRouteByReg(string route, string reg) => Change(ByReg(reg), p => SetRoute(p, route));

        public bool SetPlaneInterestedByHex(string hex, int val) => Change(ByHex(hex), p => p.Interested = val != 0 ? 1 : 0);

        /// <summary>No MLAT server here: each request for a known plane raises its MLAT score by one.</summary>
        public void MlatRequestByHex(string hex) => Change(ByHex(hex), p => p.MlatScore++);

        private static void SetRoute(Plane p, string route)
        {
            p.Route = (route ?? "").Trim();
            p.RouteTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", Inv);
        }

        private static bool Change(Plane p, Action<Plane> change)
        {
            if (p == null) return false;
            lock (sync) change(p);
            return true;
        }
        #endregion

        #region Home, map, mouse, display
        public float GetHomeLat() => (float)Home()[0];

        public float GetHomeLon() => (float)Home()[1];

        public double GetMinLat() => Bounds()[0];

        public double GetMinLon() => Bounds()[1];

        public double GetMaxLat() => Bounds()[2];

        public double GetMaxLon() => Bounds()[3];

        public float GetMouseLat() => mouseLat;

        public float GetMouseLon() => mouseLon;

        /// <summary>Highlights a map point: it becomes the mouse position. The text is in the caller's culture.</summary>
        public void HighlightByLatLon(string lat, string lon)
        {
            float.TryParse(lat, out mouseLat);
            float.TryParse(lon, out mouseLon);
        }

        /// <summary>Puts a parameter function with two values on the display list.</summary>
        public void SetDisplayParameter(string func, string parm1, string parm2) => displayParms[func] = new[] { parm1, parm2 };

        /// <summary>The designated plane's value of that function, then the two values it was set with.</summary>
        public object GetDisplayParameter(string func)
        {
            string[] v;
            if (!displayParms.TryGetValue(func, out v)) v = new[] { "0", "0" };
            return (GetDesigData(func) ?? "") + ";" + v[0] + ";" + v[1];
        }

        public void SetCondex(string s) => condex = s ?? "";

        /// <summary>Antenna 0 sets all six; gain is held within 0..59.</summary>
        public void SetPGRgain(string index, string parm)
        {
            int i, g;
            if (!int.TryParse(index, out i) || !int.TryParse(parm, out g) || i < 0 || i > 6) return;
            g = Math.Max(0, Math.Min(59, g));
            for (int k = 1; k <= 6; k++) if (i == 0 || i == k) pgrGain[k] = g;
        }

        public void RefreshOutlineColours() { }   // no outline colour lists to reload
        #endregion

        #region Program state
        /// <summary>No altitude filter is set in the stand-in.</summary>
        public string GetAltitudeFilters() => "";

        /// <summary>No sharing and no internet here: the address is unknown.</summary>
        public string GetWanIp() => "";

        /// <summary>Positions are recomputed on every call: the refresh time is now (UTC).</summary>
        public string LastRefreshTime() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", Inv);

        /// <summary>SQBFile (the registry value the program uses);flights (planes with a flight number);
        /// aircraft;time the traffic was read.</summary>
        public string RefreshDatabaseInfo()
        {
            List<Plane> all = All();
            string sqb;
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\COAA\\PlanePlotter"))
                sqb = k?.GetValue("SQBFile") as string ?? "";
            return sqb + ";" + all.Count(p => !string.IsNullOrWhiteSpace(p.Now.flight)) + ";" + all.Count + ";"
                   + (traffic == null ? "" : loadedUtc.ToString("yyyy-MM-dd HH:mm:ss", Inv));
        }
        #endregion
    }
}

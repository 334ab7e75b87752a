/*
 * Fetches aircraft positions from one of three feeds and turns each aircraft into a
 * FlightRadarData entry in the caller's list. The feeds are an ADSBExchange REST endpoint, the
 * OpenSky REST API and a PlanePlotterInterface object. GetFlightRadarData is the entry point: it
 * clears the list and picks a feed from the useinternet flag and the server setting. A fetch
 * helper stores the raw reply in the shared static urlContents, and the method then parses it,
 * keeping only aircraft inside the minlat..maxlat, minlon..maxlon box that also pass speed and
 * altitude tests. Each reply's timestamp and length are compared with values saved in the
 * application settings, so an unchanged reply is not parsed and the list comes back empty. Raw
 * text can be appended to a file, and the PlanePlotterInterface path rebuilds its data as text in
 * the OpenSky reply layout for that file.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using LiveCharts;
using LiveCharts.Wpf;
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static Demo.WindowsForms.MainForm;
using Application = System.Windows.Forms.Application;
using Brushes = System.Drawing.Brushes;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;

namespace Demo.WindowsForms
{
    public class Stuff
    {
        public static string sessionId = string.Empty;

        /// <summary>
        /// Top-level shape of an ADSBExchange reply; ac is kept as raw objects, and
        /// GetFlightRadarData reparses each one dynamically, field by field, so one bad field only
        /// falls back to a default.
        /// </summary>
        public class JsonADSBExchData
        {
            [JsonPropertyAttribute("ac")]
            public object[] ac { get; set; }

            [JsonPropertyAttribute("msg")]
            public string msg { get; set; }

            /// <summary>
            /// Reply time in Unix milliseconds; GetFlightRadarData converts it with
            /// FromUnixTimeMilliseconds and also uses the raw number as the base for each
            /// aircraft's fltime.
            /// </summary>
            [JsonPropertyAttribute("now")]
            public long now { get; set; }

            [JsonPropertyAttribute("total")]
            public int total { get; set; }

            [JsonPropertyAttribute("ctime")]
            public long ctime { get; set; }

            [JsonPropertyAttribute("ptime")]
            public int ptime { get; set; }
        }

        /// <summary>
        /// In accordance with ADSBExchange
        /// </summary>
        public class ac
        {
            /// <summary>
            /// Property names mirror one aircraft record in the ADSBExchange reply;
            /// GetFlightRadarData reads the same names from a dynamic object rather than from this
            /// class.
            /// </summary>
            public string hex { get; set; }
            public double lat { get; set; }
            public double lon { get; set; }
            public double seen_pos { get; set; }
            public double gs { get; set; }
            public double track { get; set; }
            public string squawk { get; set; }
            public string type { get; set; }
            public string flight { get; set; }
            public string r { get; set; }
            public string t { get; set; }
            public double alt_baro { get; set; }
            public double alt_geom { get; set; }
            public double baro_rate { get; set; }
            public double geom_rate { get; set; }
            public string emergency { get; set; }
            public string category { get; set; }
            public double seen { get; set; }
            public double dst { get; set; }
            public string nic { get; set; }
            public string rc { get; set; }
            public string version { get; set; }
            public string nac_v { get; set; }
            public string sil { get; set; }
            public string sil_type { get; set; }
            public string alert { get; set; }
            public string spi { get; set; }
            public string mlat { get; set; }
            public string tisb { get; set; }
            public string messages { get; set; }
            public string rssi { get; set; }
            public string sda { get; set; }
            public string nac_p { get; set; }
            public string nic_baro { get; set; }
            public string gva { get; set; }
            public string nav_heading { get; set; }
            public string nav_altitude_mcp { get; set; }
            public string nav_qnh { get; set; }
            public string dbFlags { get; set; }
        }

        /// <summary>
        /// Top-level OpenSky reply: time in Unix seconds, and states as an array of positional
        /// arrays that GetFlightRadarData casts to JArray and reads by index.
        /// </summary>
        public class JsonURLData
        {
            [JsonPropertyAttribute("time")]
            public long time { get; set; }

            [JsonPropertyAttribute("states")]
            public object[] states { get; set; }
        }

        /// <summary>
        /// Holds one OpenSky state vector read by position, index 0 icao24 through index 16
        /// position_source in declaration order; last_contact, sensors, spi and position_source are
        /// not filled by this code.
        /// </summary>
        public class States
        {
            public string icao24 { get; set; }
            public string callsign { get; set; }
            public string origin_country { get; set; }
            public long time_position { get; set; }
            public long last_contact { get; set; }
            public double longitude { get; set; }
            public double latitude { get; set; }
            public double baro_altitude { get; set; }
            public bool on_ground { get; set; }
            public double velocity { get; set; }
            public double true_track { get; set; }
            public double vertical_rate { get; set; }
            public int[] sensors { get; set; }
            public double geo_altitude { get; set; }
            public string squawk { get; set; }
            public bool spi { get; set; }
            public int position_source { get; set; }
        }

        /// <summary>
        /// Does this network refer to a true address?
        /// </summary>
        public static bool PingNetwork(string hostNameOrAddress)
        {
            // The result becomes true only when the reply status is Success; a timeout gives a
            // non-success status, and any exception from Send, such as a PingException for a name
            // that cannot be resolved, is swallowed and gives false.
            bool pingable = false;

            using (Ping pinger = new Ping())
            {
                // A fixed 32-byte ASCII payload is sent as the echo data; the timeout is in
                // milliseconds, so a reply slower than about 4.4 seconds counts as not pingable.
                byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                var timeout = 4444;

                try
                {
                    PingReply reply = pinger.Send(hostNameOrAddress, timeout, buffer);
                    pingable = reply.Status == IPStatus.Success;
                }
                catch
                {
                    // Discard PingExceptions and return false;
                    pingable = false;
                }
            }

            return pingable;
        }

        /// <summary>
        /// Get FlightRadarData from Internet
        /// </summary>
        public static void GetFlightRadarData(List<FlightRadarData> combo, bool useinternet)
        {
            double timeDelta;

            // timeDelta is only logged; nothing in this method waits or returns early because of
            // it.
            timeDelta = (DateTime.UtcNow.Subtract(Global.lastHttpTime)).TotalSeconds;
            Console.WriteLine("   ");
            Console.WriteLine("Starting DemoStuff GetFlightRadarData at {0}", DateTime.UtcNow.ToString());
            Console.WriteLine("DemoStuff timeDelta is {0} and Properties.Settings.Default.openSkyIntervalSec is {1}",
                timeDelta, Properties.Settings.Default.openSkyIntervalSec);
            Console.WriteLine("DemoStuff Time is {0} and Time delta is {1}", DateTime.UtcNow,
                (DateTime.UtcNow.Subtract(Global.lastHttpTime)).TotalSeconds);
            // Recorded before any fetch, so lastHttpTime marks the start of each call even when
            // the reply is unchanged or the fetch throws.
            Global.lastHttpTime = DateTime.UtcNow;

            // Used only in the PlanePlotterInterface branch to accept an aircraft type made of
            // letters and digits; the * also matches an empty string, which the length check there
            // rejects.
            Regex rgx = new Regex("^[a-zA-Z0-9]*$");

            // Clearing first means any path that adds nothing, including an unchanged reply, hands
            // back an empty list.
            combo.Clear();

            // The server setting is compared exactly and case-sensitively; with useinternet false,
            // or a server value matching neither name, control moves on to the UsePlanePlotter
            // check.
            if (useinternet & Properties.Settings.Default.server == "ADSBExchange")
            {
                // Sets the shared urlContents, which the deserialization below reads.
                urlContents = getADSBExchData();
 
                double lat, lng;
                bool getIt = false;
                bool getItLon = false;

                JsonADSBExchData jsonADSBExchData = JsonConvert.DeserializeObject<JsonADSBExchData>(urlContents);

                long prelimTime = jsonADSBExchData.now;
                Console.WriteLine("prelimTime is {0}", prelimTime);
                var time = DateTimeOffset.FromUnixTimeMilliseconds(prelimTime);
                var urlTime = time.DateTime;

                Console.WriteLine("urlMsg is {0}", jsonADSBExchData.msg);
                Console.WriteLine("urlTime is {0}", urlTime.ToString());
                Console.WriteLine("total number of planes is {0}", jsonADSBExchData.total.ToString());

                bool doSomething = false;

                // A reply counts as new when either its timestamp text or its length differs from
                // the saved values; for example, the same time with 18,402 instead of 18,390
                // characters is new. Both values are saved regardless, and Save persists them
                // across runs.
                if (urlTime.ToString() != Properties.Settings.Default.urlDataTime ||
                    Properties.Settings.Default.urlDataSize != urlContents.Length)
                {
                    doSomething = true;
                }

                Properties.Settings.Default.urlDataTime = urlTime.ToString();
                Properties.Settings.Default.urlDataSize = urlContents.Length;
                Properties.Settings.Default.Save();

                if (doSomething == true)
                {
                    // *********************************
                    // Write file for repetitive testing
                    // *********************************
                    if (Properties.Settings.Default.rawPlanes)
                        writeURLData(urlContents);

                    // A reply without an "ac" array, for example an error message, has no aircraft.
                    jsonADSBExchData.ac = jsonADSBExchData.ac ?? new object[0];
                    Console.WriteLine("DemoStuff Length of states is {0}", jsonADSBExchData.ac.Length);

                    // This method clears noPlanesEver once any aircraft arrive and never sets it
                    // back.
                    if (jsonADSBExchData.ac.Length != 0)
                        Global.noPlanesEver = false;

                    // Counts aircraft added to combo, for the log line after the loop.
                    int forIndex = 0;

                    foreach (var row in jsonADSBExchData.ac)
                    {
                        getIt = false;
                        getItLon = false;

                        // Each element is turned back into JSON text and parsed as a dynamic
                        // object, so a missing member reads as null; casting that to double
                        // throws, and the try blocks below turn this into defaults.
                        dynamic fieldData = JsonConvert.DeserializeObject(row.ToString());
                        FlightRadarData flight = new FlightRadarData();

                        // '~' is stripped and the text uppercased before parsing as base 16; for
                        // example "a1b2c3" becomes hex "A1B2C3" and Id 10597059, whose decimal
                        // text is also the name.
                        string myhex = ((string)(fieldData.hex)).Replace("~", "").ToUpper();
                        flight.Id = Convert.ToInt32(myhex, 16);
                        flight.hex = myhex;
                        flight.name = flight.Id.ToString(CultureInfo.InvariantCulture);

                        lat = (double)(fieldData.lat);

                        // Bounds are inclusive: a latitude exactly equal to minlat or maxlat is
                        // inside.
                        if (lat >= minlat & lat <= maxlat)
                        {
                            getIt = true;
                        }

                        lng = (double)(fieldData.lon);

                        if (lng >= minlon & lng <= maxlon)
                        {
                            getItLon = true;
                        }


                        // The point is set the same way whether or not the aircraft is inside the
                        // box; the box only matters for the final add.
                        if (getIt & getItLon)
                        {
                            flight.point = new PointLatLng(lat, lng);
                        }
                        else
                        {
                            flight.point = new PointLatLng(lat, lng);
                        }

                        try
                        {
                            // Ground speed in knots becomes metres per second: 450 kt × 0.514444 ≈
                            // 231.5 m/s. A missing gs gives 0, which fails the 0.01 speed test
                            // later and drops the aircraft.
                            flight.speed = (double)(fieldData.gs) * 0.514444;
                        }
                        catch
                        {
                            flight.speed = 0;
                        }

                        try
                        {
                            flight.bearing = (double)(fieldData.track);
                        }
                        catch
                        {
                            flight.bearing = 0;
                        }

                        try
                        {
                            // Position time in whole Unix seconds is the reply time minus the age
                            // of the position; for example now 1700000000000 ms and seen_pos 2.4
                            // give (1700000000000 − 2400) / 1000 = 1699999997.6, rounded to
                            // 1699999998.
                            flight.fltime = Math.Round((prelimTime - 1000.0 * (double)(fieldData.seen_pos)) / 1000).ToString();
                        }
                        catch
                        {
                            // Without seen_pos the reply time itself is used, cut to whole seconds
                            // by integer division.
                            flight.fltime = (prelimTime / 1000).ToString();
                        }

                        try
                        {
                            // A null flight field makes ToUpper throw, so the catch applies the
                            // same fallback as the empty and all-zero checks: the decimal Id
                            // becomes both flight number and registration. Spaces in the callsign
                            // are not trimmed.
                            flight.registr = ((string)(fieldData.flight)).ToUpper();
                            flight.fltno = flight.registr;
                            if (flight.fltno == "" || flight.fltno == "00000000" || flight.fltno == String.Empty || flight.fltno == null)
                            {
                                flight.fltno = flight.Id.ToString(CultureInfo.InvariantCulture);
                                flight.registr = flight.fltno;
                            }
                        }
                        catch
                        {
                            flight.fltno = flight.Id.ToString(CultureInfo.InvariantCulture);
                            flight.registr = flight.fltno;
                        }

                        try
                        {
                            // Geometric altitude in feet is preferred, barometric is the fallback,
                            // both converted to metres: 35,000 ft × 0.3048 = 10,668 m. If neither
                            // reads as a number, altitude is 0, which passes the later test only
                            // when minAlt is 0 or less.
                            flight.altitude = (double)(fieldData.alt_geom) * 0.3048;
                        }
                        catch
                        {
                            try
                            {
                                flight.altitude = (double)(fieldData.alt_baro) * 0.3048;
                            }
                            catch
                            {
                                flight.altitude = 0;
                            }
                        }

                        try
                        {
                            // Rates in feet per minute become metres per second: 1,000 ft/min ×
                            // 0.00508 = 5.08 m/s; the geometric rate comes first, the barometric
                            // rate next, and 0 otherwise.
                            flight.vertsp = (double)(fieldData.geom_rate) * 0.00508;
                        }
                        catch
                        {
                            try
                            {
                                flight.vertsp = (double)(fieldData.baro_rate) * 0.00508;
                            }
                            catch
                            {
                                flight.vertsp = 0;
                            }
                        }

                        try
                        {
                            // A missing t casts to a null string without throwing, so airtype can
                            // be null rather than "Unknown".
                            flight.airtype = ((string)(fieldData.t));
                        }
                        catch
                        {
                            flight.airtype = "Unknown";
                        }

                        // Route and ground state are not read from this record; fixed placeholders
                        // fill them.
                        flight.depart = "***";
                        flight.destin = "***";

                        try
                        {
                            flight.squawk = ((string)(fieldData.squawk));
                        }
                        catch
                        {
                            flight.squawk = "***";
                        }

                        flight.ongnd = "***";
                        flight.local = false;
                        flight.RCS = 1;

                        // finally, if all prior tests are passed, add to list.
                        if (getIt & getItLon)
                        {
                            // Adds only aircraft inside the box that move at 0.01 m/s or more and
                            // are at or above minAlt in metres; for example 231.5 m/s at 10,668 m
                            // with minAlt 300 is added.
                            if (getItLon & flight.speed >= 0.01 && flight.altitude >= Properties.Settings.Default.minAlt)
                            {
                                combo.Add(flight);
                                forIndex++;
                            }
                        }
                    }

                    Console.WriteLine("DOWNLOAD PLANE COUNT IS {0}", jsonADSBExchData.ac.Length);

                    Console.WriteLine("Finished deserializing jsonTestObject");
                    Console.WriteLine("forIndex is {0}", forIndex);

                    Console.WriteLine("DemoStuff finished: ADSB COUNT IS {0} at {1}", combo.Count, DateTime.UtcNow.ToString());
                    return;
                }
            }
            else if (useinternet & Properties.Settings.Default.server == "OpenSky")
            {
                // Its return value is not used; the shared urlContents it sets is what gets parsed
                // next.
                getOpenSkyData();

                double lat, lng;
                bool getIt = false;
                bool getItLon = false;
                // lon and lats are text only for the rejection log; they are not reset per
                // aircraft, so they show the last in-range value seen, or these starting values.
                string lon = "-179.0";
                string lats = "89.0";

                JsonURLData jsonOpenSkyData = JsonConvert.DeserializeObject<JsonURLData>(urlContents);

                // OpenSky time is Unix seconds. Both branches share urlDataTime and urlDataSize,
                // and the stored text differs in form between them, so the first reply after
                // switching server counts as new.
                long modtime = jsonOpenSkyData.time;

                bool doSomething = false;

                if (modtime.ToString() != Properties.Settings.Default.urlDataTime ||
                    Properties.Settings.Default.urlDataSize != urlContents.Length)
                {
                    doSomething = true;
                }

                Properties.Settings.Default.urlDataTime = modtime.ToString();
                Properties.Settings.Default.urlDataSize = urlContents.Length;
                Properties.Settings.Default.Save();

                if (doSomething == true)
                {
                    // *********************************
                    // Write file for repetitive testing
                    // *********************************
                    if (Properties.Settings.Default.rawPlanes)
                        writeURLData(urlContents);

                    // A reply without a "states" array (null when no aircraft are in the box) has none.
                    jsonOpenSkyData.states = jsonOpenSkyData.states ?? new object[0];
                    Console.WriteLine("DemoStuff Length of states is {0}", jsonOpenSkyData.states.Length);

                    if (jsonOpenSkyData.states.Length != 0)
                        Global.noPlanesEver = false;

                    foreach (var state in jsonOpenSkyData.states)
                    {
                        getIt = false;
                        getItLon = false;

                        States states = new States();
                        // Each state deserialized into object[] stays a JArray; indexes follow the
                        // States property order.
                        JArray stateData = (JArray)state;
                        FlightRadarData flight = new FlightRadarData();

                        // (string)states[0] is the icao24 value
                        try
                        {
                            // An index past the end of a short array throws and takes the catch,
                            // giving a fixed placeholder id.
                            states.icao24 = ((string)(stateData[0]));
                        }
                        catch
                        {
                            states.icao24 = "aaaaaa";
                        }

                        // (string)states[1] is the callsign value
                        try
                        {
                            // ?? turns a JSON null callsign into "", so callsign is never null
                            // when it is uppercased below.
                            states.callsign = ((string)(stateData[1])) ?? "";
                        }
                        catch
                        {
                            states.callsign = "";
                        }

                        // (string)states[2] is the origin_country value
                        try
                        {
                            states.origin_country = ((string)(stateData[2]));
                        }
                        catch
                        {
                            states.origin_country = "***";
                        }

                        // (long)states[3] is the time_position value
                        try
                        {
                            // A JSON null cannot be cast to long, so a missing position time falls
                            // back to the reply time.
                            states.time_position = ((long)(stateData[3]));
                        }
                        catch
                        {
                            states.time_position = modtime;
                        }

                        // (long)states[4] is the last_contact value

                        // (double)states[5] is the longitude value
                        try
                        {
                            // Missing coordinates become longitude -179 and latitude 89; such an
                            // aircraft is kept only if the configured box reaches that corner.
                            states.longitude = (double)(stateData[5]);
                        }
                        catch
                        {
                            states.longitude = -179;
                        }

                        // (double)states[6] is the latitude value
                        try
                        {
                            states.latitude = (double)(stateData[6]);
                        }
                        catch
                        {
                            states.latitude = 89;
                        }

                        // (double)states[7] is the baro_altitude value
                        try
                        {
                            states.baro_altitude = (double)(stateData[7]);
                        }
                        catch
                        {
                            states.baro_altitude = 0;
                        }

                        // (bool)states[8] is the on_ground value
                        try
                        {
                            states.on_ground = ((bool)(stateData[8]));
                        }
                        catch
                        {
                            states.on_ground = false;
                        }

                        // (double)states[9] is the velocity value
                        try
                        {
                            states.velocity = (double)(stateData[9]);
                        }
                        catch
                        {
                            states.velocity = 0;
                        }

                        // (double)states[10] is the true_track value
                        try
                        {
                            states.true_track = (double)(stateData[10]);
                        }
                        catch
                        {
                            states.true_track = 0;
                        }

                        // (double)states[11] is the vertical_rate value
                        try
                        {
                            states.vertical_rate = (double)(stateData[11]);
                        }
                        catch
                        {
                            states.vertical_rate = 0;
                        }

                        // int[] states[12] is the sensors value

                        // (string)states[14] is the squawk value
                        try
                        {
                            states.squawk = ((string)(stateData[14]));
                        }
                        catch
                        {
                            states.squawk = "***";
                        }

                        // (bool)states[15] is the spi value

                        // (int)states[16] is the position_source value

                        // (double)states[13] is the geo_altitude value
                        try
                        {
                            // When the geometric altitude is null, the barometric value already
                            // read above, or 0, stands in.
                            states.geo_altitude = ((double)(stateData[13]));
                        }
                        catch
                        {
                            states.geo_altitude = states.baro_altitude;
                        }

                        // Parsed as base 16 as in the other branch; Convert accepts lower-case
                        // hex, and only the stored hex text is uppercased.
                        flight.Id = Convert.ToInt32(states.icao24, 16);
                        flight.hex = states.icao24.ToUpper();

                        // A null or missing callsign is "" here.
                        string callsign = states.callsign.ToUpper();
                        flight.registr = callsign;
                        flight.fltno = callsign;

                        // OpenSky altitude is used as it arrives, with no feet-to-metre
                        // conversion, unlike the ADSBExchange branch; speed, rate and track below
                        // are also copied unconverted.
                        flight.altitude = states.geo_altitude;

                        lat = states.latitude;

                        if (lat >= minlat & lat <= maxlat)
                        {
                            lats = Convert.ToString(lat);
                            getIt = true;
                        }

                        lng = states.longitude;

                        if (lng >= minlon & lng <= maxlon)
                        {
                            lon = Convert.ToString(lng);
                            getItLon = true;
                        }

                        // Unlike the ADSBExchange branch, point stays unset when the aircraft is
                        // outside the box.
                        if (getIt & getItLon)
                        {
                            flight.point = new PointLatLng(lat, lng);
                        }

                        flight.fltime = states.time_position.ToString();
                        flight.speed = states.velocity;
                        flight.vertsp = states.vertical_rate;
                        flight.bearing = states.true_track;
                        flight.airtype = "Unknown";
                        // Apostrophes in the country name become spaces; the origin country is
                        // stored in the depart field.
                        flight.depart = states.origin_country.Replace('\'', ' ');
                        flight.destin = "***";
                        flight.squawk = states.squawk;
                        flight.ongnd = states.on_ground.ToString();
                        // A missing callsign arrives here as "", since callsign was never null;
                        // that and the all-zero text are replaced by the decimal Id.
                        if (flight.fltno == "" || flight.fltno == "00000000" || flight.fltno == String.Empty || flight.fltno == null)
                        {
                            flight.fltno = flight.Id.ToString(CultureInfo.InvariantCulture);
                            flight.registr = flight.fltno;
                        }

                        flight.name = flight.Id.ToString(CultureInfo.InvariantCulture);
                        flight.local = false;
                        flight.RCS = 1;

                        // Same tests as the ADSBExchange branch; rejected aircraft are logged with
                        // the lats and lon text described above.
                        if (getIt && getItLon && flight.speed >= 0.01 && flight.altitude >= Properties.Settings.Default.minAlt)
                        {
                            combo.Add(flight);
                        }
                        else
                        {
                            Console.WriteLine("plane {0} not added to list lat {1} lng {2} speed {3} altitude {4}", flight.registr, lats, lon, flight.speed, flight.altitude);
                        }
                    }

                    Console.WriteLine("DemoStuff finished: ADSB COUNT IS {0} at {1}", combo.Count, DateTime.UtcNow.ToString());
                    return;
                }
            }
            else if (Properties.Settings.Default.UsePlanePlotter)
            {
                // Reached when useinternet is false or the server names neither feed, and
                // UsePlanePlotter is on; it neither compares against saved reply data nor updates
                // it.
                PPLib.PlanePlotterInterface PlanePlotter;
                PlanePlotter = new PPLib.PlanePlotterInterface();

                // A null PPObject skips all reading, so combo stays empty.
                if (PlanePlotter.PPObject != null)
                {
                    DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    DateTime date2 = DateTime.Parse(PlanePlotter.LastRefreshTime());
                    TimeSpan diff = date2.Subtract(date1);

                    // modtime is the last refresh time as seconds since the Unix epoch, fractional
                    // seconds kept in the double.
                    double modtime = diff.TotalSeconds;

                    // Builds text in the OpenSky reply layout, one 17-element array per plane,
                    // which writeURLData can append to the file.
                    urlContents = "{\"time\":" + modtime.ToString() + ",\"states\":[";

                    // Separators for the hand-built JSON: bigstart closes one quoted value and
                    // opens the next, mediumstart closes a quoted value before a bare one, and
                    // littlestart separates bare values.
                    string bigstart = "\",\"";
                    string mediumstart = "\",";
                    string littlestart = ",";

                    float lat, longit;
                    bool getIt = false;
                    bool getItLon = false;
                    for (int i = 0; i < PlanePlotter.GetPlaneCount(); i++)
                    {
                        getIt = false;
                        getItLon = false;

                        // Record fields are separated by semicolons; the code reads index 0 hex, 1
                        // registration, 2 flight number, 3 and 4 latitude and longitude, 5
                        // altitude in feet, 6 heading, 7 knots, 8 a yyyy-MM-dd HH:mm:ss time, 14
                        // type, 15 departure and 16 squawk.
                        string[] pieces = ((string)PlanePlotter.GetPlaneData(i, 20)).Split(new[] { ';' });
                        FlightRadarData flight = new FlightRadarData();
                        flight.Id = Convert.ToInt32(pieces[0], 16);
                        flight.hex = pieces[0].ToUpper().Trim();
                        flight.registr = pieces[1].ToUpper().Trim();
                        flight.fltno = pieces[2].ToUpper().Trim();

                        // The record's numbers are written with a decimal point, read so in any locale.
                        lat = float.Parse(pieces[3], CultureInfo.InvariantCulture);

                        if (lat >= minlat & lat <= maxlat)
                        {
                            getIt = true;
                        }

                        longit = float.Parse(pieces[4], CultureInfo.InvariantCulture);

                        if (longit >= minlon & longit <= maxlon)
                        {
                            getItLon = true;
                        }

                        if (getIt & getItLon)
                        {
                            flight.point = new PointLatLng(lat, longit);
                        }

                        // Feet to metres at 0.3048 per foot.
                        flight.altitude = float.Parse(pieces[5], CultureInfo.InvariantCulture) * (0.3048);
                        double heading = float.Parse(pieces[6], CultureInfo.InvariantCulture);
                        // Heading is rounded to whole degrees: 271.6 becomes 272, and Math.Round
                        // takes a value like 270.5 to the even 270.
                        flight.bearing = (int)Math.Round(heading);
                        double knots = float.Parse(pieces[7], CultureInfo.InvariantCulture);
                        // Knots to metres per second; the raw knots value, not the converted
                        // speed, drives the add test below.
                        flight.speed = knots * (0.51444);
                        diff = DateTime.ParseExact(pieces[8], "yyyy-MM-dd HH:mm:ss",
                                               CultureInfo.InvariantCulture, DateTimeStyles.None).Subtract(date1);
                        // Seconds since the epoch for the record's time, truncated to a whole
                        // number by the ulong cast.
                        ulong dseconds = (ulong)diff.TotalSeconds;

                        flight.fltime = dseconds.ToString();

                        string atype = pieces[14].ToUpper().Trim();
                        // "B738" is kept; "A-3" fails the pattern and "" or "C" is too short, and
                        // each of these becomes "Unknown".
                        if (rgx.IsMatch(atype) == false || (atype.Length < 2)) { atype = "Unknown"; }
                        flight.airtype = atype;
                        flight.depart = pieces[15].Trim();
                        flight.squawk = pieces[16].Trim();

                        double vs = (float)PlanePlotter.GetPlaneData(i, 21); // m/sec
                        flight.vertsp = vs * (0.00508);

                        flight.local = false;
                        flight.RCS = 1;
                        // Unlike the network branches there is no minAlt test; a plane needs only
                        // to be inside the box and have positive knots.
                        if (getIt && getItLon && knots > 0)
                        {
                            combo.Add(flight); // add to list
                        }

                        // Every plane is written into the JSON text, including ones not added to
                        // combo.
                        string tmpStr = "[\"" + flight.hex + bigstart + flight.fltno + bigstart + flight.depart + mediumstart
                                        + flight.fltime + littlestart + modtime + littlestart + longit
                                        + littlestart + lat + littlestart + flight.altitude + littlestart + "false," + flight.speed
                                        + littlestart + flight.bearing + littlestart + flight.vertsp + littlestart + "null, null,\""
                                        + flight.squawk + mediumstart + "false,0],";

                        urlContents += tmpStr;
                    }


                    // Removes the comma after the last array; with no planes the text ends in '[',
                    // nothing is trimmed, and the result has an empty states array.
                    urlContents = urlContents.TrimEnd(',');
                    urlContents += "]}";

                    if (Properties.Settings.Default.rawPlanes)
                        writeURLData(urlContents);

                    Console.WriteLine("urlContents is " + urlContents);
                }

                Console.WriteLine("PlanePlotter ADSB COUNT IS {0}", combo.Count);
            }
        }

        /// <summary>
        /// Shared buffer for the latest raw reply: the fetch helpers write it and
        /// GetFlightRadarData reads it, so each fetch has to finish before parsing, and all calls
        /// share one value.
        /// </summary>
        private static string urlContents;

        /// <summary>
        /// Sends a GET with map position and zoom in a Cookie header; the sid argument decides
        /// whether a session id or the body comes back.
        /// </summary>
        private static string GetFlightRadarContentUsingHttp(string url, PointLatLng p, int zoom, string sid)
        {
            string ret = string.Empty;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = GMapProvider.UserAgent;
            request.Timeout = GMapProvider.TimeoutMs;
            // The read/write timeout is six times the connect timeout; for example 10,000 ms gives
            // 60,000 ms.
            request.ReadWriteTimeout = GMapProvider.TimeoutMs * 6;
            request.Accept = "*/*";
            request.Referer = "http://www.flightradar24.com/";
            request.KeepAlive = true;
            // Coordinates are formatted with the invariant culture, so 52.5 is sent as
            // map_lat=52.5 even in a comma-decimal locale; the PHPSESSID pair is included only
            // when sid is non-empty.
            request.Headers.Add("Cookie", string.Format(CultureInfo.InvariantCulture, @"map_lat={0}; map_lon={1}; map_zoom={2}; " + (!string.IsNullOrEmpty(sid) ? "PHPSESSID=" + sid + ";" : string.Empty) + "__utma=109878426.303091014.1316587318.1316587318.1316587318.1; __utmb=109878426.2.10.1316587318; __utmz=109878426.1316587318.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none)", p.Lat, p.Lng, zoom));
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                // Without a session id, the method returns the PHPSESSID value taken from
                // Set-Cookie, or empty. With one, it returns the response body.
                if (string.IsNullOrEmpty(sid))
                {
                    string cookies = response.Headers["Set-Cookie"];
                    if (cookies != null && cookies.Contains("PHPSESSID"))
                    {
                        // Takes the text after the first '=' up to the next ';', so
                        // "PHPSESSID=abc123; path=/" gives "abc123".
                        ret = cookies.Split('=')[1].Split(';')[0];
                    }
                }

                Stream stm = response.GetResponseStream();

                using (StreamReader reader = new StreamReader(stm, Encoding.UTF8))
                {
                    string html = reader.ReadToEnd();
                    if (!string.IsNullOrEmpty(sid))
                    {
                        ret = html;
                    }
                }
                response.Close();
            }
            return ret;
        }

        private static string getOpenSkyData()
        {
            // The box is widened to whole degrees: minlat 51.3 becomes 51, maxlat 52.7 becomes 53,
            // and minlon -0.6 becomes -1, so the reply can hold aircraft that GetFlightRadarData
            // then drops.
            string clientString = Properties.Settings.Default.openSkyUrl + "?time=0&lamin=" + Convert.ToString(Math.Floor(minlat))
                                                                                             + "&lomin=" + Convert.ToString(Math.Floor(minlon))
                                                                                             + "&lamax=" + Convert.ToString(Math.Ceiling(maxlat))
                                                                                             + "&lomax=" + Convert.ToString(Math.Ceiling(maxlon));

            // Allow TLS 1.0 to 1.2 for the https connection
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // With openSkyMember set, credentials go both into a CredentialCache for Basic and
            // directly into an Authorization header, so the first request carries them without
            // waiting for a challenge.
            if (Properties.Settings.Default.openSkyMember)
            {
                // Construct WebRequest to ensure authorization code is enclosed in Header of the Request
                WebRequest requestObj = WebRequest.Create(clientString);
                // The header value is Base64 of the ASCII bytes of userName:passWord;
                // ASCIIEncoding turns any non-ASCII character into '?'.
                string authorizationString = Properties.Settings.Default.userName + ":" + Properties.Settings.Default.passWord;
                CredentialCache wrCache = new CredentialCache();
                wrCache.Add(new Uri(clientString), "Basic", new NetworkCredential(Properties.Settings.Default.userName, Properties.Settings.Default.passWord));
                requestObj.Credentials = wrCache;
                requestObj.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(authorizationString)));

                using (WebResponse responseObj = requestObj.GetResponse())
                using (StreamReader readerObj = new StreamReader(responseObj.GetResponseStream(), Encoding.UTF8))
                {
                    // The body is stored in the shared urlContents and also returned; a
                    // non-success status makes GetResponse throw, which leaves urlContents as it
                    // was.
                    urlContents = readerObj.ReadToEnd();
                }
            }
            else
            {
                // Construct WebRequest without use of Authorization
                WebRequest requestObj = WebRequest.Create(clientString);

                using (WebResponse responseObj = requestObj.GetResponse())
                using (StreamReader readerObj = new StreamReader(responseObj.GetResponseStream(), Encoding.UTF8))
                {
                    urlContents = readerObj.ReadToEnd();
                }
            }
            return urlContents;
        }

        private static string getADSBExchData()
        {
            // The URL carries the map centre with up to five decimals in invariant format, so
            // latitude 51.4700123 is sent as "51.47001".
            string clientString = 
                Properties.Settings.Default.adsbExchUrl + "/lat/" + 
                Properties.Settings.Default.mapcenterLat.ToString("0.#####", CultureInfo.InvariantCulture) + 
                "/lon/" + 
                Properties.Settings.Default.mapcenterLng.ToString("0.#####", CultureInfo.InvariantCulture) + "/";

            var client = new RestClient(clientString);

            Console.WriteLine("clientString is {0}", clientString);

            var request = new RestRequest();
            
            // The API key comes from settings and goes in a request header.
            request.AddHeader("X-RapidAPI-Key", Properties.Settings.Default.ADSBExchKey);
            request.AddHeader("X-RapidAPI-Host", "adsb-proxy.example");

            // Execute does not throw on an HTTP error status; the status is only logged, and
            // whatever body arrives, possibly an error message, becomes urlContents.
            var response = client.Execute(request);
            Console.WriteLine("ADSBExch request status is {0}", response.StatusCode);

            urlContents = response.Content;
            
            return urlContents;
        }

        /// <summary>
        /// Writes downloaded URL data to file
        /// </summary>
        private static async Task writeURLData(string URLstuff)
        {
            // An empty reply is not written. The method has no await, so it runs to completion
            // before the call returns. Each call appends one line to a file named by joining
            // userFilePath and TextFileName directly, so userFilePath must end with a separator.
            if (URLstuff.Length > 0)
            {
                // With append set to true, StreamWriter creates the file if it is absent and
                // otherwise writes at its end.
                using (TextWriter writer = new StreamWriter(Properties.Settings.Default.userFilePath + Properties.Settings.Default.TextFileName, true))
                {
                    writer.WriteLine(URLstuff);
                }
            }
        }
    }
}

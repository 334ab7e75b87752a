// Stand-in for the online flight data services that Stuff.GetFlightRadarData calls: OpenSky's
// /api/states/all and the ADS-B Exchange proxy's /lat/{lat}/lon/{lon}/. An HttpListener on 127.0.0.1
// answers both from a traffic file, each aircraft dead-reckoned to the moment of the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace StandIn
{
    public static class FlightServer
    {
        // The ADS-B Exchange proxy answers the aircraft around a point; this stand-in keeps those
        // within 250 nautical miles (463 km) of it.
        private const double ProxyRadiusNm = 250.0;
        private const double EarthRadiusNm = 3440.065;
        private const double FeetToMetres = 0.3048;
        private const double KnotsToMetresPerSecond = 0.514444;
        private const double FeetPerMinuteToMetresPerSecond = 0.00508;

        private static readonly Regex ProxyPath = new Regex(@"^/lat/([^/]+)/lon/([^/]+)/?$");
        private static Traffic traffic;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: FlightServer.exe <traffic.json> [port]");
                return 1;
            }
            int port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 8099;
            traffic = new Traffic(args[0]);

            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("FlightServer listening on {0} ({0}api/states/all, {0}lat/<lat>/lon/<lon>/)", prefix);

            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("request {0} failed: {1}", context.Request.Url, e.Message);
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath;
            int status = 404;
            string body = "Not found";
            Match proxy = ProxyPath.Match(path);

            if (request.HttpMethod == "GET" && path.TrimEnd('/') == "/api/states/all")
            {
                if (Bound(request, "lamin", -90, out double lamin) && Bound(request, "lomin", -180, out double lomin) &&
                    Bound(request, "lamax", 90, out double lamax) && Bound(request, "lomax", 180, out double lomax))
                    (status, body) = (200, OpenSky(DateTime.UtcNow, lamin, lomin, lamax, lomax));
                else
                    (status, body) = (400, "Bad query");
            }
            else if (request.HttpMethod == "GET" && proxy.Success)
            {
                if (TryNumber(proxy.Groups[1].Value, out double lat) && TryNumber(proxy.Groups[2].Value, out double lon))
                    (status, body) = (200, AdsbExchange(DateTime.UtcNow, lat, lon));
                else
                    (status, body) = (400, "Bad position");
            }

            Console.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.PathAndQuery, status);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // OpenSky: time in Unix seconds, one positional array per aircraft inside the box.
        private static string OpenSky(DateTime now, double lamin, double lomin, double lamax, double lomax)
        {
            // Both time_position and last_contact get this request time, as though every aircraft
            // had just reported, whereas OpenSky gives the time each one was last heard.
            long unix = new DateTimeOffset(now).ToUnixTimeSeconds();
            var states = new List<object[]>();
            foreach (var a in traffic.At(now))
            {
                if (a.lat < lamin || a.lat > lamax || a.lon < lomin || a.lon > lomax)
                    continue;
                // The file holds one altitude, so it fills both baro_altitude and geo_altitude,
                // where OpenSky reports barometric and geometric altitude separately.
                double altitude = a.altitude * FeetToMetres;
                states.Add(new object[]
                {
                    (a.hex ?? "").ToLowerInvariant(), Callsign(a.flight),
                    "Unknown", // origin_country: the traffic file does not hold it
                    unix, unix, a.lon, a.lat, altitude, false,
                    a.speed * KnotsToMetresPerSecond, a.track, a.vertical_rate * FeetPerMinuteToMetresPerSecond,
                    null, altitude, a.squawk, false, 0
                });
            }
            return JsonConvert.SerializeObject(new { time = unix, states });
        }

        // ADS-B Exchange proxy: now in Unix milliseconds, one object per aircraft near the point.
        private static string AdsbExchange(DateTime now, double lat, double lon)
        {
            long unixMs = new DateTimeOffset(now).ToUnixTimeMilliseconds();
            var ac = new List<Dictionary<string, object>>();
            foreach (var a in traffic.At(now))
            {
                if (DistanceNm(lat, lon, a.lat, a.lon) > ProxyRadiusNm)
                    continue;
                // alt_geom repeats alt_baro, geom_rate repeats baro_rate, and seen_pos and seen
                // are 0. Every aircraft therefore looks freshly heard with a single altitude and
                // rate, where the real proxy reports these separately.
                var entry = new Dictionary<string, object>
                {
                    ["hex"] = (a.hex ?? "").ToLowerInvariant(),
                    ["type"] = "adsb_icao",
                    ["flight"] = Callsign(a.flight),
                    ["r"] = "", // registration: the traffic file does not hold it
                    ["alt_baro"] = (long)Math.Round(a.altitude),
                    ["alt_geom"] = (long)Math.Round(a.altitude),
                    ["gs"] = a.speed,
                    ["track"] = a.track,
                    ["baro_rate"] = (long)Math.Round(a.vertical_rate),
                    ["geom_rate"] = (long)Math.Round(a.vertical_rate),
                    ["lat"] = a.lat,
                    ["lon"] = a.lon,
                    ["seen_pos"] = 0.0,
                    ["seen"] = 0.0
                };
                if (a.type != null) entry["t"] = a.type;
                if (a.squawk != null) entry["squawk"] = a.squawk;
                ac.Add(entry);
            }
            return JsonConvert.SerializeObject(new { ac, msg = "No error", now = unixMs, total = ac.Count, ctime = unixMs, ptime = 0 });
        }

        // Callsigns come padded to 8 characters; an aircraft without one gets "".
        private static string Callsign(string flight)
        {
            return string.IsNullOrWhiteSpace(flight) ? "" : flight.Trim().ToUpperInvariant().PadRight(8);
        }

        private static double DistanceNm(double lat1, double lon1, double lat2, double lon2)
        {
            double p1 = lat1 * Math.PI / 180, p2 = lat2 * Math.PI / 180;
            double dp = p2 - p1, dl = (lon2 - lon1) * Math.PI / 180;
            double h = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return 2 * EarthRadiusNm * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        // A missing parameter leaves that side of the box open; one that is not a number fails.
        private static bool Bound(HttpListenerRequest request, string name, double open, out double value)
        {
            string text = request.QueryString[name];
            value = open;
            return string.IsNullOrEmpty(text) || TryNumber(text, out value);
        }

        // The program formats numbers in the current culture, so a decimal comma is accepted as well.
        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}

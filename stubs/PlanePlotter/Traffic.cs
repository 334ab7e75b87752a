// Stand-in support, not part of the program: the traffic file that the PlanePlotter and FlightServer
// stand-ins share. A JSON array of aircraft (altitude in feet, speed in knots, vertical rate in ft/min),
// dead-reckoned from the moment the file is read.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace StandIn
{
    public class TrafficAircraft
    {
        public string hex { get; set; }
        public string flight { get; set; }
        public string type { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public double altitude { get; set; }
        public double speed { get; set; }
        public double track { get; set; }
        public double vertical_rate { get; set; }
        public string squawk { get; set; }
    }

    public class Traffic
    {
        private const double EarthRadiusKm = 6371.0;
        private readonly List<TrafficAircraft> aircraft;
        public readonly DateTime LoadedUtc;

        public Traffic(string path) : this(JsonConvert.DeserializeObject<List<TrafficAircraft>>(File.ReadAllText(path)))
        {
        }

        /// <summary>Aircraft already read from a traffic file (the PlanePlotter stand-in reads the file itself
        /// to keep the aircraft whose lat/lon are null or missing).</summary>
        public Traffic(List<TrafficAircraft> aircraft)
        {
            this.aircraft = aircraft ?? new List<TrafficAircraft>();
            LoadedUtc = DateTime.UtcNow;
        }

        /// <summary>Every aircraft of the file, moved along its track at its speed up to the given time.</summary>
        public List<TrafficAircraft> At(DateTime utc)
        {
            double seconds = (utc - LoadedUtc).TotalSeconds;
            var now = new List<TrafficAircraft>();
            foreach (var a in aircraft)
            {
                double km = a.speed * 1.852 * seconds / 3600.0;
                double d = km / EarthRadiusKm, brg = a.track * Math.PI / 180;
                double lat1 = a.lat * Math.PI / 180, lon1 = a.lon * Math.PI / 180;
                double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
                double lon2 = lon1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
                now.Add(new TrafficAircraft
                {
                    hex = a.hex, flight = a.flight, type = a.type, squawk = a.squawk, speed = a.speed, track = a.track,
                    vertical_rate = a.vertical_rate,
                    lat = lat2 * 180 / Math.PI,
                    lon = ((lon2 * 180 / Math.PI) + 540) % 360 - 180,
                    altitude = a.altitude + a.vertical_rate * seconds / 60.0
                });
            }
            return now;
        }
    }
}

// Stand-in for the GMap.NET map control library (a renderer): the geographic value types, the GPX
// reader, the provider settings the program passes to HttpWebRequest and the overlay collection.
// Written from how this repository's code calls them; no tiles, no network.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace GMap.NET
{
    public delegate void MapZoomChanged();

    public struct PointLatLng
    {
        private double lat, lng;
        private bool notEmpty;

        public PointLatLng(double lat, double lng)
        {
            this.lat = lat;
            this.lng = lng;
            notEmpty = true;
        }

        public double Lat { get => lat; set { lat = value; notEmpty = true; } }
        public double Lng { get => lng; set { lng = value; notEmpty = true; } }
        public bool IsEmpty => !notEmpty;

        public static bool operator ==(PointLatLng a, PointLatLng b) => a.lat == b.lat && a.lng == b.lng;
        public static bool operator !=(PointLatLng a, PointLatLng b) => !(a == b);
        public override bool Equals(object obj) => obj is PointLatLng p && p == this;
        public override int GetHashCode() => lat.GetHashCode() ^ (lng.GetHashCode() * 397);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "{{Lat={0}, Lng={1}}}", lat, lng);
    }

    /// <summary>A lat/lng box: Lat/Lng is the top-left corner (max lat, min lng).</summary>
    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat)
        {
            Lat = lat;
            Lng = lng;
            WidthLng = widthLng;
            HeightLat = heightLat;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }
        public double Top => Lat;
        public double Left => Lng;
        public double Bottom => Lat - HeightLat;
        public double Right => Lng + WidthLng;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture,
            "{{Lat={0}, Lng={1}, WidthLng={2}, HeightLat={3}}}", Lat, Lng, WidthLng, HeightLat);
    }

    // The GPX 1.1 parts the program reads.
    public class gpxType
    {
        public trkType[] trk;
        public wptType[] wpt;
    }

    public class trkType
    {
        public string name;
        public trksegType[] trkseg;
    }

    public class trksegType
    {
        public wptType[] trkpt;
    }

    public class wptType
    {
        public decimal lat;
        public decimal lon;
        public string name;
    }

    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        private GMaps() { }

        /// <summary>Reads GPX text (elements matched by local name); null when it is not GPX.</summary>
        public gpxType DeserializeGPX(string objectXml)
        {
            try
            {
                var root = XDocument.Parse(objectXml).Root;
                if (root == null || root.Name.LocalName != "gpx") return null;
                return new gpxType
                {
                    wpt = Kids(root, "wpt").Select(Point).ToArray(),
                    trk = Kids(root, "trk").Select(t => new trkType
                    {
                        name = Text(t, "name"),
                        trkseg = Kids(t, "trkseg")
                            .Select(s => new trksegType { trkpt = Kids(s, "trkpt").Select(Point).ToArray() })
                            .ToArray()
                    }).ToArray()
                };
            }
            catch (Exception e)
            {
                Console.WriteLine("GPX read failed: " + e.Message);
                return null;
            }
        }

        private static IEnumerable<XElement> Kids(XElement e, string name) =>
            e.Elements().Where(x => x.Name.LocalName == name);

        private static string Text(XElement e, string name) => Kids(e, name).FirstOrDefault()?.Value;

        /// <summary>
        /// Only lat, lon and name are filled, while the library's wptType also carries the other
        /// GPX point fields, such as elevation and time. A point without a lat or lon attribute
        /// makes decimal.Parse throw, and the catch above then returns null for the whole file.
        /// </summary>
        private static wptType Point(XElement e) => new wptType
        {
            lat = decimal.Parse((string)e.Attribute("lat"), NumberStyles.Float, CultureInfo.InvariantCulture),
            lon = decimal.Parse((string)e.Attribute("lon"), NumberStyles.Float, CultureInfo.InvariantCulture),
            name = Text(e, "name")
        };
    }
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public static string UserAgent = "Mozilla/5.0";
        public static int TimeoutMs = 10000;
    }
}

namespace GMap.NET.ObjectModel
{
    /// <summary>An ObservableCollection that tells its owner about every item put in or taken out.</summary>
    public class MapCollection<T> : ObservableCollection<T>
    {
        internal Action<T, bool> Attach; // (item, true = added / false = removed)
        internal Action Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attach?.Invoke(item, true);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            T old = this[index];
            base.RemoveItem(index);
            Attach?.Invoke(old, false);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            Attach?.Invoke(old, false);
            Attach?.Invoke(item, true);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            var old = this.ToList();
            base.ClearItems();
            foreach (var item in old) Attach?.Invoke(item, false);
            Changed?.Invoke();
        }
    }
}

using GMap.NET;

namespace PPLib.GeoElevation.Model
{
    /// <summary>
    /// One sample of a terrain profile: the point, its distance along the path in km and the
    /// ground altitude there in m (filled in by the SRTM3 lookup).
    /// </summary>
    public class AltitudeProfile
    {
        public PointLatLng Pathpoint { get; set; }
        public double Distance { get; set; }
        public double Altitude { get; set; }

        public AltitudeProfile(PointLatLng pathpoint, double distance, double altitude)
        {
            Pathpoint = pathpoint;
            Distance = distance;
            Altitude = altitude;
        }
    }
}

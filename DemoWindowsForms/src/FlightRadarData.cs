using GMap.NET;

namespace Demo.WindowsForms
{
    /// <summary>
    /// One aircraft as a download or a recording gives it: speed in m/s, altitude in m, vertical
    /// speed in m/s, fltime in Unix seconds (yyyyMMddHHmmss when read back from a recording).
    /// </summary>
    public class FlightRadarData
    {
        public int Id;
        public string name;
        public string hex;
        public PointLatLng point;
        public double speed;
        public double bearing;
        public string fltime;
        public string registr;
        public string fltno;
        public double altitude;
        public double vertsp;
        public string airtype;
        public string depart;
        public string destin;
        public string squawk;
        public string ongnd;
        public bool local;
        public double RCS;
    }
}

// Example of PPLib: lists the aircraft PlanePlotter tracks, designates the first one and reads it back by
// name. Without COM (Mono) it talks to the PlanePlotter stand-in, which reads the traffic file named by
// PLANEPLOTTER_TRAFFIC:  PLANEPLOTTER_TRAFFIC=traffic.json mono PPLibExample.exe
using System;
using PPLib;

namespace PPLibExample
{
    internal static class Program
    {
        private static void Main()
        {
            var pp = new PlanePlotterInterface();
            Console.WriteLine("Home {0} {1}, map {2}..{3} / {4}..{5}", pp.GetHomeLat(), pp.GetHomeLon(),
                pp.GetMinLat(), pp.GetMaxLat(), pp.GetMinLon(), pp.GetMaxLon());

            PlanePlotterData[] planes = pp.ReadAllPlaneData();
            Console.WriteLine("{0} planes ({1} on screen, {2} without position)", planes.Length, pp.GetPlaneCount(), pp.GetNoPosPlaneCount());
            foreach (PlanePlotterData p in planes) Print(p);
            if (planes.Length == 0) return;

            pp.SetDesigByHex(planes[0].Hex);
            Console.WriteLine("Designated (index {0}):", pp.GetDesigIndex());
            Print(pp.ReadDesigPlaneData());

            Console.WriteLine("By name {0}:", planes[planes.Length - 1].Hex);
            Print(pp.ReadPlaneDataByName(planes[planes.Length - 1].Hex));
        }

        private static void Print(PlanePlotterData p)
        {
            Console.WriteLine("  {0,-6} {1,-8} {2,-5} lat {3,9:F4} lon {4,10:F4} alt {5,6} ft  {6,4} kt  hdg {7,3}  az {8,6:F1} el {9,6:F2}  {10,7:F1} km  sq {11}",
                p.Hex, p.Flight, p.Aircraft, p.Lat, p.Lon, p.Alt, p.Speed, p.Heading, p.Azimuth, p.Elevation, p.RangeFromHome, p.Squak);
        }
    }
}

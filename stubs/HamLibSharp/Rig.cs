// Stand-in for the HamLibSharp radio rig control library (a device: a plain stand-in).
// A Rig remembers the frequency it was last set to and reports it back.
namespace HamLibSharp
{
    public class Rig
    {
        // A plain default until the first SetFrequency: 144 MHz, the start of the 2 m band.
        private double frequency = 144000000;
        private readonly object sync = new object();

        // vfo selects the VFO; the program always uses the same one (1 << 29), so one value is kept.
        public double GetFrequency(int vfo)
        {
            lock (sync) return frequency;
        }

        public void SetFrequency(double freq, int vfo)
        {
            lock (sync) frequency = freq;
        }
    }
}

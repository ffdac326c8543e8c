/*
 * A time split into whole kiloseconds, seconds, milliseconds, microseconds and nanoseconds, the
 * form in which goto times travel to the simulator library. U96.GetEngineeringUnits fills it; each
 * part below kiloseconds lies in 0..999.
 */
namespace BrateRen
{
    public class Engineering_Units
    {
        public int KS { get; set; }
        public int SEC { get; set; }
        public int MS { get; set; }
        public int US { get; set; }
        public int NS { get; set; }

        public Engineering_Units()
        {
        }

        public Engineering_Units(int ks, int sec, int ms, int us, int ns)
        {
            KS = ks;
            SEC = sec;
            MS = ms;
            US = us;
            NS = ns;
        }

        public double ReadKilo() { return KS; }
        public double ReadUnits() { return SEC; }
        public double ReadMilli() { return MS; }
        public double ReadMicro() { return US; }
        public double ReadNano() { return NS; }
    }
}

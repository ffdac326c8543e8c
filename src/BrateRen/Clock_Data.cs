/*
 * A simulation time that also knows the length of one clock tick of a target, so it can be set
 * and shown in ticks. The time itself is the U96 femtosecond count it inherits.
 */
namespace BrateRen
{
    public class Clock_Data : U96
    {
        private uint _femtoSecondsPerClockTick;

        public Clock_Data()
        {
        }

        public Clock_Data(uint femtoSecondsPerClockTick)
        {
            _femtoSecondsPerClockTick = femtoSecondsPerClockTick;
        }

        internal uint FemtoSecondsPerClockTick
        {
            get { return _femtoSecondsPerClockTick; }
        }

        public void SetFemtoSecondsPerClockTick(uint femtoSecondsPerClockTick)
        {
            _femtoSecondsPerClockTick = femtoSecondsPerClockTick;
        }

        /// <summary>
        /// Sets the time to a 64-bit tick count, given as its high and low words, times the tick
        /// length.
        /// </summary>
        public void WriteClockTicks(uint ticksHigh, uint ticksLow)
        {
            U96 time = new U96(0, ticksHigh, ticksLow) * _femtoSecondsPerClockTick;
            SetUnitsTo(time.Most, time.Middle, time.Least);
        }
    }
}

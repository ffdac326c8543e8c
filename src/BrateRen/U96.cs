/*
 * A simulation time: an unsigned 96-bit count of femtoseconds kept in three 32-bit words, most
 * significant first, as the simulator library passes it. Arithmetic carries and borrows across
 * the words and saturates: a sum or product too large for 96 bits gives the all-ones maximum, which
 * IsOverflow reports and which SetToMax uses to mean "no time", and a difference below zero gives
 * zero. Times compare by value, so == and != compare the count, and either side may be null.
 */
using System;
using System.Text;
using DevTool;

namespace BrateRen
{
    public class U96
    {
        public uint _most;
        public uint _middle;
        public uint _least;

        private const double TWO_POW_32 = 4294967296.0;
        private const double TWO_POW_64 = TWO_POW_32 * TWO_POW_32;
        private const double TWO_POW_96 = TWO_POW_64 * TWO_POW_32;

        public U96()
        {
        }

        public U96(uint most, uint middle, uint least)
        {
            SetUnitsTo(most, middle, least);
        }

        public U96(U96 other)
        {
            if (other != null)
                SetUnitsTo(other._most, other._middle, other._least);
        }

        public uint Most { get { return _most; } }
        public uint Middle { get { return _middle; } }
        public uint Least { get { return _least; } }

        public uint GetMost() { return _most; }
        public uint GetMiddle() { return _middle; }
        public uint GetLeast() { return _least; }

        public void SetUnitsTo(uint most, uint middle, uint least)
        {
            _most = most;
            _middle = middle;
            _least = least;
        }

        public void ResetU96()
        {
            SetUnitsTo(0, 0, 0);
        }

        public void SetToMax()
        {
            SetUnitsTo(uint.MaxValue, uint.MaxValue, uint.MaxValue);
        }

        /// <summary>
        /// True at the all-ones maximum, which SetToMax sets and saturating arithmetic reaches.
        /// </summary>
        public bool IsOverflow()
        {
            return _most == uint.MaxValue && _middle == uint.MaxValue && _least == uint.MaxValue;
        }

        public bool IsMaxUnits
        {
            get { return IsOverflow(); }
        }

        public void CopyDataTo(U96 destination)
        {
            destination.SetUnitsTo(_most, _middle, _least);
        }

        //=====================================================================================
        // Femtoseconds as floating point. A double holds 53 bits, so large times are rounded.
        //=====================================================================================

        public double ReadUnits()
        {
            return _most * TWO_POW_64 + _middle * TWO_POW_32 + _least;
        }

        /// <summary>
        /// Sets the time to femtoSeconds, rounded down; below zero gives 0 and beyond 96 bits the
        /// maximum.
        /// </summary>
        public void WriteUnits(double femtoSeconds)
        {
            if (double.IsNaN(femtoSeconds) || femtoSeconds < 1.0)
            {
                ResetU96();
                return;
            }
            if (femtoSeconds >= TWO_POW_96)
            {
                SetToMax();
                return;
            }
            double rest = Math.Floor(femtoSeconds);
            uint most = (uint)Math.Floor(rest / TWO_POW_64);
            rest -= most * TWO_POW_64;
            uint middle = (uint)Math.Floor(rest / TWO_POW_32);
            rest -= middle * TWO_POW_32;
            SetUnitsTo(most, middle, (uint)rest);
        }

        public void WriteFemtoSeconds(double femtoSeconds)
        {
            WriteUnits(femtoSeconds);
        }

        public void WriteMicroSeconds(double microSeconds)
        {
            WriteUnits(microSeconds * 1.0e9);
        }

        /// <summary>
        /// This time as a fraction of denominator.
        /// </summary>
        public double GetRatio(ref U96 denominator)
        {
            return ReadUnits() / denominator.ReadUnits();
        }

        /// <summary>
        /// The given fraction of this time.
        /// </summary>
        public U96 GetRatio(double ratio)
        {
            U96 ret = new U96();
            ret.WriteUnits(ReadUnits() * ratio);
            return ret;
        }

        /// <summary>
        /// Splits the time into whole kiloseconds, seconds, milli-, micro- and nanoseconds; the
        /// part below a nanosecond is dropped. Kiloseconds beyond int range stop at int.MaxValue.
        /// </summary>
        public void GetEngineeringUnits(out Engineering_Units eu)
        {
            uint ns, us, ms, sec;
            U96 rest = DivRem(this, 1000000, out _);
            rest = DivRem(rest, 1000, out ns);
            rest = DivRem(rest, 1000, out us);
            rest = DivRem(rest, 1000, out ms);
            rest = DivRem(rest, 1000, out sec);
            int ks = (rest._most != 0 || rest._middle != 0 || rest._least > int.MaxValue) ? int.MaxValue : (int)rest._least;
            eu = new Engineering_Units(ks, (int)sec, (int)ms, (int)us, (int)ns);
        }

        //=====================================================================================
        // Text
        //=====================================================================================

        /// <summary>
        /// The time in the default display form: microseconds with one leading and three trailing
        /// digits, with commas.
        /// </summary>
        public string ReadDefaultTimeStr(IncludeUnits includeUnits)
        {
            U96 t = this;
            string unitStr;
            return new Clock_String().ReadTimeStr(ref t, TimeUnits.TimeUnitsDefault,
                (int)LeadingDigits.TimeLeadingDigitsDefault, (int)TrailingDigits.TimeTrailingDigitsDefault,
                includeUnits, IncludeCommas.TimeCommasYes, out unitStr);
        }

        /// <summary>
        /// Microseconds with three decimals, no commas and no units, e.g. "2250.000".
        /// </summary>
        public string ReadShortMicroSecondTimeStr()
        {
            U96 t = this;
            string unitStr;
            return new Clock_String().ReadTimeStr(ref t, TimeUnits.TimeUnitsUs, 1, 3,
                IncludeUnits.TimeUnitsNo, IncludeCommas.TimeCommasNo, out unitStr);
        }

        /// <summary>
        /// The femtosecond count in decimal.
        /// </summary>
        public override string ToString()
        {
            return ToDecimalString(this);
        }

        /// <summary>
        /// Decimal digits of the whole count, without separators.
        /// </summary>
        internal static string ToDecimalString(U96 val)
        {
            if (val._most == 0 && val._middle == 0)
                return val._least.ToString(System.Globalization.CultureInfo.InvariantCulture);
            StringBuilder sb = new StringBuilder();
            U96 rest = val;
            while (rest._most != 0 || rest._middle != 0 || rest._least != 0)
            {
                uint chunk;
                rest = DivRem(rest, 1000000000, out chunk);
                bool isLast = rest._most == 0 && rest._middle == 0 && rest._least == 0;
                sb.Insert(0, isLast ? chunk.ToString(System.Globalization.CultureInfo.InvariantCulture) : chunk.ToString("000000000", System.Globalization.CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        //=====================================================================================
        // Arithmetic
        //=====================================================================================

        /// <summary>
        /// Long division word by word, most significant first.
        /// </summary>
        internal static U96 DivRem(U96 dividend, uint divisor, out uint remainder)
        {
            if (divisor == 0)
                throw new DivideByZeroException();
            ulong r = dividend._most;
            uint most = (uint)(r / divisor);
            r = ((r % divisor) << 32) | dividend._middle;
            uint middle = (uint)(r / divisor);
            r = ((r % divisor) << 32) | dividend._least;
            uint least = (uint)(r / divisor);
            remainder = (uint)(r % divisor);
            return new U96(most, middle, least);
        }

        public static U96 operator +(U96 a, U96 b)
        {
            ulong sum = (ulong)a._least + b._least;
            uint least = (uint)sum;
            sum = (sum >> 32) + a._middle + b._middle;
            uint middle = (uint)sum;
            sum = (sum >> 32) + a._most + b._most;
            if ((sum >> 32) != 0)
            {
                U96 max = new U96();
                max.SetToMax();
                return max;
            }
            return new U96((uint)sum, middle, least);
        }

        public static U96 operator -(U96 a, U96 b)
        {
            if (a < b)
                return new U96();
            long diff = (long)a._least - b._least;
            uint least = (uint)diff;
            long borrow = diff < 0 ? 1 : 0;
            diff = (long)a._middle - b._middle - borrow;
            uint middle = (uint)diff;
            borrow = diff < 0 ? 1 : 0;
            uint most = (uint)((long)a._most - b._most - borrow);
            return new U96(most, middle, least);
        }

        public static U96 operator *(U96 a, uint b)
        {
            ulong product = (ulong)a._least * b;
            uint least = (uint)product;
            product = (product >> 32) + (ulong)a._middle * b;
            uint middle = (uint)product;
            product = (product >> 32) + (ulong)a._most * b;
            if ((product >> 32) != 0)
            {
                U96 max = new U96();
                max.SetToMax();
                return max;
            }
            return new U96((uint)product, middle, least);
        }

        public static U96 operator *(U96 a, int b)
        {
            return a * ToUint(b);
        }

        /// <summary>
        /// Rounds down; dividing by zero throws.
        /// </summary>
        public static U96 operator /(U96 a, uint b)
        {
            uint remainder;
            return DivRem(a, b, out remainder);
        }

        public static U96 operator /(U96 a, int b)
        {
            return a / ToUint(b);
        }

        private static uint ToUint(int val)
        {
            if (val < 0)
                throw new ArgumentOutOfRangeException(nameof(val), "A time cannot be scaled by a negative number");
            return (uint)val;
        }

        //=====================================================================================
        // Comparison
        //=====================================================================================

        private static int Compare(U96 a, U96 b)
        {
            if (a._most != b._most)
                return a._most < b._most ? -1 : 1;
            if (a._middle != b._middle)
                return a._middle < b._middle ? -1 : 1;
            if (a._least != b._least)
                return a._least < b._least ? -1 : 1;
            return 0;
        }

        public static bool operator <(U96 a, U96 b) { return Compare(a, b) < 0; }
        public static bool operator >(U96 a, U96 b) { return Compare(a, b) > 0; }
        public static bool operator <=(U96 a, U96 b) { return Compare(a, b) <= 0; }
        public static bool operator >=(U96 a, U96 b) { return Compare(a, b) >= 0; }

        public static bool operator ==(U96 a, U96 b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return Compare(a, b) == 0;
        }

        public static bool operator !=(U96 a, U96 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as U96);
        }

        public override int GetHashCode()
        {
            return (int)(_most ^ _middle ^ _least);
        }

        /// <summary>
        /// val itself when it lies within [min, max], otherwise a copy of the bound it passed.
        /// </summary>
        public static U96 MinMax(U96 min, U96 val, U96 max)
        {
            if (val < min)
                return new U96(min);
            if (val > max)
                return new U96(max);
            return val;
        }
    }
}

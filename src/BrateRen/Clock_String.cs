/*
 * Formats simulation times as text: in milli-, micro-, nano- or picoseconds with a chosen number
 * of leading (zero-padded) and trailing digits, optional thousands commas and an optional unit
 * name, or as a count of clock ticks. Digits below the last one shown are cut off, not rounded, so
 * a time is never shown later than it is.
 */
using System.Globalization;
using System.Text;
using DevTool;

namespace BrateRen
{
    public class Clock_String
    {
        /// <summary>
        /// The time in units, e.g. 2,250,000,000 fs in microseconds with 1 leading and 3 trailing
        /// digits and commas is "2,250.000"; with units it is "2,250.000 us". unitStr receives the
        /// unit name alone. Unknown units are taken as microseconds; the trailing digits are held
        /// to what the unit can show (12 for ms down to 3 for ps).
        /// </summary>
        public string ReadTimeStr(ref U96 time, TimeUnits units, int leadingDigits, int trailingDigits,
            IncludeUnits includeUnits, IncludeCommas includeCommas, out string unitStr)
        {
            int unitDigits;     // femtosecond digits in one unit
            switch (units)
            {
                case TimeUnits.TimeUnitsMs: unitStr = "ms"; unitDigits = 12; break;
                case TimeUnits.TimeUnitsNs: unitStr = "ns"; unitDigits = 6; break;
                case TimeUnits.TimeUnitsPs: unitStr = "ps"; unitDigits = 3; break;
                default: unitStr = "us"; unitDigits = 9; break;
            }
            if (time == null)
                return "";

            // Split off the fraction in steps of at most 10^6, so each divisor fits in a word.
            U96 whole = time;
            ulong fraction = 0;
            ulong scale = 1;
            for (int digits = unitDigits; digits > 0; digits -= 6)
            {
                int step = digits > 6 ? 6 : digits;
                uint divisor = (uint)Pow10(step);
                uint remainder;
                whole = U96.DivRem(whole, divisor, out remainder);
                fraction += remainder * scale;
                scale *= divisor;
            }

            string intStr = U96.ToDecimalString(whole);
            if (leadingDigits > intStr.Length)
                intStr = intStr.PadLeft(leadingDigits, '0');
            if (includeCommas == IncludeCommas.TimeCommasYes)
                intStr = InsertCommas(intStr);

            StringBuilder sb = new StringBuilder(intStr);
            int shown = trailingDigits < 0 ? 0 : (trailingDigits > unitDigits ? unitDigits : trailingDigits);
            if (shown > 0)
            {
                ulong fracDigits = fraction / Pow10(unitDigits - shown);
                sb.Append('.').Append(fracDigits.ToString(CultureInfo.InvariantCulture).PadLeft(shown, '0'));
            }
            if (includeUnits == IncludeUnits.TimeUnitsYes)
                sb.Append(' ').Append(unitStr);
            return sb.ToString();
        }

        /// <summary>
        /// The same with a time base (the global BASE_TIME its caller uses) and this namespace's
        /// flag enums.
        /// </summary>
        public string ReadTimeStr(ref U96 time, global::BASE_TIME baseTime, int leadingDigits, int trailingDigits,
            INC_UNITS incUnits, INC_COMMA incComma, out string unitStr)
        {
            TimeUnits units = baseTime == global::BASE_TIME.BASE_NS ? TimeUnits.TimeUnitsNs
                : (baseTime == global::BASE_TIME.BASE_PS ? TimeUnits.TimeUnitsPs : TimeUnits.TimeUnitsUs);
            return ReadTimeStr(ref time, units, leadingDigits, trailingDigits,
                incUnits == INC_UNITS.YES_UNITS ? IncludeUnits.TimeUnitsYes : IncludeUnits.TimeUnitsNo,
                incComma == INC_COMMA.YES_COMMA ? IncludeCommas.TimeCommasYes : IncludeCommas.TimeCommasNo,
                out unitStr);
        }

        /// <summary>
        /// Whole clock ticks in the time, e.g. "225"; "" when the tick length is not known.
        /// </summary>
        public string ReadClockTicksNoComma(ref Clock_Data clockData)
        {
            if (clockData == null || clockData.FemtoSecondsPerClockTick == 0)
                return "";
            uint remainder;
            return U96.ToDecimalString(U96.DivRem(clockData, clockData.FemtoSecondsPerClockTick, out remainder));
        }

        private static ulong Pow10(int n)
        {
            ulong p = 1;
            for (int i = 0; i < n; i++)
                p *= 10;
            return p;
        }

        private static string InsertCommas(string digits)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                    sb.Append(',');
                sb.Append(digits[i]);
            }
            return sb.ToString();
        }
    }
}

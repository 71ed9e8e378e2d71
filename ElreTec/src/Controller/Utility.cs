/*
 * Static helpers that list invalid characters in a site identifier, snap DateTime values to a
 * span, and pick rounded values and tick intervals for chart axes. The rounding methods use
 * FindFirstDecimalDigit to scale a fraction up before snapping and back down afterwards. NextTick
 * picks a tick interval in TimeSpan ticks, and TickOffset gives the distance from an axis start to
 * its first tick.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using ElreTec.DebugTools;

namespace ElreTec.Controller
{
    public static class Utility
    {
        /// <summary>
        /// Check if a string (site name) contains symbols not suited for a database.
        /// </summary>
        /// <param name="siteid">The site name.</param>
        /// <returns>Return empty string if siteid doesn't contain any invalid characters or the characters found. For example:  "'+','%'" </returns>
        public static string IsValidSiteId(string siteid)
        {
            string list = "";

            // Each disallowed character is listed once per occurrence, so a repeated character
            // appears repeatedly.
            MatchCollection mc = Regex.Matches(siteid, @"[^a-zA-Z0-9-_æøåÆØÅ]");
            foreach (Match m in mc)
            {
                list += string.Format("'{0}',", m.Value);
            }

            list = list.TrimEnd(',');
            return list;
        }
        public static DateTime DateTimeRound(this DateTime date, TimeSpan span)
        {
            // Adds half a span plus one tick before the integer division. With a 10-tick span, 13
            // gives 10 and 15 gives 20; a zero span throws.
            long ticks = (date.Ticks + (span.Ticks / 2) + 1) / span.Ticks;
            return new DateTime(ticks * span.Ticks);
        }
        public static DateTime DateTimeFloor(this DateTime date, TimeSpan span)
        {
            long ticks = (date.Ticks / span.Ticks);
            return new DateTime(ticks * span.Ticks);
        }
        public static DateTime DateTimeCeil(this DateTime date, TimeSpan span)
        {
            // Rounds up only when there is a remainder: with a 10-tick span, 11 becomes 20 and 10
            // stays 10.
            long ticks = (date.Ticks + span.Ticks - 1) / span.Ticks;
            return new DateTime(ticks * span.Ticks);
        }

        public static DateTime DateTimeMinimumOAvalue()
        {
            return new DateTime(1899, 12, 30, 0, 0, 0);
        }

        public static double SetSignificantFigures(double d, int digits)
        {
            // scale is the power of ten just above the magnitude, so digits counts significant
            // figures. For 1234.5 with 2 digits, scale is 10000, 0.12345 rounds to 0.12, and the
            // result is 1200.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            return scale * Math.Round(d / scale, digits);
        }

        public static int FindFirstDecimalDigit(double value)
        {
            int result = 0;
            // The '#' pattern avoids exponent notation, so tiny values keep their leading zeros.
            string text = value.ToString("0." + new string('#', 339), CultureInfo.CurrentCulture);
            value = Math.Abs(value);
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int t = 0;
            for (; t < text.Length; ++t)
            {
                if (text[t] == decimalSeparator[0])
                    break;
                if (char.IsNumber(text[t]) && text[t] != '0')
                    return 0;
            }
            // Counts the separator and the zeros after it up to the first nonzero digit, so 0.0045
            // gives 3; a nonzero digit before the separator has already returned 0.
            for (; t < text.Length; ++t)
            {
                if (text[t] != decimalSeparator[0] && text[t] != '0')
                    break;
                result++;
            }
            return result;
        }

        public static int GetRelevantDecimals(double value)
        {
            int result = 0;
            // Values above 1 and below 10 get 1 decimal, values up to 1 use the first significant
            // decimal (0.03 gives 2), and values of 10 or more get 0.
            if (value < 10.0)
            {
                if (value > 1.0)
                    result = 1;
                else
                {
                    int digit = FindFirstDecimalDigit(value);
                    result = digit;
                }
            }
            return result;
        }

        public static double CeilingOfFirstSignificantDecimal(double value)
        {
            double result = 0.0;
            bool isNegative = value < 0.0;
            value = Math.Abs(value);
            // Rounds the magnitude up at its first significant decimal, then restores the sign:
            // 0.0042 has digit 3, 4.2 ceils to 5, giving 0.005. From 10 upward, 23 gives 30.
            if (value < 1.0)
            {
                int digit = FindFirstDecimalDigit(value);
                result = value * Math.Pow(10.0, digit);
                result = Math.Ceiling(result);
                result /= Math.Pow(10.0, digit);
            }
            else
            {
                if (value < 10.0)
                {
                    result = Math.Ceiling(value);
                }
                else
                {
                    result = Math.Ceiling(value / 10.0) * 10.0;
                }
            }
            if (isNegative)
                return -1.0 * result;
            return result;
        }
        public static double NearestFive(double value)
        {
            double scale = 0.0;
            // Divides down to at most 10, counting powers of ten in scale, then scales fractions
            // up by their first significant decimal.
            while (value > 10.0)
            {
                value /= 10.0;
                scale += 1.0;
            }
            int digit = FindFirstDecimalDigit(value);
            value *= Math.Pow(10.0, digit);
            double result;
            // Snaps to 1, 2 or a multiple of 5 with to-even rounding: 340 becomes 3.4, snaps to 5
            // and returns 500, while 0.017 returns 0.02.
            if (value < 1.5)
                result = 1.0;
            else if (value < 2.5)
                result = 2.0;
            else
                result = Math.Round(value / 5.0) * 5.0;

            result /= Math.Pow(10.0, digit);
            return result * Math.Pow(10.0, scale);
        }

        public static double CeilingFive(double value)
        {
            double scale = 0.0;
            while (value > 10.0)
            {
                value /= 10.0;
                scale += 1.0;
            }
            int digit = FindFirstDecimalDigit(value);
            value *= Math.Pow(10.0, digit);

            double result;
            // Same scaling as NearestFive, but rounds up instead: 0.012 scales to 1.2 and returns
            // 0.015.
            if (value < 0.5)
                result = 0.5;
            else if (value < 1.0)
                result = 1.0;
            else if (value < 1.5)
                result = 1.5;
            else if (value < 2.0)
                result = 2.0;
            else
                result = Math.Ceiling(value / 5.0) * 5.0;

            result /= Math.Pow(10.0, digit);
            return result * Math.Pow(10.0, scale);
        }

        //Valid ticks are 1, 2, 5, 10, 15, 20, 30 seconds, 1, 2, 5, 10, 15, 20, 30 minutes, 1, 2, 4, 6, 12 hours
        private static double[] _validTicks = { 1.1574074074074073E-05, 2.3148148148148147E-05, 5.787037037037037E-05, 0.00011574074074074075, 0.00017361111111111112, 0.0002314814814814815, 0.00034722222222222224, 0.0006944444444444445,
            0.001388888888888889, 0.003472222222222222, 0.006944444444444444, 0.010416666666666666, 0.013888888888888888, 0.020833333333333332, 0.041666666666666664, 0.08333333333333333, 0.16666666666666666, 0.25, 0.5
        };
        public static double NextTick(double size)
        {
            // size is in TimeSpan ticks, but the interval is chosen in days. An hour gives
            // 0.003472 days, the closest table entry, and the result is converted back to TimeSpan
            // ticks.
            var ts = new TimeSpan((long)size);
            var tick = ts.TotalDays / 12;  //Show around 12 ticks for a given size
            double nearest;
            if (tick < 1.0)
                nearest = _validTicks.Select(p => new { Value = p, Difference = Math.Abs(p - tick) }).OrderBy(p => p.Difference).First().Value;
            else
                nearest = Math.Round(tick);
            ts = TimeSpan.FromDays(nearest);
            return ts.Ticks;
        }

        public static double TickOffset(double start, double tick)
        {
            // Distance from start up to the next multiple of tick: start 25 with tick 10 gives 5,
            // and a start already on a multiple gives 0.
            var quotient = Math.Ceiling(start / tick);
            return (tick * quotient) - start;
        }
    }
}

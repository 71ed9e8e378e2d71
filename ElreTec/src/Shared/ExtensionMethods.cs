/*
 * Date, time and lookup helpers used across the application: they truncate TimeSpan and DateTime
 * values, range-check OLE Automation dates, do culture-aware week calculations, map between enum
 * values and their Description attributes, and search arrays of doubles. MeasurementCollection
 * uses the two array searches to find positions by timestamp stored as OA dates. BinarySearch
 * works over any list with a comparison the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace ElreTec.Shared
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Removes only the seconds component and keeps milliseconds and smaller ticks, so
        /// 01:02:03.500 becomes 01:02:00.500.
        /// </summary>
        public static TimeSpan TruncateSeconds(this TimeSpan time)
        {
            return time.Subtract(new TimeSpan(0, 0, time.Seconds));
        }

        /// <summary>
        /// Removes minutes and seconds but keeps hours, days and sub-second ticks, so 01:02:03
        /// becomes 01:00:00.
        /// </summary>
        public static TimeSpan TruncateMinutes(this TimeSpan time)
        {
            return time.Subtract(new TimeSpan(0, time.Minutes, time.Seconds));
        }

        public static DateTime TruncateSeconds(this DateTime date)
        {
            return date.Subtract(new TimeSpan(0, 0, date.Second));
        }

        /// <summary>
        /// Works like the TimeSpan form: 10:45:30 becomes 10:00:00 on the same date, with
        /// milliseconds untouched.
        /// </summary>
        public static DateTime TruncateMinutes(this DateTime date)
        {
            return date.Subtract(new TimeSpan(0, date.Minute, date.Second));
        }

        /// <summary>
        /// Accepts OA dates strictly between 1 Jan 2000 and 1 Jan 2200, with both bounds excluded;
        /// NaN fails both comparisons and so returns false.
        /// </summary>
        public static bool IsValidOaDate(this double oadate)
        {
            if (new DateTime(2000, 1, 1, 0, 0, 0).ToOADate() < oadate)
            {
                if (new DateTime(2200, 1, 1, 0, 0, 0).ToOADate() > oadate)
                    return true;
            }
            return false;
        }

        public static DateTime StartOfWeek(this DateTime dt)
        {
            System.DayOfWeek firstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // Subtracting DayOfWeek values gives -6..6, and adding 7 to a negative result counts
            // the days back to the culture's first weekday. For example, Sunday with a Monday week
            // start gives -1, which becomes 6.
            int daysDifference = dt.DayOfWeek - firstDayOfWeek;
            if (daysDifference < 0)
                daysDifference += 7;
            // .Date drops the time of day, so the result is midnight at the start of the week.
            return dt.AddDays(-1 * daysDifference).Date;
        }

        /// <summary>
        /// Uses the current culture's calendar, week rule and first weekday; if that lookup throws,
        /// the method returns week 1.
        /// </summary>
        public static int WeekOfYear(this DateTime dt)
        {
            int weekNumber = 1;

            try
            {
                System.Globalization.DateTimeFormatInfo dateTimeFormatInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
                System.Globalization.Calendar calendar = dateTimeFormatInfo.Calendar;
                weekNumber = calendar.GetWeekOfYear(dt, dateTimeFormatInfo.CalendarWeekRule, dateTimeFormatInfo.FirstDayOfWeek);
            }
            catch { }
            return weekNumber;
        }

        /// <summary>
        /// Falls back to the member name when there is no Description attribute. A value that is
        /// not a named member, such as a cast integer, makes GetField return null, and the call
        /// then throws.
        /// </summary>
        public static string TypeDescription(this Enum enumType)
        {
            var descriptions = (DescriptionAttribute[])enumType.GetType().GetField(enumType.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return (descriptions.Length > 0) ? descriptions[0].Description : enumType.ToString();
        }

        /// <summary>
        /// Reverses TypeDescription. A field that has a Description matches only by that text, and
        /// a field without one matches by its name. Throws InvalidOperationException when T is not
        /// an enum and ArgumentException when nothing matches.
        /// </summary>
        public static T GetValueFromDescription<T>(this string description)
        {
            var type = typeof(T);

            if (!type.IsEnum) throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found.", nameof(description));
        }

        /// <summary>
        /// Returns one past the index of the closest element. It returns 0 for an empty array or a
        /// value at or below the first element, and Length for a value at or above the last.
        /// Example: for [1,2,3] and 2.2, the closest is 2 at index 1, so it returns 2. On a tie the
        /// earlier element wins, and -1 is returned if an exception is caught.
        /// </summary>
        public static int FindNearestIndex(this double[] vals, double val)
        {
            int ret = -1;
            try
            {
                if (vals.Length == 0)
                    return 0;
                if (val <= vals[0])
                    return 0;
                if (val >= vals[vals.Length - 1])
                    return vals.Length;

                double closest = vals.Aggregate((x, y) => Math.Abs(x - val) < Math.Abs(y - val) ? x : y);
                ret = Array.IndexOf(vals, closest) + 1;
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Returns Length when the last element is below val and 0 when the first is above it.
        /// Otherwise it returns i+1 for the first i where vals[i] &lt; val and vals[i+1] &gt;= val,
        /// or -1 when no such pair exists. An empty array also gives -1, because Last throws and
        /// the exception is caught.
        /// </summary>
        public static int FindNearestIndexAboveValue(this double[] vals, double val)
        {
            int ret = -1;
            try
            {
                if (vals.Last() < val)
                     return vals.Length;

                if (vals.First() > val)
                    return 0;

                for (var i = 0; i < vals.Length - 1; i++)
                {
                    if (vals[i] < val && vals[i + 1 ] >= val)
                        return i + 1;
                }

            }
            catch { }
            return ret;
        }
        
        /// <summary>
        /// comparer(value, item) returns a negative number when value sorts before item. The method
        /// returns the index of a match, or -1 when the list or comparer is null. When nothing
        /// matches it returns the bitwise complement of the insertion point: searching 4 in [1,3,5]
        /// ends with lower at 2 and returns -3. A not-found result of ~0 is also -1.
        /// </summary>
        public static int BinarySearch<TItem, TSearch>(this IList<TItem> list, TSearch value, Func<TSearch, TItem, int> comparer)
        {
            if (list == null)
                return -1;
            if (comparer == null)
                return -1;
            
            var lower = 0;
            var upper = list.Count - 1;

            while (lower <= upper)
            {
                // Computing the middle this way keeps lower + upper from overflowing int on very
                // large lists.
                var middle = lower + (upper - lower) / 2;
                var comparisonResult = comparer(value, list[middle]);
                if (comparisonResult < 0)
                    upper = middle - 1;
                else if (comparisonResult > 0)
                    lower = middle + 1;
                else
                    return middle;
            }

            return ~lower;
        }
    }
}

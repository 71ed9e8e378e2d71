/*
 * Writes per-minute readings to daily CSV files and computes rolling 15, 30 and 60 minute
 * energy-averaged levels from a stream of readings. `AddMeasurementsToFile` buffers rows for the
 * current day and flushes them when the date changes. The LEQ part keeps a 60-slot ring of
 * one-minute levels plus a running energy sum. `AccumulateLEQ` and `ResetLeq` share this state, so
 * a new sequence must start with a reset.
 */
using ElreTec.Model;
using static ElreTec.Model.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;

namespace ElreTec.Controller
{
    public class DataFileCommon
    {
        /// <summary>
        /// Rows go to `&lt;name&gt;-yyyy-MM-dd.csv` beside `destBase`, one file per calendar day. A
        /// day's file is deleted and recreated the first time its date appears in a run. Readings
        /// for the same date must therefore arrive together, or a later group replaces the earlier
        /// one.
        /// </summary>
        public void AddMeasurementsToFile(string destBase, List<LogMeasurement> measurements)
        {
            var directory = Path.GetDirectoryName(destBase);
            var fileName = Path.GetFileNameWithoutExtension(destBase);
            

            if (measurements.Count > 0)
            {
                CultureInfo cultureInfo = Helpers.GetCulture();
                string seperator = cultureInfo.TextInfo.ListSeparator;
                DateTime previousDateTime = DateTime.MinValue;
                // The MinValue-based name is never written, because the first reading always opens
                // a new day while `csvFile` is still empty.
                string destFile = directory + @"\" + fileName + string.Format("-{0:yyyy-MM-dd}.csv", previousDateTime);

                List<string> csvHeaderList = new List<string>();

                string csvFile = "";
                foreach (var measurement in measurements)
                {
                    if (previousDateTime.Date != measurement.Time.Date)
                    {
                        if (csvFile != "")
                        {
                            File.AppendAllText(destFile, csvFile);
                        }

                        destFile = directory + @"\" + fileName + string.Format("-{0:yyyy-MM-dd}.csv", measurement.Time);

                        // Recreating the file with only the header makes a re-import replace the
                        // day instead of appending duplicate rows.
                        File.Delete(destFile);
                        File.WriteAllText(destFile, LogHeaderSlow + "\r\n");

                        csvFile = "";
                    }
                    previousDateTime = measurement.Time;

                    csvFile += previousDateTime.ToShortDateString() + seperator;
                    csvFile += previousDateTime.ToLongTimeString() + seperator;
                    csvFile += previousDateTime.Millisecond.ToString();
                    // A level of exactly 0 is written as an empty field, so the column count stays
                    // fixed while missing values show blank.
                    if(measurement.LAF == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LAF);
                    if (measurement.LAeq == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LAeq);
                    if (measurement.LAS == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LAS);
                    if (measurement.LCpeak == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LCpeak);
                    if (measurement.LEQ15 == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LEQ15);
                    if (measurement.LEQ60 == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LEQ60);
                    // Peak counters are always written, even when zero.
                    csvFile += string.Format(cultureInfo, "{0}{1}{0}{2}{0}{3}{0}{4}", seperator, measurement.PeakCounters[0], measurement.PeakCounters[1], measurement.PeakCounters[2], measurement.PeakCounters[3]);
                    if (measurement.LCeq == 0)
                        csvFile += seperator;
                    else
                        csvFile += string.Format(cultureInfo, "{0}{1:0.0}", seperator, measurement.LCeq);
                    csvFile += "\r\n";

                }
                // Flushes the rows of the last day, which no later date change would write.
                File.AppendAllText(destFile, csvFile);
            }
        }

        #region LEQ

        /// <summary>
        /// `oldMinute` starts at -1 so the very first reading always closes a minute. `index` is
        /// the next ring slot, and `counter` and `leq1min` accumulate the current minute.
        /// </summary>
        private int oldMinute = -1;
        private float[] _leqMins = new float[60];
        int index = 0;
        int counter = 0;
        float leq1min = 0;

        /// <summary>
        /// Zeroed slots are read as 0 dB by the window averages, so until 60 minutes have passed
        /// those windows include these empty minutes.
        /// </summary>
        public void ResetLeq()
        {
            oldMinute = -1;
            for (int i = 0; i < _leqMins.Length; i++)
            {
                _leqMins[i] = 0;
            }

            index = 0;
            counter = 0;
            leq1min = 0;
        }

        /// <summary>
        /// Returns null while readings stay in the same minute. When the minute value differs from
        /// the previous call's, it returns the 15, 30 and 60 minute levels, in that order. Only the
        /// minute field is compared, so the same minute an hour later does not count as a change.
        /// </summary>
        public float[] AccumulateLEQ(DateTime dt, float laeq)
        {
            float[] results = null;
            // Levels are averaged as energy, not in dB. For readings of 60 and 70 dB the sum is
            // 1e6 + 1e7, giving 10·log10(5.5e6) ≈ 67.4 dB.
            leq1min += (float)Math.Pow(10, (laeq / 10.0));
            counter++;

            // The reading that starts a new minute has already been added above, so it counts
            // toward the minute being closed.
            if (oldMinute != dt.Minute)
            {
                results = new float[3];
                leq1min = (float) (10 * Math.Log10(leq1min / counter));
                counter = 0; 
                
                _leqMins[index] = leq1min;
                leq1min = 0;
                // Windows end at the slot just written, so the newest minute is always included.
                results[0] = CalculateLEQfromMinutes(_leqMins, index, 15);
                results[1] = CalculateLEQfromMinutes(_leqMins, index, 30);
                results[2] = CalculateLEQfromMinutes(_leqMins, index, 60);

                index++;
                if (index >= _leqMins.Length)
                {
                    index = 0;
                }
            }
            oldMinute = dt.Minute;

            return results;
        }

        /// <summary>
        /// Energy-averages the `minutes` slots ending at `currentIndex`, walking backwards and
        /// wrapping around the ring. For example, index 5 with a 15-minute window uses slots 5 to 0
        /// and then 59 to 51.
        /// </summary>
        private float CalculateLEQfromMinutes(float[] leqMinutes, int currentIndex, int minutes)
        {
            float total = 0;

            for (int i = 0; i < minutes; i++)
            {
                total += (float)Math.Pow(10, (leqMinutes[currentIndex] / 10.0));
                currentIndex--;
                if (currentIndex < 0)
                {
                    currentIndex = leqMinutes.Length - 1;
                }
            }

            // A window of fifteen 60 dB minutes averages to 1e6 in energy and converts back to 60
            // dB.
            total = (float)(10 * Math.Log10(total / minutes));
            return total;
        }

        #endregion

    }
}

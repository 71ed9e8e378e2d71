/*
 * Computes noise statistics from chart data and measurement series. CalculateLAEQ works on the
 * chart's SeriesCollection and combines quarter-hour and one-second equivalent levels into one
 * level for a span of points. GetPercentage splits points into three level bands, and
 * GetHighestAverage slides a window of given length across a series to find the loudest period,
 * which it returns as a HighestAverage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller
{
    public class NoiseCalculator
    {
        private int[] _peakLimits = { 105, 110, 115, 120 };
        private int[] _peakCounts = new int[4];

        /// <summary>
        /// Beräkna LAEQ.
        /// </summary>
        /// <param name="allSeries"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public double CalculateLAEQ(SeriesCollection allSeries, int startIndex, int endIndex)
        {
            // leq collects sound energy (10 to the power of level/10) weighted in seconds, and div
            // collects the seconds, so that 10·log10(leq/div) is their energy average.
            double leq = 0.0;
            double div = 0.0;
            try
            {
                var startTime = DateTime.FromOADate(allSeries["_seriesLAeq,1s"]
                    .Points[startIndex].XValue);
                var endTime = DateTime.FromOADate(allSeries["_seriesLAeq,1s"].Points[endIndex]
                    .XValue);

                // kolla med kvartstd laeq
                while (startTime.AddMinutes(15) < endTime)
                {
                    startTime = startTime.AddMinutes(15);
                    // värden för laeq_15min
                    var quarterlyAllSeries = allSeries["_seriesLAeq,1/4h"];
                    var q15VAlue = quarterlyAllSeries.FindNearest(startTime).YValues[0];
                    leq += 900 * Math.Pow(10, q15VAlue / 10);
                    div += 900;
                }

                // korva med laeq 1s för övriga sekunder
                startIndex =
                    allSeries["_seriesLAeq,1s"].FindNearestIndex(startTime);
                for (var i = startIndex; i < endIndex; i++)
                {
                    leq += Math.Pow(10,
                        allSeries["_seriesLAeq,1s"].Points[i].YValues[0] / 10);
                    div++;
                }

                leq = 10 * Math.Log10(leq / div);
            }
            catch
            {
                // Failures such as a missing series name or an index outside the series are
                // logged, and whatever leq holds at that point is returned.
                DebugLog.Log("Exception calculating LEQ mean");
            }

            return leq;
        }

        /// <summary>
        /// Beräkna tre procent-andelarna i en given serie givet två gränser.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public float[] GetPercentage(IEnumerable<DataPoint> s, float lower, float upper)
        {
            // Percentages in the order below lower, from lower up to but not including upper, and
            // at or above upper; they add up to 100. Example: 10 points with 2 below, 5 between
            // and 3 above give 20, 50 and 30. An empty sequence divides 0 by 0 in float and gives
            // NaN.
            var n = new float[3];
            var l = s.Where(x => x.YValues[0] < lower);
            var m = s.Where(x => x.YValues[0] >= lower && x.YValues[0] < upper);
            var t = s.Where(x => x.YValues[0] >= upper);
            var nn = l.Count() + t.Count() + m.Count();
            n[0] = (l.Count() * 100.0f / nn);
            n[1] = (m.Count() * 100.0f / nn);
            n[2] = (t.Count() * 100.0f / nn);
            return n;
        }

        /// <summary>
        /// Hämta högsta medelvärdet med angivet tidsfönster.
        /// </summary>
        /// <param name="start">Startdatum</param>
        /// <param name="end">Slutdatum</param>
        /// <param name="duration">Längden på fönstret som skall studeras</param>
        /// <param name="measurement">Mätserien som skall studeras.</param>
        /// <returns></returns>
        public static HighestAverage GetHighestAverage(DateTime start, DateTime end, TimeSpan duration,
            MeasurementCollection measurement)
        {
            var h = new HighestAverage
            {
                Start = DateTime.MinValue,
                End = DateTime.MinValue,
                Value = 0.0
            };
            
            // With no readings the result keeps both times at DateTime.MinValue and the value at
            // 0.
            if (measurement.Xvalues.Length == 0)
            {
                return h;
            }

            try
            {
                // lista fylls med ett förnuftigt datum samt dess medelvärde.
                var averages = new Dictionary<DateTime, double>();
                // vilken laeq har vi att göra med?
                var isTenMinutes = Helpers.TimeSpanFromMeasurement(measurement.Type);

                var runDate = start;
                // Example: 08:00 to 10:00 with a one-hour window and a 10-minute interval tests
                // windows starting at 08:00 through 09:00, because 09:10 is later than end
                // minus duration.
                while (runDate <= end.Subtract(duration))
                {
                    var leq = new LEQ();
                    for (var i = 0; i < measurement.Xvalues.Length; i++)
                    {
                        var testDate = DateTime.FromOADate(measurement.Xvalues[i]);
                        // A window holds readings at or after its start and before its start plus
                        // duration.
                        if (testDate >= runDate && testDate < runDate.Add(duration))
                        {
                            leq.NewLAEQ(measurement.Yvalues[i], false);
                        }
                    }

                    leq.CalculateMean();
                    var avg = leq.Mean;
                    averages.Add(runDate, avg);

                    runDate = runDate.Add(isTenMinutes);
                }

                // On a tie the first window found with the highest mean wins. If no window fits
                // between start and end, averages is empty, Max throws, and the default result is
                // returned.
                var res = averages.Where(x => x.Value == averages.Max(y => y.Value)).First();
                h.Value = res.Value;
                h.Start = res.Key;
                h.End = h.Start.Add(duration);
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }

            return h;
        }


        /// <summary>
        /// Loudest window found: its start, its end (start plus duration) and its mean level.
        /// </summary>
        public class HighestAverage
        {
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public double Value { get; set; }
        }
    }
}

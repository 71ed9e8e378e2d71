/*
 * Computes day, evening and night equivalent levels and a day-evening-night level from
 * time-stamped A-weighted samples. CalculateLden sorts each sample into a period by its time of
 * day and energy-averages each period with LEQ. It then adds the evening and night penalties in dB
 * and energy-averages all samples together. The short overload supplies default period starts and
 * penalties, and failures are logged and leave IsSet false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using ElreTec.Shared.Measurements;
using ElreTec.DebugTools;

namespace ElreTec.Controller
{
    public class Lden
    {
        const double _penaltyEvening = 5.0; // [dB(A)]
        const double _penaltyNight = 10; // [dB(A)]

        public class LdenResult
        {
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public double Day { get; set; }
            public double Evening { get; set; }
            public double Night { get; set; }
            public double Lden { get; set; }
            /// <summary>
            /// True only when the calculation ran to its end; Start and End stay unset otherwise.
            /// </summary>
            public bool IsSet { get; set; }
        }

        public static LdenResult CalculateLden(MeasurementCollection measurements)
        {
            
            // Periods start one minute past the hour, so a sample at 07:00 counts as night and one
            // at 07:01 as day. Likewise 19:00 still counts as day and 22:00 still as evening.
            TimeSpan defaultDayStart = new TimeSpan(7, 1, 0);
            TimeSpan defaultEveningStart = new TimeSpan(19, 1, 0);
            TimeSpan defaultNightStart = new TimeSpan(22, 1, 0);

            return CalculateLden(measurements, defaultDayStart, defaultEveningStart, defaultNightStart, 5.0f, 10.0f);
        }

        /// <summary>
        /// Day is [dayStart, eveningStart), night is everything before dayStart or from nightStart
        /// on, and evening is what remains, so the starts are expected in ascending order within
        /// one day. Yvalues must have at least as many entries as Xvalues.
        /// </summary>
        public static LdenResult CalculateLden(MeasurementCollection measurements, TimeSpan dayStart, TimeSpan eveningStart, TimeSpan nightStart,
            float eveningPenalty = 5.0f, float nightPenalty = 10)
        {
            LdenResult result = new LdenResult();
            try
            {
                List<double> day = new List<double>();
                List<double> evening = new List<double>();
                List<double> night = new List<double>();

                for (int i = 0; i < measurements.Xvalues.Length; i++)
                {
                    DateTime dt = DateTime.FromOADate(measurements.Xvalues[i]);
                    if (dt.TimeOfDay >= dayStart && dt.TimeOfDay < eveningStart)
                        day.Add(measurements.Yvalues[i]);
                    else if (dt.Hour >= 0 && dt.TimeOfDay < dayStart || dt.TimeOfDay >= nightStart)
                        night.Add(measurements.Yvalues[i]);
                    else
                        evening.Add(measurements.Yvalues[i]);
                }

                // TotalLAeq resets the LEQ first, so one instance can serve all four results.
                LEQ leq = new LEQ();
                result.Day = leq.TotalLAeq(day);
                result.Evening = leq.TotalLAeq(evening);
                result.Night = leq.TotalLAeq(night);

                // Penalties are added in dB to each sample before averaging, and the final value
                // averages all samples together, so each period weighs by its sample count. One
                // day sample and one evening sample, both at 60 dB, give 10·log10((1e6 + 10^6.5) /
                // 2) ≈ 63.2 dB.
                evening = evening.Select(x => x + eveningPenalty).ToList();
                night = night.Select(x => x + nightPenalty).ToList();

                List<double> all = new List<double>();
                all.AddRange(day);
                all.AddRange(evening);
                all.AddRange(night);

                result.Lden = leq.TotalLAeq(all);
                // With no samples this index throws. The catch then leaves IsSet false even though
                // the period levels were already set to 0.
                result.Start = DateTime.FromOADate(measurements.Xvalues[0]);
                result.End = DateTime.FromOADate(measurements.Xvalues[measurements.Xvalues.Length - 1]);
                result.IsSet = true;

            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so callers must check IsSet instead of
                // expecting an exception.
                DebugLog.Log(ex.ToString());
            }

            return result;
            
        }
    }
}

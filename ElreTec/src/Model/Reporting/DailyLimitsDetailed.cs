/*
 * Noise limits for weekdays, Saturdays and Sundays. Each day is split into day, evening and night
 * periods by three start times, and there are penalty values for the evening and night periods.
 * The constructor fills in a full default set, so a new instance can be used with no further
 * setup.
 */
using System;

namespace ElreTec.Model.Reporting
{
    [Serializable]
    public class DailyLimitsDetailed
    {
        public DailyLimitsDetailed()
        {
            // All nine start times share the same calendar day, so only their time of day tells
            // them apart.
            WD_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            WD_EveningStart = new DateTime(2000, 1, 1, 19, 0, 0);
            WD_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);

            Sat_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            Sat_EveningStart = new DateTime(2000, 1, 1, 14, 0, 0);
            Sat_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);

            Sun_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            // Sunday's evening and night both start at 22:00, while Saturday's evening starts at
            // 14:00.
            Sun_EveningStart = new DateTime(2000, 1, 1, 22, 0, 0);
            Sun_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);

            WD_DayLimit = 50;
            WD_EveningLimit = 45;
            WD_NightLimit = 40;

            Sat_DayLimit = 50;
            Sat_EveningLimit = 45;
            Sat_NightLimit = 40;

            // Sunday's day limit is 45, against 50 on the other days, and its evening limit is 40,
            // against 45.
            Sun_DayLimit = 45;
            Sun_EveningLimit = 40;
            Sun_NightLimit = 40;

            // The two penalties are stored on their own; this class never applies them to any
            // level or limit.
            EveningPenalty = 5;
            NightPenalty = 10;
        }

        public DateTime WD_DayStart { get; set; }

        public DateTime WD_EveningStart { get; set; }

        public DateTime WD_NightStart { get; set; }

        public DateTime Sat_DayStart { get; set; }

        public DateTime Sat_EveningStart { get; set; }

        public DateTime Sat_NightStart { get; set; }

        public DateTime Sun_DayStart { get; set; }

        public DateTime Sun_EveningStart { get; set; }

        public DateTime Sun_NightStart { get; set; }

        /// <summary>
        /// The limits are float, so whole defaults such as 50 are exact, but a fractional limit is
        /// held only to single precision.
        /// </summary>
        public float WD_DayLimit { get; set; }

        public float WD_EveningLimit { get; set; }

        public float WD_NightLimit { get; set; }

        public float Sat_DayLimit { get; set; }

        public float Sat_EveningLimit { get; set; }

        public float Sat_NightLimit { get; set; }

        public float Sun_DayLimit { get; set; }

        public float Sun_EveningLimit { get; set; }

        public float Sun_NightLimit { get; set; }

        public float EveningPenalty { get; set; }

        public float NightPenalty { get; set; }
    }
}

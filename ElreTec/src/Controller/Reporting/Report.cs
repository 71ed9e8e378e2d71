/*
 * Serializable settings objects for reports. `Report` holds the title, the two limits, the
 * devices, the time range, the sections and an optional company image. `PeriodicReport` adds a
 * schedule, a measurement time-of-day window, an output location and mail recipients.
 * `DailyLimitsDetailed` and `DosimeterDetailed` hold start times and limits for parts of the day.
 * No class here generates anything; each only fills in defaults in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization;
using System.Drawing.Imaging;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Devices;
using ElreTec.Model;

namespace ElreTec.Controller.Reporting
{
    [Serializable]
    public class Report
    {
        
        /// <summary>
        /// The lists start empty rather than null. Start and end are both the current time, so the
        /// range is empty until set, and the limits default to 60 and 80.
        /// </summary>
        public Report()
        {
            this.Sections = new List<ReportSection>();
            this.Devices = new List<KnownLibraryDevice>();

            this.Title = "Default";
            this.LowerLimit = 60;
            this.UpperLimit = 80;
            this.StartTime = DateTime.Now;
            this.EndTime = DateTime.Now;
            this.CompanyImage = null;
        }

        public string Title { get; set; }

     
        public float LowerLimit { get; set; }

  
        public float UpperLimit { get; set; }

       
        public List<KnownLibraryDevice> Devices { get; set; }

        
        public DateTime StartTime { get; set; }

        
        public DateTime EndTime { get; set; }

       
        public List<ReportSection> Sections { get; set; }

  
        public System.Drawing.Image CompanyImage { get; set; }
    }

    [Serializable]
    public class PeriodicReport : Report
    {

        /// <summary>
        /// The explicit values keep the stored numbers of each member fixed if members are
        /// reordered.
        /// </summary>
        public enum Interval { Day = 0, Week = 1 }

        public PeriodicReport()
        {
            GenerateTime = DateTime.Now;
            // The from and to times both default to the current time of day, giving an empty
            // window until set.
            MeasurementsFrom = DateTime.Now.TimeOfDay;
            MeasurementsTo = DateTime.Now.TimeOfDay;
            Path = Model.Common.CommonProgramDir;
            Filename = "DefaultReport.pdf";
            Emails = new List<string>();    
        }

        public Guid Id { get; set; }

        public Interval GenerateInterval { get; set; }

        public DateTime GenerateTime { get; set; }

        public TimeSpan MeasurementsFrom { get; set; }

        public TimeSpan MeasurementsTo { get; set; }

        public string Filename { get; set; }

        public string Path { get; set; }

        public List<string> Emails { get; set; }

        /// <summary>
        /// Path.Combine joins the folder and file name. If Filename is already rooted, it returns
        /// Filename alone.
        /// </summary>
        public string FullPath
        {
            get
            {
                return System.IO.Path.Combine(Path, Filename);
            }
        }
    }

    [Serializable]
    public class DailyLimitsDetailed
    {

        public DailyLimitsDetailed()
        {
            // Only the time of day differs between these start times; all share one fixed date.
            // Weekdays switch to evening at 19:00 and Saturdays at 14:00. Sunday's evening and
            // night both start at 22:00, so by default Sunday has no evening span.
            WD_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            WD_EveningStart = new DateTime(2000, 1, 1, 19, 0, 0);
            WD_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);
            Sat_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            Sat_EveningStart = new DateTime(2000, 1, 1, 14, 0, 0);
            Sat_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);
            Sun_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            Sun_EveningStart = new DateTime(2000, 1, 1, 22, 0, 0);
            Sun_NightStart = new DateTime(2000, 1, 1, 22, 0, 0);

            // By default, limits fall from day to evening to night, and Sunday's day limit is the
            // lowest of the three day limits. The evening and night penalties are held separately
            // from the limits.
            WD_DayLimit = 50;
            WD_EveningLimit = 45;
            WD_NightLimit = 40;
            Sat_DayLimit = 50;
            Sat_EveningLimit = 45;
            Sat_NightLimit = 40;
            Sun_DayLimit = 45;
            Sun_EveningLimit = 40;
            Sun_NightLimit = 40;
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

    [Serializable]
    public class DosimeterDetailed
    {

        public DosimeterDetailed()
        {
            // Only the hour of the working-day start is meaningful. The default limits rise green
            // 50, yellow 80, red 85.
            WorkingHours_DayStart = new DateTime(2000, 1, 1, 7, 0, 0);
            Green_Limit = 50;
            Yellow_Limit = 80;
            Red_Limit = 85;
        }

        public DateTime WorkingHours_DayStart { get; set; }
        public float Green_Limit { get; set; }
        public float Yellow_Limit { get; set; }
        public float Red_Limit { get; set; }
    }    
}

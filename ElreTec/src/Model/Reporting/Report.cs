/*
 * Holds one report's settings as plain properties, with defaults filled in by the constructor.
 */
using ElreTec.Shared.Devices;
using System;
using System.Collections.Generic;

namespace ElreTec.Model.Reporting
{
    [Serializable]
    public class Report
    {
        /// <summary>
        /// Starts with empty section and device lists and limits of 60 and 80. Start and end are
        /// both the current local time, so the range is empty until set. The image comes from the
        /// program resources.
        /// </summary>
        public Report()
        {
            Sections = new List<ReportSection>();
            Devices = new List<KnownLibraryDevice>();
            Title = "Default";
            LowerLimit = 60;
            UpperLimit = 80;
            StartTime = DateTime.Now;
            EndTime = DateTime.Now;
            CompanyImage = Properties.Resources.AlnoTor_logo;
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
}

/*
 * Settings for a report made daily or weekly. By default it is saved as DefaultReport.pdf in the
 * common program folder, with an empty list of e-mail recipients.
 */
using System;
using System.Collections.Generic;

namespace ElreTec.Model.Reporting
{
    [Serializable]
    public class PeriodicReport : Report
    {
        public PeriodicReport() : base()
        {
            GenerateTime = DateTime.Now;
            // From and To both start at the current local time of day, so the window has zero
            // length until it is set.
            MeasurementsFrom = DateTime.Now.TimeOfDay;
            MeasurementsTo = DateTime.Now.TimeOfDay;

            Path = Model.Common.CommonProgramDir;
            Filename = "DefaultReport.pdf";

            Emails = new List<string>();
        }

        /// <summary>
        /// Id is not assigned here, so it stays Guid.Empty until set.
        /// </summary>
        public Guid Id { get; set; }
        public Interval GenerateInterval { get; set; }
        public DateTime GenerateTime { get; set; }
        public TimeSpan MeasurementsFrom { get; set; }
        public TimeSpan MeasurementsTo { get; set; }
        public string Filename { get; set; }
        public string Path { get; set; }
        public List<string> Emails { get; set; }
        /// <summary>
        /// System.IO is written out in full because the Path property hides the Path class. Combine
        /// throws if Path or Filename is null.
        /// </summary>
        public string FullPath => System.IO.Path.Combine(Path, Filename);

        public enum Interval
        {
            Day,
            Week
        }
    }
}

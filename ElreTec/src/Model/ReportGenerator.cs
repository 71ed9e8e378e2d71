/*
 * Describes one report definition: the devices to cover, the measurement window, how often and
 * when to generate it, the email recipients, and the yellow and red start levels. Marked
 * serializable so that instances can be saved.
 */
using ElreTec.Shared;
using System;
using System.Collections.Generic;

namespace ElreTec.Model
{
    [Serializable]
    public class ReportGenerator
    {
        public string Name { get; set; }
        public Interval GenerateInterval { get; set; }
        public DateTime GenerateTime { get; set; }
        public DateTime MeasurementsFrom { get; set; }
        public DateTime MeasurementsTo { get; set; }
        public List<string> EmailRecipients { get; set; }
        public Guid Id { get; set; }
        public List<KnownDevice> Devices { get; set; }
        public float YellowStart { get; set; }
        public float RedStart { get; set; }

        public enum Interval
        {
            Day,
            Week
        }
    }
}

/*
 * One report section: its Measurement kinds, its section type and its detailed daily limits.
 */
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;

namespace ElreTec.Model.Reporting
{
    [Serializable]
    public class ReportSection
    {
        public List<Measurement> Measurements { get; set; }
        public SectionType Type { get; set; }
        public DailyLimitsDetailed LimitsDetailed { get; set; }
    }
}

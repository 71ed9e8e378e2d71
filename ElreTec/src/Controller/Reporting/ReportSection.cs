/*
 * Serializable description of one report part: the measurement kinds it covers, its SectionType,
 * and optional detailed day-period limits or dosimeter limits.
 */
using System;
using System.Collections.Generic;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller.Reporting
{
    [Serializable]
    public class ReportSection
    {       
        public List<Measurement> Measurements { get; set; }

        public SectionType Type { get; set; }

        public DailyLimitsDetailed LimitsDetailed { get; set; }

        public DosimeterDetailed DosimeterDetailed { get; set; }        
    }
}

/*
 * A request that covers several devices, dates and Measurement kinds at once, with the daily
 * window given as two TimeSpan values.
 */
using System;
using System.Collections.Generic;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Devices;

namespace ElreTec.Model.NoiseWebService
{
    public class MeasurementRequest
    {
        public List<string> Devices { get; set; }
        public List<DateTime> Dates { get; set; }
        public TimeSpan StartOfDay { get; set; }
        public TimeSpan EndOfDay { get; set; }
        public List<Measurement> Measurements { get; set; }
    }
}

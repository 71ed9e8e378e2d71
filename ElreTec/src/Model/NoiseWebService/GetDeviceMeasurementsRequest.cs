/*
 * A request for one device, one date and one Measurement kind, and a response that carries that
 * device's series as date and value pairs.
 */
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;

namespace ElreTec.Model.NoiseWebService
{
    public class GetDeviceMeasurementsRequest
    {
        public string DeviceId { get; set; }

        public DateTime Date { get; set; }

        public Measurement Type { get; set; }

        /// <summary>
        /// Start and End are plain strings, and nothing here parses them or checks them against
        /// Date.
        /// </summary>
        public string Start { get; set; }

        public string End { get; set; }
    }

    public class AlnoTorDataResponse
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public Measurement Type { get; set; }
        public List<MeasurementCollection> Measurements { get; set; }
    }

    public class MeasurementCollection
    {
        public DateTime Date { get; set; }
        public double Measurement { get; set; }
    }
}

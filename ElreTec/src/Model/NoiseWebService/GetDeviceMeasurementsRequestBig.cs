/*
 * A variant of the single-device request that takes a list of dates in place of one date. Its
 * response holds two record shapes side by side for one device:
 * SoundMeterMessurementDataSingleSmall keeps levels as short with an int ID, and
 * SoundMeterMessurementDataLong keeps levels as double with long IDs and adds counters.
 */
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;

namespace ElreTec.Model.NoiseWebService
{
    public class GetDeviceMeasurementsRequestBig
    {
        public string DeviceId { get; set; }

        public List<DateTime> Dates { get; set; }

        public Measurement Type { get; set; }

        public string Start { get; set; }

        public string End { get; set; }
    }

    public class DeviceMeasurementBin
    {
        public string Name { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// The two lists are independent. Either may be null or empty, and nothing links an entry
        /// in one to an entry in the other.
        /// </summary>
        public List<SoundMeterMessurementDataSingleSmall> Measurements { get; set; }
        public List<SoundMeterMessurementDataLong> MeasurementsLong { get; set; }
    }

    public class SoundMeterMessurementDataSingleSmall
    {
        public int ID { get; set; }
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Each level is a short, so it holds only whole numbers from -32768 to 32767.
        /// </summary>
        public short Ms { get; set; }
        public short LAF { get; set; }
        public short LAeq1s { get; set; }
        public short LAS { get; set; }
        public short LCpeak { get; set; }
    }

    public class SoundMeterMessurementDataLong
    {
        public long ID { get; set; }
        public long SoundMeterID { get; set; }
        public DateTime DateTime { get; set; }
        public double LAeq1sMax { get; set; }
        public double LASmax { get; set; }
        public double LCpeak { get; set; }
        public double LAeq1min { get; set; }
        public double LAeq15min { get; set; }
        public double LAeq60min { get; set; }
        public int LCpeak105dBCount { get; set; }
        public int LCpeak110dBCount { get; set; }
        public int LCpeak115dBCount { get; set; }
        public int LCpeak120dBCount { get; set; }
        public int EmailAlarmCounter { get; set; }
    }
}

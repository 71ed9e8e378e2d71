/*
 * Plain serializable data carriers with no behavior of their own: one record names a device and
 * holds a list of its measurement records, and each measurement record carries identifiers, a
 * timestamp, and integer readings and counters.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    [Serializable]
    public class DeviceMeasurementsShared
    {
        public string Name { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<SoundMeterMessurementShared> MeasurementsLong { get; set; }
    }

    [Serializable]
    public class SoundMeterMessurementShared
    {

        public long ID { get; set; }
        public long SoundMeterID { get; set; }


        public DateTime DateTime { get; set; }

        public int LAeq1sMax { get; set; }
        public int LASmax { get; set; }
        public int LCpeak { get; set; }
        public int LAeq1min { get; set; }
        public int LAeq15min { get; set; }
        public int LAeq60min { get; set; }

        public int LCpeak105dBCount { get; set; }
        public int LCpeak110dBCount { get; set; }
        public int LCpeak115dBCount { get; set; }
        public int LCpeak120dBCount { get; set; }
        public int EmailAlarmCounter { get; set; }

    }
}

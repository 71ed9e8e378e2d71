/*
 * Holds the settings and state of one sound meter: identity strings, alarm limit, delay and
 * measurement, day and night warning-light thresholds, night schedule, analog output, display
 * byte, wireless link numbers, alarm email list and firmware versions. The constructor fills in
 * working defaults, so a new instance is usable before any settings are loaded. LongIdFromString
 * parses the dash-separated hexadecimal LongId into numbers.
 */
using System;
using System.Collections.Generic;

namespace ElreTec.Shared
{
    /// <summary>
    /// Serializable, so a whole instance, including the nested structs and the night config, can be
    /// written out with the .NET serializers.
    /// </summary>
    [Serializable]
    public class KnownDevice
    {
        /// <summary>
        /// LedConfig is a struct, so these fields hold the values themselves and the constructor
        /// can set their members directly. A caller reading a LedConfig property gets a copy and
        /// must assign it back for a change to take effect.
        /// </summary>
        private Structures.LedConfig _ledConfigGreen;
        private Structures.LedConfig _ledConfigYellow;
        private Structures.LedConfig _ledConfigRed;
        private Structures.LedConfig _ledConfigGreenNight;
        private Structures.LedConfig _ledConfigYellowNight;
        private Structures.LedConfig _ledConfigRedNight;
        /// <summary>
        /// Initialized here so a new instance never has a null NightConfig; the setter can still
        /// store null.
        /// </summary>
        private Structures.NightConfig _nightConfig = new Structures.NightConfig();
        private float _actualLevel = 0;
        private Structures.AnalogConfig _analogConfig;
        private byte _displayConfig = 1;
        private Structures.WirelessType _wirelessType = Structures.WirelessType.None;
        private List<Structures.DeviceVersion> _fwVersions = new List<Structures.DeviceVersion>();

        // Serializable variables
        public Structures.MountingVariant Variant { get; set; }
        public string Name { get; set; }
        public string UniqueId { get; set; }
        public string MeasPointId { get; set; }
        public string LongId { get; set; }
        public float AlarmThreshold { get; set; }
        public float AlarmDelay { get; set; }
        public Measurements.Measurement AlarmMeasurement { get; set; }
        public float actualLevel { get { return _actualLevel; } set { _actualLevel = value; } }
        public Structures.NightConfig NightConfig { get { return _nightConfig; } set { _nightConfig = value; } }
        public byte DisplayConfig { get { return _displayConfig; } set { _displayConfig = value; } }
        public Structures.AnalogConfig AnalogConfig { get { return _analogConfig; } set { _analogConfig = value; } }
        public Structures.LedConfig LedConfigGreen { get { return _ledConfigGreen; } set { _ledConfigGreen = value; } }
        public Structures.LedConfig LedConfigYellow { get { return _ledConfigYellow; } set { _ledConfigYellow = value; } }
        public Structures.LedConfig LedConfigRed { get { return _ledConfigRed; } set { _ledConfigRed = value; } }
        public Structures.LedConfig LedConfigGreenNight { get { return _ledConfigGreenNight; } set { _ledConfigGreenNight = value; } }
        public Structures.LedConfig LedConfigYellowNight { get { return _ledConfigYellowNight; } set { _ledConfigYellowNight = value; } }
        public Structures.LedConfig LedConfigRedNight { get { return _ledConfigRedNight; } set { _ledConfigRedNight = value; } }
        public Structures.WirelessType WirelessDeviceType { get { return _wirelessType; } set { _wirelessType = value; } }
        public List<string> AlarmEmail { get; set; }
        public int WirelessId { get; set; }
        public int WirelessNet { get; set; }
        public int WirelessChannel { get; set; }
        /// <summary>
        /// The getter replaces a null list with an empty one, whether the null came from the setter
        /// or from restored data, so callers can add items without checking for null.
        /// </summary>
        public List<Structures.DeviceVersion> FwVersions
        {
            get
            {
                if (_fwVersions == null)
                    _fwVersions = new List<Structures.DeviceVersion>();
                return _fwVersions;
            }
            set { _fwVersions = value; }
        }
        public bool ConnectedOnUsb { get; set; }
        public bool ShowEmailSendOnChart { get; set; }
        // End off Serializable variables

        public KnownDevice()
        {
            Variant = Structures.MountingVariant.Unknown;
            Name = "";
            UniqueId = "";
            MeasPointId = "";
            // The default alarm limit is 94.0 for 2 seconds (the delay is in milliseconds), judged on LAeq,1s.
            AlarmThreshold = 94.0f;
            AlarmDelay = 2000;
            AlarmMeasurement = Measurements.Measurement.laeq1s;
            AlarmEmail = new List<string>();
            // All three wireless numbers start at -1 and keep that value until they are set.
            WirelessId = -1;
            WirelessNet = -1;
            WirelessChannel = -1;
            ShowEmailSendOnChart = false;
            ConnectedOnUsb = true;

            // The day lights default to green from 55, yellow from 65 and red from 85, each up to
            // 120, all on LAeq,1s, and the night set below repeats the same numbers. Delays,
            // intensity and the flag bytes keep their zero struct defaults.
            _ledConfigGreen.LowLevel = 55.0f;
            _ledConfigGreen.HighLevel = 120.0f;
            _ledConfigGreen.NoiseMeasurement = Measurements.Measurement.laeq1s;

            _ledConfigYellow.LowLevel = 65.0f;
            _ledConfigYellow.HighLevel = 120.0f;
            _ledConfigYellow.NoiseMeasurement = Measurements.Measurement.laeq1s;

            _ledConfigRed.LowLevel = 85.0f;
            _ledConfigRed.HighLevel = 120.0f;
            _ledConfigRed.NoiseMeasurement = Measurements.Measurement.laeq1s;

            _ledConfigGreenNight.LowLevel = 55.0f;
            _ledConfigGreenNight.HighLevel = 120.0f;
            _ledConfigGreenNight.NoiseMeasurement = Measurements.Measurement.laeq1s;

            _ledConfigYellowNight.LowLevel = 65.0f;
            _ledConfigYellowNight.HighLevel = 120.0f;
            _ledConfigYellowNight.NoiseMeasurement = Measurements.Measurement.laeq1s;

            _ledConfigRedNight.LowLevel = 85.0f;
            _ledConfigRedNight.HighLevel = 120.0f;
            _ledConfigRedNight.NoiseMeasurement = Measurements.Measurement.laeq1s;

            // Night limits start disabled at both ends, with a window from 20:00 to 08:00; the
            // calendar dates only put End on the day after Start.
            _nightConfig.BottomEnabled = false;
            _nightConfig.TopEnabled = false;
            _nightConfig.Start = new DateTime(2016, 1, 1, 20, 0, 0);
            _nightConfig.End = new DateTime(2016, 1, 2, 8, 0, 0);
            _actualLevel = 0;
        }

        /// <summary>
        /// Splits LongId on '-' and parses each part as hexadecimal, so "1A-2B-3C" gives {26, 43,
        /// 60}. With fewer than three parts, the missing entries stay 0. A null LongId, a part that
        /// is not hexadecimal, or a fourth part (which overruns the three-element array) returns an
        /// empty array.
        /// </summary>
        public uint[] LongIdFromString()
        {
            var nums = new uint[0];
            try
            {
                var buff = LongId.Split('-');
                var cnt = 0;
                nums = new uint[3];
                foreach (var str in buff)
                {
                    nums[cnt] = uint.Parse(str, System.Globalization.NumberStyles.HexNumber);
                    cnt += 1;
                }
            }
            catch
            {
                nums = new uint[0];
            }
            return nums;
        }
    }
}

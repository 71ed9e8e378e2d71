/*
 * Lists the meter hardware variants, the option enums, and the version and configuration records
 * kept for each device, along with static checks that map a variant to its features. The checks
 * depend on the enum's numeric order: the 400 series is the continuous block from AlnoTor400_0
 * (6) to AlnoTor470 (17). Place any new variant with that range in mind.
 */
using System;

namespace ElreTec.Shared
{
    public static class MountingVariantUtils
    {
        /// <summary>
        /// True for values 6 through 17, which covers both the _0 variants and the plain 400-series
        /// names.
        /// </summary>
        public static bool Is400Series(Structures.MountingVariant variant) =>
            variant >= Structures.MountingVariant.AlnoTor400_0 && variant <= Structures.MountingVariant.AlnoTor470;

        /// <summary>
        /// Returns true for every variant; the argument is never examined.
        /// </summary>
        public static bool HasModem(Structures.MountingVariant variant) =>
            true;

        /// <summary>
        /// True for the 400 series and for AlnoTor300, 310 and 320; false for Unknown, Fenlario
        /// and WirelessReceiver.
        /// </summary>
        public static bool HasLAN(Structures.MountingVariant variant) =>
            Is400Series(variant) || variant == Structures.MountingVariant.AlnoTor300 ||
            variant == Structures.MountingVariant.AlnoTor320 || variant == Structures.MountingVariant.AlnoTor310;

        /// <summary>
        /// Uses the same range test as Is400Series, so the two always agree.
        /// </summary>
        public static bool HasW2E(Structures.MountingVariant variant) =>
            variant >= Structures.MountingVariant.AlnoTor400_0 && variant <= Structures.MountingVariant.AlnoTor470;
    }

    /// <summary>
    /// The meter kinds the live views tell apart by KnownDevice.WirelessDeviceType. AirMonitor:
    /// the 868 MHz meters, whose readings carry RSSI and no per-second records. AlnoTor: a meter
    /// heard on no wireless link, which keeps minute intervals only (MQTT meters send per-second
    /// records).
    /// </summary>
    public static class WirelessDeviceType
    {
        public const Structures.WirelessType AirMonitor = Structures.WirelessType.f868MHz;
        public const Structures.WirelessType AlnoTor = Structures.WirelessType.None;
    }

    namespace Structures
    {
        /// <summary>
        /// The values are explicit because Is400Series and HasW2E compare by range, and a member
        /// added inside 6 to 17 would change both results.
        /// </summary>
        public enum MountingVariant
        {
            Unknown = 0,
            AlnoTor300 = 1,
            Fenlario = 2,

            AlnoTor320 = 3,
            AlnoTor310 = 4,

            WirelessReceiver = 5,

            AlnoTor400_0 = 6,
            AlnoTor410_0 = 7,
            AlnoTor420_0 = 8,
            AlnoTor450_0 = 9,
            AlnoTor460_0 = 10,
            AlnoTor470_0 = 11,

            AlnoTor400 = 12,
            AlnoTor410 = 13,
            AlnoTor420 = 14,
            AlnoTor450 = 15,
            AlnoTor460 = 16,
            AlnoTor470 = 17,

            // Models only the Modbus page tells apart; numbered after the 400 series.
            ControlledUnit = 18,
            ControlledUnitChainStart = 19,
            ControlledUnitChainEnd = 20,
            MountedUnit = 21,
            MountedUnitChainMiddle = 22,
            MountedUnitChainStart = 23,
            SmartMic = 24,
            SmartMicChainMiddle = 25,
            SmartMicChainMiddleLoRa = 26,
            Smartmic1EthernetAndLora = 27,
            Smartmic1EthernetAndLoraChainMiddle = 28,
            SmartMicChainEnd = 29,
            SmartMicChainStart = 30,
            AlnoTor200Ethernet = 31,
        }

        public enum OutputType
        {
            U0_10V = 0,
            I4_20mA = 1
        }

        public enum WirelessType
        {
            f868MHz = 0,
            Mqtt = 1,
            None = 2
        }

        /// <summary>
        /// Holds a name, a location, a three-element int id and a major, minor and build number,
        /// each a byte from 0 to 255.
        /// </summary>
        [Serializable]
        public class DeviceVersion
        {
            private int[] _id = new int[3];
            private string _name;
            private string _location;
            private byte _major;
            private byte _minor;
            private byte _build;

            public string Name { get { return _name; } set { _name = value; } }
            public string Location { get { return _location; } set { _location = value; } }
            public int[] Id { get { return _id; } set { _id = value; } }
            public byte Major { get { return _major; } set { _major = value; } }
            public byte Minor { get { return _minor; } set { _minor = value; } }
            public byte Build { get { return _build; } set { _build = value; } }
        }

        [Serializable]
        public class NightConfig
        {
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public bool TopEnabled { get; set; }
            public bool BottomEnabled { get; set; }
        }

        /// <summary>
        /// A struct, so KnownDevice hands out copies, and a change takes effect only when the copy
        /// is assigned back.
        /// </summary>
        [Serializable]
        public struct AnalogConfig
        {
            public Measurements.Measurement Out1;
            public Measurements.Measurement Out2;
            public OutputType outputType;
            public float minimumDB;
            public float maximumDB;
        }

        /// <summary>
        /// A struct, so any member left unset stays zero; KnownDevice's constructor sets only
        /// LowLevel, HighLevel and NoiseMeasurement.
        /// </summary>
        [Serializable]
        public struct LedConfig
        {
            public float LowLevel;
            public float HighLevel;
            public uint DelayBeforeActivation;
            public uint uiDelayAfterActivation;
            public Measurements.Measurement NoiseMeasurement;
            public byte Intensity;
            public byte UseAmbientLight;
            public byte NightDisable;
            public byte Flashing;
        }
    }
}

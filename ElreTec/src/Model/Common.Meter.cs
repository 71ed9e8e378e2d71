/*
 * The meter protocol types: configuration selectors, the clock, firmware versions and the small
 * structs the meter sends and takes as raw bytes (little-endian, packed). The values and layouts
 * below are this program's definition of the protocol; the stand-in meter (stubs/UsbLibrary)
 * compiles this same file so both sides agree. Keep it free of other project types.
 */
using System;
using System.Runtime.InteropServices;

namespace ElreTec.Model
{
    partial class Common
    {
        /// <summary>
        /// Selector byte of a config frame. Green to Immission address the first (day) light set;
        /// the second (night) set is the same selector plus 5, DayLimit2 to NightLimit2.
        /// </summary>
        public enum LED : byte
        {
            Green = 1,
            Yellow = 2,
            Red = 3,
            Immission = 4,
            LogConfig = 5,
            DayLimit2 = 6,
            NightLimit2 = 8,
            NightConfig = 9,
            DisplayConfig = 10
        }

        /// <summary>
        /// Selector of a second-set light reply: LED value plus 5.
        /// </summary>
        public enum ConfigType : byte
        {
            eConfigGreen2 = (byte)LED.Green + 5,
            eConfigYellow2 = (byte)LED.Yellow + 5,
            eConfigRed2 = (byte)LED.Red + 5
        }

        /// <summary>
        /// The meter clock: year minus 2000, month, day, hour, minute, second.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BoardTime
        {
            public byte Year;
            public byte Month;
            public byte Day;
            public byte Hour;
            public byte Minute;
            public byte Second;
        }

        /// <summary>
        /// The logger settings: on or off and the seconds between two log records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LogConfig
        {
            public byte Enabled;
            public ushort IntervalSecs;
        }

        /// <summary>
        /// The night window as six bytes; StartHour may carry the 0x80 (top) and 0x40 (bottom)
        /// flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NightConfigTarget
        {
            public byte StartHour;
            public byte StartMin;
            public byte StartSec;
            public byte EndHour;
            public byte EndMin;
            public byte EndSec;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Dosimeter
        {
            public byte Enabled;
            public byte Absolute;
            public byte LevelYellow;
            public byte LevelRed;
            public byte Start;
        }

        /// <summary>
        /// Default logger settings of the office quick setup: logging on, one record a minute.
        /// </summary>
        public static LogConfig FenlarioDefaultLog = new LogConfig { Enabled = 1, IntervalSecs = 60 };

        /// <summary>
        /// A firmware version as the meter and the USB chip send it: Major, Minor, Build, one
        /// spare byte, then three 32-bit id words. Missing bytes read as 0.
        /// </summary>
        public class FwVersion
        {
            public const int TotalLength = 16;

            public int Major;
            public int Minor;
            public int Build;
            public int[] Id = new int[3];

            public FwVersion(byte[] raw)
            {
                byte[] b = new byte[TotalLength];
                Array.Copy(raw, b, Math.Min(raw.Length, TotalLength));
                Major = b[0];
                Minor = b[1];
                Build = b[2];
                for (int i = 0; i < 3; i++)
                    Id[i] = BitConverter.ToInt32(b, 4 + 4 * i);
            }

            public byte[] GetBytes()
            {
                byte[] b = new byte[TotalLength];
                b[0] = (byte)Major;
                b[1] = (byte)Minor;
                b[2] = (byte)Build;
                for (int i = 0; i < 3; i++)
                    Array.Copy(BitConverter.GetBytes(Id[i]), 0, b, 4 + 4 * i, 4);
                return b;
            }

            public override string ToString()
            {
                return $"{Major}.{Minor}.{Build}";
            }
        }

        /// <summary>
        /// The radio chip's version: Major, Minor, Build, then three unsigned 32-bit id words.
        /// </summary>
        public class SimpleFwVersion
        {
            public const int InvariantLength = 15;

            public int Major { get; set; }
            public int Minor { get; set; }
            public int Build { get; set; }
            public uint[] Id { get; set; } = new uint[3];

            public SimpleFwVersion()
            {
            }

            public SimpleFwVersion(byte[] raw)
            {
                byte[] b = new byte[InvariantLength];
                Array.Copy(raw, b, Math.Min(raw.Length, InvariantLength));
                Major = b[0];
                Minor = b[1];
                Build = b[2];
                for (int i = 0; i < 3; i++)
                    Id[i] = BitConverter.ToUInt32(b, 3 + 4 * i);
            }

            public byte[] GetBytes()
            {
                byte[] b = new byte[InvariantLength];
                b[0] = (byte)Major;
                b[1] = (byte)Minor;
                b[2] = (byte)Build;
                for (int i = 0; i < 3; i++)
                    Array.Copy(BitConverter.GetBytes(Id[i]), 0, b, 3 + 4 * i, 4);
                return b;
            }

            public override string ToString()
            {
                return $"{Major}.{Minor}.{Build}";
            }
        }
    }
}

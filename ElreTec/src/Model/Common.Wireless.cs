/*
 * What wireless meters send, and how it is decoded. A one-minute "ns" record and a "highres"
 * block of one value a second both start with the time as a 32-bit count of seconds since
 * 1970-01-01 UTC. All numbers are little-endian; levels are 32-bit floats in dB. A payload shorter
 * than its layout leaves the missing values at 0: the decoders never throw, because they run on
 * worker threads where an exception would end the program.
 *
 * ns, version by version (after the time):
 *   V1: 4 counter bytes (LCpeak above 105, 110, 115, 120 dB), then LAFmax, LASmax, LAeq1sMax,
 *       LCpeak, LAeq1min, LAeq15min, LAeq60min
 *   V2: as V1, then LCFmax, LCSmax, LCeq1sMax, LCeq1min, LCeq15min, LCeq60min
 *   V3: as V2, then LAeq10min, LCeq10min
 *   V4: as V3, then a 32-bit count of alarm e-mails the meter asked for
 *   V5: as V4, but the four counters are 16-bit
 * highres, version by version (after the time): one byte of seconds between values, then the
 * series, each N floats with N = the rest of the payload divided by the number of series:
 *   V1: LAeq1s; V2: LAeq1s, LAS, LAFmax, LCpeakMax; V3: as V2, then LCFmax, LCS;
 *   V4: as V3, then LCeq1s. Series a version lacks are all 0.
 */
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace ElreTec.Model
{
    partial class Common
    {
        public delegate void NewHighRes(int id, HighResRecordV2 record);
        public delegate void WirelessRefreshRateChange(int refreshRateSecs);

        public static event NewHighRes OnNewHighResRecord;
        public static event NewHighRes OnCachedHighResRecord;
        public static event WirelessRefreshRateChange OnWirelessRefreshRateChange;

        /// <summary>
        /// Seconds between the high-resolution blocks the meters publish (Settings.RefreshRate).
        /// </summary>
        public static int WirelessRefreshRateSecs
        {
            get { return Properties.Settings.Default.RefreshRate; }
            set
            {
                Properties.Settings.Default.RefreshRate = value;
                Properties.Settings.Default.Save();
                OnWirelessRefreshRateChange?.Invoke(value);
            }
        }

        private static DateTime FromUnixTime(byte[] raw)
        {
            if (raw == null || raw.Length < 4)
                return DateTime.MinValue;
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(BitConverter.ToUInt32(raw, 0)).ToLocalTime();
        }

        /// <summary>
        /// One minute of a wireless meter's readings.
        /// </summary>
        public class MeasurementFromWirelessV2
        {
            public DateTime MeasurementTime;
            public float LAFmax, LASmax, LAeq1sMax, LCpeak, LAeq1min, LAeq15min, LAeq60min;
            public float LCFmax, LCSmax, LCeq1sMax, LCeq1min, LCeq15min, LCeq60min;
            public float LAeq10min, LCeq10min;
            public int LCpeakAbove105, LCpeakAbove110, LCpeakAbove115, LCpeakAbove120;
            public int EmailAlarmCounter;

            public void InitFromBytesV1(byte[] raw) { Decode(raw, 7, false, 1); }
            public void InitFromBytes(byte[] raw) { Decode(raw, 13, false, 1); }
            public void InitFromBytesV3(byte[] raw) { Decode(raw, 15, false, 1); }
            public void InitFromBytesV4(byte[] raw) { Decode(raw, 15, true, 1); }
            public void InitFromBytesV5(byte[] raw) { Decode(raw, 15, true, 2); }

            private void Decode(byte[] raw, int floats, bool alarmCounter, int counterSize)
            {
                raw = raw ?? new byte[0];
                MeasurementTime = FromUnixTime(raw);
                int o = 4;
                int[] counters = new int[4];
                for (int i = 0; i < 4; i++, o += counterSize)
                    if (o + counterSize <= raw.Length)
                        counters[i] = counterSize == 1 ? raw[o] : BitConverter.ToUInt16(raw, o);
                LCpeakAbove105 = counters[0];
                LCpeakAbove110 = counters[1];
                LCpeakAbove115 = counters[2];
                LCpeakAbove120 = counters[3];
                float[] f = new float[15];
                for (int i = 0; i < floats; i++, o += 4)
                    if (o + 4 <= raw.Length)
                        f[i] = BitConverter.ToSingle(raw, o);
                LAFmax = f[0]; LASmax = f[1]; LAeq1sMax = f[2]; LCpeak = f[3];
                LAeq1min = f[4]; LAeq15min = f[5]; LAeq60min = f[6];
                LCFmax = f[7]; LCSmax = f[8]; LCeq1sMax = f[9]; LCeq1min = f[10]; LCeq15min = f[11]; LCeq60min = f[12];
                LAeq10min = f[13]; LCeq10min = f[14];
                if (alarmCounter && o + 4 <= raw.Length)
                    EmailAlarmCounter = BitConverter.ToInt32(raw, o);
            }
        }

        /// <summary>
        /// A block of one-second readings: value i was measured at StartTime + i * IntervalSecs.
        /// Every list is as long as LAeq1s.
        /// </summary>
        public class HighResRecordV2
        {
            public DateTime StartTime;
            public int IntervalSecs;
            public List<float> LAeq1s = new List<float>();
            public List<float> LAS = new List<float>();
            public List<float> LAFmax = new List<float>();
            public List<float> LCpeakMax = new List<float>();
            public List<float> LCFmax = new List<float>();
            public List<float> LCS = new List<float>();
            public List<float> LCeq1s = new List<float>();

            /// <summary>
            /// Reads the first <paramref name="series"/> lists in the order of the file comment.
            /// </summary>
            public static HighResRecordV2 FromBytes(byte[] raw, int series)
            {
                raw = raw ?? new byte[0];
                var rec = new HighResRecordV2 { StartTime = FromUnixTime(raw), IntervalSecs = raw.Length > 4 ? Math.Max(1, (int)raw[4]) : 1 };
                List<float>[] order = { rec.LAeq1s, rec.LAS, rec.LAFmax, rec.LCpeakMax, rec.LCFmax, rec.LCS, rec.LCeq1s };
                int n = Math.Max(0, raw.Length - 5) / (4 * series);
                for (int s = 0; s < order.Length; s++)
                    for (int i = 0; i < n; i++)
                        order[s].Add(s < series ? BitConverter.ToSingle(raw, 5 + 4 * (s * n + i)) : 0f);
                return rec;
            }
        }

        public static void NewHighResRecord(int id, byte[] payload) { OnNewHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 1)); }
        public static void NewHighResRecordV2(int id, byte[] payload) { OnNewHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 4)); }
        public static void NewHighResRecordV3(int id, byte[] payload) { OnNewHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 6)); }
        public static void NewHighResRecordV4(int id, byte[] payload) { OnNewHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 7)); }
        public static void CachedHighResRecord(int id, byte[] payload) { OnCachedHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 1)); }
        public static void CachedHighResRecordV2(int id, byte[] payload) { OnCachedHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 4)); }
        public static void CachedHighResRecordV3(int id, byte[] payload) { OnCachedHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 6)); }
        public static void CachedHighResRecordV4(int id, byte[] payload) { OnCachedHighResRecord?.Invoke(id, HighResRecordV2.FromBytes(payload, 7)); }

        /// <summary>
        /// One minute of LCpeak figures of a device, for the peak statistics.
        /// </summary>
        public class PeakCounters
        {
            public float Max;
            public int Above105, Above110, Above115, Above120;
            public DateTime Date;
            public string DeviceName;
            public KnownDevice Device;
        }

        /// <summary>
        /// True when the text is a JSON object or array.
        /// </summary>
        public bool IsJsonString(string text)
        {
            text = (text ?? "").Trim();
            if (!(text.StartsWith("{") && text.EndsWith("}")) && !(text.StartsWith("[") && text.EndsWith("]")))
                return false;
            try
            {
                JToken.Parse(text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The measurement a "Show in chart" slider value stands for: minutes of LAeq (0 = per
        /// second), 100000 plus minutes of LCeq (100000 = per second), and -1 to -6 for LAeq total,
        /// LCpeak, LAF, LAS, LCF and LCS.
        /// </summary>
        public static Measurement MeasurementFromInterval(int value)
        {
            switch (value)
            {
                case -1: return Measurement.leqall;
                case -2: return Measurement.LCpeak;
                case -3: return Measurement.fastdBA;
                case -4: return Measurement.slowdBA;
                case -5: return Measurement.fastdBC;
                case -6: return Measurement.slowdBC;
                case 0: return Measurement.laeq1s;
                case 1: return Measurement.leq1min;
                case 15: return Measurement.leq15min;
                case 30: return Measurement.leq30min;
                case 60: return Measurement.leq60min;
                case 480: return Measurement.leq8h;
                case 1440: return Measurement.leq24h;
                case 100000: return Measurement.lceq1s;
                case 100001: return Measurement.lceq1min;
                case 100005: return Measurement.lceq5min;
                case 100010: return Measurement.lceq10min;
                case 100015: return Measurement.lceq15min;
                case 100060: return Measurement.lceq60min;
            }
            if (value >= 2 && value <= 10)
                return Measurement.leq2min + (value - 2);
            return Measurement.unknown;
        }
    }
}

/*
 * Holds the last known state of the connected meter in static fields and turns raw message
 * payloads into typed values that reach subscribers through static events. Each Set method handles
 * one kind of message: it decodes the bytes, usually stores the result, and then raises its event
 * synchronously on the caller's thread, so handlers run before the method returns. Properties and
 * getters expose the stored values to code that polls instead of subscribing. Several setters
 * expect a leading selector byte and drop it before decoding, so the byte layout passed in must
 * match what each method indexes.
 */
using ElreTec.DebugTools;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using System;
using System.Linq;
using static ElreTec.Controller.Helpers;

namespace ElreTec.Model
{
    public static class LevelMeter
    {
        /// <summary>
        /// Members are numbered from zero in declaration order, and SetUsbState casts a raw byte to
        /// this type, so reordering them changes how incoming bytes are read.
        /// </summary>
        public enum UsbStates
        {
            Error,
            Insert,
            Fw1Copy,
            Fw2Copy,
            ConfigCopy,
            LogCopy,
            CopyProgress,
            CopyDone
        }
        private static bool _isConnected = false;
        private static string _firmwareVersion = "---";
        private static string _esp32Version = "---";
        private static string _id = "-";
        private static string _longId = "-";
        /// <summary>
        /// When set, SetRealTimeData copies each new one-second A-weighted level into its
        /// actualLevel field; when null, real-time data stays only in this class and its event.
        /// </summary>
        public static KnownDevice UsbDevice { get => _usbDevice; set => _usbDevice = value; }
        private static KnownDevice _usbDevice;

        /// <summary>
        /// Incremented once per real-time sample in SetRealTimeData.
        /// </summary>
        private static int _countMeasure = 0;
        
        public delegate void dConnectionChange(bool isConnected);
        public static event dConnectionChange OnConnectionChange;
        
        /// <summary>
        /// Stores the state before raising the event, so handlers that read IsConnected see the new
        /// value; the event fires on every call, even if the state is unchanged.
        /// </summary>
        public static void SetConnectionState(bool isConnected)
        {
            _isConnected = isConnected;
            if (OnConnectionChange != null)
                OnConnectionChange(isConnected);
        }

        public static bool IsConnected { get => _isConnected;  }

        public static event Common.dFirmwareVersion OnFirmwareVersion;

        /// <summary>
        /// Stores the version and short id, logs them, and passes longId to handlers without
        /// storing it.
        /// </summary>
        public static void SetFwVersion(string version, string id, string longId)
        {
            _firmwareVersion = version;
            _id = id;
            DebugLog.Log($"Got meter version: {_firmwareVersion} {_id}");
            
            if (OnFirmwareVersion != null)
            {
                OnFirmwareVersion(_firmwareVersion, _id, longId);
            }
        }

        public static string FwVersion { get => _firmwareVersion; }
        public static string ESP32Version { get => _esp32Version; }
        public static string Id { get => _id;  }
        public static string LongId { get => _longId;  }

        public delegate void dRealTimeData(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s);
        public static event dRealTimeData OnRealTimeDataBasic;

        private static float _dBAfast;
        private static float _laeq1s;
        private static float _dBAslow;
        private static float _LCpeak;

        /// <summary>
        /// Only the A-weighted fast, slow, one-second and C peak values are kept in fields; the
        /// C-weighted fast, slow and one-second values are only forwarded. Handlers run before the
        /// UsbDevice level is updated.
        /// </summary>
        public static void SetRealTimeData(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s)
        {
            _dBAfast = dBAfast;
            _dBAslow = dBAslow;
            _laeq1s = laeq1s;
            _LCpeak = LCpeak;
            _countMeasure++;
            
            if (OnRealTimeDataBasic != null)
                OnRealTimeDataBasic(dt, _dBAfast, _laeq1s, _dBAslow, _LCpeak, dbCfast, dbCslow, lceq1s);

            if (_usbDevice != null)
            {
                _usbDevice.actualLevel = _laeq1s;
            }
        }

        public delegate void dRms(float rms);
        public static event dRms OnRms;
        private static float _rms;

        public static void SetRms(float rms)
        {
            _rms = rms;
            if (OnRms != null)
                OnRms(_rms);
        }

        public delegate void dLEQData(float laeq1min, float laeq10min, float laeq15min, float laeq60min, float lceq1min, float lceq10min, float lceq15min, float lceq60min, byte[] peakCounters);
        public static event dLEQData OnLEQDataBasic;

        /// <summary>
        /// Nothing is stored; the averages and the peak counter array go straight to handlers,
        /// which receive the caller's array itself.
        /// </summary>
        public static void SetLeqs(float laeq1min, float laeq10min, float laeq15min, float laeq60min, float lceq1min, float lceq10min, float lceq15min, float lceq60min, byte[] peakCounters)
        {
            
            if (OnLEQDataBasic != null)
                OnLEQDataBasic(laeq1min, laeq10min, laeq15min, laeq60min, lceq1min, lceq10min, lceq15min, lceq60min, peakCounters);

        }
        
        public delegate void dLedConfiguration(Common.LED led, LedConfig ledConfig);
        /// <summary>
        /// These three fields are written by both SetLedConfiguration and SetLedConfiguration2, so
        /// whichever message arrived last decides the stored value.
        /// </summary>
        private static LedConfig GreenLedConfig;
        private static LedConfig YellowLedConfig;
        private static LedConfig RedLedConfig;
        private static Common.LogConfig LogConfig;

        public static event dLedConfiguration OnLedConfiguration;
        public static event dLedConfiguration OnLedConfiguration2;

        public delegate void dLogConfiguration(Common.LogConfig logConfig);
        public static event dLogConfiguration OnLogConfiguration;

        public delegate void dNightConfiguration(DateTime dtstart, DateTime dtEnd, bool topEnabled, bool bottomEnabled);

        private static NightConfig NightConfig = new NightConfig(); 

        public static event dNightConfiguration OnNightConfiguration;

        /// <summary>
        /// Byte 0 packs two flags and the start hour: bit 7 (0x80) is TopEnabled, bit 6 (0x40) is
        /// BottomEnabled and the low six bits are the hour; bytes 1 and 2 are start minute and
        /// second, bytes 3 to 5 end hour, minute and second. For example 0x8A gives Top on, Bottom
        /// off and start hour 10. Both times sit on one fixed calendar day, so only the time of day
        /// carries meaning.
        /// </summary>
        public static NightConfig NightConfigInitFromBytes(byte[] rawSocketData)
        {
            var test = new NightConfig();
            try
            {
                test.TopEnabled = (rawSocketData[0] & 0x80) > 0;
                test.BottomEnabled = (rawSocketData[0] & 0x40) > 0;
                test.Start = new DateTime(2012, 1, 1, rawSocketData[0] & 0x3f, rawSocketData[1], rawSocketData[2]);
                test.End = new DateTime(2012, 1, 1, rawSocketData[3], rawSocketData[4], rawSocketData[5]);
            }
            catch
            {
                // An out-of-range field or an array shorter than six bytes throws; both flags are
                // then cleared, while Start and End keep whatever was set before the failure.
                test.TopEnabled = false;
                test.BottomEnabled = false;
            }
            return test;
        }

        /// <summary>
        /// Copies bytes 0 to 5 unchanged into the six fields; unlike NightConfigInitFromBytes, byte
        /// 0 is not split into flags and hour.
        /// </summary>
        public static Common.NightConfigTarget NightConfigTargetInitFromBytes(byte[] rawSocketData)
        {
            var test = new Common.NightConfigTarget()
            {
                StartHour = rawSocketData[0],
                StartMin = rawSocketData[1],
                StartSec = rawSocketData[2],
                EndHour = rawSocketData[3],
                EndMin = rawSocketData[4],
                EndSec = rawSocketData[5],
            };
            return test;
        }
        public static void SetNightConfiguration(byte[] rawSocketData)
        {
            // Byte 0 of the message is skipped before decoding, and the result replaces the stored
            // config even when decoding fell back to cleared flags.
            NightConfig = NightConfigInitFromBytes(rawSocketData.Skip(1).ToArray());
            if (OnNightConfiguration != null)
                OnNightConfiguration(NightConfig.Start, NightConfig.End, NightConfig.TopEnabled, NightConfig.BottomEnabled);
        }

        /// <summary>
        /// Inverse of NightConfigInitFromBytes: the start hour is ORed with 0x80 and 0x40 for the
        /// flags, so hour 10 with only Top enabled gives 0x8A.
        /// </summary>
        public static byte[] NightConfigToBytes(NightConfig config)
        {
            byte[] res = new byte[6];
            res[0] = (byte)(config.Start.Hour);
            if (config.TopEnabled) res[0] |= 0x80;
            if (config.BottomEnabled) res[0] |= 0x40;
            res[1] = (byte)(config.Start.Minute);
            res[2] = (byte)(config.Start.Second);
            res[3] = (byte)(config.End.Hour);
            res[4] = (byte)(config.End.Minute); ;
            res[5] = (byte)(config.End.Second);
            return res;
        }


        /// <summary>
        /// Maps the payload onto LedConfig through DeserializeMsg; the payload must already have
        /// the selector byte removed.
        /// </summary>
        public static LedConfig LedConfigInitFromBytes(byte[] rawSocketData)
        {   
            return DeserializeMsg<LedConfig>(rawSocketData);
        }
        /// <summary>
        /// Byte 0 selects the LED and the rest is the config; the array needs at least one byte, or
        /// the copy length goes negative. Unknown LED values are dropped without storing or raising
        /// the event.
        /// </summary>
        public static void SetLedConfiguration(byte[] rawSocketData)
        {
            Common.LED led = (Common.LED)rawSocketData[0];
            byte[] data = new byte[rawSocketData.Length - 1];
            Array.Copy(rawSocketData, 1, data, 0, data.Length);
            switch (led)
            {
                case Common.LED.Green:
                    GreenLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration != null)
                        OnLedConfiguration(led, GreenLedConfig);
                    break;
                case Common.LED.Yellow:
                    YellowLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration != null)
                        OnLedConfiguration(led, YellowLedConfig);
                    break;
                case Common.LED.Red:
                    RedLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration != null)
                        OnLedConfiguration(led, RedLedConfig);
                    break;
                default:
                    break;
            }            
        }

        public static Common.LogConfig LogConfigInitFromBytes(byte[] rawSocketData)
        {
            return DeserializeMsg<Common.LogConfig>(rawSocketData);
        }

        /// <summary>
        /// Drops byte 0 and deserializes the rest into the stored log config before notifying.
        /// </summary>
        public static void SetLogConfiguration(byte[] rawSocketData)
        {
            byte[] data = new byte[rawSocketData.Length - 1];
            Array.Copy(rawSocketData, 1, data, 0, data.Length);
            LogConfig = LogConfigInitFromBytes(data);
            if (OnLogConfiguration != null)
                OnLogConfiguration(LogConfig);            
        }

        /// <summary>
        /// Same layout as SetLedConfiguration, but byte 0 is a ConfigType; the three "2" types
        /// update the same stored LED fields and raise OnLedConfiguration2 with the matching LED,
        /// and any other type is ignored.
        /// </summary>
        public static void SetLedConfiguration2(byte[] rawSocketData)
        {
            Common.ConfigType ct = (Common.ConfigType)rawSocketData[0];
            byte[] data = new byte[rawSocketData.Length - 1];
            Array.Copy(rawSocketData, 1, data, 0, data.Length);
            switch (ct)
            {
                case Common.ConfigType.eConfigGreen2:
                    GreenLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration2 != null)
                        OnLedConfiguration2(Common.LED.Green, GreenLedConfig);
                    break;
                case Common.ConfigType.eConfigYellow2:
                    YellowLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration2 != null)
                        OnLedConfiguration2(Common.LED.Yellow, YellowLedConfig);
                    break;
                case Common.ConfigType.eConfigRed2:
                    RedLedConfig = LedConfigInitFromBytes(data);
                    if (OnLedConfiguration2 != null)
                        OnLedConfiguration2(Common.LED.Red, RedLedConfig);
                    break;
                default:
                    break;
            }
        }

        public delegate void dDisplayConfiguration(byte option);
        private static byte _option = 0;

        public static event dDisplayConfiguration OnDisplayConfiguration;

        public static byte DisplayConfigInitFromBytes(byte rawSocketData)
        {
            return rawSocketData;
        }

        /// <summary>
        /// Only byte 1 is read; byte 0 and any later bytes are ignored.
        /// </summary>
        public static void SetDisplayConfiguration(byte[] rawSocketData)
        {
            _option = DisplayConfigInitFromBytes(rawSocketData[1]);
            if (OnDisplayConfiguration != null)
                OnDisplayConfiguration(_option);
        }

        public delegate void dDosimeterConfigReceived(Common.Dosimeter dosimeter);
        public static event dDosimeterConfigReceived OnDosimeterConfigReceived;

        /// <summary>
        /// Bytes 0 to 4 are read as given; unlike most setters here, no leading byte is skipped.
        /// </summary>
        public static Common.Dosimeter DosimeterConfigInitFromBytes(byte[] rawSocketData)
        {
            return new Common.Dosimeter()
            {
                Enabled = rawSocketData[0],
                Absolute = rawSocketData[1],
                LevelYellow = rawSocketData[2],
                LevelRed = rawSocketData[3],
                Start = rawSocketData[4],                
            };
        }

        /// <summary>
        /// Nothing is stored; the decoded settings only go to the event.
        /// </summary>
        public static void SetDosimeterConfiguration(byte[] rawSocketData)
        {
            var test = DosimeterConfigInitFromBytes(rawSocketData);
            if (OnDosimeterConfigReceived != null)
                OnDosimeterConfigReceived(test);
        }

        public static string DefaultName = "Unknown";
        /// <summary>
        /// Network addresses set by SetIPInfo, each four bytes in the order received.
        /// </summary>
        private static byte[] _ip = new byte[4];
        private static byte[] _sub = new byte[4];
        private static byte[] _gw = new byte[4];

        public delegate void dMicrophoneConfiguration(float calibValue, DateTime calibTime, string id);
        public static event dMicrophoneConfiguration OnMicrophoneConfiguration;

        /// <summary>
        /// Bytes 0 to 3 are the calibration value as a float in machine byte order. If it is not
        /// NaN, bytes 12 to 19 become the id as hyphen-separated hex pairs, and a nonzero byte 4
        /// starts a timestamp from bytes 4 to 9: year 2000 plus the byte, then month, day, hour,
        /// minute and second.
        /// </summary>
        public static void SetMicrophoneConfiguration(byte[] rawSocketData)
        {
            string id = "";
            float calib = 0;
            DateTime calibtime = DateTime.MinValue;
            try
            {
                calib = BitConverter.ToSingle(rawSocketData, 0);
                calibtime = DateTime.MinValue;
                if (!float.IsNaN(calib))
                {
                    id = BitConverter.ToString(rawSocketData, 12, 8);
                    if (rawSocketData[4] != 0)
                    {
                        try
                        {
                            calibtime = new DateTime(rawSocketData[4] + 2000, rawSocketData[5], rawSocketData[6], rawSocketData[7], rawSocketData[8], rawSocketData[9]);
                        }
                        catch
                        {
                            calibtime = DateTime.MinValue;
                        }
                    }
                }
            }
            catch { }

            if (OnMicrophoneConfiguration != null)
                OnMicrophoneConfiguration(calib, calibtime, id);
        }

        public delegate void dLatLongConfiguration(float lat, float lng);
        public static event dLatLongConfiguration OnLatLongConfiguration;

        public static void SetLatLongConfiguration(byte[] rawSocketData)
        {
            float lat = 0;
            float lng = 0;
            if (OnLatLongConfiguration != null)
                OnLatLongConfiguration(lat, lng);
        }

        /// <summary>
        /// Expects at least 12 bytes: IP in 0 to 3, subnet mask in 4 to 7, gateway in 8 to 11.
        /// Values are copied into the existing arrays, so arrays handed out earlier by the getters
        /// see the update.
        /// </summary>
        public static void SetIPInfo(byte[] ipInfo)
        {
            _ip[0] = ipInfo[0];
            _ip[1] = ipInfo[1];
            _ip[2] = ipInfo[2];
            _ip[3] = ipInfo[3];
            _sub[0] = ipInfo[4];
            _sub[1] = ipInfo[5];
            _sub[2] = ipInfo[6];
            _sub[3] = ipInfo[7];
            _gw[0] = ipInfo[8];
            _gw[1] = ipInfo[9];
            _gw[2] = ipInfo[10];
            _gw[3] = ipInfo[11];
        }

        /// <summary>
        /// These return the stored arrays themselves, so a caller that writes to them changes the
        /// stored addresses.
        /// </summary>
        public static byte[] GetIPInfo_IP() { return _ip; }
        public static byte[] GetIPInfo_Sub() { return _sub; }
        public static byte[] GetIPInfo_GW() { return _gw; }

        public delegate void dNameConfiguration(string Name, string description);
        public static event dNameConfiguration OnNameConfiguration;

        /// <summary>
        /// A null or empty payload reports "Unknown" with an empty description. Otherwise the bytes
        /// are decoded with the system default code page and split at carriage returns: part 0 is
        /// the name and part 1 the description. Without a carriage return there is only one part,
        /// and no event is raised.
        /// </summary>
        public static void SetNameConfiguration(byte[] rawSocketData)
        {
            if ((rawSocketData == null) || (rawSocketData.Length == 0))
            {
                if (OnNameConfiguration != null)
                    OnNameConfiguration("Unknown", "");
            }
            else
            {
                var str = System.Text.Encoding.Default.GetString(rawSocketData, 0, rawSocketData.Length);
                var strs = str.Split('\r');
                if (OnNameConfiguration != null && strs.Length >= 2)
                    OnNameConfiguration(strs[0], strs[1]);
            }
        }
        public delegate void dStringCallback(string description);
        public static event dStringCallback OnNameOnlyConfiguration;

        /// <summary>
        /// Decodes only the first length bytes, so trailing buffer bytes are ignored; a null buffer
        /// or zero length reports DefaultName.
        /// </summary>
        public static void SetNameOnlyConfiguration(byte[] rawSocketData, int length)
        {
            if ((rawSocketData == null) || (length == 0))
            {
                if (OnNameOnlyConfiguration != null)
                    OnNameOnlyConfiguration(DefaultName);
            }
            else
            {
                var name = System.Text.Encoding.Default.GetString(rawSocketData, 0, length);
                if (OnNameOnlyConfiguration != null)
                    OnNameOnlyConfiguration(name);
            }
        }

        public delegate void dMountingVariant(MountingVariant variant);
        public static event dMountingVariant OnMountingVariant;
        private static MountingVariant _mountingVariant = MountingVariant.Unknown;
        public static MountingVariant CurrentVariant { get => _mountingVariant; set => _mountingVariant = value; }

        /// <summary>
        /// Only a payload of exactly four bytes is read, as a 32-bit integer in machine byte order
        /// cast to MountingVariant without a range check; anything else resets the variant to
        /// Unknown. The event and log entry happen in both cases.
        /// </summary>
        public static void SetMountingVariant(byte[] rawSocketData, int length)
        {
            if (rawSocketData == null || length != 4)
            {
                _mountingVariant = MountingVariant.Unknown;
            }
            else
            {
                _mountingVariant = (MountingVariant) BitConverter.ToInt32(rawSocketData, 0);
            }
            if (OnMountingVariant != null)
            {
                OnMountingVariant(_mountingVariant);
            }
            DebugLog.Log($"Mounting Variant set to {_mountingVariant}");
        }

        public delegate void dUsbHostState(UsbStates state, int percent);
        public static event dUsbHostState OnUsbHostState;

        /// <summary>
        /// Byte 0 is cast to UsbStates and byte 1 is passed as the percentage. Nothing is stored,
        /// and handlers receive the state even when the byte is outside the enum.
        /// </summary>
        public static void SetUsbState(byte[] rawSocketData, int length)
        {
            if (OnUsbHostState != null)
            {
                OnUsbHostState((UsbStates)rawSocketData[0], rawSocketData[1]);
            }
        }    
    }
}

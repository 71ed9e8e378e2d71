/*
 * Receives wireless messages that are already split into a unit id and a raw payload, and turns
 * each one into a typed event for the rest of the program. Each NewX or CachedX entry point parses
 * its payload with the matching Common, LevelMeter or AnalogOutput parser and raises one event.
 * Measurement payloads are parsed on a new background thread each, so their handlers run off the
 * caller's thread. Shared static state records which unit ids have been heard from, which link
 * types are connected and which receiver is current. Nested classes parse gateway version messages
 * and build the 8-byte 868 MHz configuration block.
 */
using ElreTec.Controller.WirelessProtocol.AmberProtocol;
using ElreTec.DebugTools;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ElreTec.Model
{
    /// <summary>
    /// All members are static, so the online list, the link state and every subscriber are shared
    /// by the whole process; handlers stay attached until they are removed.
    /// </summary>
    public static class WirelessDevices
    {
        #region events
        public delegate void ConnectionChange(int id, bool isConnected);
        /// <summary>
        /// rssi is passed on unchanged from the NewMeasurement or Cached call that raises the
        /// event.
        /// </summary>
        public delegate void MeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi);
        public delegate void UnitNameReceived(int id, string name);
        public delegate void UnitLedConfigReceived(int id, Common.LED led, LedConfig ledconfig);
        public delegate void UnitVersionReceived(int id, Common.FwVersion versionF401, Common.SimpleFwVersion versionL151, int rssi);
        public delegate void AdvertisedDeviceReceived(AdvertisedDevice device);
        /// <summary>
        /// connected is true while any link is up, and types is the live list of link types.
        /// </summary>
        public delegate void WirelessConnectionChange(bool connected,List<WirelessType> types);
        public delegate void AnalogConfigReceived(int id, AnalogConfig config);
        public delegate void DisplayConfigReceived(int id, byte config);
        public delegate void NightConfigReceived(int id, NightConfig config);
      
        public static event ConnectionChange OnDeviceConnectionChange;
        public static event MeasurementReceived OnMeasurementReceived;
        /// <summary>
        /// Raised by the Cached methods, which use the same payload layouts, so stored readings
        /// stay apart from the live ones sent to OnMeasurementReceived.
        /// </summary>
        public static event MeasurementReceived OnCachedMeasurementReceived;
        public static event WirelessConnectionChange ReceiverConnectionChange;

        #endregion
        #region general variables
        /// <summary>
        /// True while any link type is in the list; each setter updates it after the list.
        /// </summary>
        private static bool _receiverConnected = false;
        public static bool AnyWirelessConnected
        {
            get
            {
                return _receiverConnected;
            }
        }
        /// <summary>
        /// True when the 868 MHz type is in the list.
        /// </summary>
        public static bool F868MhzConnected
        {
            get
            {
                return _receiverConnected && _types.Contains(WirelessType.f868MHz);
            }
            // On true the setter adds the type at most once, and on false it removes every copy.
            // Listeners are then notified inside the lock and receive the live list, not a copy.
            // The lock is reentrant, so a handler on the same thread may set these properties
            // again.
            set
            {
                lock (_wlTypesLock)
                {
                    if (value)
                    {
                        if (!_types.Contains(WirelessType.f868MHz))
                            _types.Add(WirelessType.f868MHz);
                    }
                    else
                        _types.RemoveAll(x => x == WirelessType.f868MHz);
                    _receiverConnected = _types.Count > 0;
                    if (ReceiverConnectionChange != null)
                        ReceiverConnectionChange(_receiverConnected, _types);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as F868MhzConnected, for the MQTT link type.
        /// </summary>
        public static bool MqttConnected
        {
            get
            {
                return _receiverConnected && _types.Contains(WirelessType.Mqtt);
            }
            set
            {
                lock (_wlTypesLock)
                {
                    if (value)
                    {
                        if (!_types.Contains(WirelessType.Mqtt))
                            _types.Add(WirelessType.Mqtt);
                    }
                    else
                        _types.RemoveAll(x => x == WirelessType.Mqtt);
                    _receiverConnected = _types.Count > 0;
                    if (ReceiverConnectionChange != null)
                        ReceiverConnectionChange(_receiverConnected, _types);
                }
            }
        }
        /// <summary>
        /// Set from outside; CurrentReceiver reads it to find the matching known device entry.
        /// </summary>
        private static AmberDevice _receiver = null;
        public static AmberDevice Receiver
        {
            get
            {
                return _receiver;
            }
            set
            {
                _receiver = value;
            }
        }
        /// <summary>
        /// Looks up the known device by the receiver's serial number through
        /// Common.DeviceFromUniqueId; returns null when no receiver is set.
        /// </summary>
        public static Shared.KnownDevice CurrentReceiver
        {
            get
            {
                if (_receiver != null)
                    return Common.DeviceFromUniqueId(_receiver.SerialNumber);
                return null;
            }
        }
        /// <summary>
        /// Ids of units heard from in any message handled below. OnDeviceConnectionChange fires
        /// with true only when an id is first added.
        /// </summary>
        private static List<int> _onlineDevices = new List<int>();
        /// <summary>
        /// Guards the check and add of an id, which the message threads run at the same time.
        /// </summary>
        private static object _onlineLock = new object();
        /// <summary>
        /// The getter returns the live list, so a caller that removes an id makes the next message
        /// from that unit count as a new connection. The setter replaces the list without raising
        /// any event.
        /// </summary>
        public static List<int> OnlineDevices
        {
            get
            {
                return _onlineDevices;
            }
            set
            {
                _onlineDevices = value;
            }
        }
        /// <summary>
        /// Guards the changes to _types made by the two link setters.
        /// </summary>
        private static object _wlTypesLock = new object();
        private static List<WirelessType> _types = new List<WirelessType>();
        #endregion
        #region MEASUREMENT
        /// <summary>
        /// Marks a unit online without a reading. A repeated id is ignored, so the event fires once
        /// per id for as long as the id stays in the list.
        /// </summary>
        public static void DeviceConnected(int id)
        {
            lock (_onlineLock)
            {
                if (!_onlineDevices.Contains(id))
                {
                    _onlineDevices.Add(id);
                    if (OnDeviceConnectionChange != null)
                        OnDeviceConnectionChange(id, true);
                }
            }
        }

        #region Measurement V2
        /// <summary>
        /// Parses a live reading with InitFromBytesV1 and publishes it; the work runs on a new
        /// thread, so the caller returns at once. The online check and connection event come before
        /// OnMeasurementReceived, so listeners learn of a new unit before its first reading.
        /// </summary>
        public static void NewMeasurement(int id, byte[] raw, int rssi)
        {
            Thread thrd = new Thread(() =>
            {
            Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
            meas.InitFromBytesV1(raw);
            
                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnMeasurementReceived != null)
                    OnMeasurementReceived(id, meas, rssi);
            });
            // Background threads do not keep the process alive at exit. Handlers run on this
            // worker thread, so Windows Forms handlers must marshal to the UI thread themselves.
            thrd.IsBackground = true;
            thrd.Start();
        }
        /// <summary>
        /// Same flow as NewMeasurement, but parsed with InitFromBytes.
        /// </summary>
        public static void NewMeasurementV2(int id, byte[] raw, int rssi)
        {
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytes(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnMeasurementReceived != null)
                    OnMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
        }
        /// <summary>
        /// Same flow with the V3 layout. A null payload is dropped before any thread starts, so it
        /// produces no event and no online mark.
        /// </summary>
        public static void NewMeasurementV3(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV3(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnMeasurementReceived != null)
                    OnMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
        }

        /// <summary>
        /// Same flow with InitFromBytesV4; null payloads are ignored.
        /// </summary>
        public static void NewMeasurementV4(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV4(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnMeasurementReceived != null)
                    OnMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
        }
        /// <summary>
        /// Same flow with InitFromBytesV5; null payloads are ignored.
        /// </summary>
        public static void NewMeasurementV5(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV5(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnMeasurementReceived != null)
                    OnMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
        }
        /// <summary>
        /// Stored reading in the V1 layout. It marks the unit online like a live reading but raises
        /// OnCachedMeasurementReceived instead of OnMeasurementReceived. The Cached methods wait
        /// for their thread, so a replay is stored inside the caller's database transaction.
        /// </summary>
        public static void CachedMeasurement(int id, byte[] raw, int rssi)
        {
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV1(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnCachedMeasurementReceived != null)
                    OnCachedMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
            thrd.Join();
        }
        /// <summary>
        /// Ignores a null payload and parses with InitFromBytes, the layout of a live ns_v2
        /// reading.
        /// </summary>
        public static void CachedMeasurementV2(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytes(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnCachedMeasurementReceived != null)
                    OnCachedMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
            thrd.Join();
        }
        public static void CachedMeasurementV3(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV3(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnCachedMeasurementReceived != null)
                    OnCachedMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
            thrd.Join();
        }
        /// <summary>
        /// Cached reading in the V4 layout; null payloads are ignored.
        /// </summary>
        public static void CachedMeasurementV4(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV4(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnCachedMeasurementReceived != null)
                    OnCachedMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
            thrd.Join();
        }
        /// <summary>
        /// Cached reading in the V5 layout; null payloads are ignored.
        /// </summary>
        public static void CachedMeasurementV5(int id, byte[] raw, int rssi)
        {
            if (raw == null)
                return;
            Thread thrd = new Thread(() =>
            {
                Common.MeasurementFromWirelessV2 meas = new Common.MeasurementFromWirelessV2();
                meas.InitFromBytesV5(raw);

                lock (_onlineLock)
                {
                    if (!_onlineDevices.Contains(id))
                    {
                        _onlineDevices.Add(id);
                        if (OnDeviceConnectionChange != null)
                            OnDeviceConnectionChange(id, true);
                    }
                }
                if (OnCachedMeasurementReceived != null)
                    OnCachedMeasurementReceived(id, meas, rssi);
            });
            thrd.IsBackground = true;
            thrd.Start();
            thrd.Join();
        }

        #endregion
        #endregion MEASUREMENT
        #region NAME
        public static event UnitNameReceived OnUnitNameReceived;
        /// <summary>
        /// Decodes the whole payload as ASCII, so trailing zero bytes stay in the name as '\0'
        /// characters and bytes above 127 become '?'. It runs on the caller's thread, unlike the
        /// measurement methods.
        /// </summary>
        public static void NewName(int id, byte[] raw)
        {
            string name = Encoding.ASCII.GetString(raw);

            if (OnUnitNameReceived != null)
                OnUnitNameReceived(id, name);
        }
        #endregion
        #region LOCATION
        /// <summary>
        /// Reuses the name delegate type: the second argument is the location text, decoded from
        /// ASCII the same way as a name.
        /// </summary>
        public static event UnitNameReceived OnUnitLocationReceived;
        public static void NewLocation(int id, byte[] raw)
        {
            string location = Encoding.ASCII.GetString(raw);

            if (OnUnitLocationReceived != null)
                OnUnitLocationReceived(id, location);
        }
        #endregion
        #region LED
        public static event UnitLedConfigReceived OnLedConfigReceived;
        public static event UnitLedConfigReceived OnLedConfig2Received;
        /// <summary>
        /// Byte 0 selects the LED and bytes 1 onward hold its settings. For example, a 5-byte
        /// payload takes the LED from byte 0 and hands a 4-byte array to
        /// LevelMeter.LedConfigInitFromBytes. A 1-byte payload hands over an empty array, and null
        /// or empty payloads raise nothing.
        /// </summary>
        public static void NewLedConfig(int id, byte[] rawSocketData)
        {
            if (rawSocketData == null || rawSocketData.Length < 1)
                return;
            Common.LED led = (Common.LED)rawSocketData[0];
            LedConfig ledConfigFromUnit = new LedConfig();
            byte[] ledconfigbytes = new byte[rawSocketData.Length - 1];
            Array.Copy(rawSocketData, 1, ledconfigbytes, 0, ledconfigbytes.Length);
            ledConfigFromUnit = LevelMeter.LedConfigInitFromBytes(ledconfigbytes);

            if (OnLedConfigReceived != null)
                OnLedConfigReceived(id, led, ledConfigFromUnit);
        }
        /// <summary>
        /// Parses exactly like NewLedConfig but raises OnLedConfig2Received, so the two message
        /// kinds reach different listeners.
        /// </summary>
        public static void NewLedConfig2(int id, byte[] rawSocketData)
        {
            if (rawSocketData == null || rawSocketData.Length < 1)
                return;
            Common.LED led = (Common.LED)rawSocketData[0];
            LedConfig ledConfigFromUnit = new LedConfig();
            byte[] ledconfigbytes = new byte[rawSocketData.Length - 1];
            Array.Copy(rawSocketData, 1, ledconfigbytes, 0, ledconfigbytes.Length);
            ledConfigFromUnit = LevelMeter.LedConfigInitFromBytes(ledconfigbytes);

            if (OnLedConfig2Received != null)
                OnLedConfig2Received(id, led, ledConfigFromUnit);
        }
        #endregion
        #region VERSION
        public static event UnitVersionReceived OnUnitVersionReceived;
        /// <summary>
        /// The start of the payload is always read as FwVersion; the second block is parsed only
        /// when the payload is long enough to hold both.
        /// </summary>
        public static void NewVersion(int id, byte[] rawSocketData, int rssi)
        {
            Common.FwVersion fwF401 = new Common.FwVersion(rawSocketData);

            // A shorter payload carries no second version, so listeners get version 1.0.0 with a
            // three-word zero Id instead. A payload of exactly TotalLength + InvariantLength bytes
            // takes the else branch.
            if (rawSocketData.Length < Common.FwVersion.TotalLength + Common.SimpleFwVersion.InvariantLength)
            {
                if (OnUnitVersionReceived != null)
                    OnUnitVersionReceived(id, fwF401, new Common.SimpleFwVersion() { Major = 1, Minor = 0, Build = 0, Id = new uint[3] }, rssi);
            }
            else
            {
                // Takes the InvariantLength bytes right after the first block; any bytes after
                // those are ignored.
                Common.SimpleFwVersion fwL151 = new Common.SimpleFwVersion(rawSocketData.Skip(Common.FwVersion.TotalLength).Take(Common.SimpleFwVersion.InvariantLength).ToArray());
                if (OnUnitVersionReceived != null)
                    OnUnitVersionReceived(id, fwF401, fwL151, rssi);
            }
            
        }
        #endregion
        #region ADVERTISEMENT
        public static event AdvertisedDeviceReceived OnAdvertisedDeviceReceived;
        /// <summary>
        /// A decoded advertisement payload together with the link type it arrived on.
        /// </summary>
        public class AdvertisedDevice
        {
            public int NetId { get; set; }
            public Common.SimpleFwVersion FwVersion { get; set; }
            public MountingVariant Variant { get; set; }
            public string Name { get; set; }
            public WirelessType Type { get; set; }
            /// <summary>
            /// Layout: a SimpleFwVersion in the first InvariantLength bytes, then one
            /// mounting-variant byte, then the name as ASCII to the end. A payload of exactly
            /// InvariantLength + 1 bytes gives an empty name, and a shorter one makes the variant
            /// read throw.
            /// </summary>
            public void InitFromBytes(int id, byte[] raw)
            {
                FwVersion = new Common.SimpleFwVersion(raw);
                int offset = Common.SimpleFwVersion.InvariantLength;

                Variant = (MountingVariant)raw[offset];
                offset += 1;
                Name = Encoding.ASCII.GetString(raw, offset, raw.Length - offset);
                NetId = id;
            }
        }
        /// <summary>
        /// Any failure in parsing, logging or a handler is swallowed, and the partly filled object
        /// is still returned. After a parse failure, Type keeps its default value and no event is
        /// raised.
        /// </summary>
        public static AdvertisedDevice NewDevice(int id, byte[] raw,WirelessType type)
        {
            AdvertisedDevice dev = new AdvertisedDevice();
            try
            {
                dev.InitFromBytes(id, raw);
                dev.Type = type;
                // The log line is written before the event, so it is kept even if a handler fails.
                DebugLog.Log("New device: " + dev.Name + " " + dev.FwVersion.ToString());
                if (OnAdvertisedDeviceReceived != null)
                {

                    OnAdvertisedDeviceReceived(dev);
                }
            }
            catch { }
            return dev;
        }

        #endregion

        #region ANALOG CONFIG
        public static event AnalogConfigReceived OnAnalogConfigReceived;
        /// <summary>
        /// Parsing is done by AnalogOutput.AnalogInitFromBytes. An exception there or in a handler
        /// is logged with the AOUT prefix and not rethrown, so a bad payload raises nothing.
        /// </summary>
        public static void NewAnalogConfig(int id, byte[] data)
        {
            try
            {
                AnalogConfig config = Model.AnalogOutput.AnalogInitFromBytes(data);
                if(OnAnalogConfigReceived != null)
                {
                    OnAnalogConfigReceived(id, config);
                }
            }
            catch(Exception exc)
            {
                DebugLog.Log("AOUT: " + exc.Message);
            }
        }
        #endregion

        #region DISPLAY
        public static event DisplayConfigReceived OnDisplayConfigReceived;
        /// <summary>
        /// Only byte 0 is used: LevelMeter.DisplayConfigInitFromBytes turns it into the value
        /// listeners receive, and any extra bytes are ignored.
        /// </summary>
        public static void NewDisplayConfiguration(int id, byte[] rawSocketData)
        {
            if (rawSocketData == null || rawSocketData.Length < 1)
                return;


            byte displayConfig = LevelMeter.DisplayConfigInitFromBytes(rawSocketData[0]);
            if (OnDisplayConfigReceived != null)
                OnDisplayConfigReceived(id, displayConfig);
        }
        #endregion

        #region NIGHT
        public static event NightConfigReceived OnNightConfigReceived;
        /// <summary>
        /// Passes the whole payload to LevelMeter.NightConfigInitFromBytes with no length check
        /// here, so any checking is left to that parser.
        /// </summary>
        public static void NewNightConfiguration(int id, byte[] rawSocketData)
        {
            NightConfig nc = LevelMeter.NightConfigInitFromBytes(rawSocketData);

            if (OnNightConfigReceived != null)
                OnNightConfigReceived(id, nc);
        }
        #endregion
        #region GATEWAY

        #endregion

        /// <summary>
        /// Version details for a gateway and the unit behind it, filled once by the constructor
        /// from a single message.
        /// </summary>
        public class GatewayDevice
        {
            DeviceVersion _gatewayVersion = new DeviceVersion();
            DeviceVersion _deviceVersion = new DeviceVersion();
            int[] _id = new int[3];

            public DeviceVersion GatewayVersion
            {
                get
                {
                    return _gatewayVersion;
                }
            }

            public DeviceVersion DeviceVersion
            {
                get
                {
                    return _deviceVersion;
                }
            }

            public int[] Id
            {
                get
                {

                    return _id;
                }
            }

            /// <summary>
            /// Tries four formats in order and uses the first one that matches; if none matches,
            /// both versions keep their defaults. Convert.ToByte throws on any piece that is not a
            /// number from 0 to 255, and that exception leaves the constructor.
            /// </summary>
            public GatewayDevice(byte[] rawMsg)
            {
                string jsonString = Encoding.UTF8.GetString(rawMsg);

                Common c = new Common();
                // JSON form: the gateway name and the unit name both come from the same Name
                // field, and the location comes from Location; no version numbers are set here.
                if (c.IsJsonString(jsonString))
                {
                    Newtonsoft.Json.JsonSerializer s = new Newtonsoft.Json.JsonSerializer();
                    using (MemoryStream memoryStream = new MemoryStream(rawMsg))
                    using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                    using (Newtonsoft.Json.JsonReader reader = new Newtonsoft.Json.JsonTextReader(streamReader))
                    {
                        var obj = s.Deserialize<dynamic>(reader);
                        _gatewayVersion.Name = obj.Name;

                        _deviceVersion.Name = obj.Name;
                        _deviceVersion.Location = obj.Location;
                    }
                }
                else if (rawMsg.Length > 4 && rawMsg[2] == 'B' && rawMsg[3] == 'r' && rawMsg[4] == 'i')
                {
                    // Text form whose bytes 2 to 4 match the checked letters, decoded with the
                    // system ANSI code page and split on spaces, punctuation, quotes and braces.
                    // Empty pieces between adjacent separators are kept, so the indices used below
                    // are positions in that raw split. More than 16 pieces are needed, or nothing
                    // is set.
                    string txt = Encoding.Default.GetString(rawMsg);
                    string[] versionText = txt.Split(' ', '.', ',', ':', '}', '"', '{');
                    if (versionText.Length <= 16)
                        return;
                    _gatewayVersion.Major = Convert.ToByte(versionText[4]);
                    _gatewayVersion.Minor = Convert.ToByte(versionText[5]);
                    _gatewayVersion.Build = Convert.ToByte(versionText[6]);
                    _gatewayVersion.Name = versionText[2];

                    _deviceVersion.Major = Convert.ToByte(versionText[10]);
                    _deviceVersion.Minor = Convert.ToByte(versionText[11]);
                    _deviceVersion.Build = Convert.ToByte(versionText[12]);
                    _deviceVersion.Name = versionText[16];
                    // The text forms carry no unit id or location, so these are set to zero and
                    // empty.
                    _deviceVersion.Id[0] = 0;
                    _deviceVersion.Id[1] = 0;
                    _deviceVersion.Id[2] = 0;
                    _deviceVersion.Location = "";
                }
                else if (rawMsg.Length > 2 && rawMsg[0] == 'B' && rawMsg[1] == 'r' && rawMsg[2] == 'i')
                {
                    // Text form that starts with the checked letters, split on space, dot, comma
                    // and colon only. Piece 0 is the gateway name, 1 to 3 its version, 5 to 7 the
                    // unit version and 9 the unit name; pieces 4 and 8 are skipped, and at least
                    // ten pieces are needed.
                    string txt = Encoding.Default.GetString(rawMsg);
                    string[] versionText = txt.Split(' ', '.', ',', ':');
                    if (versionText.Length <= 9)
                        return;
                    _gatewayVersion.Major = Convert.ToByte(versionText[1]);
                    _gatewayVersion.Minor = Convert.ToByte(versionText[2]);
                    _gatewayVersion.Build = Convert.ToByte(versionText[3]);
                    _gatewayVersion.Name = versionText[0];

                    _deviceVersion.Major = Convert.ToByte(versionText[5]);
                    _deviceVersion.Minor = Convert.ToByte(versionText[6]);
                    _deviceVersion.Build = Convert.ToByte(versionText[7]);
                    _deviceVersion.Name = versionText[9];
                    _deviceVersion.Id[0] = 0;
                    _deviceVersion.Id[1] = 0;
                    _deviceVersion.Id[2] = 0;
                    _deviceVersion.Location = "";
                }
                else if (rawMsg.Length >= 19)
                {
                    // Binary form of at least 19 bytes: bytes 0 to 2 hold the gateway version, 3
                    // to 5 the unit version, and 6 to 17 three 32-bit unit id words in the
                    // machine's byte order. Byte 18 is not read, and the name runs as ASCII from
                    // byte 19 to the end, so exactly 19 bytes gives an empty name.
                    _gatewayVersion.Major = rawMsg[0];
                    _gatewayVersion.Minor = rawMsg[1];
                    _gatewayVersion.Build = rawMsg[2];
                    _gatewayVersion.Name = "SE3 gateway";
                    _deviceVersion.Major = rawMsg[3];
                    _deviceVersion.Minor = rawMsg[4];
                    _deviceVersion.Build = rawMsg[5];
                    _deviceVersion.Name = Encoding.ASCII.GetString(rawMsg, 19, rawMsg.Length - 19);//name
                    _deviceVersion.Id[0] = BitConverter.ToInt32(rawMsg, 6);
                    _deviceVersion.Id[1] = BitConverter.ToInt32(rawMsg, 10);
                    _deviceVersion.Id[2] = BitConverter.ToInt32(rawMsg, 14);
                    _deviceVersion.Location = "";
                }

            }


        }

        /// <summary>
        /// Builds the 8-byte 868 MHz configuration block from four one-byte settings and a stream
        /// interval that the constructor fixes at 1.
        /// </summary>
        public class Wireless868Config
        {
            private byte _channel;
            private byte _networkId;
            private byte _address;
            private byte _destination;
            private uint _streamInterval;
            public Wireless868Config(byte channel, byte networkId, byte address, byte destination)
            {
                _channel = channel;
                _networkId = networkId;
                _address = address;
                _destination = destination;
                _streamInterval = 1;
            }

            /// <summary>
            /// Layout: channel, network id, address and destination, then the interval as a 4-byte
            /// unsigned value in the machine's byte order; on little-endian Windows an interval of
            /// 1 becomes 01 00 00 00 in bytes 4 to 7.
            /// </summary>
            public byte[] GetBytes()
            {
                byte[] ret = new byte[8];

                ret[0] = _channel;
                ret[1] = _networkId;
                ret[2] = _address;
                ret[3] = _destination;
                Array.Copy(BitConverter.GetBytes(_streamInterval), 0, ret, 4, 4);

                return ret;
            }
        }
    }
}

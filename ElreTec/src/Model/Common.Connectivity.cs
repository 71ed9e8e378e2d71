/*
 * A meter's network, broker, Modbus and time-zone settings and the two files the meter keeps them
 * in: 1:/connect.bin (everything but the WPA2-Enterprise identity) and 1:/enterprise.bin (identity
 * and user name). Both files are one fixed layout, written and read by the same field list (Fields
 * and EnterpriseFields): one byte per enum and flag, little-endian 16-bit numbers, addresses as
 * their 4 or 6 bytes, and each text as a fixed NUL-padded UTF-8 field one byte longer than the
 * longest text the settings pages accept (SSID 31, Wi-Fi password 63, identity 127, ...).
 *
 * connect.bin (470 bytes): technology 1, internet setup 1, IP 4, subnet 4, gateway 4, MAC 6,
 * host name 16, SSID 32, Wi-Fi password 64 (plain text: the meter joins the network with it),
 * APN 32, broker URL 64, broker port 2, user 64, password 64, site id 32, update period 1,
 * Modbus use 1, Modbus client 1, Modbus host IP 4, Modbus port 2, unit id 1, fast, slow and
 * dosimeter register offsets 2 each, POSIX time zone 64.
 * enterprise.bin (256 bytes): identity 128, user name 128.
 */
using ElreTec.Controller;
using ElreTec.DebugTools;
using System;
using System.IO;
using System.Linq;
using System.Text;
using TimeZoneConverter;

namespace ElreTec.Model
{
    public partial class Common
    {
        public enum ConnectivityTechnology { LAN, WPA2PSK, WPA2Enterprise }

        public enum ConnectivityInternetSetup { None, StaticIP, DHCP }

        public enum ConnectivityBrokerSetup { NoBroker, LocalBroker, CloudBroker }

        public enum TimeZoneSetup { AutoSetup, ManualSetup }

        /// <summary>
        /// The settings the connectivity, Modbus and time pages edit. Password is the Wi-Fi
        /// password encrypted with Crypto.Encrypt; MAC is the meter's own (null when unknown).
        /// </summary>
        public class ConnectivityConfig
        {
            public ConnectivityTechnology Technology { get; set; }
            public ConnectivityInternetSetup InternetSetup { get; set; }
            public byte[] Ip { get; set; } = new byte[4];
            public byte[] Sub { get; set; } = new byte[4];
            public byte[] Gw { get; set; } = new byte[4];
            public byte[] MAC { get; set; }
            public string HostName { get; set; } = "";
            public string SSID { get; set; } = "";
            public byte[] Password { get; set; } = new byte[0];
            public string APN { get; set; } = "";
            public string EnterpriseIdentity { get; set; } = "";
            public string EnterpriseUsername { get; set; } = "";

            public string Url { get; set; } = "";
            public int Port { get; set; } = 8883;
            public string User { get; set; } = "";
            public string Pass { get; set; } = "";
            public string SiteId { get; set; } = "";
            public byte UpdatePeriod { get; set; } = 1;

            public bool Modbus_Use { get; set; }
            public bool Modbus_IsClient { get; set; }
            public byte[] Modbus_HostIp { get; set; } = new byte[4];
            public int Modbus_Port { get; set; }
            public int Modbus_UnitId { get; set; }
            public int Modbus_Offset_Fast { get; set; }
            public int Modbus_Offset_Slow { get; set; }
            public int Modbus_Offset_Dosi { get; set; }

            public string PosixTimeZone { get; set; } = "";
        }

        /// <summary>
        /// Writes the fields to the writer, or reads them into the config when it has a reader:
        /// each call writes the value it is given and returns it, or returns the value read.
        /// </summary>
        private class FileLayout
        {
            private readonly BinaryReader _reader;
            private readonly BinaryWriter _writer;

            public FileLayout(BinaryReader reader, BinaryWriter writer)
            {
                _reader = reader;
                _writer = writer;
            }

            public byte Byte(int value)
            {
                if (_reader != null)
                    return _reader.ReadByte();
                _writer.Write((byte)value);
                return (byte)value;
            }

            public bool Flag(bool value)
            {
                return Byte(value ? 1 : 0) != 0;
            }

            public int UInt16(int value)
            {
                if (_reader != null)
                    return _reader.ReadUInt16();
                _writer.Write((ushort)value);
                return value;
            }

            public byte[] Bytes(byte[] value, int size)
            {
                if (_reader != null)
                    return _reader.ReadBytes(size);
                byte[] field = new byte[size];
                if (value != null)
                    Array.Copy(value, field, Math.Min(size, value.Length));
                _writer.Write(field);
                return value;
            }

            public string Text(string value, int size)
            {
                if (_reader != null)
                {
                    byte[] field = _reader.ReadBytes(size);
                    return Encoding.UTF8.GetString(field.TakeWhile(b => b != 0).ToArray());
                }
                byte[] text = Encoding.UTF8.GetBytes(value ?? "");
                Bytes(text.Take(size - 1).ToArray(), size);
                return value ?? "";
            }
        }

        /// <summary>
        /// The codec of 1:/connect.bin.
        /// </summary>
        public class ConnectivityConfigTarget
        {
            private byte[] _bytes;

            public ConnectivityConfigTarget(ConnectivityConfig config)
            {
                _bytes = Write(config, Fields);
            }

            public ConnectivityConfigTarget(byte[] fileBytes)
            {
                _bytes = fileBytes;
            }

            /// <summary>
            /// Puts every field the file holds into the target; the enterprise fields stay.
            /// </summary>
            public void UpdateConnectivityConfig(ConnectivityConfig target)
            {
                Read(_bytes, target, Fields);
            }

            public byte[] GetBytes()
            {
                return _bytes;
            }

            /// <summary>
            /// The broker and credentials the meter is to use instead of the ones it was made with.
            /// </summary>
            public void SetMqttCredential(string url, string username, string secret, int port)
            {
                var config = new ConnectivityConfig();
                UpdateConnectivityConfig(config);
                config.Url = url;
                config.User = username;
                config.Pass = secret;
                config.Port = port;
                _bytes = Write(config, Fields);
            }

            private static void Fields(FileLayout f, ConnectivityConfig c)
            {
                c.Technology = (ConnectivityTechnology)f.Byte((int)c.Technology);
                c.InternetSetup = (ConnectivityInternetSetup)f.Byte((int)c.InternetSetup);
                c.Ip = f.Bytes(c.Ip, 4);
                c.Sub = f.Bytes(c.Sub, 4);
                c.Gw = f.Bytes(c.Gw, 4);
                // The meter writes its own MAC; none (all zero) reads as null.
                byte[] mac = f.Bytes(c.MAC, 6);
                c.MAC = mac != null && mac.Any(b => b != 0) ? mac : null;
                c.HostName = f.Text(c.HostName, 16);
                c.SSID = f.Text(c.SSID, 32);
                c.Password = Crypto.Encrypt(f.Text(Crypto.Decrypt(c.Password), 64));
                c.APN = f.Text(c.APN, 32);
                c.Url = f.Text(c.Url, 64);
                c.Port = f.UInt16(c.Port);
                c.User = f.Text(c.User, 64);
                c.Pass = f.Text(c.Pass, 64);
                c.SiteId = f.Text(c.SiteId, 32);
                c.UpdatePeriod = f.Byte(c.UpdatePeriod);
                c.Modbus_Use = f.Flag(c.Modbus_Use);
                c.Modbus_IsClient = f.Flag(c.Modbus_IsClient);
                c.Modbus_HostIp = f.Bytes(c.Modbus_HostIp, 4);
                c.Modbus_Port = f.UInt16(c.Modbus_Port);
                c.Modbus_UnitId = f.Byte(c.Modbus_UnitId);
                c.Modbus_Offset_Fast = f.UInt16(c.Modbus_Offset_Fast);
                c.Modbus_Offset_Slow = f.UInt16(c.Modbus_Offset_Slow);
                c.Modbus_Offset_Dosi = f.UInt16(c.Modbus_Offset_Dosi);
                c.PosixTimeZone = f.Text(c.PosixTimeZone, 64);
            }
        }

        /// <summary>
        /// The codec of 1:/enterprise.bin.
        /// </summary>
        public class ConnectivityEnterpriseTarget
        {
            private readonly byte[] _bytes;

            public ConnectivityEnterpriseTarget(ConnectivityConfig config)
            {
                _bytes = Write(config, EnterpriseFields);
            }

            public ConnectivityEnterpriseTarget(byte[] fileBytes)
            {
                _bytes = fileBytes;
            }

            public void UpdateConnectivityConfig(ConnectivityConfig target)
            {
                Read(_bytes, target, EnterpriseFields);
            }

            public byte[] GetBytes()
            {
                return _bytes;
            }

            private static void EnterpriseFields(FileLayout f, ConnectivityConfig c)
            {
                c.EnterpriseIdentity = f.Text(c.EnterpriseIdentity, 128);
                c.EnterpriseUsername = f.Text(c.EnterpriseUsername, 128);
            }
        }

        private static byte[] Write(ConnectivityConfig config, Action<FileLayout, ConnectivityConfig> fields)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // Writing gives each field its own value back (a missing text as "").
                fields(new FileLayout(null, writer), config);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static void Read(byte[] bytes, ConnectivityConfig target, Action<FileLayout, ConnectivityConfig> fields)
        {
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
                fields(new FileLayout(reader, null), target);
        }

        /// <summary>
        /// The broker the meter is given for the cloud: the cloud host's websocket address.
        /// </summary>
        public static BrokerDetails MqttCloudHostWs = new BrokerDetails { Url = "wss://mqtt.cloud.example/mqtt", Port = 443, localBroker = false };

        /// <summary>
        /// The port and credentials a meter uses on the program's own broker.
        /// </summary>
        public static BrokerDetails MqttLocalHostForDevice
        {
            get { return Broker; }
        }

        /// <summary>
        /// The POSIX TZ string of this PC's time zone, "" when it has none. On Windows the zone id
        /// is a Windows id, on Mono an IANA id.
        /// </summary>
        public static string GetLocalPosixTimeZone()
        {
            try
            {
                string id = TimeZoneInfo.Local.Id;
                return TimeZoneConverter.Posix.PosixTimeZone.FromIanaTimeZoneName(TZConvert.TryWindowsToIana(id, out string iana) ? iana : id);
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
                return "";
            }
        }
    }
}

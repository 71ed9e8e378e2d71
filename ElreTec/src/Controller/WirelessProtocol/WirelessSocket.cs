/*
 * The link to the wireless meters through the 868 MHz receiver, a radio module on a USB serial
 * chip (FTDI). Open finds and opens the receiver, marks the 868 MHz link up in WirelessDevices and
 * reads on a thread of its own until Close, or until the receiver is lost; each message heard goes
 * to the WirelessDevices entry point of its kind. A meter is addressed by its channel, net and id
 * (KnownDevice.WirelessChannel/WirelessNet/WirelessId). Every call is synchronous: it returns when
 * the meter has answered and throws WirelessException when the meter cannot be reached.
 *
 * Frames on the serial link, both ways: 0x02, kind, length, `length` data bytes, then the XOR of
 * kind, length and data. Numbers are little-endian.
 * - To the receiver: the radio block (WirelessDevices.Wireless868Config: channel, net, the
 *   receiver's own address 0, the meter's id as destination, stream interval), then the command.
 *   The meter answers a write with the message that reports what it now holds, and a read with
 *   the message asked for; where no meter is, nothing answers.
 * - From the receiver: channel, net and id of the meter heard, the signal strength (signed byte,
 *   dBm), then the meter's message.
 * Meter messages, kind: payload (as the WirelessDevices entry point reads it):
 *   0x11..0x15: reading in the ns layout V1..V5 (Common.Wireless.cs); 0x20: presence, no payload;
 *   0x21/0x22: name/location, ASCII; 0x23/0x24: day/night LED config, LED byte + LedConfig;
 *   0x25: FwVersion + SimpleFwVersion; 0x26: advertisement, SimpleFwVersion + variant byte + name;
 *   0x27: analog config; 0x28: display option byte; 0x29: night window, 6 bytes.
 * Commands: a write has the kind of the message it changes with bit 7 set (0xA3, 0xA4, 0xA8, 0xA9)
 * and that message as data; a read has the kind itself (0x28 with the long id, three 32-bit words).
 *
 * An advertisement makes the meter a known device on the 868 MHz link (UniqueId = its id, LongId
 * from its radio version); readings count only from known meters, as over MQTT.
 */
using ElreTec.Controller.WirelessProtocol.AmberProtocol;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using FTD2XX_NET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ElreTec.Controller.WirelessProtocol
{
    public class WirelessSocket
    {
        private enum Kind : byte
        {
            Presence = 0x20, Name, Location, LedConfig, LedConfig2, Version, Advertisement, AnalogConfig, DisplayConfig, NightConfig
        }

        private const byte Stx = 0x02, Write = 0x80, Reading = 0x10;
        private static readonly Action<int, byte[], int>[] Readings =
        {
            WirelessDevices.NewMeasurement, WirelessDevices.NewMeasurementV2, WirelessDevices.NewMeasurementV3,
            WirelessDevices.NewMeasurementV4, WirelessDevices.NewMeasurementV5
        };
        private static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Guards the chip between the reading thread, the commands and Close.
        /// </summary>
        private readonly object _ioLock = new object();
        private readonly object _commandLock = new object();
        private readonly AutoResetEvent _answered = new AutoResetEvent(false);
        private FTDI _ftdi;
        private Thread _reader;
        /// <summary>
        /// Kind, channel, net and id of the answer the running command waits for.
        /// </summary>
        private byte[] _awaited;

        /// <summary>
        /// Opens the first receiver found; false when there is none.
        /// </summary>
        public bool Open()
        {
            try
            {
                lock (_ioLock)
                {
                    if (_ftdi != null)
                        return true;
                    var ftdi = new FTDI();
                    uint count = 0;
                    if (ftdi.GetNumberOfDevices(ref count) != FTDI.FT_STATUS.FT_OK || count == 0)
                        return false;
                    var devices = new FTDI.FT_DEVICE_INFO_NODE[count];
                    if (ftdi.GetDeviceList(devices) != FTDI.FT_STATUS.FT_OK || ftdi.OpenBySerialNumber(devices[0].SerialNumber) != FTDI.FT_STATUS.FT_OK)
                        return false;
                    _ftdi = ftdi;
                    WirelessDevices.Receiver = new AmberDevice(devices[0].SerialNumber);
                    _reader = new Thread(Receive) { IsBackground = true, Name = "WirelessSocket" };
                }
            }
            catch (Exception e)
            {
                // The chip's driver may be missing altogether.
                DebugLog.Log("Wireless receiver: " + e.Message);
                return false;
            }
            WirelessDevices.F868MhzConnected = true;
            _reader.Start();
            return true;
        }

        public void Close()
        {
            lock (_ioLock)
            {
                if (_ftdi == null)
                    return;
                _ftdi.Close();
                _ftdi = null;
                WirelessDevices.Receiver = null;
            }
            WirelessDevices.F868MhzConnected = false;
        }

        public void SetLedConfig(byte channel, byte net, byte id, Common.LED led, LedConfig cfg)
        {
            Command(Kind.LedConfig, Write, channel, net, id, new[] { (byte)led }.Concat(Helpers.SerializeMessage<LedConfig>(cfg)).ToArray());
        }

        public void SetLedConfig2(byte channel, byte net, byte id, Common.LED led, LedConfig cfg)
        {
            Command(Kind.LedConfig2, Write, channel, net, id, new[] { (byte)led }.Concat(Helpers.SerializeMessage<LedConfig>(cfg)).ToArray());
        }

        public void SetNightConfig(byte channel, byte net, byte id, NightConfig cfg)
        {
            Command(Kind.NightConfig, Write, channel, net, id, LevelMeter.NightConfigToBytes(cfg));
        }

        public void SetDisplayConfig(byte channel, byte net, byte id, byte option)
        {
            Command(Kind.DisplayConfig, Write, channel, net, id, new[] { option });
        }

        /// <summary>
        /// The answer comes through WirelessDevices.OnDisplayConfigReceived.
        /// </summary>
        public void RequestDisplayConfig(byte channel, byte net, byte id, uint[] longId)
        {
            Command(Kind.DisplayConfig, 0, channel, net, id, longId.SelectMany(w => BitConverter.GetBytes(w)).ToArray());
        }

        private void Command(Kind kind, byte write, byte channel, byte net, byte id, byte[] command)
        {
            byte[] data = new WirelessDevices.Wireless868Config(channel, net, 0, id).GetBytes().Concat(command).ToArray();
            byte[] frame = new byte[data.Length + 4];
            frame[0] = Stx;
            frame[1] = (byte)((byte)kind | write);
            frame[2] = (byte)data.Length;
            data.CopyTo(frame, 3);
            frame[frame.Length - 1] = Checksum(frame);
            lock (_commandLock)
            {
                try
                {
                    _awaited = new[] { (byte)kind, channel, net, id };
                    _answered.Reset();
                    lock (_ioLock)
                    {
                        uint written = 0;
                        if (_ftdi == null)
                            throw new WirelessException("No wireless receiver is connected");
                        if (_ftdi.Write(frame, frame.Length, ref written) != FTDI.FT_STATUS.FT_OK || written != frame.Length)
                            throw new WirelessException("Could not write to the wireless receiver");
                    }
                    if (!_answered.WaitOne(AnswerTimeout))
                        throw new WirelessException("No answer from wireless unit " + id + " (channel " + channel + ", net " + net + ")");
                }
                finally
                {
                    _awaited = null;
                }
            }
        }

        private static byte Checksum(byte[] frame)
        {
            byte x = 0;
            for (int i = 1; i < frame.Length - 1; i++)
                x ^= frame[i];
            return x;
        }

        /// <summary>
        /// The reading thread: ends when Close (or a later Open) has replaced the chip it read
        /// from; a failed read means the receiver is gone, and the link is closed.
        /// </summary>
        private void Receive()
        {
            byte[] buffer = new byte[4096];
            var received = new List<byte>();
            while (true)
            {
                uint n = 0;
                bool ok;
                lock (_ioLock)
                {
                    if (_ftdi == null || _reader != Thread.CurrentThread)
                        return;
                    ok = _ftdi.GetRxBytesAvailable(ref n) == FTDI.FT_STATUS.FT_OK
                        && (n == 0 || _ftdi.Read(buffer, Math.Min(n, (uint)buffer.Length), ref n) == FTDI.FT_STATUS.FT_OK);
                }
                if (!ok)
                {
                    DebugLog.Log("Wireless receiver lost");
                    Close();
                    return;
                }
                if (n == 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                received.AddRange(buffer.Take((int)n));
                while (received.Count > 0)
                {
                    int start = received.IndexOf(Stx);
                    received.RemoveRange(0, start < 0 ? received.Count : start);
                    if (received.Count < 4 || received.Count < received[2] + 4)
                        break;
                    byte[] frame = received.GetRange(0, received[2] + 4).ToArray();
                    if (Checksum(frame) != frame[frame.Length - 1] || frame[2] < 4)
                    {
                        // Not a frame: look for the next start byte.
                        received.RemoveAt(0);
                        continue;
                    }
                    received.RemoveRange(0, frame.Length);
                    Dispatch(frame[1], frame[3], frame[4], frame[5], (sbyte)frame[6], frame.Skip(7).Take(frame[2] - 4).ToArray());
                }
            }
        }

        private void Dispatch(byte kind, byte channel, byte net, byte id, int rssi, byte[] message)
        {
            try
            {
                switch ((Kind)kind)
                {
                    case Kind.Presence: WirelessDevices.DeviceConnected(id); break;
                    case Kind.Name: WirelessDevices.NewName(id, message); break;
                    case Kind.Location: WirelessDevices.NewLocation(id, message); break;
                    case Kind.LedConfig: WirelessDevices.NewLedConfig(id, message); break;
                    case Kind.LedConfig2: WirelessDevices.NewLedConfig2(id, message); break;
                    case Kind.Version: WirelessDevices.NewVersion(id, message, rssi); break;
                    case Kind.Advertisement: Register(WirelessDevices.NewDevice(id, message, WirelessType.f868MHz), channel, net); break;
                    case Kind.AnalogConfig: WirelessDevices.NewAnalogConfig(id, message); break;
                    case Kind.DisplayConfig: WirelessDevices.NewDisplayConfiguration(id, message); break;
                    case Kind.NightConfig: WirelessDevices.NewNightConfiguration(id, message); break;
                    default:
                        if (kind > Reading && kind <= Reading + Readings.Length && Common.IsDeviceKnown(id.ToString()))
                            Readings[kind - Reading - 1](id, message, rssi);
                        break;
                }
            }
            catch (Exception e)
            {
                DebugLog.Log("Wireless message " + kind + " from " + id + ": " + e.Message);
            }
            byte[] awaited = _awaited;
            if (awaited != null && awaited[0] == kind && awaited[1] == channel && awaited[2] == net && awaited[3] == id)
                _answered.Set();
        }

        /// <summary>
        /// Makes an advertised meter known, or brings a known one's link details up to date, and
        /// gives it its row in the measurement database as Se3Mqtt does for MQTT meters.
        /// </summary>
        private static void Register(WirelessDevices.AdvertisedDevice adv, byte channel, byte net)
        {
            if (adv.Name == null)
                return;
            int id = adv.NetId;
            string longId = string.Join("-", adv.FwVersion.Id.Select(w => w.ToString("X")));
            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString()) ?? new KnownDevice { UniqueId = id.ToString(), Name = adv.Name, Variant = adv.Variant };
            if (!Common.IsDeviceKnown(dev.UniqueId) || dev.ConnectedOnUsb || dev.WirelessDeviceType != WirelessType.f868MHz
                || dev.WirelessChannel != channel || dev.WirelessNet != net || dev.WirelessId != id || dev.LongId != longId)
            {
                dev.ConnectedOnUsb = false;
                dev.WirelessDeviceType = WirelessType.f868MHz;
                dev.WirelessChannel = channel;
                dev.WirelessNet = net;
                dev.WirelessId = id;
                dev.LongId = longId;
                Common.AddKnownDevice(dev);
            }
            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                Common.MeasurementDatabase.AddDevice(dev.Name, id);
        }
    }
}

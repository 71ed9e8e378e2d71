/*
 * Stand-in for the 868 MHz wireless receiver behind the USB serial chip, and for the wireless
 * meters it hears; no real receiver or meter is involved. It is there only while the environment
 * variable ELRETEC_SIMULATED_RECEIVER is set (FTDI.GetNumberOfDevices). It speaks the serial frames
 * described at the top of WirelessSocket.cs: a command goes to the meter on the channel, net and
 * id of its radio block, which keeps what is written to it (day and night LED configs, night
 * window, display option) and answers with what it now holds; a read of the display option is
 * answered only when the long id in it is the meter's own; an address where no meter is stays
 * silent. When the receiver is opened, every meter introduces itself (presence, advertisement,
 * name, location, version and the settings it holds); then each sends a reading (ns V5) every
 * second. The meters and their settings last as long as the process.
 */
using ElreTec.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace FTD2XX_NET
{
    public class SimulatedReceiver
    {
        public const string SerialNumber = "SIM868R1";
        public const string Description = "868 MHz wireless receiver (simulated)";
        private const byte Stx = 0x02;

        public static bool Present
        {
            get { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ELRETEC_SIMULATED_RECEIVER")); }
        }

        /// <summary>
        /// The meters in range: two on net 1 and one on net 2 of channel 5.
        /// </summary>
        public static readonly List<Meter> Meters = new List<Meter>
        {
            new Meter(201, 5, 1, "Pier", "North fence", 52, -58),
            new Meter(202, 5, 1, "Dock", "Loading bay", 58, -67),
            new Meter(203, 5, 2, "Quay", "East gate", 64, -74),
        };

        private static readonly object _openLock = new object();
        private static SimulatedReceiver _current;
        private readonly List<byte> _toHost = new List<byte>();
        private readonly List<byte> _fromHost = new List<byte>();
        private readonly ManualResetEvent _closed = new ManualResetEvent(false);

        internal static SimulatedReceiver Open(string serialNumber)
        {
            var receiver = new SimulatedReceiver();
            lock (_openLock)
            {
                if (!Present || serialNumber != SerialNumber || _current != null)
                    return null;
                _current = receiver;
            }
            foreach (Meter m in Meters)
                m.Introduce();
            new Thread(receiver.Run) { IsBackground = true, Name = "Simulated receiver" }.Start();
            return receiver;
        }

        internal void Close()
        {
            lock (_openLock)
                if (_current == this)
                    _current = null;
            _closed.Set();
        }

        internal int Available
        {
            get { lock (_toHost) return _toHost.Count; }
        }

        internal int Read(byte[] buffer, int count)
        {
            lock (_toHost)
            {
                int n = Math.Min(count, _toHost.Count);
                _toHost.CopyTo(0, buffer, 0, n);
                _toHost.RemoveRange(0, n);
                return n;
            }
        }

        /// <summary>
        /// Takes the bytes from the PC and delivers every whole frame; bytes that start no frame,
        /// or a frame with a wrong checksum, are dropped.
        /// </summary>
        internal void Write(byte[] data, int count)
        {
            lock (_fromHost)
            {
                _fromHost.AddRange(data.Take(count));
                while (true)
                {
                    int start = _fromHost.IndexOf(Stx);
                    if (start < 0)
                    {
                        _fromHost.Clear();
                        return;
                    }
                    _fromHost.RemoveRange(0, start);
                    if (_fromHost.Count < 4 || _fromHost.Count < _fromHost[2] + 4)
                        return;
                    byte[] frame = _fromHost.GetRange(0, _fromHost[2] + 4).ToArray();
                    if (Checksum(frame) != frame[frame.Length - 1] || frame[2] < 8)
                    {
                        _fromHost.RemoveAt(0);
                        continue;
                    }
                    _fromHost.RemoveRange(0, frame.Length);
                    // Radio block: channel, net, own address, destination, stream interval.
                    Meter meter = Meters.FirstOrDefault(m => m.Channel == frame[3] && m.Net == frame[4] && m.Id == frame[6]);
                    if (meter != null)
                        meter.Receive(frame[1], frame.Skip(11).Take(frame[2] - 8).ToArray());
                }
            }
        }

        /// <summary>
        /// Passes a meter's message on to the PC; while no receiver is open, it is lost.
        /// </summary>
        internal static void Pass(Meter meter, byte kind, byte[] message)
        {
            SimulatedReceiver receiver = _current;
            if (receiver == null)
                return;
            byte[] frame = new byte[message.Length + 8];
            frame[0] = Stx;
            frame[1] = kind;
            frame[2] = (byte)(message.Length + 4);
            frame[3] = meter.Channel;
            frame[4] = meter.Net;
            frame[5] = meter.Id;
            frame[6] = (byte)(sbyte)meter.Rssi;
            message.CopyTo(frame, 7);
            frame[frame.Length - 1] = Checksum(frame);
            lock (receiver._toHost)
                receiver._toHost.AddRange(frame);
        }

        private static byte Checksum(byte[] frame)
        {
            byte x = 0;
            for (int i = 1; i < frame.Length - 1; i++)
                x ^= frame[i];
            return x;
        }

        private void Run()
        {
            while (!_closed.WaitOne(1000))
                foreach (Meter m in Meters)
                    m.SendReading(m.NextLevel());
        }
    }

    /// <summary>
    /// One simulated wireless meter (an AlnoTor320 with the noise-level lights).
    /// </summary>
    public class Meter
    {
        private const byte Write = 0x80, Presence = 0x20, NameMessage = 0x21, LocationMessage = 0x22, LedConfig = 0x23, LedConfig2 = 0x24,
            Version = 0x25, Advertisement = 0x26, DisplayConfig = 0x28, Reading = 0x15;
        private const byte AlnoTor320 = 3;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public readonly byte Id, Channel, Net;
        public readonly string Name, Location;
        public readonly int Rssi;
        private readonly uint[] _longId;
        private readonly float _level;
        private readonly Random _random;
        private readonly List<double> _energies = new List<double>();
        /// <summary>
        /// The settings it holds, each as the message that reports it, keyed by the message kind
        /// and, for LED configs, the LED byte.
        /// </summary>
        private readonly Dictionary<int, byte[]> _settings = new Dictionary<int, byte[]>();

        public Meter(byte id, byte channel, byte net, string name, string location, float level, int rssi)
        {
            Id = id;
            Channel = channel;
            Net = net;
            Name = name;
            Location = location;
            _level = level;
            Rssi = rssi;
            _random = new Random(id);
            _longId = new uint[] { 0x4E0000u + id, 0x3034470Bu, 0x20363851u };
            _settings[DisplayConfig << 8] = new byte[] { 1 };
        }

        internal void Introduce()
        {
            var radio = new Common.SimpleFwVersion { Major = 1, Minor = 4, Build = 2, Id = _longId }.GetBytes();
            SimulatedReceiver.Pass(this, Presence, new byte[0]);
            SimulatedReceiver.Pass(this, Advertisement, radio.Concat(new[] { AlnoTor320 }).Concat(Encoding.ASCII.GetBytes(Name)).ToArray());
            SimulatedReceiver.Pass(this, NameMessage, Encoding.ASCII.GetBytes(Name));
            SimulatedReceiver.Pass(this, LocationMessage, Encoding.ASCII.GetBytes(Location));
            SimulatedReceiver.Pass(this, Version, new Common.FwVersion(new byte[0]) { Major = 3, Minor = 2, Build = 0 }.GetBytes().Concat(radio).ToArray());
            lock (_settings)
                foreach (var setting in _settings)
                    SimulatedReceiver.Pass(this, (byte)(setting.Key >> 8), setting.Value);
        }

        /// <summary>
        /// A write is kept and answered with what is now held; a read is answered with what is
        /// held, and a display read only when the long id in it is this meter's.
        /// </summary>
        internal void Receive(byte kind, byte[] data)
        {
            byte message = (byte)(kind & ~Write);
            int key = message << 8 | (message == LedConfig || message == LedConfig2 ? data.FirstOrDefault() : 0);
            byte[] held;
            lock (_settings)
            {
                if ((kind & Write) != 0)
                    _settings[key] = data;
                else if (message == DisplayConfig && !data.SequenceEqual(_longId.SelectMany(w => BitConverter.GetBytes(w))))
                    return;
                if (!_settings.TryGetValue(key, out held))
                    return;
            }
            SimulatedReceiver.Pass(this, message, held);
        }

        internal float NextLevel()
        {
            return _level + 6 * (float)Math.Sin(DateTime.Now.TimeOfDay.TotalSeconds / 30) + (float)(_random.NextDouble() * 4 - 2);
        }

        /// <summary>
        /// Sends the reading of the second just measured at the given LAeq,1s: the A-weighted
        /// levels around it, the C-weighted ones 6 dB above, and the Leqs of the seconds kept.
        /// </summary>
        public void SendReading(float laeq1s)
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            lock (_energies)
            {
                _energies.Add(Math.Pow(10, laeq1s / 10));
                if (_energies.Count > 3600)
                    _energies.RemoveAt(0);
                float peak = laeq1s + 25, leq1 = Leq(60), leq10 = Leq(600), leq15 = Leq(900), leq60 = Leq(3600);
                w.Write((uint)(DateTime.UtcNow - Epoch).TotalSeconds);
                foreach (int limit in new[] { 105, 110, 115, 120 })
                    w.Write((ushort)(peak > limit ? 1 : 0));
                foreach (float f in new[] { laeq1s + 3, laeq1s + 1, laeq1s, peak, leq1, leq15, leq60,
                    laeq1s + 9, laeq1s + 7, laeq1s + 6, leq1 + 6, leq15 + 6, leq60 + 6, leq10, leq10 + 6 })
                    w.Write(f);
                w.Write(0);
            }
            SimulatedReceiver.Pass(this, Reading, m.ToArray());
        }

        private float Leq(int seconds)
        {
            return (float)(10 * Math.Log10(_energies.Skip(Math.Max(0, _energies.Count - seconds)).Average()));
        }
    }
}

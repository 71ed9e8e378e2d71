/*
 * Stand-in for a USB sound-level meter, the device behind the HID library stand-in. It exists only
 * when the environment variable ELRETEC_SIMULATED_METER is set (HIDDevice.GetAllDevices). On its
 * own thread it answers the program's requests on sockets 10 to 15 as the meter firmware does,
 * keeps what is written to it (light, night, display and log settings, name, analog output,
 * calibration, dosimeter, its clock and the files written through the file socket) and streams
 * live levels (0x83, eight a second) and minute levels (0x87, once a minute). A reboot drops it
 * from the port and brings it back a second later. The byte layouts are the program's own
 * (Common.Meter.cs is compiled in here); the light and analog configs, which live elsewhere in the
 * program, are written by hand from their 24- and 20-byte layouts.
 */
using ElreTec.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace UsbLibrary
{
    public class SimulatedMeter : SpecifiedDevice
    {
        public const string DevicePath = "sim://meter";

        /// <summary>
        /// Time between two 0x87 frames: a minute, as on the meter. Tests may shorten it before
        /// the meter is opened.
        /// </summary>
        public static TimeSpan LeqInterval = TimeSpan.FromMinutes(1);

        /// <summary>
        /// The mounting variant it reports: the number ELRETEC_SIMULATED_METER is set to, 1
        /// (AlnoTor300) for any other value. Tests may change it before the model is read.
        /// </summary>
        public static int Variant = int.TryParse(Environment.GetEnvironmentVariable("ELRETEC_SIMULATED_METER"), out int v) && v > 0 ? v : 1;

        private const byte Ok = 0xFF, Error = 0xFE;
        private const byte FR_NO_FILE = 4, FR_INVALID_OBJECT = 9;

        private readonly UsbHidPort _port;
        private readonly BlockingCollection<byte[]> _requests = new BlockingCollection<byte[]>();
        private readonly Random _random = new Random();

        // What the meter keeps. The clock starts at 1 January 2000, as after a flat clock battery.
        private TimeSpan _clockOffset = new DateTime(2000, 1, 1) - DateTime.Now;
        private readonly Dictionary<byte, byte[]> _configs = new Dictionary<byte, byte[]>();
        private readonly byte[] _name = Encoding.Default.GetBytes("Simulated meter");
        private byte[] _analog = AnalogConfig(1, 0, 0, 30, 120);
        private readonly byte[] _calibration = new byte[20];
        private byte[] _dosimeter = new byte[Marshal.SizeOf(typeof(Common.Dosimeter))];
        private readonly Dictionary<string, List<byte>> _files = new Dictionary<string, List<byte>>();
        private string _openFile;
        private int _readPosition;

        // The sound: an A level that wanders slowly, and the mean energy of each past minute.
        private double _level = 50;
        private double _energy;
        private int _samples;
        private long _frames;
        private double _laeq1s;
        private readonly byte[] _peaks = new byte[4];
        private readonly List<double> _minutes = new List<double>();

        internal SimulatedMeter(UsbHidPort port)
        {
            _port = port;
            _configs[(byte)Common.LED.Green] = _configs[(byte)Common.LED.DayLimit2] = LedConfig(55, 120);
            _configs[(byte)Common.LED.Yellow] = _configs[(byte)Common.LED.Yellow + 5] = LedConfig(65, 120);
            _configs[(byte)Common.LED.Red] = _configs[(byte)Common.LED.NightLimit2] = LedConfig(85, 120);
            _configs[(byte)Common.LED.Immission] = LedConfig(0, 120);
            _configs[(byte)Common.LED.LogConfig] = Bytes(Common.FenlarioDefaultLog);
            _configs[(byte)Common.LED.NightConfig] = Bytes(new Common.NightConfigTarget { StartHour = 22, EndHour = 7 });
            _configs[(byte)Common.LED.DisplayConfig] = new byte[1];
            BitConverter.GetBytes(float.NaN).CopyTo(_calibration, 0);
            new Thread(Run) { IsBackground = true, Name = "Simulated meter" }.Start();
        }

        public override void SendData(byte[] report)
        {
            _requests.Add((byte[])report.Clone());
        }

        private DateTime Clock
        {
            get { return DateTime.Now + _clockOffset; }
        }

        private void Run()
        {
            DateTime nextLevels = DateTime.Now;
            DateTime nextLeq = DateTime.Now + LeqInterval;
            while (true)
            {
                int wait = (int)Math.Max(0, (nextLevels - DateTime.Now).TotalMilliseconds);
                if (_requests.TryTake(out byte[] report, wait))
                {
                    try
                    {
                        Answer(report[1], report[2], report.Skip(4).Take(report[3]).ToArray());
                    }
                    catch (Exception)
                    {
                        // A request the meter cannot make sense of (a bad date, a short frame).
                        Send(report[1], Error);
                    }
                }
                if (DateTime.Now < nextLevels)
                    continue;
                // Frames keep the meter's own cadence, eight a second, however long the PC takes
                // to take one: frames it is late for follow at once, and each minute frame
                // follows the level frames of its interval.
                nextLevels = nextLevels.AddMilliseconds(125);
                if (_port.SpecifiedDevice != this)
                    continue;
                SendLevels();
                if (nextLevels >= nextLeq)
                {
                    nextLeq += LeqInterval;
                    SendLeq();
                }
            }
        }

        private void Send(int socket, byte property, params byte[] data)
        {
            byte[] report = new byte[64];
            report[0] = 0x01;
            report[1] = (byte)socket;
            report[2] = property;
            report[3] = (byte)data.Length;
            data.CopyTo(report, 4);
            _port.Received(report);
        }

        private void Answer(int socket, byte property, byte[] data)
        {
            switch (socket)
            {
                case 10: AnswerTest(property); break;
                case 11: AnswerUsbChip(property); break;
                case 12: AnswerMeter(property, data); break;
                case 14: AnswerAnalog(property, data); break;
                case 15: AnswerFile(property, data); break;
            }
        }

        private void AnswerMeter(byte property, byte[] data)
        {
            const int socket = 12;
            switch (property)
            {
                case 0x01:
                    Send(socket, 0x81, Version(3, 1, 7, 0x51A3, 0x2C07, 0x0E19));
                    break;
                case 0x09:
                    Send(socket, 0x89, BitConverter.GetBytes(Variant));
                    break;
                case 0x0A:
                    Send(socket, 0x8A, _name);
                    break;
                case 0x0B:
                    Send(socket, 0x8B);
                    break;
                case 0x05:
                    Send(socket, 0x85, BitConverter.GetBytes((float)Math.Pow(10, (_level - 94) / 20)));
                    break;
                case 0x06:
                    Send(socket, 0x86, _calibration);
                    break;
                case 0x86:
                    // A new calibration is stamped with the meter's clock and its microphone id.
                    Array.Copy(data, _calibration, 4);
                    Bytes(Time(Clock)).CopyTo(_calibration, 4);
                    new byte[] { 0x4D, 0x49, 0x43, 0x00, 0x00, 0x01, 0x23, 0x45 }.CopyTo(_calibration, 12);
                    Send(socket, Ok);
                    break;
                case 0x02:
                    if (data.Length == 1 && _configs.ContainsKey(data[0]))
                        Send(socket, 0x82, data.Concat(_configs[data[0]]).ToArray());
                    else
                        Send(socket, Error);
                    break;
                case 0x82:
                    if (data.Length > 0 && _configs.ContainsKey(data[0]) && data.Length == _configs[data[0]].Length + 1)
                    {
                        _configs[data[0]] = data.Skip(1).ToArray();
                        Send(socket, Ok);
                    }
                    else
                        Send(socket, Error);
                    break;
                case 0x84:
                    var t = Struct<Common.BoardTime>(data);
                    _clockOffset = new DateTime(t.Year + 2000, t.Month, t.Day, t.Hour, t.Minute, t.Second) - DateTime.Now;
                    Send(socket, Ok);
                    break;
                case 0x15:
                    Send(socket, 0x95, _dosimeter);
                    break;
                case 0x95:
                    _dosimeter = Bytes(Struct<Common.Dosimeter>(data));
                    Send(socket, Ok);
                    break;
                case 0x13:
                    Send(socket, 0x93, BitConverter.GetBytes(0f));
                    break;
                case 0x8C:
                case 0x92:
                case 0x94:
                case 0xA0:
                    Send(socket, Ok);
                    break;
                case 0x83:
                    break;
                default:
                    Send(socket, Error);
                    break;
            }
        }

        private void AnswerUsbChip(byte property)
        {
            if (property == 0x01)
                Send(11, 0x81, Version(1, 2, 0, 0x0A11, 0x0B22, 0x0C33));
            else
                Send(11, Error);
        }

        private void AnswerAnalog(byte property, byte[] data)
        {
            if (property == 0x02)
                Send(14, 0x82, _analog);
            else if (property == 0x82 && data.Length == 20)
            {
                _analog = data;
                Send(14, Ok);
            }
            else
                Send(14, property == 0x83 || property == 0x84 || property == 0x85 ? Ok : Error);
        }

        /// <summary>
        /// The production self-test: started, then the operator confirms the lights, which
        /// leaves the result files behind.
        /// </summary>
        private void AnswerTest(byte property)
        {
            switch (property)
            {
                case 0x04:
                    Send(10, 0x04, BitConverter.GetBytes(0x51A3u ^ 0x2C07u ^ 0x0E19u));
                    break;
                case 0x81:
                    Send(10, Ok);
                    Send(10, 0x03, Encoding.UTF8.GetBytes("Self test running\r\n"));
                    break;
                case 0x82:
                    _files["1:/result.txt"] = Encoding.UTF8.GetBytes("Self test passed\r\n").ToList();
                    _files["1:/test_passed"] = new List<byte>();
                    Send(10, Ok);
                    break;
                case 0x85:
                    Send(10, Ok);
                    Reboot();
                    break;
                default:
                    Send(10, Error);
                    break;
            }
        }

        private void AnswerFile(byte property, byte[] data)
        {
            const int socket = 15;
            string path = Encoding.Default.GetString(data.TakeWhile(b => b != 0).ToArray());
            switch (property)
            {
                case 0x8F:
                case 0xA1:
                    _files.Clear();
                    break;
                case 0xA0:
                    Reboot();
                    break;
                case 0x90:
                    byte mode = data[data.Length - 1];
                    if ((mode & 0x08) != 0 || ((mode & 0x10) != 0 && !_files.ContainsKey(path)))
                        _files[path] = new List<byte>();
                    if (!_files.ContainsKey(path))
                    {
                        Send(socket, Error, FR_NO_FILE);
                        break;
                    }
                    _openFile = path;
                    _readPosition = 0;
                    Send(socket, Ok);
                    break;
                case 0x91:
                    _openFile = null;
                    Send(socket, Ok);
                    break;
                case 0x92:
                    if (_openFile == null)
                        Send(socket, Error, FR_INVALID_OBJECT);
                    else
                    {
                        _files[_openFile].AddRange(data);
                        Send(socket, Ok);
                    }
                    break;
                case 0x93:
                    if (_openFile == null)
                        Send(socket, Error, FR_INVALID_OBJECT);
                    else
                    {
                        byte[] chunk = _files[_openFile].Skip(_readPosition).Take(60).ToArray();
                        _readPosition += chunk.Length;
                        Send(socket, 0x93, chunk);
                    }
                    break;
                case 0x14:
                    Send(socket, 0x94, BitConverter.GetBytes(_files.ContainsKey(path) ? _files[path].Count : -1));
                    break;
                default:
                    Send(socket, Error);
                    break;
            }
        }

        /// <summary>
        /// The meter restarts: it leaves the port and comes back a second later, settings and
        /// files kept. Requests sent meanwhile are lost.
        /// </summary>
        private void Reboot()
        {
            _port.Removed();
            Thread.Sleep(1000);
            while (_requests.TryTake(out _))
            {
            }
            _openFile = null;
            _port.Arrived(this);
        }

        /// <summary>
        /// One live frame: LAF, LAeq,1s, LAS, LCpeak, 8 unused bytes, LCF, LCS, LCeq,1s.
        /// </summary>
        private void SendLevels()
        {
            _level = Math.Max(35, Math.Min(80, _level + (_random.NextDouble() - 0.5)));
            float laf = (float)(_level + 4 * (_random.NextDouble() - 0.5));
            float las = (float)(_level + _random.NextDouble() - 0.5);
            float lcpeak = laf + 18;
            _energy += Math.Pow(10, _level / 10);
            _samples++;
            // LAeq,1s and LCeq,1s are new once a second, every eighth frame.
            if (_frames++ % 8 == 0)
                _laeq1s = _level;
            for (int i = 0; i < 4; i++)
                if (lcpeak > 105 + 5 * i && _peaks[i] < 255)
                    _peaks[i]++;
            Send(12, 0x83, Floats(laf, (float)_laeq1s, las, lcpeak, 0, 0, laf + 3, las + 3, (float)_laeq1s + 3));
        }

        /// <summary>
        /// One minute frame: LAeq 1, 15 and 60 min, the four peak counters, LAeq 10 min, then
        /// LCeq 1, 10, 15 and 60 min.
        /// </summary>
        private void SendLeq()
        {
            if (_samples > 0)
                _minutes.Add(_energy / _samples);
            if (_minutes.Count > 60)
                _minutes.RemoveAt(0);
            _energy = 0;
            _samples = 0;
            Func<int, float> leq = n => _minutes.Count == 0 ? 0 : (float)(10 * Math.Log10(_minutes.Skip(Math.Max(0, _minutes.Count - n)).Average()));
            byte[] data = Floats(leq(1), leq(15), leq(60), 0, leq(10), leq(1) + 3, leq(10) + 3, leq(15) + 3, leq(60) + 3);
            _peaks.CopyTo(data, 12);
            Array.Clear(_peaks, 0, 4);
            Send(12, 0x87, data);
        }

        private static byte[] Floats(params float[] values)
        {
            return values.SelectMany(BitConverter.GetBytes).ToArray();
        }

        private static byte[] Version(int major, int minor, int build, int id0, int id1, int id2)
        {
            var version = new Common.FwVersion(new byte[0]) { Major = major, Minor = minor, Build = build };
            version.Id = new[] { id0, id1, id2 };
            return version.GetBytes();
        }

        private static Common.BoardTime Time(DateTime t)
        {
            return new Common.BoardTime
            {
                Year = (byte)(t.Year - 2000), Month = (byte)t.Month, Day = (byte)t.Day,
                Hour = (byte)t.Hour, Minute = (byte)t.Minute, Second = (byte)t.Second
            };
        }

        /// <summary>
        /// A light config: float LowLevel, float HighLevel, uint delay before and after (ms),
        /// int measurement (1 = LAeq,1s), bytes Intensity, UseAmbientLight, NightDisable, Flashing.
        /// </summary>
        private static byte[] LedConfig(float low, float high)
        {
            return Floats(low, high).Concat(new byte[8]).Concat(BitConverter.GetBytes(1)).Concat(new byte[] { 100, 0, 0, 0 }).ToArray();
        }

        /// <summary>
        /// An analog output config: int Out1, int Out2, int output type (0 = 0-10 V, 1 = 4-20 mA),
        /// float minimum and maximum dB.
        /// </summary>
        private static byte[] AnalogConfig(int out1, int out2, int type, float min, float max)
        {
            return new[] { out1, out2, type }.SelectMany(BitConverter.GetBytes).Concat(Floats(min, max)).ToArray();
        }

        private static byte[] Bytes<T>(T value) where T : struct
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            handle.Free();
            return bytes;
        }

        private static T Struct<T>(byte[] data) where T : struct
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
            Array.Copy(data, bytes, Math.Min(data.Length, bytes.Length));
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            T value = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();
            return value;
        }
    }
}

/*
 * Stand-in for the wireless sound-level meters that publish over MQTT; no real meter is involved.
 * Each simulated meter connects to the broker the way a meter does (plain MQTT on the broker's
 * port 1883), tells who it is on se3/<site>/<id>/device, replays the minutes it kept while offline
 * on .../cache, and then publishes blocks of one-second levels on .../highres* every `res` seconds
 * (the rate the program sends back on .../res) and a one-minute record on .../ns* at every full
 * minute. The payloads follow the layouts in ElreTec/src/Model/Common.Wireless.cs. With --list
 * it instead writes a device list of its meters (.se3) that "Import device list" in My devices
 * reads, so the program knows them. The cache holds the offline minutes' one-minute records and
 * then their one-second levels as one highres block, as a meter that was offline sends them.
 *
 *   mono MqttMeter.exe [--host localhost] [--port 1883] [--site local] [--version 1..5]
 *                      [--cache minutes] [--list file.se3] [id ...]      (ids default to 101 102)
 */
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MqttMeter
{
    static class Program
    {
        static int Main(string[] args)
        {
            string host = "localhost", site = "local", list = null;
            int port = 1883, version = 5, cache = 10;
            var ids = new List<int>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--host": host = args[++i]; break;
                        case "--port": port = int.Parse(args[++i]); break;
                        case "--site": site = args[++i]; break;
                        case "--version": version = Math.Max(1, Math.Min(5, int.Parse(args[++i]))); break;
                        case "--cache": cache = int.Parse(args[++i]); break;
                        case "--list": list = args[++i]; break;
                        default: ids.Add(int.Parse(args[i])); break;
                    }
                }
            }
            catch (Exception)
            {
                Console.WriteLine("usage: MqttMeter.exe [--host H] [--port P] [--site S] [--version 1..5] [--cache MIN] [--list FILE.se3] [ID ...]");
                return 1;
            }
            if (ids.Count == 0)
                ids.AddRange(new[] { 101, 102 });
            var meters = ids.Select(id => new Meter(id, site, version)).ToList();

            if (list != null)
            {
                Common.SaveDeviceList(list, meters.Select(m => new KnownDevice
                {
                    Name = m.Name, UniqueId = m.Id.ToString(), WirelessId = m.Id,
                    WirelessDeviceType = WirelessType.Mqtt, ConnectedOnUsb = false
                }).ToList());
                Console.WriteLine("Wrote " + list + " with " + string.Join(", ", meters.Select(m => m.Name)));
                return 0;
            }

            // The minutes before the start, sent once as the meters' cache.
            DateTime now = DateTime.UtcNow;
            DateTime thisMinute = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute));
            var caches = meters.ToDictionary(m => m, m => m.History(thisMinute.AddMinutes(-cache), thisMinute));

            var client = new MqttFactory().CreateManagedMqttClient();
            foreach (var m in meters)
                client.SubscribeAsync(m.Topic("res"), MqttQualityOfServiceLevel.AtMostOnce);
            client.ApplicationMessageReceivedAsync += e =>
            {
                Meter m = meters.FirstOrDefault(x => x.Topic("res") == e.ApplicationMessage.Topic);
                if (m != null && e.ApplicationMessage.Payload.Length >= 4)
                    m.RefreshSecs = Math.Max(1, BitConverter.ToInt32(e.ApplicationMessage.Payload, 0));
                return Task.CompletedTask;
            };
            client.ConnectedAsync += e =>
            {
                Console.WriteLine("Connected to " + host + ":" + port + ", site " + site);
                foreach (var m in meters)
                {
                    Publish(client, m.Topic("device"), m.DevicePayload());
                    if (caches[m].Length > 0)
                        Publish(client, m.Topic("cache"), caches[m]);
                    caches[m] = new byte[0];
                }
                return Task.CompletedTask;
            };
            client.ConnectingFailedAsync += e =>
            {
                Console.WriteLine("No broker at " + host + ":" + port + " (" + e.Exception.Message + "), trying again");
                return Task.CompletedTask;
            };
            client.StartAsync(new ManagedMqttClientOptionsBuilder()
                .WithAutoReconnectDelay(TimeSpan.FromSeconds(5))
                .WithClientOptions(new MqttClientOptionsBuilder().WithClientId("meter-" + string.Join("-", ids) + "-" + Guid.NewGuid().ToString("N").Substring(0, 6))
                    .WithTcpServer(host, port).Build())
                .Build());

            DateTime next = now.AddTicks(TimeSpan.TicksPerSecond - now.Ticks % TimeSpan.TicksPerSecond);
            while (true)
            {
                TimeSpan wait = next - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
                foreach (var m in meters)
                {
                    byte[] ns = m.Second(next);
                    if (!client.IsConnected)
                        continue;
                    if (ns != null)
                    {
                        Publish(client, m.NsTopic, ns);
                        Console.WriteLine(m.Name + ": " + m.NsTopic + " " + m.LastMinute);
                    }
                    if (m.BlockFull)
                        Publish(client, m.HighResTopic, m.HighResPayload());
                }
                next = next.AddSeconds(1);
            }
        }

        static void Publish(IManagedMqttClient client, string topic, byte[] payload)
        {
            client.EnqueueAsync(new MqttApplicationMessage { Topic = topic, Payload = payload });
        }
    }

    /// <summary>
    /// One simulated meter: a level that drifts and now and then jumps, one value set a second
    /// (LAeq1s, LAS, LAFmax, LCpeakMax, LCFmax, LCS, LCeq1s, the order of the highres series).
    /// </summary>
    class Meter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public readonly int Id;
        public readonly string Name;
        public int RefreshSecs = 1;
        public string LastMinute = "";
        private readonly string _site;
        private readonly int _version;
        private readonly Random _random;
        private float _las;
        private DateTime _minute;
        private readonly List<float[]> _seconds = new List<float[]>();
        private readonly List<float[]> _block = new List<float[]>();
        private DateTime _blockStart;
        // Energy of each of the last 60 minutes, A and C weighted.
        private readonly List<double> _la = new List<double>();
        private readonly List<double> _lc = new List<double>();

        public Meter(int id, string site, int version)
        {
            Id = id;
            Name = "MQTT meter " + id;
            _site = site;
            _version = version;
            _random = new Random(id);
        }

        public string Topic(string subject) { return "se3/" + _site + "/" + Id + "/" + subject; }
        public string NsTopic { get { return Topic(_version == 1 ? "ns" : "ns_v" + _version); } }
        public string HighResTopic { get { int v = Math.Min(_version, 4); return Topic(v == 1 ? "highres" : "highres_v" + v); } }
        public bool BlockFull { get { return _block.Count >= RefreshSecs; } }

        /// <summary>
        /// Measures the second starting at t; returns the ns payload of the minute before when t
        /// starts a new minute, else null.
        /// </summary>
        public byte[] Second(DateTime t)
        {
            byte[] ns = null;
            DateTime minute = t.AddTicks(-(t.Ticks % TimeSpan.TicksPerMinute));
            if (minute != _minute)
            {
                if (_seconds.Count > 0)
                    ns = MinutePayload();
                _seconds.Clear();
                _minute = minute;
            }
            float la = (float)(52 + 6 * Math.Sin(t.TimeOfDay.TotalMinutes / 10 + Id) + 4 * _random.NextDouble() + (_random.Next(40) == 0 ? 30 : 0));
            _las = _las == 0 ? la : 0.8f * _las + 0.2f * la;
            float laf = la + 3 * (float)_random.NextDouble();
            float[] s = { la, _las, laf, laf + 20 + 10 * (float)_random.NextDouble(), laf + 4, _las + 4, la + 4 };
            _seconds.Add(s);
            if (_block.Count == 0)
                _blockStart = t;
            _block.Add(s);
            return ns;
        }

        /// <summary>
        /// The cache payload of the minutes from start to end: per minute one byte of topic
        /// length, the ns topic, four bytes of big-endian payload length and the payload; then,
        /// the same way, the seconds of those minutes as one highres block.
        /// </summary>
        public byte[] History(DateTime start, DateTime end)
        {
            var cache = new MemoryStream();
            Action<string, byte[]> add = (subject, payload) =>
            {
                byte[] topic = Encoding.ASCII.GetBytes(subject);
                cache.WriteByte((byte)topic.Length);
                cache.Write(topic, 0, topic.Length);
                cache.Write(new[] { (byte)(payload.Length >> 24), (byte)(payload.Length >> 16), (byte)(payload.Length >> 8), (byte)payload.Length }, 0, 4);
                cache.Write(payload, 0, payload.Length);
            };
            for (DateTime t = start; t <= end; t = t.AddSeconds(1))
            {
                byte[] ns = Second(t);
                if (ns == null)
                    continue;
                add(NsTopic, ns);
            }
            if (cache.Length > 0)
                add(HighResTopic, HighResPayload());
            _block.Clear();
            return cache.ToArray();
        }

        /// <summary>
        /// Binary device message: gateway version, meter version, three id words, a spare byte,
        /// then the meter's name.
        /// </summary>
        public byte[] DevicePayload()
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write(new byte[] { 1, 0, 0, 3, (byte)_version, 0 });
            w.Write(Id);
            w.Write(0);
            w.Write(0);
            w.Write((byte)0);
            w.Write(Encoding.ASCII.GetBytes(Name));
            return m.ToArray();
        }

        /// <summary>
        /// highres: start time, one byte of seconds between values, then each series of the
        /// version in turn.
        /// </summary>
        public byte[] HighResPayload()
        {
            int series = new[] { 1, 4, 6, 7 }[Math.Min(_version, 4) - 1];
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write((uint)(_blockStart - Epoch).TotalSeconds);
            w.Write((byte)1);
            for (int k = 0; k < series; k++)
                foreach (float[] s in _block)
                    w.Write(s[k]);
            _block.Clear();
            return m.ToArray();
        }

        /// <summary>
        /// ns: start time of the minute, the four LCpeak counters (16-bit in V5), the levels of
        /// the version, and from V4 on the alarm e-mail count.
        /// </summary>
        private byte[] MinutePayload()
        {
            Func<int, float> max = k => _seconds.Max(s => s[k]);
            _la.Add(_seconds.Average(s => Math.Pow(10, s[0] / 10)));
            _lc.Add(_seconds.Average(s => Math.Pow(10, s[6] / 10)));
            if (_la.Count > 60)
            {
                _la.RemoveAt(0);
                _lc.RemoveAt(0);
            }
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write((uint)(_minute - Epoch).TotalSeconds);
            foreach (int limit in new[] { 105, 110, 115, 120 })
            {
                int n = _seconds.Count(s => s[3] > limit);
                if (_version == 5)
                    w.Write((ushort)n);
                else
                    w.Write((byte)n);
            }
            var f = new List<float> { max(2), max(1), max(0), max(3), Leq(_la, 1), Leq(_la, 15), Leq(_la, 60) };
            if (_version >= 2)
                f.AddRange(new[] { max(4), max(5), max(6), Leq(_lc, 1), Leq(_lc, 15), Leq(_lc, 60) });
            if (_version >= 3)
                f.AddRange(new[] { Leq(_la, 10), Leq(_lc, 10) });
            f.ForEach(w.Write);
            if (_version >= 4)
                w.Write(0);
            LastMinute = _minute.ToLocalTime().ToString("HH:mm") + " LAeq1min " + f[4].ToString("0.0") + " dB";
            return m.ToArray();
        }

        private static float Leq(List<double> energies, int minutes)
        {
            return (float)(10 * Math.Log10(energies.Skip(Math.Max(0, energies.Count - minutes)).Average()));
        }
    }
}

/*
 * Wireless meters over MQTT: Se3Mqtt connects to the program's own broker (Broker, TLS on 8883),
 * and readings that another client publishes the way a meter does reach WirelessDevices, the
 * known-device list and the measurement database. The broker also listens on the fixed plain port
 * 1883, which the publishing client uses; every test stops the broker before it ends.
 */
using ElreTec.Controller.Mqtt;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ElreTec.Tests
{
    public class MqttTests
    {
        private static readonly DateTime Minute = new DateTime(2024, 5, 6, 7, 8, 0, DateTimeKind.Utc);

        public MqttTests()
        {
            TestEnvironment.Setup();
            Common.MeasurementDatabase.CreateDeviceTable();
        }

        /// <summary>
        /// Connect reports success through its return value, but WirelessDevices.MqttConnected is
        /// set asynchronously, so the helper also waits for that flag. Every test therefore starts
        /// with the link up on the broker given by Common.Broker.
        /// </summary>
        private static Se3Mqtt ConnectToOwnBroker(string site)
        {
            var mqtt = new Se3Mqtt();
            Assert.True(mqtt.Connect(site, Common.Broker.Url, Common.Broker.User, Common.Broker.Pass, Common.Broker.Port));
            Assert.True(TestEnvironment.WaitFor(() => WirelessDevices.MqttConnected));
            return mqtt;
        }

        /// <summary>
        /// Disconnects and waits until the broker has let go of its plain port.
        /// </summary>
        private static void Stop(Se3Mqtt mqtt, IManagedMqttClient meter)
        {
            // The meter client is stopped before the program's link is dropped, and both happen
            // before waiting on the port.
            meter.StopAsync(true);
            mqtt.Disconnect();
            // The poll connects to localhost:1883. A successful connect means the broker still
            // listens, so the poll keeps waiting. A SocketException means the port is free, so the
            // next test's broker can take the same fixed port.
            Assert.True(TestEnvironment.WaitFor(() =>
            {
                try { using (new TcpClient("localhost", 1883)) return false; }
                catch (SocketException) { return true; }
            }));
        }

        /// <summary>
        /// A client on the plain port that records every `res` the program sends to a meter.
        /// </summary>
        private static IManagedMqttClient Meter(string site, List<string> resTopics)
        {
            var client = new MqttFactory().CreateManagedMqttClient();
            // The handler runs on the client's own threads while the test reads the list, so both
            // sides lock resTopics. The handler is synchronous, so it returns an already completed
            // task.
            client.ApplicationMessageReceivedAsync += e => { lock (resTopics) resTopics.Add(e.ApplicationMessage.Topic); return System.Threading.Tasks.Task.CompletedTask; };
            // The single-level wildcard matches any meter id under the site, but only topics
            // ending in res. The subscription is made before StartAsync, and the managed client
            // applies it once it connects.
            client.SubscribeAsync("se3/" + site + "/+/res", MqttQualityOfServiceLevel.AtMostOnce);
            // A fresh GUID client id keeps this client from sharing an MQTT session with any other
            // client. The plain TCP server on port 1883 needs no TLS, unlike the program's own
            // link.
            client.StartAsync(new ManagedMqttClientOptionsBuilder().WithAutoReconnectDelay(TimeSpan.FromSeconds(1))
                .WithClientOptions(new MqttClientOptionsBuilder().WithClientId(Guid.NewGuid().ToString()).WithTcpServer("localhost", 1883).Build()).Build());
            return client;
        }

        /// <summary>
        /// EnqueueAsync only queues the message on the managed client and is not awaited. Publish
        /// therefore returns before delivery, and callers that need an effect wait for it or
        /// publish again.
        /// </summary>
        private static void Publish(IManagedMqttClient client, string topic, byte[] payload)
        {
            client.EnqueueAsync(new MqttApplicationMessage { Topic = topic, Payload = payload });
        }

        /// <summary>
        /// Publishes from an unknown meter until the program answers with its `res`, so both
        /// clients' subscriptions are in place.
        /// </summary>
        private static IManagedMqttClient ReadyMeter(string site)
        {
            var res = new List<string>();
            var meter = Meter(site, res);
            Assert.True(TestEnvironment.WaitFor(() =>
            {
                // Meter id 9 is never added as a known device. The publish is repeated on each
                // poll, because a message sent before the subscriptions are active gets no answer.
                Publish(meter, "se3/" + site + "/9/ns", new byte[4]);
                TestEnvironment.Pump(100);
                // One res on any topic is enough. It proves that the program's subscription to the
                // site and the meter's subscription to res are both live.
                lock (res) return res.Count > 0;
            }));
            return meter;
        }

        /// <summary>
        /// An ns_v2 payload as Common.Wireless.cs lays it out: time, four counters, 13 levels.
        /// </summary>
        private static byte[] NsV2(DateTime utc, float first)
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            // The first four bytes are the time as a uint of whole seconds since the Unix epoch,
            // written little-endian by BinaryWriter.
            w.Write((uint)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
            // These four counter bytes come back as LCpeakAbove105 through LCpeakAbove120 in the
            // known-meter test.
            w.Write(new byte[] { 1, 2, 3, 4 });
            // The 13 floats run from first to first + 12. With first = 60 the first level is 60
            // (read as LAFmax) and the last is 72 (read as LCeq60min). The whole payload is 4 + 4
            // + 52 = 60 bytes.
            for (int i = 0; i < 13; i++)
                w.Write(first + i);
            return m.ToArray();
        }

        /// <summary>
        /// A highres_v4 block of five seconds: time, seconds between values, then the seven
        /// series in turn, each counting up from first.
        /// </summary>
        private static byte[] HighResV4(DateTime utc, float first)
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write((uint)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
            // The one-byte step is 1, so the five values of each series are one second apart.
            w.Write((byte)1);
            // There are 7 series of 5 floats each. Every series holds first, first + 1, …, first +
            // 4, so with first = 40 the laeq1s series reads 40 to 44. The block is 4 + 1 + 140 =
            // 145 bytes.
            for (int series = 0; series < 7; series++)
                for (int i = 0; i < 5; i++)
                    w.Write(first + i);
            return m.ToArray();
        }

        /// <summary>
        /// The helper reads the LAFmax column straight from measurements.db rather than through the
        /// program, ordered by Date. A device that was never stored has no Device_&lt;id&gt;_Slow
        /// table, so the query throws and the list comes back empty. This lets the same helper both
        /// wait for rows and prove their absence.
        /// </summary>
        private static List<double> StoredLAFmax(int id)
        {
            var values = new List<double>();
            using (var c = new SQLiteConnection("Data Source=" + Path.Combine(Common.DataDir, "measurements.db")))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = "SELECT LAFmax FROM Device_" + id + "_Slow ORDER BY Date";
                try
                {
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            values.Add(r.GetDouble(0));
                }
                catch (SQLiteException)
                {
                    // no table yet
                }
            }
            return values;
        }

        [Fact]
        public void ConnectRoutesSubscribedTopicsOnlyAndDisconnectDropsOnlyTheMqttLink()
        {
            // The radio flag is raised only so the test can show that dropping the MQTT link
            // leaves it as it was.
            WirelessDevices.F868MhzConnected = true;
            var mqtt = ConnectToOwnBroker("t1");
            var res = new List<string>();
            var meter = Meter("t1", res);
            try
            {
                // Se3Mqtt answers the first message of a meter with its refresh rate.
                Assert.True(TestEnvironment.WaitFor(() =>
                {
                    // The suffix nothing is not a topic the program handles, so meter 78 must
                    // never get a res. Meter 77's ns is handled and gets an answer.
                    Publish(meter, "se3/t1/78/nothing", new byte[4]);
                    Publish(meter, "se3/t1/77/ns", new byte[4]);
                    TestEnvironment.Pump(100);
                    lock (res) return res.Contains("se3/t1/77/res");
                }));
                // After 77 has been answered, a further 300 ms passes so a late answer to 78 would
                // be seen before the check.
                TestEnvironment.Pump(300);
                lock (res) Assert.DoesNotContain("se3/t1/78/res", res);
            }
            finally
            {
                Stop(mqtt, meter);
            }
            // Stop has already disconnected, so MqttConnected must fall while F868MhzConnected
            // stays true.
            Assert.True(TestEnvironment.WaitFor(() => !WirelessDevices.MqttConnected));
            Assert.True(WirelessDevices.F868MhzConnected);
            WirelessDevices.F868MhzConnected = false;
            // With both flags now false, AnyWirelessConnected must be false as well.
            Assert.False(WirelessDevices.AnyWirelessConnected);
        }

        [Fact]
        public void NsV2OfAKnownMeterIsRaisedAndStoredAndAnUnknownMeterIsIgnored()
        {
            Common.AddKnownDevice(new KnownDevice { Name = "Mast", UniqueId = "501" });
            var got = new List<Tuple<int, Common.MeasurementFromWirelessV2>>();
            WirelessDevices.MeasurementReceived onMeas = (id, meas, rssi) => { lock (got) got.Add(Tuple.Create(id, meas)); };
            WirelessDevices.OnMeasurementReceived += onMeas;
            var mqtt = ConnectToOwnBroker("t2");
            var meter = ReadyMeter("t2");
            try
            {
                // Meter 502 is never added as a known device, while 501 is added at the start of
                // this test.
                Publish(meter, "se3/t2/502/ns_v2", NsV2(Minute, 40));
                Publish(meter, "se3/t2/501/ns_v2", NsV2(Minute, 60));
                // The wait is on the database row. The pump that follows gives a stray event for
                // 502 time to land in got before Single checks that there is exactly one.
                Assert.True(TestEnvironment.WaitFor(() => StoredLAFmax(501).Count == 1));
                TestEnvironment.Pump(300);

                var meas = got.Single().Item2;
                Assert.Equal(501, got.Single().Item1);
                // The payload carries UTC seconds, but the event reports the local time of the
                // same instant.
                Assert.Equal(Minute.ToLocalTime(), meas.MeasurementTime);
                Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { meas.LCpeakAbove105, meas.LCpeakAbove110, meas.LCpeakAbove115, meas.LCpeakAbove120 });
                // These are the first and last of the 13 levels, 60 and 60 + 12.
                Assert.Equal(60f, meas.LAFmax);
                Assert.Equal(72f, meas.LCeq60min);
                Assert.Equal(60.0, StoredLAFmax(501).Single());
                Assert.Empty(StoredLAFmax(502));
                // After a reading over MQTT, the known device's wireless type reads as Mqtt.
                Assert.Equal(Shared.Structures.WirelessType.Mqtt, Common.DeviceFromUniqueId("501").WirelessDeviceType);
            }
            finally
            {
                WirelessDevices.OnMeasurementReceived -= onMeas;
                Stop(mqtt, meter);
            }
        }

        [Fact]
        public void ACacheMessageWithTwoRecordsAndAHighresBlockIsReplayedIntoTheDatabase()
        {
            Common.AddKnownDevice(new KnownDevice { Name = "Tower", UniqueId = "511" });
            var mqtt = ConnectToOwnBroker("t3");
            var meter = ReadyMeter("t3");
            try
            {
                var cache = new MemoryStream();
                // The cache holds three entries: two ns_v2 records a minute apart, with first
                // levels 50 and 51, and one highres_v4 block starting at the first record's
                // minute.
                foreach (var entry in new[] { Tuple.Create("ns_v2", NsV2(Minute, 50)), Tuple.Create("ns_v2", NsV2(Minute.AddMinutes(1), 51)), Tuple.Create("highres_v4", HighResV4(Minute, 40)) })
                {
                    byte[] topic = Encoding.ASCII.GetBytes("se3/t3/511/" + entry.Item1);
                    var payload = entry.Item2;
                    // Each entry is laid out as one byte of topic length, the ASCII topic, four
                    // bytes of payload length, then the payload. For se3/t3/511/ns_v2 this is 1 +
                    // 16 + 4 + 60 = 81 bytes.
                    cache.WriteByte((byte)topic.Length);
                    cache.Write(topic, 0, topic.Length);
                    // The length sits in the last of four bytes, high bytes zero, so a payload
                    // must be shorter than 256 bytes. The 60- and 145-byte payloads fit.
                    cache.Write(new byte[] { 0, 0, 0, (byte)payload.Length }, 0, 4);
                    cache.Write(payload, 0, payload.Length);
                }
                // The whole cache, 81 + 81 + 171 = 333 bytes, goes out as one message on the cache
                // topic.
                Publish(meter, "se3/t3/511/cache", cache.ToArray());

                // The records and the block's seconds are written inside the replay's transaction,
                // so all are there once it commits.

                Assert.True(TestEnvironment.WaitFor(() => StoredLAFmax(511).Count == 2));
                // Rows come back in Date order, so the earlier record's 50 precedes the later
                // one's 51.
                Assert.Equal(new[] { 50.0, 51.0 }, StoredLAFmax(511));
                // LoadMeasurements is asked for the local day of Minute, from time zero over a
                // full day, with laeq1s as the only measurement type.
                var day = Minute.ToLocalTime().Date;
                var seconds = Common.MeasurementDatabase.LoadMeasurements(new List<KnownLibraryDevice> { new KnownLibraryDevice { Name = "Tower", UniqueId = "511" } },
                    day, day, TimeSpan.Zero, TimeSpan.FromDays(1), new List<Measurement> { Measurement.laeq1s }).Single().MeasurementsFromType(Measurement.laeq1s);
                // Yvalues can hold more slots than are filled, so only the first Count values are
                // compared. They are the five one-second values of the block's series.
                Assert.Equal(new[] { 40.0, 41.0, 42.0, 43.0, 44.0 }, seconds.Yvalues.Take(seconds.Count));
            }
            finally
            {
                Stop(mqtt, meter);
            }
        }

        /// <summary>
        /// Runs the continuations of async void methods started under it and keeps what they
        /// throw, which in the program ends the process (the test host only drops it).
        /// </summary>
        private class ThrownKeeper : SynchronizationContext
        {
            /// <summary>
            /// The list is filled from thread-pool threads while the test reads it, so every access
            /// locks it.
            /// </summary>
            public readonly List<Exception> Thrown = new List<Exception>();

            /// <summary>
            /// Each posted continuation runs on the thread pool. Whatever it throws is caught and
            /// kept instead of escaping from the pool thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { lock (Thrown) Thrown.Add(e); }
                });
            }
        }

        [Fact]
        public void ACacheMessageWhoseTablesCannotBeMadeThrowsNothingAndLaterCachesStillLand()
        {
            Common.AddKnownDevice(new KnownDevice { Name = "Gate", UniqueId = "531" });
            byte[] topic = Encoding.ASCII.GetBytes("se3/t5/531/ns_v2");
            var payload = NsV2(Minute, 55);
            // This builds the same single-entry cache layout as the replay test. The inner
            // record's topic names known device 531.
            var cache = new byte[] { (byte)topic.Length }.Concat(topic).Concat(new byte[] { 0, 0, 0, (byte)payload.Length }).Concat(payload).ToArray();
            var mqtt = new Se3Mqtt();
            var keeper = new ThrownKeeper();
            // The thread's current context is saved so the finally block can put it back once both
            // calls have been started.
            var context = SynchronizationContext.Current;
            // Async continuations begun inside HandleCachedTopic capture this context, so their
            // exceptions end up in keeper.Thrown.
            SynchronizationContext.SetSynchronizationContext(keeper);
            try
            {
                // -1 gives no table name (Device_-1_Fast), so creating the tables throws before
                // any record is read.
                mqtt.HandleCachedTopic("se3/t5/-1/cache", cache);
                // The same bytes under a known id must still be stored after the failing call.
                mqtt.HandleCachedTopic("se3/t5/531/cache", cache);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }

            Assert.True(TestEnvironment.WaitFor(() => StoredLAFmax(531).Count == 1));
            Assert.Equal(55.0, StoredLAFmax(531).Single());
            // The pause lets continuations that are still running finish before the check that
            // none of them threw.
            TestEnvironment.Pump(300);
            lock (keeper.Thrown) Assert.Empty(keeper.Thrown);
        }

        [Fact]
        public void AfterEachSiteIdChangeOnlyTheNewSitesReadingsAreHandledOnTheRunningBroker()
        {
            // The site id is global state, so it is restored in finally for the tests that follow.
            string site = Common.SiteId;
            var mqtt = ConnectToOwnBroker("t6");
            var meter = ReadyMeter("t6");
            try
            {
                // Three rounds step the site from t6 to t7, t7 to t8 and t8 to t9, with id pairs
                // 541/542, 543/544 and 545/546. Each round switches on a broker that is already
                // running.
                for (int i = 0; i < 3; i++)
                {
                    string oldSite = "t" + (6 + i), newSite = "t" + (7 + i);
                    int oldId = 541 + 2 * i, newId = oldId + 1;
                    Common.AddKnownDevice(new KnownDevice { Name = oldSite, UniqueId = oldId.ToString() });
                    Common.AddKnownDevice(new KnownDevice { Name = newSite, UniqueId = newId.ToString() });
                    // The site changes while the program's MQTT link stays connected; the broker
                    // is not restarted.
                    Common.SiteId = newSite;

                    // The program answers a meter of the new site, so the broker runs and the
                    // new site's topics are subscribed.
                    meter.StopAsync(true);
                    // The previous meter is subscribed only to the old site's res. A new
                    // ReadyMeter on the new site proves the program now answers that site.
                    meter = ReadyMeter(newSite);
                    // Both go out on one link in this order, so a handled old-site reading would
                    // be stored before the new site's.
                    Publish(meter, "se3/" + oldSite + "/" + oldId + "/ns_v2", NsV2(Minute, 60));
                    // The new site's reading is sent second, so waiting for its row also covers
                    // the time the old reading would have needed.
                    Publish(meter, "se3/" + newSite + "/" + newId + "/ns_v2", NsV2(Minute, 70));

                    Assert.True(TestEnvironment.WaitFor(() => StoredLAFmax(newId).Count == 1));
                    // The pause after the new row appears gives an old-site row one more chance to
                    // show before its absence is asserted.
                    TestEnvironment.Pump(300);
                    Assert.Empty(StoredLAFmax(oldId));
                    // Switching sites must not drop the link.
                    Assert.True(WirelessDevices.MqttConnected);
                }
            }
            finally
            {
                Stop(mqtt, meter);
                Common.SiteId = site;
            }
        }

        [Fact]
        public void ADeviceMessageRenamesTheKnownMeterAndSetsItsVersions()
        {
            Common.AddKnownDevice(new KnownDevice { Name = "New meter", UniqueId = "521" });
            var mqtt = ConnectToOwnBroker("t4");
            var meter = ReadyMeter("t4");
            try
            {
                // gateway 1.2.3, meter 4.5.6, three id words, one spare byte, then the name
                var payload = new byte[] { 1, 2, 3, 4, 5, 6 }.Concat(new byte[13]).Concat(Encoding.ASCII.GetBytes("Canteen")).ToArray();
                // The payload is 6 version bytes, 13 zero bytes, then the name Canteen without a
                // terminator.
                Publish(meter, "se3/t4/521/device", payload);

                // The rename is applied asynchronously, so the test waits for the new name before
                // reading the versions.
                Assert.True(TestEnvironment.WaitFor(() => Common.DeviceFromUniqueId("521").Name == "Canteen"));
                var dev = Common.DeviceFromUniqueId("521");
                // The first entry's major is the meter's 4 and the second is the gateway's 1, so
                // the order is the reverse of the payload.
                Assert.Equal(new byte[] { 4, 1 }, dev.FwVersions.Select(v => v.Major).ToArray());
                // Reloading the known devices from storage checks that the new name was saved, not
                // only held in memory.
                Common.LoadKnownDevices();
                Assert.Equal("Canteen", Common.DeviceFromUniqueId("521").Name);
            }
            finally
            {
                Stop(mqtt, meter);
            }
        }
    }
}

/*
 * The 868 MHz receiver link: WirelessSocket on the simulated receiver (stubs/FTD2XX_NET), whose
 * meters (201 and 202 on channel 5 net 1, 203 on net 2) become known devices from their
 * advertisements. The main window opens the receiver when shown and closes it on exit; a light
 * config written to one meter reads back from that meter only; a display request is answered for
 * the meter asked; a reading the receiver passes on arrives with its values; a write to an address
 * where no meter answers throws.
 */
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using FTD2XX_NET;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// One socket for the whole class, opened as the main window opens it, once the simulated
    /// meters are known.
    /// </summary>
    public class ReceiverLink : IDisposable
    {
        /// <summary>
        /// A single socket is shared through the fixture by every test in RadioTests and opened
        /// once for all of them.
        /// </summary>
        public readonly WirelessSocket Socket = new WirelessSocket();

        public ReceiverLink()
        {
            TestEnvironment.Setup();
            Common.MeasurementDatabase.CreateDeviceTable();
            // The variable is set before Open so the socket talks to the simulated receiver.
            // Dispose clears it again.
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_RECEIVER", "1");
            Assert.True(Socket.Open());
            // The simulated meters become known devices only after their advertisements arrive, so
            // the fixture waits for every one before any test runs.
            Assert.True(TestEnvironment.WaitFor(() => SimulatedReceiver.Meters.All(m => Common.IsDeviceKnown(m.Id.ToString()))));
        }

        public void Dispose()
        {
            // Dispose runs once, after the last test of the class, and closes the link the tests
            // share.
            Socket.Close();
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_RECEIVER", null);
        }
    }

    /// <summary>
    /// IClassFixture gives every test instance the same ReceiverLink, so a test that closes the
    /// socket must reopen it.
    /// </summary>
    public class RadioTests : IClassFixture<ReceiverLink>
    {
        private readonly WirelessSocket _socket;

        public RadioTests(ReceiverLink link)
        {
            TestEnvironment.Setup();
            _socket = link.Socket;
        }

        [Fact]
        public void TheMainWindowOpensTheReceiverWhenShownAndClosesItOnExit()
        {
            // The shared socket is closed first so the window opens its own link. The finally
            // block reopens it for the other tests whether or not the asserts pass.
            _socket.Close();
            try
            {
                using (var window = new MainWindow())
                {
                    window.Show();
                    Assert.True(TestEnvironment.WaitFor(() => WirelessDevices.F868MhzConnected && WirelessDevices.Receiver != null));
                    window.Close();
                }
                // Closing the window must leave the radio link down.
                Assert.False(WirelessDevices.F868MhzConnected);
            }
            finally
            {
                Assert.True(_socket.Open());
            }
        }

        [Fact]
        public void ALightConfigWrittenToOneMeterReadsBackFromThatMeterOnly()
        {
            var written = new LedConfig { LowLevel = 61.5f, HighLevel = 99.5f, DelayBeforeActivation = 3000, NoiseMeasurement = Measurement.laeq1s, Flashing = 1 };
            var reports = new List<Tuple<int, Common.LED, LedConfig>>();
            WirelessDevices.UnitLedConfigReceived report = (id, led, cfg) => { lock (reports) reports.Add(Tuple.Create(id, led, cfg)); };
            WirelessDevices.OnLedConfigReceived += report;
            try
            {
                // The write goes to channel 5, net 1, meter 201, the address where 201 answers.
                _socket.SetLedConfig(5, 1, 201, Common.LED.Red, written);
                // Opened again, the receiver has every meter tell what it holds.
                _socket.Close();
                // Reports from before the reopen are dropped, so only what the meters tell on the
                // new open counts.
                lock (reports)
                    reports.Clear();
                Assert.True(_socket.Open());
                Assert.True(TestEnvironment.WaitFor(() => { lock (reports) return reports.Any(r => r.Item1 == 201); }));
                // The pause lets the other meters' reports arrive, so the check below also covers
                // them.
                TestEnvironment.Pump(300);
                lock (reports)
                {
                    // Exactly one red-LED report from 201 must hold the written config. Other
                    // meters must not report it at all.
                    Assert.Equal(written, reports.Single(r => r.Item1 == 201 && r.Item2 == Common.LED.Red).Item3);
                    Assert.DoesNotContain(reports, r => r.Item1 != 201 && r.Item3.Equals(written));
                }
            }
            finally
            {
                WirelessDevices.OnLedConfigReceived -= report;
            }
        }

        [Fact]
        public void ADisplayRequestIsAnsweredForTheMeterAsked()
        {
            var pier = Common.DeviceFromUniqueId("201");
            var dock = Common.DeviceFromUniqueId("202");
            // Meter 202 must be a radio meter, because its address below comes from its wireless
            // fields.
            Assert.Equal(WirelessType.f868MHz, dock.WirelessDeviceType);
            _socket.SetDisplayConfig((byte)pier.WirelessChannel, (byte)pier.WirelessNet, (byte)pier.WirelessId, 2);
            // The two meters get different options, 2 and 3, so the answer shows which meter
            // replied.
            _socket.SetDisplayConfig((byte)dock.WirelessChannel, (byte)dock.WirelessNet, (byte)dock.WirelessId, 3);

            var answers = new List<Tuple<int, byte>>();
            WirelessDevices.DisplayConfigReceived answer = (id, option) => { lock (answers) answers.Add(Tuple.Create(id, option)); };
            WirelessDevices.OnDisplayConfigReceived += answer;
            try
            {
                // The answer is checked straight after the call with no wait, so the event must
                // already have fired when RequestDisplayConfig returns.
                _socket.RequestDisplayConfig((byte)dock.WirelessChannel, (byte)dock.WirelessNet, (byte)dock.WirelessId, dock.LongIdFromString());
                lock (answers)
                    Assert.Equal(new[] { Tuple.Create(202, (byte)3) }, answers);
            }
            finally
            {
                WirelessDevices.OnDisplayConfigReceived -= answer;
            }
        }

        [Fact]
        public void AReadingPassedOnByTheReceiverArrivesWithItsValues()
        {
            var quay = SimulatedReceiver.Meters.Single(m => m.Id == 203);
            var readings = new List<Tuple<int, Common.MeasurementFromWirelessV2, int>>();
            // Only readings with LAeq1sMax of 123.5 are kept, so other traffic from the simulated
            // meters does not count.
            WirelessDevices.MeasurementReceived received = (id, meas, rssi) => { if (meas.LAeq1sMax == 123.5f) lock (readings) readings.Add(Tuple.Create(id, meas, rssi)); };
            WirelessDevices.OnMeasurementReceived += received;
            try
            {
                quay.SendReading(123.5f);
                Assert.True(TestEnvironment.WaitFor(() => { lock (readings) return readings.Count > 0; }));
                var reading = readings.Single();
                Assert.Equal(203, reading.Item1);
                Assert.Equal(quay.Rssi, reading.Item3);
                // The value sent arrives as LAeq1sMax. LCpeak arrives as 148.5 and the RSSI as the
                // simulated meter's own.
                Assert.Equal(148.5f, reading.Item2.LCpeak);
                // The time is checked against the test's clock, from 10 s before to 1 s after the
                // assert.
                Assert.InRange(reading.Item2.MeasurementTime, DateTime.Now.AddSeconds(-10), DateTime.Now.AddSeconds(1));
            }
            finally
            {
                WirelessDevices.OnMeasurementReceived -= received;
            }
        }

        /// <summary>
        /// The write targets channel 5, net 2, meter 201. Only meter 203 is on net 2, so no meter
        /// answers and a WirelessException is expected.
        /// </summary>
        [Fact]
        public void AWriteToAnAddressWhereNoMeterAnswersThrows()
        {
            // 201 is on net 1, not on net 2.
            Assert.Throws<WirelessException>(() => _socket.SetLedConfig(5, 2, 201, Common.LED.Green, new LedConfig()));
        }
    }
}

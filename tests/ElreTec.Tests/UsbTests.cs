/*
 * The USB meter link: USBProtocol and Sockets on the simulated meter (stubs/UsbLibrary), joined as
 * the main window joins them. The meter's model is read when it is found (again, after a reboot);
 * its clock is set from the PC; a light config is written and read back; the levels it streams
 * are stored in the measurement database; a request it refuses throws; once its name is read it is
 * the known device on USB whose alarm the alarm monitor mails.
 */
using ElreTec.Controller;
using ElreTec.Controller.UsbProtocol;
using ElreTec.Controller.UsbSockets;
using ElreTec.Model;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using UsbLibrary;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// One link for the whole class, opened the way Program and MainWindow do it: the database
    /// first, then the protocol, the sockets and the arrival handler. Only this protocol sees the
    /// simulated meter; minute levels come every second.
    /// </summary>
    public class MeterLink : IDisposable
    {
        public readonly USBProtocol Usb;
        public readonly Sockets Sockets;

        public MeterLink()
        {
            TestEnvironment.Setup();
            Common.MeasurementDatabase.CreateDeviceTable();
            SimulatedMeter.LeqInterval = TimeSpan.FromSeconds(1);
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_METER", "1");
            Usb = new USBProtocol(MainWindow.MeterVendorId, MainWindow.MeterProductId);
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_METER", null);
            Sockets = new Sockets(Usb);
            Usb.evUsbStatus += isConnected =>
            {
                LevelMeter.SetConnectionState(isConnected);
                if (isConnected)
                    Sockets.RefreshModel();
            };
            Assert.True(Usb.OpenUsbConnection());
        }

        public void Dispose()
        {
            TestEnvironment.Unplug(Usb);
            Usb.Close();
        }
    }

    public class UsbTests : IClassFixture<MeterLink>
    {
        private readonly Sockets _sockets;

        public UsbTests(MeterLink link)
        {
            _sockets = link.Sockets;
        }

        [Fact]
        public void AfterARebootTheMeterIsFoundAgainAndItsModelRead()
        {
            var states = new List<bool>();
            var leds = new List<Common.LED>();
            var leds2 = new List<Common.LED>();
            string version = null;
            MountingVariant? variant = null;
            LevelMeter.dConnectionChange onState = c =>
            {
                states.Add(c);
                leds.Clear();
                leds2.Clear();
            };
            LevelMeter.dLedConfiguration onLed = (led, c) => leds.Add(led);
            LevelMeter.dLedConfiguration onLed2 = (led, c) => leds2.Add(led);
            Common.dFirmwareVersion onVersion = (v, id, longId) => version = v;
            LevelMeter.dMountingVariant onVariant = v => variant = v;
            LevelMeter.OnConnectionChange += onState;
            LevelMeter.OnLedConfiguration += onLed;
            LevelMeter.OnLedConfiguration2 += onLed2;
            LevelMeter.OnFirmwareVersion += onVersion;
            LevelMeter.OnMountingVariant += onVariant;
            try
            {
                _sockets.SocketFile.Reset();
                Assert.True(TestEnvironment.WaitFor(() => states.Count == 2 && leds2.Count == 3));

                Assert.Equal(new[] { false, true }, states);
                Assert.True(LevelMeter.IsConnected);
                Assert.Equal(MountingVariant.AlnoTor300, variant);
                Assert.Equal(MountingVariant.AlnoTor300, LevelMeter.CurrentVariant);
                Assert.Equal("3.1.7", version);
                Assert.Equal("3.1.7", LevelMeter.FwVersion);
                Assert.Equal(new List<Common.LED> { Common.LED.Green, Common.LED.Yellow, Common.LED.Red }, leds);
                Assert.Equal(new List<Common.LED> { Common.LED.Green, Common.LED.Yellow, Common.LED.Red }, leds2);
            }
            finally
            {
                LevelMeter.OnConnectionChange -= onState;
                LevelMeter.OnLedConfiguration -= onLed;
                LevelMeter.OnLedConfiguration2 -= onLed2;
                LevelMeter.OnFirmwareVersion -= onVersion;
                LevelMeter.OnMountingVariant -= onVariant;
            }
        }

        /// <summary>
        /// The meter's clock starts in 2000; a calibration written after SetTime carries the
        /// meter's time, which must then be the PC's.
        /// </summary>
        [Fact]
        public void SetTimeGivesTheMeterThePcTime()
        {
            DateTime reported = DateTime.MinValue;
            LevelMeter.dMicrophoneConfiguration onCalibration = (value, time, id) => reported = time;
            LevelMeter.OnMicrophoneConfiguration += onCalibration;
            try
            {
                DateTime now = DateTime.Now;
                _sockets.SocketMeter.SetTime(now);
                _sockets.SocketMeter.WriteCalibration(-0.4f);
                _sockets.SocketMeter.RequestCalibration();

                Assert.InRange((reported - now).TotalSeconds, -1, 5);
            }
            finally
            {
                LevelMeter.OnMicrophoneConfiguration -= onCalibration;
            }
        }

        [Fact]
        public void AWrittenLightConfigReadsBackEqual()
        {
            var written = new LedConfig
            {
                LowLevel = 61.5f,
                HighLevel = 99f,
                DelayBeforeActivation = 1500,
                uiDelayAfterActivation = 30000,
                NoiseMeasurement = Measurement.slowdBA,
                Intensity = 40,
                UseAmbientLight = 1,
                Flashing = 1
            };
            var read = new List<LedConfig>();
            LevelMeter.dLedConfiguration onLed = (led, c) => { if (led == Common.LED.Yellow) read.Add(c); };
            LevelMeter.OnLedConfiguration += onLed;
            try
            {
                _sockets.SocketMeter.WriteLedConfig(Common.LED.Yellow, written);
                _sockets.SocketMeter.RequestLedConfig(Common.LED.Yellow);

                Assert.Equal(written, read.Last());
            }
            finally
            {
                LevelMeter.OnLedConfiguration -= onLed;
            }
        }

        [Fact]
        public void StreamedLevelsLandInTheDatabase()
        {
            var minuteLevels = new List<float>();
            LevelMeter.dLEQData onLeq = (laeq1min, a, b, c, d, e, f, g, peaks) => minuteLevels.Add(laeq1min);
            LevelMeter.OnLEQDataBasic += onLeq;
            try
            {
                Assert.True(TestEnvironment.WaitFor(() => minuteLevels.Count > 1));
                var meter = new KnownLibraryDevice { Name = "meter", UniqueId = Common.CompactId(LevelMeter.Id) };
                var stored = Common.MeasurementDatabase.LoadMeasurements(new List<KnownLibraryDevice> { meter },
                    DateTime.Today, DateTime.Today, TimeSpan.Zero, TimeSpan.FromDays(1),
                    new List<Measurement> { Measurement.laeq1s, Measurement.leq1min }).Single();

                Assert.True(stored.MeasurementsFromType(Measurement.laeq1s).Count > 0);
                var leq1min = stored.MeasurementsFromType(Measurement.leq1min);
                Assert.True(leq1min.Count > 0);
                // Minute levels come every second here, so one that comes before the next live
                // batch replaces the row of the one before it.
                var storedLevels = leq1min.Yvalues.Select(y => (float)y).ToList();
                Assert.True(TestEnvironment.WaitFor(() => storedLevels.Any(minuteLevels.Contains), 2000));

                // The minute rows keep the C-weighted maxima of their seconds too.
                using (var c = new SQLiteConnection("Data Source=" + Path.Combine(Common.DataDir, "measurements.db")))
                {
                    c.Open();
                    var cmd = c.CreateCommand();
                    cmd.CommandText = "SELECT MIN(LCFmax), MIN(LCSmax) FROM Device_" + meter.UniqueId + "_Slow WHERE LAFmax > 0";
                    using (var r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        Assert.True(r.GetDouble(0) > 0 && r.GetDouble(1) > 0);
                    }
                }
            }
            finally
            {
                LevelMeter.OnLEQDataBasic -= onLeq;
            }
        }

        /// <summary>
        /// The meter that arrives (after a reboot) becomes the known device on USB; the alarm
        /// level stored on it, below the levels the meter streams, brings the alarm mail.
        /// </summary>
        [Fact]
        public void TheArrivedMeterIsAKnownUsbDeviceWhoseAlarmIsMailed()
        {
            using (var smtp = new SmtpListener())
            {
                Common.SaveCustomEmailConfig(new Common.EmailConfig { Sender = "alarm@localhost", Password = "", Host = "127.0.0.1", Port = smtp.Port });
                Common.RemoveKnownDevice(LevelMeter.Id);
                LevelMeter.UsbDevice = null;
                new AlarmMonitor();
                _sockets.SocketFile.Reset();
                Assert.True(TestEnvironment.WaitFor(() => LevelMeter.UsbDevice != null));
                var meter = LevelMeter.UsbDevice;
                try
                {
                    Assert.Same(meter, Common.DeviceFromUniqueId(LevelMeter.Id));
                    Assert.True(meter.ConnectedOnUsb);

                    meter.AlarmThreshold = 30;
                    meter.AlarmDelay = 0;
                    meter.AlarmEmail = new List<string> { "guard@localhost" };
                    Common.UpdateKnownDevice(meter);
                    Assert.True(TestEnvironment.WaitFor(() => smtp.Mails.Count > 0));
                    Assert.Contains("RCPT TO:<guard@localhost>", smtp.Mails[0]);
                    Assert.Contains("Noise alarm from Simulated meter", smtp.Mails[0]);
                }
                finally
                {
                    meter.AlarmEmail.Clear();
                    Common.RemoveKnownDevice(meter.UniqueId);
                }
            }
        }

        [Fact]
        public void ARefusedRequestThrows()
        {
            Assert.Throws<ProtExceptions>(() => _sockets.SocketFile.Open("1:/missing.bin", FileSocket.OpenMode.Rd_OpenExisting));
        }
    }
}

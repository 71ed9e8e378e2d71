/*
 * The live views as the main window shows them: "Live measurement" with the device list showing
 * gives one bar per known wireless meter, and a picked meter gives its live chart. Readings come
 * in through WirelessDevices in the summary layout Common decodes (ns_v2), as a receiver or the
 * broker hands them on.
 */
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using WirelessType = ElreTec.Shared.Structures.WirelessType;

namespace ElreTec.Tests
{
    public class LiveTests
    {
        public LiveTests()
        {
            TestEnvironment.Setup();
            Common.MeasurementDatabase.CreateDeviceTable();
            // No USB meter: the meter tests leave theirs marked as connected.
            LevelMeter.SetConnectionState(false);
        }

        private static KnownDevice Meter(int id, WirelessType type)
        {
            var dev = new KnownDevice { UniqueId = id.ToString(), Name = "Meter " + id, WirelessId = id, WirelessDeviceType = type };
            Common.AddKnownDevice(dev);
            return dev;
        }

        /// <summary>
        /// An ns_v2 summary: the time, four peak counts and LAFmax, LASmax, LAeq1sMax, LCpeak,
        /// LAeq1min, ... as Common's decoder reads them.
        /// </summary>
        private static byte[] Ns(DateTime time, float laeq1sMax, float laeq1min)
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write((uint)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
            w.Write(new byte[4]);
            var f = new float[13];
            f[2] = laeq1sMax;
            f[4] = laeq1min;
            foreach (var v in f)
                w.Write(v);
            return m.ToArray();
        }

        /// <summary>
        /// Hands the reading on and waits until every listener has had it.
        /// </summary>
        private static void Receive(int id, byte[] ns, int rssi)
        {
            var done = new ManualResetEventSlim();
            WirelessDevices.MeasurementReceived seen = (i, m, r) => { if (i == id) done.Set(); };
            WirelessDevices.OnMeasurementReceived += seen;
            WirelessDevices.NewMeasurementV2(id, ns, rssi);
            Assert.True(TestEnvironment.WaitFor(() => done.IsSet));
            WirelessDevices.OnMeasurementReceived -= seen;
        }

        private static StackedColumn BarOf(MainWindow window, KnownDevice dev)
        {
            window.OnMenuClicked(Sidemenu.MenuItems.FileLive, null);
            Assert.IsType<LiveMultiple>(window.CurrentPage);
            return ShellTests.All(window.CurrentPage).OfType<StackedColumn>().Single(c => !(c is AlarmColumn) && c.Device.UniqueId == dev.UniqueId);
        }

        /// <summary>
        /// LAeq,1s is shown first; the 868 MHz meters' summaries carry it.
        /// </summary>
        [Fact]
        public void AReadingSetsItsMetersBarAndAnotherMeasurementRedrawsItFromHistory()
        {
            var dev = Meter(612, WirelessType.f868MHz);
            using (var window = new MainWindow())
            {
                window.Show();
                WirelessDevices.F868MhzConnected = true;
                try
                {
                    var bar = BarOf(window, dev);
                    Receive(612, Ns(DateTime.Now, 71.5f, 64f), -60);
                    Assert.True(TestEnvironment.WaitFor(() => bar.CurrentValue == 71.5f, 2000));
                    // At once: a bar takes one live value per half second, but a new measurement
                    // always redraws it.
                    ShellTests.All(window.CurrentPage).OfType<LaeqSlider>().Single().SetValue(1, true);
                    Assert.True(TestEnvironment.WaitFor(() => bar.CurrentValue == 64f, 2000));
                }
                finally
                {
                    WirelessDevices.F868MhzConnected = false;
                }
            }
        }

        [Fact]
        public void APickedMeterShowsTodaysStoredHistoryAndThenItsNewReadings()
        {
            var dev = Meter(621, WirelessType.Mqtt);
            Common.MeasurementDatabase.AddDevice(dev.Name, 621);
            var earlier = DateTime.Today.AddMinutes(1);
            Receive(621, Ns(earlier, 0, 55.5f), 0);
            using (var window = new MainWindow())
            {
                window.Show();
                Common.UserSelectedDevice(dev);
                Assert.IsType<LiveSingle>(window.CurrentPage);
                var chart = ShellTests.All(window.CurrentPage).OfType<RealTimeData>().Single();
                string csv = Path.Combine(TestEnvironment.Root, "live.csv");
                Func<string> shown = () => { chart.SaveAllToCsv(csv); return File.ReadAllText(csv); };
                Assert.True(TestEnvironment.WaitFor(() => shown().Contains("Meter 621;" + earlier.ToString("yyyy-MM-dd HH:mm") + ":00;55.5")));
                // Another meter's settings change; the picked meter stays the one shown.
                Common.UpdateKnownDevice(Meter(622, WirelessType.Mqtt));

                var now = DateTime.Now;
                Receive(621, Ns(now, 0, 66.6f), 0);
                Assert.True(TestEnvironment.WaitFor(() => shown().Contains("Meter 621;" + now.ToString("yyyy-MM-dd HH:mm:ss") + ";66.6"), 2000));
                // The statistics row: device, LAeq, min, max of the stored and the new values.
                var peaks = ShellTests.All(window.CurrentPage).OfType<Peaks>().Single();
                Assert.True(TestEnvironment.WaitFor(() => LibraryTests.Field<List<string[]>>(peaks, "_rows").Any(r => r[0] == "Meter 621" && r[2] == "55.5" && r[3] == "66.6"), 2000));
                Common.UserSelectedDevice(null);
            }
        }
    }
}

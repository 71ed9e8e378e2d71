/*
 * Importing the meter's logs the way "Import Data From USB" hands them on (a CSV export and a
 * binary log land in the database, alone and picked together, a file that is no log is refused),
 * the device list written by "Export device list" and read back by "Import device list", and the
 * alarm mail the alarm monitor sends through the e-mail settings' SMTP server (here a listener the
 * test starts).
 */
using ElreTec.Controller;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ElreTec.Tests
{
    public class ImportTests
    {
        private readonly string _dir = Path.Combine(TestEnvironment.Root, "import-" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            TestEnvironment.Setup();
            Directory.CreateDirectory(_dir);
            Common.MeasurementDatabase.CreateDeviceTable();
        }

        /// <summary>
        /// The per-minute values of one type that the library reads for a device and day.
        /// </summary>
        private static double[] Minutes(string id, Measurement type, DateTime day)
        {
            var dev = new KnownLibraryDevice { UniqueId = id, Name = "" };
            var m = Common.MeasurementDatabase.LoadMeasurements(new List<KnownLibraryDevice> { dev }, day, day, TimeSpan.Zero,
                new TimeSpan(23, 59, 59), new List<Measurement> { type }).Single().MeasurementsFromType(type);
            return m == null ? new double[0] : m.Yvalues.Take(m.Count).Select(v => Math.Round(v, 1)).ToArray();
        }

        /// <summary>
        /// A CSV export of the device: one value a second for the minutes from 2024-01-02 10:15,
        /// levels rising a dB each minute, columns in an order of the meter's own.
        /// </summary>
        private string CsvLog(string device, int minutes)
        {
            var lines = new List<string> { "Date;Time;Milliseconds;SoundMeterName;LAF;LAeq1s;LAS;LCpeak;LCeq1s" };
            var start = new DateTime(2024, 1, 2, 10, 15, 0);
            for (int s = 0; s < minutes * 60; s++)
                lines.Add(string.Format("{0:yyyy-MM-dd};{0:HH:mm:ss};0;{6};{1},5;{2},0;{3},0;{4},0;{5},0",
                    start.AddSeconds(s), 60 + s / 60, 50 + s / 60, 55 + s / 60, 100 + s / 60, 52 + s / 60, device));
            string log = Path.Combine(_dir, "yard.csv");
            File.WriteAllLines(log, lines);
            return log;
        }

        /// <summary>
        /// One sector of a binary log from the given time on, holding the given minutes with LCF,
        /// LCS and LCeq (counter version 2): 22 bytes a record.
        /// </summary>
        private static byte[] Sector(DateTime start, int minutes)
        {
            var sector = new byte[4096];
            new byte[] { (byte)(start.Year - 2000), (byte)start.Month, (byte)start.Day, (byte)start.Hour, (byte)start.Minute, 0 }.CopyTo(sector, 0);
            BitConverter.GetBytes((ushort)(2 << 12)).CopyTo(sector, 6);
            for (int k = 0; k < minutes; k++)
            {
                int o = 8 + k * 22;
                ushort[] levels = { (ushort)(700 + k), (ushort)(650 + k), 680, 1080, 640, 630 };
                for (int i = 0; i < 6; i++)
                    BitConverter.GetBytes(levels[i]).CopyTo(sector, o + 2 * i);
                new byte[] { (byte)(3 + k), 1, 0, 0 }.CopyTo(sector, o + 12);
                BitConverter.GetBytes((ushort)760).CopyTo(sector, o + 16);
                BitConverter.GetBytes((ushort)740).CopyTo(sector, o + 18);
                BitConverter.GetBytes((ushort)(720 + k)).CopyTo(sector, o + 20);
            }
            return sector;
        }

        /// <summary>
        /// A binary log: version 2 header, then the sectors.
        /// </summary>
        private string BinLog(params byte[][] sectors)
        {
            string log = Path.Combine(_dir, "hall.bin");
            File.WriteAllBytes(log, new byte[] { 0, 2, 0 }.Concat(sectors.SelectMany(s => s)).ToArray());
            return log;
        }

        [Fact]
        public void ACsvLogLandsInTheDatabaseAndTheLibraryFolderAsMinutes()
        {
            var start = new DateTime(2024, 1, 2, 10, 15, 0);
            MainWindow.ImportLogs(new[] { CsvLog("Shed_4242", 4) }, "Shed_4242");

            string dayFile = Path.Combine(Common.DataDir, "USB", "Shed", "Shed-2024-01-02.csv");
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(dayFile) && Minutes("4242", Measurement.leq1min, start).Length == 3));
            // The last minute is still open when the log ends, so three of four minutes are stored.
            Assert.Equal(new[] { 50.0, 51, 52 }, Minutes("4242", Measurement.leq1min, start));
            Assert.Equal(new[] { 60.5, 61.5, 62.5 }, Minutes("4242", Measurement.fastdBA, start));
            Assert.Equal(new[] { 55.0, 56, 57 }, Minutes("4242", Measurement.slowdBA, start));
            Assert.Contains(Model.Library.LibraryDevices, d => d.UniqueId == "4242" && d.Name == "Shed");
            Assert.Equal(1 + 3, File.ReadAllLines(dayFile).Length);
        }

        [Fact]
        public void ABinaryLogIsDecodedIntoItsReadings()
        {
            MainWindow.ImportLogs(new[] { BinLog(Sector(new DateTime(2024, 1, 3, 8, 0, 0), 3)) }, "Barn_4343");

            var day = new DateTime(2024, 1, 3);
            Assert.True(TestEnvironment.WaitFor(() => Minutes("4343", Measurement.leq1min, day).Length == 3));
            Assert.Equal(new[] { 65.0, 65.1, 65.2 }, Minutes("4343", Measurement.leq1min, day));
            Assert.Equal(new[] { 70.0, 70.1, 70.2 }, Minutes("4343", Measurement.fastdBA, day));
            Assert.Equal(new[] { 72.0, 72.1, 72.2 }, Minutes("4343", Measurement.lceq1min, day));
            Assert.Equal(new[] { 3.0, 4, 5 }, Minutes("4343", Measurement.peaksAbove105, day));
        }

        /// <summary>
        /// The import dialog offers both kinds together. The logs are long enough (five days, an
        /// hour) for the two imports to overlap.
        /// </summary>
        [Fact]
        public void ABinaryAndACsvLogPickedTogetherBothLandInFull()
        {
            var sectors = Enumerable.Range(0, 40).Select(s => Sector(new DateTime(2024, 1, 3, 8, 0, 0).AddHours(3 * s), 180));
            MainWindow.ImportLogs(new[] { BinLog(sectors.ToArray()), CsvLog("Loft_4545", 60) }, "Loft_4545");

            Assert.True(TestEnvironment.WaitFor(() => Minutes("4545", Measurement.leq1min, new DateTime(2024, 1, 2)).Length == 59
                && Enumerable.Range(3, 6).Sum(d => Minutes("4545", Measurement.leq1min, new DateTime(2024, 1, d)).Length) == 7200));
        }

        [Fact]
        public void AFileThatIsNoLogIsRefused()
        {
            var infos = new List<string>();
            ProgressIndicator.StringCallback onInfo = s => infos.Add(s);
            ProgressIndicator.OnInfoCallback += onInfo;
            try
            {
                string notes = Path.Combine(_dir, "notes.csv");
                File.WriteAllText(notes, "Shopping list\r\nmilk, bread\r\n");

                MainWindow.ImportLogs(new[] { notes }, "Notes_4444");

                Assert.True(TestEnvironment.WaitFor(() => infos.Count > 0));
                Assert.Equal("It seems that there are no valid measurements in this file", infos.Single());
                Assert.Empty(Directory.GetFiles(Path.Combine(Common.DataDir, "USB", "Notes")));
                Assert.False(Common.MeasurementDatabase.DeviceExists(4444));
            }
            finally
            {
                ProgressIndicator.OnInfoCallback -= onInfo;
            }
        }

        [Fact]
        public void AnExportedDeviceListImportsAsTheSameDevices()
        {
            Common.AddKnownDevice(new KnownDevice { Name = "Roof", UniqueId = "6001", AlarmThreshold = 85, AlarmEmail = { "roof@localhost" } });
            Common.AddKnownDevice(new KnownDevice { Name = "Dock", UniqueId = "6002" });
            string list = Path.Combine(_dir, "devices.se3");

            var export = new ImportDevicesDialog();
            export.SetExportDialog();
            export.LoadAllDevices();
            Common.SaveDeviceList(list, export.GetSelectedDevices());
            Common.RemoveKnownDevice("6001");
            Common.RemoveKnownDevice("6002");

            var import = new ImportDevicesDialog();
            import.LoadDeviceList(list);
            foreach (var d in import.GetSelectedDevices())
                Common.AddKnownDevice(d);

            Assert.Equal("Roof", Common.DeviceFromUniqueId("6001").Name);
            Assert.Equal(85, Common.DeviceFromUniqueId("6001").AlarmThreshold);
            Assert.Equal(new[] { "roof@localhost" }, Common.DeviceFromUniqueId("6001").AlarmEmail);
            Assert.Equal("Dock", Common.DeviceFromUniqueId("6002").Name);
            Common.RemoveKnownDevice("6001");
            Common.RemoveKnownDevice("6002");
        }

        [Fact]
        public void ALevelAboveTheThresholdForLongerThanTheDelaySendsOneMail()
        {
            using (var smtp = new SmtpListener())
            {
                Common.SaveCustomEmailConfig(new Common.EmailConfig { Sender = "alarm@localhost", Password = "", Host = "127.0.0.1", Port = smtp.Port });
                LevelMeter.SetFwVersion("1.0", "5151", "5151");
                int marked = 0;
                Common.dEmailSent onSent = (dt, dev, level) => marked++;
                Common.OnEmailSent += onSent;
                new AlarmMonitor();
                Common.AddKnownDevice(new KnownDevice { Name = "Gate", UniqueId = "5151", AlarmThreshold = 80, AlarmDelay = 500,
                    AlarmEmail = { "guard@localhost" }, ShowEmailSendOnChart = true });
                try
                {
                    Feed(70, 1200);
                    Thread.Sleep(500);
                    Assert.Empty(smtp.Mails);

                    Feed(90, 1200);
                    Assert.True(TestEnvironment.WaitFor(() => smtp.Mails.Count == 1 && marked == 1));
                    Thread.Sleep(500);
                    Assert.Single(smtp.Mails);
                    Assert.Contains("RCPT TO:<guard@localhost>", smtp.Mails[0]);
                    Assert.Contains("Noise alarm from Gate", smtp.Mails[0]);
                }
                finally
                {
                    Common.OnEmailSent -= onSent;
                    Common.RemoveKnownDevice("5151");
                }
            }
        }

        /// <summary>
        /// The USB meter's one-second levels, every 50 ms for a while.
        /// </summary>
        private static void Feed(float laeq1s, int ms)
        {
            for (var end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(50))
                LevelMeter.SetRealTimeData(DateTime.Now, laeq1s, laeq1s, laeq1s, laeq1s + 20, laeq1s, laeq1s, laeq1s);
        }
    }
}

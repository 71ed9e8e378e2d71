/*
 * PDF reports: the library's report button writes a PDF of the selection, and periodic reports,
 * defined on the Setup > Reporting page, are made from the database when due and mailed to an
 * SMTP server the test runs (a small listener on a free port that takes any message). The PDF's
 * text is read back with iTextSharp.
 */
using ElreTec.Controller.Reporting;
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Common = ElreTec.Model.Common;
using Xunit;

namespace ElreTec.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The flag is static, so it outlives each test instance and the monitor is started at most
        /// once per test process.
        /// </summary>
        private static bool _monitorStarted;

        public ReportTests()
        {
            TestEnvironment.Setup();
            // Library data is stored again before every test, because xUnit creates a new instance
            // for each one.
            LibraryTests.Store();
        }

        /// <summary>
        /// The text of a PDF's pages: the strings its content streams show.
        /// </summary>
        private static string PdfText(iTextSharp.text.pdf.PdfReader pdf)
        {
            var text = new StringBuilder();
            for (int page = 1; page <= pdf.NumberOfPages; page++)
            {
                // Each page's content stream is decoded as Windows-1252 so every byte maps to one
                // character.
                var content = Encoding.GetEncoding(1252).GetString(pdf.GetPageContent(page));
                // The pattern picks up PDF literal strings in parentheses, allowing backslash
                // escapes inside them. The escapes are kept as written, and neighbouring strings
                // are joined with no space between them.
                foreach (Match m in Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)"))
                    text.Append(m.Groups[1].Value);
                // A line break marks the end of each page's text.
                text.AppendLine();
            }
            return text.ToString();
        }

        private static PeriodicReport Periodic(string title, params string[] emails)
        {
            // Per-minute rows 08:00-08:59 yesterday and today: the period the report covers.
            var gate = new DeviceMeasurements { Id = "9103", Name = "Gate" };
            // Gate is registered in the database under id 9103 before its rows are stored.
            Common.MeasurementDatabase.AddDevice("Gate", 9103);
            var types = new[] { Measurement.fastdBA, Measurement.slowdBA, Measurement.leq1min, Measurement.leq15min, Measurement.leq60min, Measurement.LCpeak };
            // Each of the two days gets 60 rows per type, one a minute from 08:00. LCpeak rows
            // hold 112 and every other type holds 65.
            foreach (var day in new[] { DateTime.Today.AddDays(-1), DateTime.Today })
            {
                foreach (var type in types)
                {
                    var m = new MeasurementCollection(60) { Type = type };
                    for (int i = 0; i < 60; i++)
                        m.Add(day.AddHours(8).AddMinutes(i).ToOADate(), type == Measurement.LCpeak ? 112 : 65);
                    gate.AddMeasurementCollection(m);
                }
            }
            // The rows are stored through the slow-measurement path, the same one that fills the
            // Device_<id>_Slow tables.
            Common.MeasurementDatabase.AddSlowMeasurements(new List<DeviceMeasurements> { gate });
            // The report runs daily over 08:00 to 09:00, and Emails may be empty when no address
            // is passed.
            var report = new PeriodicReport
            {
                Title = title,
                Devices = Model.Library.LibraryDevices.Where(x => x.Name == "Gate").ToList(),
                GenerateInterval = PeriodicReport.Interval.Day,
                MeasurementsFrom = new TimeSpan(8, 0, 0),
                MeasurementsTo = new TimeSpan(9, 0, 0),
                StartTime = new DateTime(2024, 1, 1),
                EndTime = new DateTime(2024, 1, 1),
                Emails = emails.ToList()
            };
            // There is one summary section, over leq1min and LCpeak.
            report.Sections.Add(new ReportSection { Type = SectionType.DeviceSummary, Measurements = new List<Measurement> { Measurement.leq1min, Measurement.LCpeak } });
            return report;
        }

        [Fact]
        public void ReportButtonWritesAPdfOfTheSelection()
        {
            // Old report PDFs are deleted so Single below finds only the file this test writes.
            foreach (var old in Directory.GetFiles(Common.CommonProgramDir, "Alnotor report*.pdf"))
                File.Delete(old);
            using (var window = new MainWindow())
            {
                var library = LibraryTests.Open(window, LibraryTests.Day1, LibraryTests.Day2);
                LibraryTests.Shown(library);

                // The report dialog is confirmed as it comes up.
                var confirm = new System.Windows.Forms.Timer { Interval = 100 };
                // The timer fires on the UI thread while the dialog runs, then clicks Create if
                // the dialog is open.
                confirm.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<View.ReportGeneratorSimple>().FirstOrDefault();
                    dialog?.Controls.OfType<Button>().First(b => b.Text == "Create").PerformClick();
                };
                confirm.Start();
                LibraryTests.Click(LibraryTests.Field<Button>(library, "btnReport"));
                confirm.Stop();

                iTextSharp.text.pdf.PdfReader pdf = null;
                // Opening the PDF fails while the file is missing or still being written, so any
                // exception means try again, for up to 30 s.
                Assert.True(TestEnvironment.WaitFor(() =>
                {
                    try
                    {
                        pdf = new iTextSharp.text.pdf.PdfReader(Directory.GetFiles(Common.CommonProgramDir, "Alnotor report*.pdf").Single());
                        return true;
                    }
                    catch { return false; }
                }, 30000));

                // Device averages with the limits table, then a page with both devices' blocks.
                Assert.Equal(2, pdf.NumberOfPages);
                var text = PdfText(pdf);
                Assert.Contains("Hall", text);
                Assert.Contains("Yard", text);
                // The period line runs from the first selected day's midnight to the last second
                // of the second day.
                Assert.Contains("2024-03-04 00:00:00 to 2024-03-05 23:59:59", text);
                window.Close();
            }
        }

        [Fact]
        public void ReportDefinedOnTheReportingPageIsStoredAndMailedWhenDue()
        {
            using (var smtp = new SmtpListener())
            using (var window = new MainWindow())
            {
                // Mail goes to the local SmtpListener's port, with an empty password.
                Common.SaveCustomEmailConfig(new Common.EmailConfig { Sender = "reports@localhost", Password = "", Host = "127.0.0.1", Port = smtp.Port });
                // The test holds off until at most 50 s into the current minute, leaving at least
                // ten seconds before the minute turns.
                while (DateTime.Now.Second > 50)
                    Thread.Sleep(500);
                var wanted = Periodic("Gate daily", "ops@example.com");

                // The fields of the page, then its report dialog, which is given the title and
                // confirmed as it comes up.
                window.Show();
                // The sender argument is null. The page then becomes the window's CurrentPage.
                window.OnMenuClicked(View.Sidemenu.MenuItems.Reporting, null);
                var page = (View.DefineReporting)window.CurrentPage;
                // The page's private controls are reached through LibraryTests.Field and given the
                // wanted report's values.
                LibraryTests.Field<View.SelectDevices>(page, "_selectDevices").SelectedDevices = wanted.Devices;
                var time = LibraryTests.Field<View.TimeSelect>(page, "_selectTime");
                time.StartTime = wanted.MeasurementsFrom;
                time.EndTime = wanted.MeasurementsTo;
                // The generate time is set to the present.
                LibraryTests.Field<DateTimePicker>(page, "dtpGenerate").Value = DateTime.Now;
                LibraryTests.Field<TextBox>(page, "txtRecipients").Text = "ops@example.com";
                // The timer enters the title and then clicks Create. It does nothing on ticks when
                // the dialog is not open.
                var confirm = new System.Windows.Forms.Timer { Interval = 100 };
                confirm.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<View.ReportGeneratorSimple>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    dialog.Controls.OfType<TextBox>().Single().Text = wanted.Title;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Create").PerformClick();
                };
                confirm.Start();
                LibraryTests.Click(LibraryTests.Field<Button>(page, "btnAdd"));
                confirm.Stop();

                // Read back from the file.
                typeof(ElreTec.Controller.Reporting.Common).GetField("_periodicReports", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                // Nulling the static _periodicReports cache just before forces Reports to load the
                // definitions again.
                var report = ElreTec.Controller.Reporting.Common.Reports.Single(r => r.Title == "Gate daily");
                Assert.Equal("Gate", report.Devices.Single().Name);
                Assert.Equal(PeriodicReport.Interval.Day, report.GenerateInterval);
                Assert.Equal(new[] { "ops@example.com" }, report.Emails);
                Assert.Equal(SectionType.DeviceSummary, report.Sections.Single().Type);
                // The report's start and end are stored as today at the page's 08:00 and 09:00.
                Assert.Equal(DateTime.Today.AddHours(8), report.StartTime);
                Assert.Equal(DateTime.Today.AddHours(9), report.EndTime);

                // An edit stores the report again under the id it had.
                var id = report.Id;
                // The report is saved again unchanged, and its Id must stay the same.
                ElreTec.Controller.Reporting.Common.UpdateReport(report);
                Assert.Equal(id, ElreTec.Controller.Reporting.Common.Reports.Single(r => r.Title == "Gate daily").Id);

                if (!_monitorStarted)
                    new ReportMonitor().StartMonitor();
                _monitorStarted = true;
                // A mail must arrive within 30 s of the monitor running.
                Assert.True(TestEnvironment.WaitFor(() => { lock (smtp.Mails) return smtp.Mails.Count > 0; }, 30000));
                // The report is removed before the asserts, so it does not stay defined if one of
                // them fails.
                ElreTec.Controller.Reporting.Common.RemoveReport(report.Id);

                // The stored mail text must hold the recipient, the period line and a PDF
                // attachment.
                var mail = smtp.Mails.Single();
                Assert.Contains("ops@example.com", mail);
                Assert.Contains("Noise report from 08:00 to 09:00", mail);
                Assert.Contains("application/pdf", mail);
                var pdf = new iTextSharp.text.pdf.PdfReader(report.FullPath);
                Assert.Contains("Gate", PdfText(pdf));
                // The stored days still choose the next period.
                Assert.Equal(DateTime.Today.AddHours(8), report.StartTime);
                window.Close();
            }
        }

        [Fact]
        public void ReportWithNoRecipientsIsMadeAndNotMailed()
        {
            // The listener is set up so the test can show that no mail arrives.
            using (var smtp = new SmtpListener())
            {
                Common.SaveCustomEmailConfig(new Common.EmailConfig { Sender = "reports@localhost", Password = "", Host = "127.0.0.1", Port = smtp.Port });
                var report = Periodic("Gate quiet");

                // SendReport makes the report on this thread, so its file exists as soon as the
                // call returns.
                new ReportMonitor().SendReport(report);

                Assert.True(File.Exists(report.FullPath));
                // Gate has minute rows only; its peak table shows their LCpeak.
                Assert.Contains("112.0", PdfText(new iTextSharp.text.pdf.PdfReader(report.FullPath)));
                // The pause gives a stray send time to reach the listener before the inbox is
                // checked.
                TestEnvironment.Pump(500);
                Assert.Empty(smtp.Mails);
            }
        }

        /// <summary>
        /// A report defined over a week but made daily, whose dosimeter's eight working hours
        /// start at 18:00 and so run past midnight: the hours up to midnight are shown.
        /// </summary>
        [Fact]
        public void ADailyReportOfAWeekWithAnEveningShiftsDosimeterIsMade()
        {
            var report = Periodic("Gate evening");
            // The report spans seven days while GenerateInterval stays Day.
            report.EndTime = report.StartTime.AddDays(7);
            // The working hours start at 18:00.
            report.Sections.Add(new ReportSection { Type = SectionType.Dosimeter, Measurements = new List<Measurement> { Measurement.leq60min },
                DosimeterDetailed = new DosimeterDetailed { WorkingHours_DayStart = new DateTime(2000, 1, 1, 18, 0, 0) } });

            new ReportMonitor().SendReport(report);

            // The PDF must contain the dosimeter section heading for Gate.
            Assert.Contains("Gate: Dosimeter Data", PdfText(new iTextSharp.text.pdf.PdfReader(report.FullPath)));
        }

        /// <summary>
        /// Hourly levels from 08:00 on 16 Dec to 20:00 on 17 Dec, with the day starting at 07:00:
        /// the daily charts get both days.
        /// </summary>
        [Fact]
        public void SplitInDaysKeepsTheLastDay()
        {
            // There are 37 hourly times as OLE Automation dates, each one hour after the last.
            var x = Enumerable.Range(0, 37).Select(i => new DateTime(2024, 12, 16, 8, 0, 0).AddHours(i).ToOADate()).ToArray();

            // Every level is 60. Only the times and the 07:00 day start decide the split.
            var days = ReportingHelpers.SplitInDays(x, x.Select(v => 60.0).ToArray(), new TimeSpan(7, 0, 0));

            // The counts 24 and 13 add up to the 37 hours. With contiguous days, the first day
            // runs from 08:00 through 07:00 the next morning, and the second holds the 13 hours
            // from 08:00 to 20:00.
            Assert.Equal(new[] { 24, 13 }, days.Select(d => d.Count));
        }
    }
}

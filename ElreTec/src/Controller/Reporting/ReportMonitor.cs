/*
 * Runs a background loop that, once a second, checks every configured periodic report against the
 * current minute. A daily report is due when its hour and minute match, and a weekly report when
 * its weekday also matches; each due report is then built and emailed. Sending works out the
 * measurement period from the stored times and writes that period into the report for the duration
 * of the send. It then loads data from a fake generator, the web service or the local database,
 * renders the PDF and mails it as an attachment, and finally restores the stored times. A short
 * list of recently sent report/minute pairs, used only by the loop thread, stops the one-second
 * polling from sending the same report twice within its minute.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;

namespace ElreTec.Controller.Reporting
{
    public class ReportMonitor
    {
        private Thread _threadMonitor;

        public ReportMonitor()
        {

        }

        public void StartMonitor()
        {
            // The loop never ends; it stops only when the process exits, which the background flag
            // allows.
            _threadMonitor = new Thread(() =>
            {
                // Local to the thread, so no locking is needed; each entry pairs a report with the
                // minute in which it was handled.
                var sentList = new List<RecentSent>();

                while (true)
                {
                    var currDate = DateTime.Now;
                    // Seconds are dropped so every poll within the same minute gives an equal
                    // value; for example 14:05:12 and 14:05:47 both become 14:05:00, which is what
                    // the duplicate check compares.
                    var now = new DateTime(
                        currDate.Year,
                        currDate.Month,
                        currDate.Day,
                        currDate.Hour,
                        currDate.Minute, 0);
                        
                    try
                    {
                        // Due reports are collected first and sent afterwards, so sending happens
                        // after the enumeration of Common.Reports has finished.
                        var sentReports = new List<PeriodicReport>();
                        foreach (var report in Common.Reports)
                        {
                            if (report.GenerateInterval == PeriodicReport.Interval.Day)
                            {
                                if (report.GenerateTime.Hour == now.Hour)
                                {
                                    if (report.GenerateTime.Minute == now.Minute)
                                    {
                                        // A report is due only once per minute; without this check
                                        // the one-second loop would send it on every poll, up to
                                        // sixty times.
                                        if (!sentList.Exists(s =>
                                            s.Time == now &&
                                            s.Report.Id == report.Id))
                                            sentReports.Add(report);
                                    }
                                }
                            }
                            else if (report.GenerateInterval == PeriodicReport.Interval.Week)
                            {
                                // Weekly reports must match the weekday as well as the hour and
                                // minute of GenerateTime; the rest of its date is ignored.
                                if (report.GenerateTime.DayOfWeek == now.DayOfWeek)
                                {
                                    if (report.GenerateTime.Hour == now.Hour)
                                    {
                                        if (report.GenerateTime.Minute == now.Minute)
                                        {
                                            if (!sentList.Exists(s =>
                                                s.Time == now &&
                                                s.Report.Id == report.Id))
                                                sentReports.Add(report);
                                        }
                                    }
                                }
                            }
                        }

                        foreach (var sentReport in sentReports)
                        {
                            try
                            {
                                SendReport(sentReport);
                            }
                            catch (Exception ex)
                            {
                                // A failure is shown and logged, but the report is still recorded
                                // below, so it is not retried for the rest of that minute.
                                ProgressIndicator.HandleError("An error occurred: " + ex.Message);
                                DebugLog.Log(ex.Message);
                            }
                            sentList.Add(new RecentSent()
                            {
                                Time = now,
                                Report = sentReport
                            });
                            // The list is capped at 30 entries by removing the oldest; entries
                            // from earlier minutes can no longer match now anyway.
                            if (sentList.Count > 30)
                                sentList.RemoveAt(0);
                        }
                    }
                    catch(Exception e)
                    {
                        // Errors outside a single send are reported, and the loop carries on after
                        // the usual pause.
                        ProgressIndicator.HandleError("Error sending report: " + e.Message);
                    }
                    // Sends run on this same thread, so a slow send delays the next check.
                    Thread.Sleep(1000);
                }
            })
            {
                // A background thread does not keep the application alive once the foreground
                // threads end.
                IsBackground = true
            };
            _threadMonitor.Start();
        }

        /// <summary>
        /// Returns a two-item list, start then end, of the period a report covers. The case is
        /// chosen by how the stored EndTime relates to StartTime and by the interval, and the times
        /// of day come from MeasurementsFrom and MeasurementsTo.
        /// </summary>
        private List<DateTime> GetStartAndEndDate(PeriodicReport generator)
        {
            var dates = new List<DateTime>();
            var now = DateTime.Now;
            var difference = (generator.EndTime - generator.StartTime);
            // For a weekly span of more than a day, walk back to the most recent EndTime weekday
            // strictly before today, then further back to the StartTime weekday before that. Run
            // on a Wednesday with Monday to Friday stored, this gives last week's Monday to
            // Friday; since the do-while always steps at least one day, a run on a Friday also
            // lands on the previous Friday.
            if (difference.TotalDays > 1 && generator.GenerateInterval == PeriodicReport.Interval.Week)
            {
                do
                {
                    now = now.AddDays(-1);
                } while (now.DayOfWeek != generator.EndTime.DayOfWeek);

                DateTime endDate = new DateTime(now.Year, now.Month, now.Day,
                    generator.MeasurementsTo.Hours, generator.MeasurementsTo.Minutes, generator.MeasurementsTo.Seconds);

                do
                {
                    now = now.AddDays(-1);
                } while (now.DayOfWeek != generator.StartTime.DayOfWeek);

                DateTime startDate = new DateTime(now.Year, now.Month, now.Day,
                    generator.MeasurementsFrom.Hours, generator.MeasurementsFrom.Minutes, generator.MeasurementsFrom.Seconds);

                dates.Add(startDate);
                dates.Add(endDate);
                DebugLog.Log("Dates starting from " + startDate.ToString() + " to " + endDate.ToString());
            }
            else if (difference.TotalDays < 0)
            {
                DateTime startDate = new DateTime(now.Year, now.Month, now.Day,
                        generator.MeasurementsFrom.Hours, generator.MeasurementsFrom.Minutes, 0);
                DateTime endDate = new DateTime(now.Year, now.Month, now.Day,
                    generator.MeasurementsTo.Hours, generator.MeasurementsTo.Minutes, 0);

                startDate = startDate.AddDays(-1);
                if (now.TimeOfDay < generator.MeasurementsTo)
                {
                    startDate = startDate.AddDays(-1);
                    endDate = endDate.AddDays(-1);
                }

                DebugLog.Log("Dates starting from " + startDate.ToString() + " to " + endDate.ToString());
                dates.Add(startDate);
                dates.Add(endDate);
            }
            else
            {
                // Same-day window, also used for weekly reports spanning at most one day. With
                // From 08:00 and To 18:00, a run at 20:00 covers today 08:00 to 18:00, while a run
                // at 10:00 covers yesterday's window; seconds are zeroed here, unlike in the
                // weekly branch.
                DateTime startDate = new DateTime(now.Year, now.Month, now.Day,
                        generator.MeasurementsFrom.Hours, generator.MeasurementsFrom.Minutes, 0);
                DateTime endDate = new DateTime(now.Year, now.Month, now.Day,
                    generator.MeasurementsTo.Hours, generator.MeasurementsTo.Minutes, 0);

                if (now.TimeOfDay < generator.MeasurementsTo)
                {
                    //Gonna lose a day to the roll over. Yesterday
                    startDate = startDate.AddDays(-1);
                    endDate = endDate.AddDays(-1);
                }

                DebugLog.Log("Dates starting from " + startDate.ToString() + " to " + endDate.ToString());
                dates.Add(startDate);
                dates.Add(endDate);
            }

            return dates;
        }

        /// <summary>
        /// Builds the PDF for the report and mails it; openInReader also opens the file locally,
        /// and fakeMeasurements replaces real data with generated values. Exceptions from loading,
        /// rendering or mailing reach the caller after the stored times are restored.
        /// </summary>
        public void SendReport(PeriodicReport report, bool openInReader = false, bool fakeMeasurements = false)
        {
            DebugLog.Log("Sending report: " + report.Title);
            var dates = GetStartAndEndDate(report);
            // The stored days choose the period on every run, so they are put back afterwards.
            var storedStart = report.StartTime;
            var storedEnd = report.EndTime;
            report.StartTime = dates[0];
            report.EndTime = dates[1];
            try
            {
                // A timestamp to the second is added to the title, so runs in different seconds
                // write to different files.
                report.Filename = Helpers.LegalFilename(
                    report.Title + " " +
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".pdf");

                var monitor = new ReportMonitor();

                var pdfCreator = new PdfCreator();
                pdfCreator.ChartBackImage = Resources._1000x464_graf_back;
                // Each measurement type requested by any section is loaded once, however many
                // sections list it.
                var measurements = report.Sections.SelectMany(x => x.Measurements).Distinct().ToList();
                var loader = new MeasurementsLoader();
                // The loaders receive the day after the computed end date as their upper bound,
                // along with the daily From/To times.
                var end = report.EndTime.AddDays(1);
                var data = new List<DeviceMeasurements>();

                // Data source order: fake values when requested, otherwise the web service with
                // its login token when logged in, otherwise the local measurement database.
                if (fakeMeasurements)
                {
                    data = loader.LoadFake(
                    report.Devices,
                    report.StartTime,
                    end,
                    report.MeasurementsFrom,
                    report.MeasurementsTo,
                    measurements
                    );
                }
                else if (Model.Common.NoiseWebService.IsLoggedIn())
                {
                    data = Model.Common.NoiseWebService.LoadMeasurements(
                        report.Devices,
                        report.StartTime,
                        end,
                        report.MeasurementsFrom,
                        report.MeasurementsTo,
                        measurements,
                        Model.NoiseWebService.Login.Token,
                        true
                        );
                }
                else
                {
                    data = Model.Common.MeasurementDatabase.LoadMeasurements(
                            report.Devices,
                            report.StartTime,
                            end,
                            report.MeasurementsFrom,
                            report.MeasurementsTo,
                            measurements
                        );
                }
                var title = "Noise Report";
                pdfCreator.GenerateReport(report, null, data, title, fakeMeasurements);

                if (openInReader)
                    System.Diagnostics.Process.Start(report.FullPath);

                // Called before the finally block runs, so the weekdays in the email body come
                // from the computed period, not from the stored days.
                monitor.SendMessage("Noise report from AlnoTor Software", report);
            }
            finally
            {
                report.StartTime = storedStart;
                report.EndTime = storedEnd;
            }
        }

        /// <summary>
        /// Emails the report's PDF to its valid addresses using the SMTP settings from the email
        /// config; report.Path and report.Filename must name the file that was already written.
        /// </summary>
        public void SendMessage(string messageTitle, PeriodicReport report)
        {
            //// create email message
            MailMessage email = new MailMessage();
            var emailInfo = Model.Common.GetEmailConfig();

            // Invalid addresses are skipped without notice; if none remain, the method logs and
            // returns before any server is contacted.
            foreach (var mail in report.Emails)
            {
                if (Helpers.IsValidEmail(mail))
                {
                    email.To.Add(mail);
                }
            }
            if (email.To.Count == 0)
            {
                DebugLog.Log("No recipients for report " + report.Title);
                return;
            }

            MailAddress fromAddress = new MailAddress(emailInfo.Sender, "AlnoTor Noise Reporter");

            email.From = fromAddress;
            email.Subject = messageTitle;
            // Daily reports show only times; other intervals add the weekday names of StartTime
            // and EndTime. The 00 format pads each number, so 8 hours 5 minutes prints as 08:05.
            if (report.GenerateInterval == PeriodicReport.Interval.Day)
                email.Body = string.Format("Noise report from {0:00}:{1:00} to {2:00}:{3:00}\r\n" +
                    "This is an auto-generated message - please do not reply!!",
                    report.MeasurementsFrom.Hours,
                    report.MeasurementsFrom.Minutes,
                    report.MeasurementsTo.Hours,
                    report.MeasurementsTo.Minutes);
            else
                email.Body = string.Format("Noise report from {0}, {1:00}:{2:00} to {3}, {4:00}:{5:00}\r\n" +
                    "This is an auto-generated message - please do not reply!!",
                    report.StartTime.DayOfWeek,
                    report.MeasurementsFrom.Hours,
                    report.MeasurementsFrom.Minutes,
                    report.EndTime.DayOfWeek,
                    report.MeasurementsTo.Hours,
                    report.MeasurementsTo.Minutes);

            // setup Smtp authentication
            SmtpClient smtp = new SmtpClient()
            {
                Port = emailInfo.Port,
                Host = emailInfo.Host,
                EnableSsl = emailInfo.UseSSL,
                Timeout = 120000,
                DeliveryMethod = SmtpDeliveryMethod.Network,
                Credentials = new NetworkCredential(emailInfo.Sender, emailInfo.Password)
            };

            email.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

            var from = Path.Combine(report.Path, report.Filename);
            // The attachment opens the file by this path; disposing the message below also
            // releases it.
            var att = new Attachment(from);
            email.Attachments.Add(att);

            DebugLog.Log("Sending an e-mail message by using the SMTP host=" + smtp.Host);

            // Message and client are disposed whether or not Send throws; a send failure still
            // reaches the caller.
            try
            {
                smtp.Send(email);
            }
            finally
            {
                email.Dispose();
                smtp.Dispose();
            }
        }

        /// <summary>
        /// One entry in the monitor's recently sent list, holding the minute a report was handled
        /// and the report itself; the duplicate check compares Report.Id, not the instance.
        /// </summary>
        internal class RecentSent
        {
            public DateTime Time { get; set; }
            public PeriodicReport Report { get; set; }
        }
    }
}

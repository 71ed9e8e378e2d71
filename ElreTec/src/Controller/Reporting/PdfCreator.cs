/*
 * Turns a periodic report definition and already loaded per-device measurements into an A4 PDF,
 * written to the report's path and file name. GenerateReport opens the file and document and
 * attaches a PageEvents handler that is given a header table built from the title and report
 * period. It then runs each Add...Section method in a fixed order. Each of those methods returns
 * at once unless the report lists a section of its type, and it uses the first such section's
 * settings. Charts are drawn as System.Drawing bitmaps, wrapped as iText images scaled to the
 * page's content area, and placed by AddSection in a titled table that stays on one page. The
 * Arial base font is loaded once in the constructor, and every table builder depends on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;

using Image = iTextSharp.text.Image;
using BaseFont = iTextSharp.text.pdf.BaseFont;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace ElreTec.Controller.Reporting
{
    public class PdfCreator
    {
        /// <summary>
        /// Set once by CreateFonts in the constructor. Every Font in the header, section titles and
        /// statistics tables is derived from it at a chosen size, so it must exist before any table
        /// is built.
        /// </summary>
        private BaseFont _titleFont;

        /// <summary>
        /// Passed unchanged as the background to the device-average, Lden and dosimeter column
        /// charts. It stays null unless the caller assigns it before calling GenerateReport.
        /// </summary>
        public System.Drawing.Image ChartBackImage { get; set; }

        public PdfCreator()
        {
            // Loads the title font now, so that the public table builders (MinMaxCriticalLevels,
            // DeviceAverage, DeviceHighestAverageAndTotal) work even when they are called without
            // GenerateReport.
            CreateFonts();
        }

        /// <summary>
        /// Writes the whole report in one pass: it opens the file, builds the header, runs the
        /// sections in order and closes the document. The sections appear in the PDF in call order,
        /// and progressCallback, when not null, receives one status string before each. The
        /// fakeMeasurements flag only changes the title text; the measurements are used the same
        /// way either way.
        /// </summary>
        public void GenerateReport(PeriodicReport report, ProgressIndicator.StringCallback progressCallback, List<DeviceMeasurements> measurements, string title, bool fakeMeasurements = false)
        {
            // Switches the calling thread's culture to invariant, so the formats used later
            // ("yyyy-MM-dd", "{0:0.0}", ToLongDateString) give the same separators and names on
            // every machine. The change outlives this call on that thread.
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            if (progressCallback != null)
                progressCallback("Loading measurements...");

            var fullFileName = Path.Combine(report.Path, report.Filename);
            // FileMode.Create truncates an existing report of the same name. FileShare.None keeps
            // other processes from opening the file until stream.Close runs.
            FileStream stream = new FileStream(fullFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            Rectangle documentSize = new Rectangle(PageSize.A4);
            Document doc = new Document(documentSize);
            try
            {
                PdfWriter writer = PdfWriter.GetInstance(doc, stream);

                // Only the document title changes, so the header and every page carry the suffix.
                if (fakeMeasurements)
                    title += " [SIMULATED]";

                // The header table is built before Open and handed to PageEvents together with the
                // company image, so it is ready before the first page starts.
                PageEvents events = new PageEvents(doc, _titleFont, CreateReportHeader(title, report), report.CompanyImage);
                writer.PageEvent = events;

                // The margins must be set before Open so the first page also gets them. The extra 80
                // points at the top also shrink GetContentRect's height, which every chart is scaled
                // to.
                doc.SetMargins(doc.LeftMargin, doc.RightMargin, doc.TopMargin + 80, doc.BottomMargin);
                doc.Open();

                // With null or empty measurements no section runs, and the document is opened and
                // closed with only what the page events add.
                if (measurements != null && measurements.Any())
                {
                    if (progressCallback != null)
                        progressCallback("Creating Device averages section...");

                    // Device averages
                    AddDeviceSummarySection(doc, report, measurements);

                    if (progressCallback != null)
                        progressCallback("Creating Line chart section...");

                    // Line charts
                    AddLineChartSection(doc, report, measurements);

                    if (progressCallback != null)
                        progressCallback("Creating Hours column chart section...");

                    // Column charts
                    AddHourColumnsSection(doc, report, measurements);

                    if (progressCallback != null)
                        progressCallback("Creating Day columns section...");

                    AddDayColumnsSection(doc, report, measurements);

                    if (progressCallback != null)
                        progressCallback("Creating Daily charts section...");

                    // Day section
                    AddDailyChartsSection(doc, report, measurements, progressCallback);

                    if (progressCallback != null)
                        progressCallback("Creating Lden section...");

                    AddLdenSection(doc, report, measurements);

                    if (progressCallback != null)
                        progressCallback("Creating Dosimeter section...");

                    AddDosimeterSection(doc, report, measurements);
                }

            }
            finally
            {
                // The document is closed first so iText can write its trailer through the writer, and
                // then the file stream is closed.
                try
                {
                    doc.Close();
                }
                finally
                {
                    stream.Close();
                }
            }

            doc.Dispose();
        }

        /// <summary>
        /// Adds the average chart across all devices, the overall min/max/critical table, and one
        /// block per device holding a pie chart, a line chart and a statistics table. All of these
        /// use the section's first measurement type, clipped to the report's start and end. The
        /// section must list at least one measurement type, or First() throws.
        /// </summary>
        private void AddDeviceSummarySection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.DeviceSummary))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.DeviceSummary);

            // The chart image from ColumnChart is wrapped in a new Bitmap, which is disposed at
            // the end of this method. It is drawn with the report's lower and upper limits.
            System.Drawing.Image avgChart = ColumnChart.CreateAverageChart(new Size(800, 500),
                "",
                "dB SPL",
                "Device",
                report.LowerLimit,
                report.UpperLimit,
                report.Devices,
                measurements,
                section.Measurements.First(),
                report.StartTime,
                report.EndTime,
                ChartBackImage);
            Bitmap bitmapAvgMax = new Bitmap(avgChart);
            avgChart.Dispose();

            Image imgAvgMax = Image.GetInstance(ImageBytes(bitmapAvgMax));
            // ScaleToFit keeps the aspect ratio. With A4 (595 x 842 points), iText's default
            // 36-point margins and the extra 80 at the top, the box is 523 x 690, so the 800 x 500
            // chart ends up about 523 x 327.
            imgAvgMax.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

            AddSection(doc, "Device averages [" + section.Measurements.First().TypeDescription() + "]", imgAvgMax);
            // The summary table comes straight after the chart. The report's upper limit is the
            // threshold for counting critical samples.
            doc.Add(MinMaxCriticalLevels(report, measurements, section.Measurements.First(), report.UpperLimit));

            // Passed by ref so that each device's line chart in DeviceAverage continues from the
            // colour index the previous device left, rather than restarting.
            int colorIndex = 0;

            foreach (var device in report.Devices)
            {
                MeasurementCollection m = MeasurementsLoader.GetMeasurements(measurements, device, section.Measurements.First(), report.StartTime, report.EndTime);
                MeasurementCollection lcPeak = MeasurementsLoader.GetMeasurements(measurements, device, Measurement.LCpeak, report.StartTime, report.EndTime);
                // A device is left out of the per-device blocks when either its chosen measurement
                // or its LCpeak series is missing. It can still appear in the summary chart and
                // table above.
                if (m != null && lcPeak != null)
                {
                    doc.Add(DeviceAverage(device, m, lcPeak, report.StartTime, report.EndTime, report.LowerLimit, report.UpperLimit, ref colorIndex));
                }
            }

            bitmapAvgMax.Dispose();
        }

        /// <summary>
        /// Adds, for each device, one chart per day of 1-minute LAeq. Each chart shows red
        /// day/evening/night limit steps, black lines at the period boundaries, and blue boxes for
        /// the highest average found in each period, with a table of averages below. Saturday and
        /// Sunday use their own start times and limits; weekdays use the WD settings.
        /// </summary>
        private void AddDailyChartsSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements, ProgressIndicator.StringCallback progressCallback)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.DailyLineChart))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.DailyLineChart);

            // Passed by ref into every daily LineChart.Create call, across days and devices alike,
            // so the value carries over from one chart to the next.
            int fontIndex = 0;

            foreach (var device in report.Devices)
            {
                // No start/end range is passed here, unlike the summary sections, so the days come
                // from the whole loaded leq1min series.
                MeasurementCollection m = MeasurementsLoader.GetMeasurements(measurements, device, Measurement.leq1min);

                if (m != null)
                {
                    // Midnight of the report's start date. It moves forward one day per entry of
                    // days, and its weekday picks the Saturday, Sunday or weekday settings for
                    // that entry.
                    DateTime startOfDaysPeriod = new DateTime(report.StartTime.Year, report.StartTime.Month, report.StartTime.Day);
                    // The split boundary is chosen once, from the first date's weekday. When the
                    // report starts on a Saturday or Sunday, the weekend day start replaces the
                    // weekday one for splitting every day.
                    var days = ReportingHelpers.SplitInDays(m.Xvalues, m.Yvalues, section.LimitsDetailed.WD_DayStart.TimeOfDay);

                    if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Saturday)
                    {
                        days = ReportingHelpers.SplitInDays(m.Xvalues, m.Yvalues, section.LimitsDetailed.Sat_DayStart.TimeOfDay);
                    }
                    else if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Sunday)
                    {
                        days = ReportingHelpers.SplitInDays(m.Xvalues, m.Yvalues, section.LimitsDetailed.Sun_DayStart.TimeOfDay);
                    }

                    // remove first period if from previous day
                    if (days.Count > 0)
                    {
                        // The first chunk is dropped when its first sample's time of day falls
                        // before the weekday day start. This check always uses the WD value, even
                        // on weekends. For example, with data from 05:00 and a day start of 07:00,
                        // the 05:00 chunk is dropped.
                        if (DateTime.FromOADate(days[0].Xvalues[0]).TimeOfDay < section.LimitsDetailed.WD_DayStart.TimeOfDay)
                            days.RemoveAt(0);
                    }

                    foreach (var day in days)
                    {
                        // A fresh chart per day. The zero lower and upper limits mean the red
                        // limit steps below come only from the overlay.
                        LineChart lineChart = new LineChart(800, 400, 0, 0);

                        if (day.Count > 0)
                        {
                            // Add line chart
                            if (progressCallback != null)
                                progressCallback("Daily chart for " + DateTime.FromOADate(day.Xvalues[0]).Date.ToString("yyyy-MM-dd"));

                            // All three boundaries sit on the calendar date of the day's first
                            // sample. For example, with day 07:00, evening 19:00 and night 23:00,
                            // the periods are 07:00-19:00, 19:00-23:00 and 23:00 to 07:00 next
                            // morning (periodAfterEnd). A night start of 00:00 is not after 07:00,
                            // so the unnumbered fix below moves periodEnd to the next midnight.
                            DateTime periodStart = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.WD_DayStart.TimeOfDay);
                            DateTime periodSplit = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.WD_EveningStart.TimeOfDay);
                            DateTime periodEnd = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.WD_NightStart.TimeOfDay);

                            if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Saturday)
                            {
                                periodStart = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sat_DayStart.TimeOfDay);
                                periodSplit = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sat_EveningStart.TimeOfDay);
                                periodEnd = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sat_NightStart.TimeOfDay);
                            }
                            else if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Sunday)
                            {
                                periodStart = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sun_DayStart.TimeOfDay);
                                periodSplit = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sun_EveningStart.TimeOfDay);
                                periodEnd = DateTime.FromOADate(day.Xvalues[0]).Date.Add(section.LimitsDetailed.Sun_NightStart.TimeOfDay);
                            }

                            // Fix if period end is earlier or equal to period start
                            if (periodEnd.TimeOfDay <= periodStart.TimeOfDay)
                            {
                                // Add a day => from earlier this morning to early next morning
                                periodEnd = periodEnd.AddDays(1);
                            }

                            // Add last point in timeline
                            DateTime periodAfterEnd = periodStart.AddDays(1);

                            // Each period gets a moving-window result with a window of 8 h for the
                            // day, 1 h for the evening and 30 min for the night. The full series m
                            // is passed, not just this day's slice. The results' Start, End and
                            // Value are drawn below and listed in the table.
                            NoiseCalculator.HighestAverage averageD = NoiseCalculator.GetHighestAverage(periodStart, periodSplit, new TimeSpan(8, 0, 0), m);
                            NoiseCalculator.HighestAverage averageE = NoiseCalculator.GetHighestAverage(periodSplit, periodEnd, new TimeSpan(1, 0, 0), m);
                            NoiseCalculator.HighestAverage averageN = NoiseCalculator.GetHighestAverage(periodEnd, periodAfterEnd, new TimeSpan(0, 30, 0), m);

                            // Main line
                            Bitmap bmp = lineChart.Create(device.Name, "LAeq, 1 min", day, periodStart, periodAfterEnd, ref fontIndex);

                            // Overlay Limits
                            MeasurementCollection limits = new MeasurementCollection(100000);

                            // Six points form a step line. Two points share each boundary
                            // timestamp, so the line jumps straight from one period's limit to the
                            // next: day limit from periodStart to periodSplit, evening limit to
                            // periodEnd, then night limit to periodAfterEnd.
                            if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Saturday)
                            {
                                limits.Add(periodStart.ToOADate(), section.LimitsDetailed.Sat_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.Sat_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.Sat_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.Sat_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.Sat_NightLimit);
                                limits.Add(periodAfterEnd.ToOADate(), section.LimitsDetailed.Sat_NightLimit);
                            }
                            else if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Sunday)
                            {
                                limits.Add(periodStart.ToOADate(), section.LimitsDetailed.Sun_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.Sun_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.Sun_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.Sun_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.Sun_NightLimit);
                                limits.Add(periodAfterEnd.ToOADate(), section.LimitsDetailed.Sun_NightLimit);
                            }
                            else
                            {
                                limits.Add(periodStart.ToOADate(), section.LimitsDetailed.WD_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.WD_DayLimit);
                                limits.Add(periodSplit.ToOADate(), section.LimitsDetailed.WD_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.WD_EveningLimit);
                                limits.Add(periodEnd.ToOADate(), section.LimitsDetailed.WD_NightLimit);
                                limits.Add(periodAfterEnd.ToOADate(), section.LimitsDetailed.WD_NightLimit);
                            }

                            limits.Truncate();
                            // Drawn in red at width 2 over the chart's own time axis, from
                            // periodStart to periodAfterEnd, so the limits line up with the
                            // samples.
                            bmp = lineChart.OverlayData("Limits", limits, periodStart, periodAfterEnd, Color.Red, 2, Color.Empty);

                            // Ends
                            MeasurementCollection ends1 = new MeasurementCollection(100000);
                            // Two points at the same time, with y from 0 to 140, draw a vertical
                            // black line marking the day/evening boundary. ends2 does the same at
                            // the evening/night boundary.
                            ends1.Add(periodSplit.ToOADate(), 0);
                            ends1.Add(periodSplit.ToOADate(), 140);
                            ends1.Truncate();
                            bmp = lineChart.OverlayData("EndDay", ends1, periodStart, periodAfterEnd, Color.Black, 2, Color.Empty);

                            MeasurementCollection ends2 = new MeasurementCollection(100000);
                            ends2.Add(periodEnd.ToOADate(), 0);
                            ends2.Add(periodEnd.ToOADate(), 140);
                            ends2.Truncate();
                            bmp = lineChart.OverlayData("EndEv", ends2, periodStart, periodAfterEnd, Color.Black, 2, Color.Empty);

                            // Averages
                            MeasurementCollection arD = new MeasurementCollection(100000);
                            // Four points trace an outline from the baseline: up at the window
                            // start, across at the average value, and down at the window end. The
                            // same shape is built for the evening and night results.
                            arD.Add(averageD.Start.ToOADate(), 0);
                            arD.Add(averageD.Start.ToOADate(), averageD.Value);
                            arD.Add(averageD.End.ToOADate(), averageD.Value);
                            arD.Add(averageD.End.ToOADate(), 0);
                            arD.Truncate();

                            MeasurementCollection arE = new MeasurementCollection(100000);
                            arE.Add(averageE.Start.ToOADate(), 0);
                            arE.Add(averageE.Start.ToOADate(), averageE.Value);
                            arE.Add(averageE.End.ToOADate(), averageE.Value);
                            arE.Add(averageE.End.ToOADate(), 0);
                            arE.Truncate();

                            MeasurementCollection arN = new MeasurementCollection(100000);
                            arN.Add(averageN.Start.ToOADate(), 0);
                            arN.Add(averageN.Start.ToOADate(), averageN.Value);
                            arN.Add(averageN.End.ToOADate(), averageN.Value);
                            arN.Add(averageN.End.ToOADate(), 0);
                            arN.Truncate();

                            // The three boxes go to UnderlayData with a blue edge and a fill whose
                            // alpha is 50 out of 255, so the fill is mostly transparent.
                            bmp = lineChart.UnderlayData("AvgD", arD, periodStart, periodAfterEnd, Color.Blue, 2, Color.FromArgb(50, 0, 0, 100));
                            bmp = lineChart.UnderlayData("AvgE", arE, periodStart, periodAfterEnd, Color.Blue, 2, Color.FromArgb(50, 0, 0, 100));
                            bmp = lineChart.UnderlayData("AvgN", arN, periodStart, periodAfterEnd, Color.Blue, 2, Color.FromArgb(50, 0, 0, 100));

                            Image img = Image.GetInstance(ImageBytes(bmp));
                            // Scaled to the same content box as the other charts, so a 800 x 400
                            // bitmap becomes about 523 x 262 points on A4.
                            img.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

                            // A one-column table with three rows. The chart comes first, then
                            // statisticsCell, which has no content and only draws a light top
                            // border, then emptyCell, which holds the averages table.
                            PdfPTable t = new PdfPTable(1);
                            PdfPCell chartCell = new PdfPCell(img) { Colspan = 1, BorderWidth = 0, PaddingTop = 10, PaddingBottom = 10 };
                            // Built first with the weekday period times and replaced below for
                            // Saturday or Sunday. These times only feed the Lden "Period Average"
                            // column; the peak windows were already computed above.
                            PdfPCell emptyCell = new PdfPCell(DeviceHighestAverageAndTotal(averageD, averageE, averageN, day,
                                section.LimitsDetailed.WD_DayStart.TimeOfDay, section.LimitsDetailed.WD_EveningStart.TimeOfDay, section.LimitsDetailed.WD_NightStart.TimeOfDay))
                            { Colspan = 1, BorderWidth = 0, PaddingTop = 10, PaddingBottom = 10, BorderWidthTop = 1, BorderColorTop = BaseColor.LightGray };

                            if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Saturday)
                            {
                                emptyCell = new PdfPCell(DeviceHighestAverageAndTotal(averageD, averageE, averageN, day,
                                section.LimitsDetailed.Sat_DayStart.TimeOfDay, section.LimitsDetailed.Sat_EveningStart.TimeOfDay, section.LimitsDetailed.Sat_NightStart.TimeOfDay))
                                { Colspan = 1, BorderWidth = 0, PaddingTop = 10, PaddingBottom = 10, BorderWidthTop = 1, BorderColorTop = BaseColor.LightGray };
                            }
                            else if (startOfDaysPeriod.DayOfWeek == DayOfWeek.Sunday)
                            {
                                emptyCell = new PdfPCell(DeviceHighestAverageAndTotal(averageD, averageE, averageN, day,
                                section.LimitsDetailed.Sun_DayStart.TimeOfDay, section.LimitsDetailed.Sun_EveningStart.TimeOfDay, section.LimitsDetailed.Sun_NightStart.TimeOfDay))
                                { Colspan = 1, BorderWidth = 0, PaddingTop = 10, PaddingBottom = 10, BorderWidthTop = 1, BorderColorTop = BaseColor.LightGray };
                            }

                            PdfPCell statisticsCell = new PdfPCell() { BorderWidth = 0, BorderWidthTop = 1, BorderColorTop = BaseColor.LightGray };

                            t.AddCell(chartCell);
                            t.AddCell(statisticsCell);
                            t.AddCell(emptyCell);

                            // Cell
                            AddSection(doc, "Daily noise: " + device.Name + ", " + periodStart.ToLongDateString(), t);
                            // The bitmap is disposed right after the day's section is added to the
                            // document. One bitmap per day is made, so each is released before the
                            // next.
                            bmp.Dispose();
                        }

                        // This runs for every entry, empty days included, so the weekday stays
                        // matched to the entry's position in days.
                        startOfDaysPeriod = startOfDaysPeriod.AddDays(1);
                    }
                }
            }
        }

        /// <summary>
        /// For each device with 1-minute data, charts the day, evening and night averages and the
        /// combined Lden over the whole loaded series. It uses the weekday period times and the
        /// section's evening and night penalties. Devices whose result is not set get no section.
        /// </summary>
        private void AddLdenSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.Lden))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.Lden);

            foreach (var device in report.Devices)
            {
                MeasurementCollection m = MeasurementsLoader.GetMeasurements(measurements, device, Measurement.leq1min);
                if (m != null)
                {
                    var values = new Dictionary<string, double>();

                    // Only the weekday start times are used here. Saturday and Sunday settings do
                    // not affect the Lden section.
                    var ldenResult = Lden.CalculateLden(m, section.LimitsDetailed.WD_DayStart.TimeOfDay,
                        section.LimitsDetailed.WD_EveningStart.TimeOfDay, section.LimitsDetailed.WD_NightStart.TimeOfDay,
                        section.LimitsDetailed.EveningPenalty,
                        section.LimitsDetailed.NightPenalty);

                    if (ldenResult.IsSet)
                    {
                        // The labels become both the dictionary keys and the chart's column
                        // captions. Each label differs by its wording, so Add never meets a
                        // duplicate key. The night label runs from the night start round to the
                        // next day start.
                        values.Add(string.Format("Device average day\r\nfrom {0}-{1}",
                            section.LimitsDetailed.WD_DayStart.ToString(@"HH:mm:ss"),
                            section.LimitsDetailed.WD_EveningStart.ToString(@"HH:mm:ss")),
                            ldenResult.Day);

                        values.Add(string.Format("Device average evening\r\nfrom {0}-{1}",
                            section.LimitsDetailed.WD_EveningStart.ToString(@"HH:mm:ss"),
                            section.LimitsDetailed.WD_NightStart.ToString(@"HH:mm:ss")),
                            ldenResult.Evening);
                        values.Add(string.Format("Device average night\r\nfrom {0}-{1}",
                            section.LimitsDetailed.WD_NightStart.ToString(@"HH:mm:ss"),
                            section.LimitsDetailed.WD_DayStart.ToString(@"HH:mm:ss")),
                            ldenResult.Night);
                        values.Add("Device average, Lden \r\n(Day, evening, night sound level)", ldenResult.Lden);

                        // An 800 x 425 column chart with no title, one column per entry of values,
                        // in insertion order.
                        System.Drawing.Image deviceChart = ColumnChart.CreateDeviceColumnChart(new Size(800, 425),
                            "",
                            "dB(A) SPL",
                            "Averages", values,
                            ChartBackImage);
                        Bitmap deviceBitmap = new Bitmap(deviceChart);
                        deviceChart.Dispose();

                        Image deviceImg = Image.GetInstance(ImageBytes(deviceBitmap));
                        deviceImg.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

                        // The heading range is the date of the series' first and last sample,
                        // taken by position in m, not the report's start and end.
                        AddSection(doc, device.Name + ": Average from " + DateTime.FromOADate(m.Xvalues[0]).ToString("yyyy-MM-dd") + 
                            " to " + DateTime.FromOADate(m.Xvalues[m.Count - 1]).ToString("yyyy-MM-dd"), deviceImg);

                        // The wrapping Bitmap is disposed once its section has been added.
                        deviceBitmap.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// For each device with hourly (leq60min) data, builds an eight-column chart starting at
        /// the section's working-day start hour, coloured against the green, yellow and red limits,
        /// and draws a black "Dose" line over it. Devices with a null or empty series are skipped.
        /// </summary>
        private void AddDosimeterSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.Dosimeter))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.Dosimeter);

            foreach (var device in report.Devices)
            {
                MeasurementCollection m = MeasurementsLoader.GetMeasurements(measurements, device, Measurement.leq60min);
                if (m == null || m.Count == 0)
                    continue;

                // Generate chart
                var values = new Dictionary<string, double>();

                double[] avg = new double[24];
                double[] peak = new double[24];
                double[] mockup = new double[24];

                for (uint index = 0; index < 23; index++)
                {
                    avg[index] = 0;
                    peak[index] = m.Xvalues.Where((t, i) => DateTime.FromOADate(m.Xvalues[i]).Hour == index).DefaultIfEmpty(0).Average();
                }

                avg[7] = 33;
                avg[8] = 90;
                avg[9] = 60;
                avg[10] = 85;
                avg[11] = 45;
                avg[12] = 53;
                avg[13] = 92;
                avg[14] = 95;

                mockup[7] = 33;
                mockup[8] = 87;
                mockup[9] = 87 - 1.8;
                mockup[10] = 87 - 1.8;
                mockup[11] = 87 - 2.8;
                mockup[12] = 87 - 3.8;
                mockup[13] = 87 - 0.8;
                mockup[14] = 87 + 1.8;

                // Only the hour part of the working-day start is used; its minutes are dropped.
                uint hoursStartDay = (uint)section.DosimeterDetailed.WorkingHours_DayStart.TimeOfDay.Hours;
                // One column per hour, labelled with the bare hour number. For example, a start of
                // 07:30 gives keys "7" through "14" with values avg[7] to avg[14].
                for (uint index = hoursStartDay; index < (hoursStartDay + 8) && index < avg.Length; index++)
                {
                    values.Add(string.Format("{0}", index), avg[index]);
                }

                // The three limits are converted to double for ColumnChart, which receives them
                // after the background image.
                System.Drawing.Image dosimeterChart = ColumnChart.CreateDeviceColumnChart(new Size(800, 425),
                    "",
                    "dB(A) SPL",
                    "Dosimeter", values,
                    ChartBackImage, (double)section.DosimeterDetailed.Green_Limit, (double)section.DosimeterDetailed.Yellow_Limit, (double)section.DosimeterDetailed.Red_Limit);
                Bitmap bitmap = new Bitmap(dosimeterChart);
                dosimeterChart.Dispose();

                // Create overlay
                MeasurementCollection max = new MeasurementCollection(100000);
                int hour = (int)hoursStartDay;
                // The line is anchored to the date of the first hourly sample, so its time axis
                // starts at that date plus the start hour.
                DateTime day = DateTime.FromOADate(m.Xvalues[0]).Date;
                DateTime startTimeChart = day.AddHours(hour);
                for (int index = 0; index < 8; index++)
                {
                    var addHour = hour + index;
                    if (addHour < 0 || addHour > 23)
                    {
                        continue;
                    }

                    // Each point is placed at the end of its hour. With a start of 7, the points
                    // run from 08:00 to 15:00 and take mockup[7] to mockup[14]. Hours outside 0-23
                    // are skipped, not wrapped.
                    var timestamp = startTimeChart.AddHours(index + 1);
                    max.Add(timestamp.ToOADate(), mockup[addHour]);
                }

                max.Truncate();

                DateTime chartStart = startTimeChart;
                DateTime chartEnd = startTimeChart.AddHours(8);
                LineChart newgraph = new LineChart(800, 425, 0, 0);
                // Draws on the existing column-chart bitmap over the eight-hour window from the
                // start hour. The returned bitmap replaces the variable and is the one wrapped and
                // disposed below.
                bitmap = newgraph.OverlayData(bitmap, "Dose", max, chartStart, chartEnd, Color.Black, 2, Color.Empty);

                Image img = Image.GetInstance(ImageBytes(bitmap));
                img.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

                AddSection(doc, device.Name + ": Dosimeter Data from " + DateTime.FromOADate(m.Xvalues[0]).ToString("yyyy-MM-dd") + " to " + DateTime.FromOADate(m.Xvalues[m.Count - 1]).ToString("yyyy-MM-dd"), img);

                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Adds one hourly column chart covering all report devices between the report's start and
        /// end. It always uses leq60min, whatever measurement types the section lists.
        /// </summary>
        private void AddHourColumnsSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.HourColumns))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.HourColumns);
            var columnChart = new ColumnChart(800, 400);

            Bitmap bitmap = columnChart.Create(report.Devices, measurements, Measurement.leq60min, report.StartTime, report.EndTime);

            Image img = Image.GetInstance(ImageBytes(bitmap));
            img.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

            AddSection(doc, "Hours", img);
            bitmap.Dispose();
        }

        /// <summary>
        /// Adds a column chart of per-day averages for every device. It is only drawn when the
        /// report covers more than one calendar date.
        /// </summary>
        private void AddDayColumnsSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.DayColumns))
                return;

            // Not for granularities less than 24 hours
            if ((report.EndTime.Date - report.StartTime.Date) <= new TimeSpan(23, 59, 59))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.DayColumns);

            // calculate correct for days        
            var correctedMeasurements = ReportingHelpers.GetDaysAverage(measurements, section.Measurements.First());

            var columnChart = new ColumnChart(800, 400);

            // The range passed is trimmed to midnight on both ends, matching the whole-day values.
            Bitmap bitmap = columnChart.Create(report.Devices, correctedMeasurements, Measurement.leq24h, report.StartTime.Date, report.EndTime.Date, true);

            Image img = Image.GetInstance(ImageBytes(bitmap));
            img.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

            AddSection(doc, "Days", img);
            bitmap.Dispose();
        }

        /// <summary>
        /// Adds one line chart of the section's first measurement type for all devices over the
        /// report period. The report's lower and upper limits are passed to the chart.
        /// </summary>
        private void AddLineChartSection(Document doc, PeriodicReport report, List<DeviceMeasurements> measurements)
        {
            if (!report.Sections.Exists(x => x.Type == SectionType.LineChart))
                return;

            var section = report.Sections.First(x => x.Type == SectionType.LineChart);
            var lineChart = new LineChart(800, 400, report.LowerLimit, report.UpperLimit);

            Bitmap bitmap = lineChart.Create(report.Devices, measurements, section.Measurements.First(), report.StartTime, report.EndTime);

            Image img = Image.GetInstance(ImageBytes(bitmap));
            img.ScaleToFit(GetContentRect(doc).Width, GetContentRect(doc).Height);

            AddSection(doc, "Chart [" + section.Measurements.First().TypeDescription() + "]", img);
            bitmap.Dispose();
        }

        /// <summary>
        /// A chart bitmap as PNG bytes, the form iText reads images in.
        /// </summary>
        internal static byte[] ImageBytes(System.Drawing.Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private Rectangle GetContentRect(Document doc)
        {
            // Only width and height matter, since callers use it solely for ScaleToFit. On A4 with
            // default margins and the extra 80 points at the top, it is 523 x 690 points.
            Rectangle content = new Rectangle(doc.PageSize.Width - doc.RightMargin - doc.LeftMargin, doc.PageSize.Height - doc.TopMargin - doc.BottomMargin);
            return content;
        }

        /// <summary>
        /// Wraps a chart in a full-width, one-column table: a 16-point title row with a black top
        /// rule and a grey bottom rule, then the image row.
        /// </summary>
        private void AddSection(Document doc, string subtitle, Image image)
        {
            PdfPTable t = new PdfPTable(1);

            LineSeparator lineBold = new LineSeparator(2f, 100f, BaseColor.Black, Element.ALIGN_LEFT, 0);
            LineSeparator lineLight = new LineSeparator(2f, 100f, BaseColor.Gray, Element.ALIGN_LEFT, 0);

            t.WidthPercentage = 100;
            PdfPCell cell1 = new PdfPCell(new Paragraph(new Chunk(subtitle, new Font(_titleFont, 16))))
            {
                BorderWidth = 0,
                BorderWidthTop = 2,
                BorderWidthBottom = 2,
                BorderColorBottom = BaseColor.Gray,
                PaddingTop = 15,
                PaddingBottom = 15
            };

            PdfPCell cell2 = new PdfPCell(image)
            {
                PaddingTop = 5,
                PaddingBottom = 12,
                BorderWidth = 0
            };

            t.AddCell(cell1);
            t.AddCell(cell2);

            // KeepTogether moves the whole table to the next page when it does not fit, so a title
            // never ends up separated from its chart. SplitRows false also keeps the image row
            // from being cut.
            t.KeepTogether = true;
            t.SplitRows = false;
            doc.Add(t);
        }

        /// <summary>
        /// Same layout as the image overload, but the second row holds a nested table. Used for the
        /// daily charts, whose content is a chart plus an averages table.
        /// </summary>
        private void AddSection(Document doc, string subtitle, PdfPTable content)
        {
            PdfPTable t = new PdfPTable(1);

            LineSeparator lineBold = new LineSeparator(2f, 100f, BaseColor.Black, Element.ALIGN_LEFT, 0);
            LineSeparator lineLight = new LineSeparator(2f, 100f, BaseColor.Gray, Element.ALIGN_LEFT, 0);

            t.WidthPercentage = 100;
            PdfPCell cell1 = new PdfPCell(new Paragraph(new Chunk(subtitle, new Font(_titleFont, 16))))
            {
                BorderWidth = 0,
                BorderWidthTop = 2,
                BorderWidthBottom = 2,
                BorderColorBottom = BaseColor.Gray,
                PaddingTop = 15,
                PaddingBottom = 15
            };

            PdfPCell cell2 = new PdfPCell(content)
            {
                PaddingTop = 5,
                PaddingBottom = 12,
                BorderWidth = 0
            };

            t.AddCell(cell1);
            t.AddCell(cell2);

            t.KeepTogether = true;
            t.SplitRows = false;
            doc.Add(t);
        }

        private void CreateFonts()
        {
            // The path is built from the system Fonts folder, so arial.ttf must be present there
            // or CreateFont throws during construction.
            string windir = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            // The font uses the Windows-1252 code page and is not embedded, which limits which
            // characters any report text can show.
            _titleFont = BaseFont.CreateFont(windir + @"\arial.ttf", BaseFont.CP1252, false);
        }

        /// <summary>
        /// Builds the three-column table handed to the page events. The first row has the document
        /// title in one column and the start date right-aligned across two. The next rows pair a
        /// label with a two-column value: the report's own Title and the full start-to-end period.
        /// </summary>
        private PdfPTable CreateReportHeader(string docTitle, PeriodicReport report)
        {
            int padding = 8;

            // Col 1
            PdfPCell titleCell = new PdfPCell(new Phrase(docTitle, new Font(_titleFont, 18)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 2,
                PaddingTop = 15,
                Colspan = 1,
                PaddingBottom = padding + 3,
                VerticalAlignment = Element.ALIGN_BOTTOM
            };

            // Col 2 & 3
            PdfPCell dateCell = new PdfPCell(new Phrase("Date: " + report.StartTime.ToString("yyyy-MM-dd"), new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 2,
                HorizontalAlignment = Element.ALIGN_RIGHT,
                Colspan = 2,
                PaddingBottom = padding + 3,
                VerticalAlignment = Element.ALIGN_BOTTOM
            };

            // Row 2
            PdfPCell titleCell2 = new PdfPCell(new Phrase("Name: ", new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 1,
                BorderWidthRight = 1,
                Colspan = 1,
                PaddingBottom = padding
            };

            PdfPCell titleCell2Data = new PdfPCell(new Phrase(report.Title, new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 1,
                Colspan = 2,
                PaddingBottom = padding
            };

            // Row 3
            PdfPCell dataCellLabel = new PdfPCell(new Phrase("Report period: ", new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 1,
                BorderWidthRight = 1,
                Colspan = 1,
                PaddingBottom = padding
            };

            // Shows the start and end to the second, while the top-right date cell shows only the
            // start date.
            PdfPCell dataCell = new PdfPCell(new Phrase(report.StartTime.ToString("yyyy-MM-dd HH:mm:ss") + " to " + report.EndTime.ToString("yyyy-MM-dd HH:mm:ss"), new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 1,
                Colspan = 2,
                PaddingBottom = padding
            };

            // Row 4
            PdfPCell dataCellLabel2 = new PdfPCell(new Phrase("Noise limits: ", new Font(_titleFont, 14)))
            {
                BorderWidth = 0,
                BorderWidthBottom = 1,
                BorderWidthRight = 1,
                Colspan = 1,
                PaddingBottom = padding
            };

            // Six cells fill exactly three rows, because each row totals three columns: 1+2, 1+2
            // and 1+2.
            PdfPTable t = new PdfPTable(3);
            t.WidthPercentage = 100;
            t.AddCell(titleCell);
            t.AddCell(dateCell);          
            t.AddCell(titleCell2);
            t.AddCell(titleCell2Data);
            t.AddCell(dataCellLabel);
            t.AddCell(dataCell);

            return t;
        }

        /// <summary>
        /// Collects each device's highest and lowest sample, with its time, and the count of
        /// samples above upper, all within the report period. It then formats the overall lowest
        /// and highest and a per-device critical count list into a bordered three-column table.
        /// Devices without data in the period are left out entirely.
        /// </summary>
        public PdfPTable MinMaxCriticalLevels(PeriodicReport report, List<DeviceMeasurements> measurements, Measurement mtype, float upper)
        {
            List<DeviceMinMaxCritical> minMaxCritical = new List<DeviceMinMaxCritical>();

            foreach (var device in report.Devices)
            {
                DeviceMinMaxCritical min = new DeviceMinMaxCritical();
                min.Name = device.Name;
                MeasurementCollection m = MeasurementsLoader.GetMeasurements(measurements, device, mtype, report.StartTime, report.EndTime);
                if (m != null && m.Count > 0)
                {
                    // IndexOf finds the first position holding the maximum, so when the peak value
                    // repeats, the earliest occurrence in the series supplies the reported date.
                    int index = m.Yvalues.ToList().IndexOf(m.Yvalues.Max());
                    if (index >= 0)
                    {
                        min.Max = m.Yvalues[index];
                        min.MaxDate = DateTime.FromOADate(m.Xvalues[index]);
                    }
                    index = m.Yvalues.ToList().IndexOf(m.Yvalues.Min());
                    if (index >= 0)
                    {
                        min.Min = m.Yvalues[index];
                        min.MinDate = DateTime.FromOADate(m.Xvalues[index]);
                    }
                    // Strictly greater than upper. For example, values 40, 72 and 80 with upper 75
                    // give a count of 1, and a value equal to 75 would not count.
                    min.CriticalCount = m.Yvalues.Count(x => x > upper);
                    minMaxCritical.Add(min);
                }
            }

            // These texts stay when no device had data, so the table is always complete.
            string lowest = "None found...";
            string highest = "None found...";
            string criticalHit = "None found...";
            string criticalInfo = "";

            if (minMaxCritical.Count > 0)
            {
                // The overall minimum and maximum are recomputed inside each predicate. On a tie,
                // First picks the device that comes earliest in report.Devices.
                var elementMinOver = minMaxCritical.First(y => y.Min == minMaxCritical.Min(x => x.Min));
                var elementMaxOver = minMaxCritical.First(y => y.Max == minMaxCritical.Max(x => x.Max));

                lowest = string.Format("Device {0} at {1}, {2:0.0}"
                    , elementMinOver.Name
                    , elementMinOver.MinDate.ToString("yyyy-MM-dd")
                    , elementMinOver.Min);

                highest = string.Format("Device {0} at {1}, {2:0.0}"
                    , elementMaxOver.Name
                    , elementMaxOver.MaxDate.ToString("yyyy-MM-dd")
                    , elementMaxOver.Max);

                // Every device with data gets a line here, including those with a count of zero.
                criticalHit = "";
                foreach (var minmax in minMaxCritical)
                {
                    criticalHit += string.Format("{0} times at device {1}\r\n"
                                    , minmax.CriticalCount
                                    , minmax.Name);
                }

                criticalInfo = "\r\n'Critical noise level' indicates that noise levels set for the red indicator for this report has been exceeded";
            }

            // Font & phrases
            Font fontLabel = new Font(_titleFont, 14);
            Font fontInfo = new Font(_titleFont, 12);
            // Each label takes one column and its value spans the other two. The cell borders are
            // set so only the inner grid lines show.
            PdfPTable t = new PdfPTable(3);
            t.WidthPercentage = 100;

            // Highest/Lowest
            t.AddCell(new PdfPCell(new Phrase("Lowest noise level: ", fontLabel)) { BorderWidthLeft = 0, BorderWidthTop = 0, PaddingBottom = 8, PaddingTop = 12 });
            t.AddCell(new PdfPCell(new Phrase(lowest, fontLabel)) { BorderWidthTop = 0, BorderWidthRight = 0, Colspan = 2, PaddingBottom = 8, PaddingTop = 12 });
            t.AddCell(new PdfPCell(new Phrase("Highest noise level: ", fontLabel)) { BorderWidthLeft = 0, PaddingBottom = 8, PaddingTop = 8 });
            t.AddCell(new PdfPCell(new Phrase(highest, fontLabel)) { BorderWidthRight = 0, Colspan = 2, PaddingTop = 8 });

            // Critical
            t.AddCell(new PdfPCell(new Phrase("Critical noise levels: ", fontLabel)) { BorderWidthLeft = 0, BorderWidthBottom = 0, PaddingBottom = 8, PaddingTop = 8 });
            t.AddCell(new PdfPCell(new Phrase(criticalHit, fontLabel)) { BorderWidthRight = 0, BorderWidthBottom = 0, Colspan = 2, PaddingTop = 8 });
            t.AddCell(new PdfPCell(new Phrase("", fontLabel)) { BorderWidthLeft = 0, BorderWidthBottom = 0, BorderWidthTop = 0, PaddingBottom = 8, PaddingTop = 0 });
            t.AddCell(new PdfPCell(new Phrase(criticalInfo, fontInfo)) { BorderWidthRight = 0, BorderWidthBottom = 0, BorderWidthTop = 0, Colspan = 2, PaddingTop = 0 });

            return t;
        }

        /// <summary>
        /// Per-device holder for the extremes, their sample times and the count above the limit. It
        /// is filled only for devices with data in the period.
        /// </summary>
        private class DeviceMinMaxCritical
        {
            public double Max { get; set; }
            public DateTime MaxDate { get; set; }
            public double Min { get; set; }
            public DateTime MinDate { get; set; }
            public int CriticalCount { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Builds one device's block as a two-column table. A header spans both columns, the pie
        /// chart fills the left column across two rows, and on the right come the line chart above
        /// and the statistics table below. The table is kept on one page.
        /// </summary>
        public PdfPTable DeviceAverage(KnownLibraryDevice device, MeasurementCollection m, MeasurementCollection lcPeak, DateTime start, DateTime end, float lower, float upper, ref int colorIndex)
        {
            string deviceName = device.Name;

            // Name Header
            PdfPCell header = new PdfPCell(new Phrase(deviceName, new Font(_titleFont, 14)))
            {
                Colspan = 2,
                BorderWidth = 0,
                PaddingTop = 10,
                PaddingBottom = 10,
                BorderWidthTop = 1,
                BorderColorTop = BaseColor.LightGray
            };

            // LAeq PieChart
            PieChart pie = new PieChart(400, 400, lower, upper);
            // The pie is generated from m and the sample count expected between start and end,
            // with the lower and upper limits from the constructor.
            System.Drawing.Image pieChart = pie.Generate("", m, ReportingHelpers.ExpectedMeasurementsCount(start, end, m));
            Bitmap pieB = new Bitmap(pieChart);
            pieChart.Dispose();

            // The bool argument scales the image to the cell width. Rowspan 2 lets the pie sit
            // beside both the line chart and the statistics.
            PdfPCell cell1 = new PdfPCell(Image.GetInstance(ImageBytes(pieB)), true)
            {
                Rowspan = 2,
                BorderWidth = 0
            };

            // LAeq LineChart
            LineChart lc = new LineChart(400, 200, lower, upper);
            // Advances the shared colorIndex, so the next device's line chart gets the value this
            // call leaves.
            Bitmap lcB = lc.Create(deviceName, "dB(SPL)", m, start, end, ref colorIndex);
            PdfPCell cell2 = new PdfPCell(Image.GetInstance(ImageBytes(lcB)), true) { BorderWidth = 0 };
            lcB.Dispose();
            pieB.Dispose();

            // Statistics table        
            StatisticsTable st = new StatisticsTable();
            // The table receives both the chosen series and the LCpeak series for the same period.
            // ExtendLastRow false stops its last row from stretching to fill the cell.
            PdfPTable ptable = st.Create(deviceName, m, lcPeak, start, end);
            ptable.WidthPercentage = 100;
            ptable.ExtendLastRow = false;

            // Bottom alignment puts the statistics table at the foot of the right column, level
            // with the bottom of the pie.
            PdfPCell cell3 = new PdfPCell() { BorderWidth = 0, VerticalAlignment = Element.ALIGN_BOTTOM };
            cell3.AddElement(ptable);

            // Pie & Line & Static Levels Table
            PdfPTable t = new PdfPTable(2);
            t.AddCell(header);
            t.AddCell(cell1);
            t.AddCell(cell2);
            t.AddCell(cell3);

            t.WidthPercentage = 100;

            t.SpacingBefore = 15f;
            t.KeepTogether = true;
            t.SplitRows = false;

            return t;
        }

        /// <summary>
        /// Builds a half-width four-column table of day, evening and night rows: the
        /// highest-average window's times, its value, and the period average from
        /// Lden.CalculateLden on m. The daily charts leave both penalties at zero, so those period
        /// averages carry no penalty.
        /// </summary>
        public PdfPTable DeviceHighestAverageAndTotal(NoiseCalculator.HighestAverage day, NoiseCalculator.HighestAverage evening, NoiseCalculator.HighestAverage night,
            MeasurementCollection m, TimeSpan dayStart, TimeSpan eveningStart, TimeSpan nightStart, bool showLden = false, float penaltyEvening = 0, float penaltyNight = 0)
        {
            // Font & phrases
            Font fontLabel = new Font(_titleFont, 14);
            Font fontInfo = new Font(_titleFont, 12);

            // The period times passed in decide which samples count as day, evening or night. The
            // Saturday and Sunday callers pass their own times here.
            Lden.LdenResult ldenResult = Lden.CalculateLden(m, dayStart, eveningStart, nightStart, penaltyEvening, penaltyNight);

            // Header
            PdfPCell averages = new PdfPCell(new Phrase("Averages", fontLabel))
            {
                Colspan = 4,
                BorderWidth = 1f,
                PaddingTop = 10,
                PaddingBottom = 10,
                HorizontalAlignment = Element.ALIGN_CENTER,
                BackgroundColor = BaseColor.LightGray
            };

            // Col1
            PdfPCell p1 = new PdfPCell(new Phrase("Period", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p2 = new PdfPCell(new Phrase("Peak Time", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p3 = new PdfPCell(new Phrase("Peak Average", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p4 = new PdfPCell(new Phrase("Period Average", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p1_1 = new PdfPCell(new Phrase("Day:", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p1_2 = new PdfPCell(new Phrase("Evening:", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p1_3 = new PdfPCell(new Phrase("Night:", fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            // Only hours and minutes are shown, so a night window running past midnight appears
            // as, for example, "23:30 - 00:00" with no date.
            PdfPCell p2_1 = new PdfPCell(new Phrase(day.Start.ToString("HH:mm") + " - " + day.End.ToString("HH:mm"), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p2_2 = new PdfPCell(new Phrase(evening.Start.ToString("HH:mm") + " - " + evening.End.ToString("HH:mm"), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p2_3 = new PdfPCell(new Phrase(night.Start.ToString("HH:mm") + " - " + night.End.ToString("HH:mm"), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p3_1 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", day.Value), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p3_2 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", evening.Value), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p3_3 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", night.Value), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p4_1 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", ldenResult.Day), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p4_2 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", ldenResult.Evening), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            PdfPCell p4_3 = new PdfPCell(new Phrase(string.Format("{0:0.0} dB", ldenResult.Night), fontInfo))
            {
                Colspan = 1,
                PaddingTop = 10,
                PaddingBottom = 10,
                PaddingLeft = 10
            };

            // Sum it all up
            PdfPTable t = new PdfPTable(4);
            // The header spans all four columns. After it, cells fill left to right, four per row:
            // column titles, then Day, Evening and Night, each with window, peak value and period
            // average.
            t.AddCell(averages);
            t.AddCell(p1);
            t.AddCell(p2);
            t.AddCell(p3);
            t.AddCell(p4);
            t.AddCell(p1_1);
            t.AddCell(p2_1);
            t.AddCell(p3_1);
            t.AddCell(p4_1);
            t.AddCell(p1_2);
            t.AddCell(p2_2);
            t.AddCell(p3_2);
            t.AddCell(p4_2);
            t.AddCell(p1_3);
            t.AddCell(p2_3);
            t.AddCell(p3_3);
            t.AddCell(p4_3);

            // The table takes half the width of the cell it is placed in, not of the whole page.
            t.WidthPercentage = 50;

            t.SpacingBefore = 15f;
            t.KeepTogether = true;
            t.SplitRows = false;

            return t;
        }
    }
}

/*
 * Reads sound level logs whose first line is a header naming the columns and whose rows begin with
 * date, time and milliseconds fields, separated by semicolons or commas. The separators and date
 * format are guessed from the first data rows. AvailableMeasurements then maps header names to
 * Measurement values and column positions, and every loader uses that map to pick fields from a
 * split row. The chart loaders read one day's file, keep rows inside a time-of-day window and fill
 * DataPoint or MeasurementCollection series; the multi-day loader runs one task per date and
 * publishes the result through Library under a request id. Import runs on its own thread: logs
 * sampled every 10 seconds or slower are copied, finer ones are reduced to per-minute rows (with
 * the last minute of each day carried into the next file) and written through DataFileCommon and
 * MeasurementDatabase.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ElreTec;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Interfaces;
using ElreTec.Shared;
using System.Globalization;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.DebugTools;

namespace ElreTec.Controller
{
    // for file type:
    // Date;Time;Milliseconds;LAF;LAeq;LCpeak;LCF;LCeq;LAS;LCS

    class DataFileCsv : ILogFile
    {
        
        /// <summary>
        /// Holds the list and decimal separator pair guessed for a file; the constructor seeds both
        /// from Helpers.GetCulture(), and GetSeparators overwrites both in either of its branches.
        /// </summary>
        public class Separators
        {
            public string DecimalSeparator;
            public string ListSeparator;
            public Separators()
            {
                DecimalSeparator = Helpers.GetCulture().NumberFormat.NumberDecimalSeparator;
                ListSeparator = Helpers.GetCulture().TextInfo.ListSeparator;
            }
        }

        /// <summary>
        /// Set by LoadFromHighResFile2 from each row whose SoundMeterName column is non-empty, so it
        /// ends up holding the last such value in the file. ImportHighResCsv then passes it to
        /// AddMeasurementsToSlowDatabase, which parses it as name_id; being an instance field, it
        /// is shared by every import run on this object.
        /// </summary>
        private string soundMeterName;

        /// <summary>
        /// Walks the candidate cultures in order, building on a clone of the first. A culture whose
        /// short date pattern parses the date has its whole DateTimeFormat assigned to the result.
        /// A culture whose long time pattern parses the time then overrides only the time pattern
        /// and time separator, so a later date match can replace an earlier one. It returns as soon
        /// as both have matched and otherwise falls back to the application culture; an empty list
        /// makes First() throw, which the caller catches.
        /// </summary>
        private CultureInfo GetCultureFromDate(List<CultureInfo> available, string date, string time)
        {
            CultureInfo chosen = (CultureInfo)available.First().Clone();
            bool dateFound = false;
            bool timeFound = false;
            foreach(CultureInfo ci in available)
            {
                if (DateTime.TryParseExact(date, ci.DateTimeFormat.ShortDatePattern, ci, DateTimeStyles.None, out _))
                {
                    chosen.DateTimeFormat = ci.DateTimeFormat;
                    dateFound = true;
                }
                if(DateTime.TryParseExact(time, ci.DateTimeFormat.LongTimePattern, ci, DateTimeStyles.None, out _))
                {
                    chosen.DateTimeFormat.LongTimePattern = ci.DateTimeFormat.LongTimePattern;
                    chosen.DateTimeFormat.TimeSeparator = ci.DateTimeFormat.TimeSeparator;
                    timeFound = true;
                }
                // Both flags stay set once found, so the search ends at the first culture that
                // completes the pair; e.g. if only culture 3 parses the date and only culture 5
                // the time, the result has culture 3's date format with culture 5's time pattern.
                if(dateFound & timeFound) { return chosen; }
            }
            return Helpers.GetCulture();
        }

        private CultureInfo GetCultureInfoFromFile(string path)
        {
            string[] startOflines = ReadLinesFromFile(path, 1, 5);
            return GetCultureInfoFromString(startOflines);
        }

        private CultureInfo GetCultureInfoFromString(string[] filedata)
        {
            // This is the fallback returned when detection throws, for instance on a file with
            // fewer rows than sampled or when no compatible culture exists.
            CultureInfo culture = Helpers.GetCulture();
            try
            {
                // The separator guess counts characters over all sample lines joined together, so
                // several rows give a steadier majority than one.
                Separators sep = GetSeparators(String.Join("", filedata));
                var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();
                // Only specific cultures whose list separator and decimal separator both equal the
                // guess remain candidates; the date and time fields then choose among them.
                var compatibles = cultures.Where((x) => { return x.TextInfo.ListSeparator == sep.ListSeparator && x.NumberFormat.NumberDecimalSeparator == sep.DecimalSeparator; }).ToList();
                // The first sample row is split on the first character of the guessed list
                // separator, and its first two fields are taken as date and time, as in every data
                // row of these logs.
                string[] lines = filedata[0].Split(sep.ListSeparator[0]);
                culture = GetCultureFromDate(compatibles, lines[0], lines[1]);
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
            }
            return culture;
        }

        /// <summary>
        /// Decides the separators by counting characters. Any semicolon makes the semicolon the
        /// list separator, and the decimal mark is whichever of comma or dot occurs more often,
        /// with ties going to dot. With no semicolon at all, the text is taken as comma-separated
        /// with dot decimals. Example: the text 12,5;13,1 has one semicolon, two commas and no
        /// dots, which gives list ';' and decimal ','.
        /// </summary>
        private Separators GetSeparators(string text)
        {
            var seps = new Separators();
            int countesc = text.Count((x) => { return x == ';'; });
            int countcom = text.Count((x) => { return x == ','; });
            int countdot = text.Count((x) => { return x == '.'; });
            if (countesc > 0)
            {
                seps.ListSeparator = ";";
                if (countcom > countdot)
                {
                    seps.DecimalSeparator = ",";
                }
                else
                {
                    seps.DecimalSeparator = ".";
                }
            }
            else
            {
                seps.DecimalSeparator = ".";
                seps.ListSeparator = ",";
            }
            return seps;
        }

        private string[] ReadLinesFromFile(string path, int from, int to)
        {
            List<string> lines = new List<string>();
            try
            {
                StreamReader sr = new StreamReader(File.Open(path, FileMode.Open), System.Text.Encoding.Default);
                for (int count = 0; count < from; count++)
                {
                    sr.ReadLine();
                }
                for (int count = from; count < to; count++)
                {
                    lines.Add(sr.ReadLine());
                }
                sr.Close();
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
            }
            return lines.ToArray();
        }

        public DateTime FirstDateInFile(string path)
        {
            CultureInfo culture = GetCultureInfoFromFile(path);
            string separator = culture.TextInfo.ListSeparator;
            DateTime fileDate = DateTime.MinValue;
            StreamReader sr = new StreamReader(File.Open(path, FileMode.Open), System.Text.Encoding.Default);
            string line = sr.ReadLine();
            try
            {
                // Up to three rows are tried, so rows with three or fewer fields are passed over
                // before giving up.
                for(int i=0; i< 3; i++)
                {
                    line = sr.ReadLine();
                    var lines = line.Split(separator[0]);
                    if (lines.Length > 3)
                    {
                        fileDate = DateTime.Parse(lines[0] + " " + lines[1], culture);
                        fileDate = fileDate.AddMilliseconds(Convert.ToInt32(lines[2]));
                        break;
                    }
                }

            }
            catch { fileDate = DateTime.MinValue; }
            sr.Close();
            return fileDate;
        }

        /// <summary>
        /// A log is accepted when its first line begins with Date, matching the header layout noted
        /// above the class. An empty file gives a null first line and a NullReferenceException,
        /// which this method does not catch; LoadMeasurement catches it around its call.
        /// </summary>
        public bool IsValidLog(string path)
        {
            StreamReader sr = new StreamReader(File.Open(path, FileMode.Open));
            bool isValid = false;
            if (sr.ReadLine().StartsWith("Date")) { isValid = true; }
            sr.Close();
            return isValid;
        }

        /// <summary>
        /// Estimates the sampling interval from the first 19 data rows by averaging the gaps
        /// between consecutive parsed timestamps. Gaps of 70 seconds or more are left out, so a
        /// pause in logging does not inflate the mean. For example, rows at 0, 1, 2 and 100 seconds
        /// give gaps of 1, 1 and 98; the 98 is dropped and the result is 1. ImportHighResCsv uses
        /// this value to choose between copying and reducing a file.
        /// </summary>
        public double GetLogIntervalSecs(string path)
        {
            // The separator is fixed to a semicolon here rather than taken from the detected
            // culture.
            string separator = ";";
            string[] lines = ReadLinesFromFile(path, 1, 20);
            List<DateTime> timestamps = new List<DateTime>();
            try
            {
                foreach (string l in lines)
                {
                    string[] elements = l.Split(separator[0]);
                    if (elements.Length > 3)
                    {
                        // TryParse uses the current thread culture. When the first two fields do
                        // not form a timestamp, the alternative layout takes the third field as a
                        // whole timestamp and the fourth as milliseconds.
                        if (DateTime.TryParse(elements[0] + " " + elements[1], out DateTime time))
                        {
                            time = time.AddMilliseconds(Convert.ToInt32(elements[2]));
                            timestamps.Add(time);
                        }
                        else if (DateTime.TryParse(elements[2], out time))
                        {
                            time = time.AddMilliseconds(Convert.ToInt32(elements[3]));
                            timestamps.Add(time);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // A null entry from a short file, or a non-numeric milliseconds field, throws
                // inside the loop; the timestamps collected before that point are still averaged
                // below.
                DebugTools.DebugLog.Log(ex.Message);
            }
            double interval = 0;
            int count = 0;
            for(int i = 0; i < timestamps.Count - 1; i++)
            {
                var diff = timestamps[i + 1] - timestamps[i];
                if (diff.TotalSeconds < 70)
                {
                    interval += diff.TotalSeconds;
                    count++;
                }
            }
            interval = interval / count;
            DebugLog.Log("Interval found is " + interval.ToString());
            return interval;
        }

        /// <summary>
        /// Maps each non-empty header column to a LoggedMeasurement whose Index is the column's
        /// position, counting empty columns too, so Index can be used directly on a split data row.
        /// Several header spellings map to one Measurement and get its TypeDescription text as
        /// Title, while LCF and LCS keep those short codes. Any other column, including Date and
        /// Time, becomes Measurement.unknown titled with its header text. Every entry gets the unit
        /// dB.
        /// </summary>
        public List<LoggedMeasurement> AvailableMeasurements(string path, CultureInfo culture)
        {
            List<LoggedMeasurement> measurements = new List<LoggedMeasurement>();
            try
            {
                StreamReader sr = new StreamReader(File.Open(path, FileMode.Open), System.Text.Encoding.Default);
                string line = sr.ReadLine();
                sr.Close();
                // The header is split on a fixed semicolon, whatever culture is passed in.
                string separator = ";";
                String[] columns = line.Split(separator[0]);
                for (int index = 0; index < columns.Length; index++)
                {
                    // Skipping an empty name leaves no entry for that position, but later columns
                    // keep their true positions because Index is the loop counter, not the list
                    // length.
                    if (columns[index] != "")
                    {
                        var m = new LoggedMeasurement();
                        m.Index = index;
                        m.Measurement = Measurement.unknown;
                        if (columns[index] == "dB(A) slow" || columns[index] == "LAS" || columns[index] == "LASmax")
                        {
                            columns[index] = Measurement.slowdBA.TypeDescription().ToString();
                            m.Measurement = Measurement.slowdBA;
                        }
                        else if (columns[index] == "dB(A) fast" || columns[index] == "LAF" || columns[index] == "LAFmax")
                        {
                            columns[index] = Measurement.fastdBA.TypeDescription().ToString();
                            m.Measurement = Measurement.fastdBA;
                        }
                        else if (columns[index] == "LAeq1s" || columns[index] == "LAeq1smax")
                        {
                            columns[index] = Measurement.laeq1s.TypeDescription().ToString();
                            m.Measurement = Measurement.laeq1s;
                        }
                        else if (columns[index] == "dB(C) fast" || columns[index] == "LCF")
                        {
                            columns[index] = "LCF";
                            m.Measurement = Measurement.fastdBC;
                        }
                        else if (columns[index] == "dB(C) slow" || columns[index] == "LCS")
                        {
                            columns[index] = "LCS";
                            m.Measurement = Measurement.slowdBC;
                        }
                        else if (columns[index] == "LEQ15" || columns[index] == "LAeq15" || columns[index] == "LAeq15min")
                        {
                            columns[index] = Measurement.leq15min.TypeDescription().ToString();
                            m.Measurement = Measurement.leq15min;
                        }
                        else if (columns[index] == "LEQ30" || columns[index] == "LAeq30" || columns[index] == "LAeq30min")
                        {
                            columns[index] = Measurement.leq30min.TypeDescription().ToString();
                            m.Measurement = Measurement.leq30min;
                        }
                        else if (columns[index] == "LEQ60" || columns[index] == "LAeq60" || columns[index] == "LAeq60min")
                        {
                            columns[index] = Measurement.leq60min.TypeDescription().ToString();
                            m.Measurement = Measurement.leq60min;
                        }
                        else if (columns[index] == "LCpeak")
                        {
                            columns[index] = Measurement.LCpeak.TypeDescription().ToString();
                            m.Measurement = Measurement.LCpeak;
                        }
                        else if (columns[index] == "LAeq1min")
                        {
                            columns[index] = Measurement.leq1min.TypeDescription().ToString();
                            m.Measurement = Measurement.leq1min;
                        }
                        else if (columns[index] == "LCpeak above 105dB count")
                        {
                            columns[index] = Measurement.peaksAbove105.TypeDescription().ToString();
                            m.Measurement = Measurement.peaksAbove105;
                        }
                        else if (columns[index] == "LCpeak above 110dB count")
                        {
                            columns[index] = Measurement.peaksAbove110.TypeDescription().ToString();
                            m.Measurement = Measurement.peaksAbove110;
                        }
                        else if (columns[index] == "LCpeak above 115dB count")
                        {
                            columns[index] = Measurement.peaksAbove115.TypeDescription().ToString();
                            m.Measurement = Measurement.peaksAbove115;
                        }
                        else if (columns[index] == "LCpeak above 120dB count")
                        {
                            columns[index] = Measurement.peaksAbove120.TypeDescription().ToString();
                            m.Measurement = Measurement.peaksAbove120;
                        }
                        else if (columns[index] == "LCeq1s")
                        {
                            columns[index] = Measurement.lceq1s.TypeDescription().ToString();
                            m.Measurement = Measurement.lceq1s;
                        }
                        else if (columns[index] == "SoundMeterName")
                        {
                            columns[index] = Measurement.soundMeterName.TypeDescription().ToString();
                            m.Measurement = Measurement.soundMeterName;
                        }
                        else if (columns[index] == "SoundMeterID")
                        {
                            columns[index] = Measurement.soundMeterID.TypeDescription().ToString();
                            m.Measurement = Measurement.soundMeterID;
                        }
                        // Title is what the rest of the class matches on, both against
                        // TypeDescription() strings and against literal titles in
                        // ImportHighResCsv, so changing a mapping here changes which loaders
                        // recognise a column.
                        m.Title = columns[index];
                        m.Unit = "dB";
                        measurements.Add(m);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure such as an unreadable file is logged, and the entries built before it
                // are returned, which may be an empty list.
                DebugTools.DebugLog.Log("AvailableMeasurements: Exception: " + ex.Message);
            }
            return measurements;
        }

        /// <summary>
        /// Returns every column AvailableMeasurements finds in the header, using the culture
        /// detected from the data rows. Columns are listed whether or not any row holds a value for
        /// them, and an exception gives an empty list.
        /// </summary>
        public List<LoggedMeasurement> MeasurementsWithData(string path)
        {
            List<LoggedMeasurement> measurements = new List<LoggedMeasurement>();
            try
            {
                CultureInfo culture = GetCultureInfoFromFile(path);
                List<LoggedMeasurement> available = AvailableMeasurements(path, culture);
                return available;
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log("MeasurementsWithData exception: " + ex.Message);
            }
            return measurements;
        }

        /// <summary>
        /// Picks which level series to load. With a negative laeqMinutes it prefers the finest
        /// stored average (1, 15 or 30 minutes, then LAeq,1s). Otherwise, periods over 60 take the
        /// finest of the 1, 15 and 30 minute series; 60 or more take the hourly one; exactly 30 or
        /// 15 take their own; anything else falls back to the 1 minute series, then LAeq,1s, then
        /// slow dB(A). Example: 120 with only a 60 minute column fails the first three checks and
        /// returns leq60min. When nothing matches, the result is laeq1s.
        /// </summary>
        private Measurement DetermineMeasurementToLoad(List<LoggedMeasurement> available, int laeqMinutes)
        {
            Measurement someLaeq = Measurement.laeq1s;
            if (laeqMinutes < 0)
            {
                if (available.Exists(x => x.Title == Measurement.leq1min.TypeDescription()))
                {
                    someLaeq = Measurement.leq1min;
                }
                else if (available.Exists(x => x.Title == Measurement.leq15min.TypeDescription()))
                {
                    someLaeq = Measurement.leq15min;
                }
                else if (available.Exists(x => x.Title == Measurement.leq30min.TypeDescription()))
                {
                    someLaeq = Measurement.leq30min;
                }
                else if (available.Exists(x => x.Title == Measurement.laeq1s.TypeDescription()))
                {
                    someLaeq = Measurement.laeq1s;
                }
            }
            else
            {
                if (laeqMinutes > 60 && available.Exists(x => x.Title == Measurement.leq1min.TypeDescription()))
                {
                    someLaeq = Measurement.leq1min;
                    return someLaeq;
                }
                if (laeqMinutes > 60 && available.Exists(x => x.Title == Measurement.leq15min.TypeDescription()))
                {
                    someLaeq = Measurement.leq15min;
                    return someLaeq;
                }
                if (laeqMinutes > 60 && available.Exists(x => x.Title == Measurement.leq30min.TypeDescription()))
                {
                    someLaeq = Measurement.leq30min;
                    return someLaeq;
                }
                if (laeqMinutes >= 60 && available.Exists(x => x.Title == Measurement.leq60min.TypeDescription()))
                {
                    someLaeq = Measurement.leq60min;
                    return someLaeq;
                }
                if (laeqMinutes == 30 && available.Exists(x => x.Title == Measurement.leq30min.TypeDescription()))
                {
                    someLaeq = Measurement.leq30min;
                    return someLaeq;
                }
                if (laeqMinutes == 15 && available.Exists(x => x.Title == Measurement.leq15min.TypeDescription()))
                {
                    someLaeq = Measurement.leq15min;
                    return someLaeq;
                }

                if (available.Exists(x => x.Title == Measurement.leq1min.TypeDescription()))
                {
                    someLaeq = Measurement.leq1min;
                }
                else if (available.Exists(x => x.Title == Measurement.laeq1s.TypeDescription()))
                {
                    someLaeq = Measurement.laeq1s;
                }
                else if (available.Exists(x => x.Title == Measurement.slowdBA.TypeDescription()))
                {
                    someLaeq = Measurement.slowdBA;
                }
            }
            return someLaeq;
        }

        /// <summary>
        /// Returns the points of one measurement from one log file within the time-of-day window.
        /// It returns null when the file is missing, fails IsValidLog, has no column with that
        /// title, or reading throws. If several columns share the title, each is loaded in turn and
        /// the last one's points are returned. The averaging period from GetIntervalMinutes decides
        /// whether timestamps are snapped to whole minutes.
        /// </summary>
        public Collection<DataPoint> LoadMeasurement(string path, Measurement measurement, TimeSpan start, TimeSpan end, bool intervalFromMeasurement)
        {
            Collection<DataPoint> results = null;
            try
            {
                if (File.Exists(path) && IsValidLog(path))
                {
                    CultureInfo culture = GetCultureInfoFromFile(path);
                    List<LoggedMeasurement> available = AvailableMeasurements(path, culture);
                    foreach (LoggedMeasurement m in available)
                    {
                        if (measurement.TypeDescription() == m.Title)
                        {
                            // LoadFromFile returns one collection per requested column, so index 0
                            // is this column's series.
                            results = LoadFromFile(path, new List<LoggedMeasurement> { m }, GetIntervalMinutes(measurement), start, end)[0];
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
                results = null;
            }
            return results;
        }

        /// <summary>
        /// Translates a measurement into the minutes value LoadFromFile expects: 1, 15, 30 or 60
        /// for the stored averages, 0 for LAeq,1s and -1 for everything else. Only values above
        /// zero cause minute snapping, so 0 and -1 behave alike there.
        /// </summary>
        private int GetIntervalMinutes(Measurement m)
        {
            int interval = -1;
            switch (m)
            {
                case Measurement.leq1min:
                    interval = 1;
                    break;
                case Measurement.leq15min:
                    interval = 15;
                    break;
                case Measurement.leq30min:
                    interval = 30;
                    break;
                case Measurement.leq60min:
                    interval = 60;
                    break;
                case Measurement.laeq1s:
                    interval = 0;
                    break;
                default:
                    interval = -1;
                    break;
            }
            return interval;
        }

        /// <summary>
        /// Reads the file row by row into one DataPoint collection per requested column, in the
        /// order of the list. Each row's timestamp is date plus time plus milliseconds, parsed with
        /// Helpers.GetCulture() rather than the detected culture. Rows that repeat the previous
        /// kept timestamp or fall outside start..end are skipped, negative values count as zero,
        /// and zero values are not plotted. Series left empty get two placeholder points at -10.
        /// </summary>
        private Collection<DataPoint>[] LoadFromFile(string path, List<LoggedMeasurement> measurement, int intervalMinutes, TimeSpan start, TimeSpan end)
        {
            Collection<DataPoint>[] results = new Collection<DataPoint>[measurement.Count];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = new Collection<DataPoint>();
            }
            string line = "  -";
            int numoflines = File.ReadLines(path).Count();

            int linesread = 0;
            StreamReader sr = new StreamReader(File.Open(path, FileMode.Open));
            LEQ leq = new LEQ();
            int index = 0;

            // The first ReadLine consumes the header. The loop then reads data rows until the end
            // of the file, a line holding \END, or an empty line: an empty row fails to parse, is
            // logged, and the loop condition then stops on it.
            line = sr.ReadLine();
            CultureInfo culture = Helpers.GetCulture();

            DateTime previousItem = DateTime.MinValue;
            DateTime firstReadItem = DateTime.MinValue;
            DateTime currentItem = DateTime.MinValue;
            while (line != null && line != "")
            {
                line = sr.ReadLine();
                if (line == null || line == "\\END") break;
                string[] lineElements = line.Split(culture.TextInfo.ListSeparator[0]);
                try
                {
                    currentItem = DateTime.Parse(lineElements[0] + " " + lineElements[1], culture);
                    currentItem = currentItem.AddMilliseconds(Convert.ToInt32(lineElements[2], culture));

                    //filter out duplicates
                    if (currentItem == previousItem) { continue; }

                    double it = (currentItem - previousItem).TotalMilliseconds;

                    //filter out measurements outside measurement start and end window
                    if (currentItem.TimeOfDay < start|| currentItem.TimeOfDay > end) { continue; }

                    // For averaged series the seconds and milliseconds are removed, so each point
                    // sits on a whole minute; e.g. 10:15:42.300 becomes 10:15:00.
                    if (intervalMinutes > 0)
                    {
                        currentItem = currentItem.AddSeconds(-currentItem.Second).AddMilliseconds(-currentItem.Millisecond);
                    }

                    // previousItem holds the last kept timestamp after any rounding; after the
                    // loop it also marks the end of the placeholder range.
                    previousItem = currentItem;

                    float val = 0;
                    // index tracks the position in the results array in step with the measurement
                    // list.
                    index = 0;
                    foreach (LoggedMeasurement m in measurement)
                    {
                        if (lineElements.Length > m.Index)
                        {
                            if (lineElements[m.Index] == "") { continue; }
                            if(!float.TryParse(lineElements[m.Index], NumberStyles.Float, culture, out val))
                            {
                                DebugLog.Log("Parse error with current culture");
                            }
                            // Negative readings are clamped to 0 and are then left out by the
                            // non-zero check, so they show as gaps rather than drops to zero.
                            if (val < 0f)
                            {
                                val = 0;
                            }
                            if (val != 0)
                            {
                                results[index].Add(new DataPoint(currentItem.ToOADate(), val));
                                // firstReadItem records the first plotted time and, together with
                                // previousItem, bounds the placeholder line added to empty series.
                                if (firstReadItem == DateTime.MinValue) firstReadItem = currentItem;
                                if (m.Title.Contains("LAeq,1s"))
                                {
                                    leq.NewLAEQ(val);
                                }
                                else if (m.Title.Contains("LCpeak"))
                                {
                                    leq.NewLCpeak(val);
                                }
                            }
                        }
                        index++;
                    }

                    leq.CalculateMean();
                    linesread++;
                }
                catch(Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
            sr.Close();
            
            index = 0;
            foreach (LoggedMeasurement m in measurement)
            {
                // A series with no points gets a flat line at -10 from the first plotted time to
                // the last kept time; if nothing at all was plotted, firstReadItem is still
                // DateTime.MinValue.
                if(results[index].Count == 0)
                {
                    results[index].Add(new DataPoint(firstReadItem.ToOADate(), -10));
                    results[index].Add(new DataPoint(previousItem.ToOADate(), -10));
                }
                index++;
            }
            
            return results;
        }

        /// <summary>
        /// Concatenates one measurement across several days, reading each day's file from
        /// Common.PathFromDevice under fileLock so that only one of these loads touches files at a
        /// time. Days whose load returns null are skipped, and the result follows the order of the
        /// dates list.
        /// </summary>
        public Collection<DataPoint> LoadFromDevice(KnownDevice device, List<DateTime> dates, TimeSpan measStart, TimeSpan measEnd, Measurement measurement)
        {
            Collection<DataPoint> result = new Collection<DataPoint>();
            foreach(DateTime date in dates)
            {
                string path = Common.PathFromDevice(device, date);
                Collection<DataPoint> points;
                lock (fileLock)
                {
                    points = LoadMeasurement(path, measurement, measStart, measEnd, false);
                }
                if (points == null) { continue; }
                foreach(var p in points)
                {
                    result.Add(p);
                }
            }
            return result;
        }


        /// <summary>
        /// Prepends the previous file's trailing samples when today's first sample comes less than
        /// 2 seconds after the previous last one; e.g. 23:59:59.6 followed by 00:00:00.4 is 0.8 s
        /// apart and is joined, while an hour's gap is not. An empty previous or current list makes
        /// the index access throw; that is logged and thisDays is left as it was, which is what
        /// happens for the first file of an import.
        /// </summary>
        private void AddLastDaysMeasurment(List<LogMeasurement> thisDays, List<LogMeasurement> lastDays)
        {
            try
            {
                if ((thisDays[0].Time - lastDays[lastDays.Count - 1].Time).TotalSeconds < 2)
                {
                    thisDays.InsertRange(0, lastDays);
                }
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Parses a whole file into one LogMeasurement per row, reading the columns titled LAF max
        /// (or LAF), LAeq,1s, LAS max, LC peak, LCF and LCS, wherever they stand. Every row is kept,
        /// whatever its time. Any exception, such as a malformed timestamp, stops the whole file
        /// and returns the rows parsed before it.
        /// </summary>
        private List<LogMeasurement> LoadFromHighResFile(string path, List<LoggedMeasurement> measurement, TimeSpan start, TimeSpan end)
        {
            List<LogMeasurement> result = new List<LogMeasurement>();
            measurement = ColumnsByTitle(measurement, "LAF max|LAF", "LAeq,1s", "LAS max", "LC peak", "LCF", "LCS");
            try
            {
                CultureInfo culture = GetCultureInfoFromFile(path);
                string line = "  -";
                int numoflines = File.ReadLines(path).Count();
                int linesread = 0;
                StreamReader sr = new StreamReader(File.Open(path, FileMode.Open));
                LEQ leq = new LEQ();

                line = sr.ReadLine();
                DateTime previousItem = DateTime.MinValue;
                DateTime firstReadItem = DateTime.MinValue;
                DateTime currentItem = DateTime.MinValue;
                while (line != null && line != "")
                {
                    line = sr.ReadLine();
                    if (line == null || line == "\\END") break;
                    // Unlike the other readers, this splits on every character of the list
                    // separator, which only matters when the separator is longer than one
                    // character.
                    string[] lineElements = line.Split(culture.TextInfo.ListSeparator.ToCharArray());
                    currentItem = DateTime.Parse(lineElements[0] + " " + lineElements[1], culture);
                    currentItem = currentItem.AddMilliseconds(Convert.ToInt32(lineElements[2]));
                    float val = 0;

                    LogMeasurement item = new LogMeasurement();
                    item.Time = currentItem;

                    if (measurement[0].Index < lineElements.Length)
                    {
                        val = 0;
                        // A failed TryParse leaves val at 0, so an unreadable field is stored as
                        // zero after the message is logged.
                        if(!float.TryParse(lineElements[measurement[0].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAF = val;
                    }
                    if (measurement[1].Index < lineElements.Length)
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[1].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAeq = val;
                    }
                    if (measurement[2].Index < lineElements.Length)
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[2].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAS = val;
                    }
                    if (measurement[3].Index < lineElements.Length)
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[3].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LCpeak = val;
                        // The flags are nested thresholds rather than bands: LCpeak 112 sets flags
                        // 0 and 1 and leaves 2 and 3 at 0, while 121 sets all four. ReduceLog sums
                        // these flags into per-minute counts.
                        if (item.LCpeak > 105) { item.PeakCounters[0] = 1; }
                        if (item.LCpeak > 110) { item.PeakCounters[1] = 1; }
                        if (item.LCpeak > 115) { item.PeakCounters[2] = 1; }
                        if (item.LCpeak > 120) { item.PeakCounters[3] = 1; }
                    }
                    if (measurement[4].Index < lineElements.Length)
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[4].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LCF = val;
                    }
                    if (measurement[5].Index < lineElements.Length)
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[5].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LCS = val;
                    }

                    result.Add(item);
                    linesread++;
                }
                sr.Close();
            }
            catch(Exception ex)
            {
                DebugTools.DebugLog.Log("At i,port: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Reads the second supported layout. The SoundMeterName column carries the meter name and
        /// the LAF, LAeq,1s, LAS, LC peak and LCeq,1s columns the levels; empty fields are skipped and
        /// keep the LogMeasurement defaults. Rows are split on a fixed semicolon but parsed with
        /// the detected culture. Progress is reported every 1000 rows on a 0 to 90 scale; e.g. row
        /// 5000 of a 10000-line file reports 45.
        /// </summary>
        private List<LogMeasurement> LoadFromHighResFile2(string path, List<LoggedMeasurement> measurement, TimeSpan start, TimeSpan end)
        {
            List<LogMeasurement> result = new List<LogMeasurement>();
            measurement = ColumnsByTitle(measurement, "SoundMeterName", "", "", "", "LAF", "LAeq,1s", "LAS", "LC peak", "LCeq,1s");
            try
            {
                CultureInfo culture = GetCultureInfoFromFile(path);
                string line = "  -";
                int numoflines = File.ReadLines(path).Count();
                int linesread = 0;
                StreamReader sr = new StreamReader(File.Open(path, FileMode.Open));
                LEQ leq = new LEQ();

                line = sr.ReadLine();
                DateTime previousItem = DateTime.MinValue;
                DateTime firstReadItem = DateTime.MinValue;
                DateTime currentItem = DateTime.MinValue;
                while (line != null && line != "")
                {
                    line = sr.ReadLine();
                    if (line == null || line == "\\END") { break; }
                    string[] lineElements = line.Split(';');
                    string ts = lineElements[0] + " " + lineElements[1];
                    currentItem = DateTime.Parse(ts, culture);
                    currentItem = currentItem.AddMilliseconds(Convert.ToInt32(lineElements[2]));
                    float val = 0;

                    LogMeasurement item = new LogMeasurement();
                    item.Time = currentItem;

                    if (measurement[0].Index < lineElements.Length)
                    {
                        if(lineElements[measurement[0].Index].Length > 0)
                        {
                            // The instance field is overwritten by every row that has a name, so
                            // it ends with the last name in the file, which later selects the
                            // database device.
                            soundMeterName = lineElements[measurement[0].Index];
                        }
                        else
                        {
                            DebugLog.Log("error parsing SoundMeterName");
                        }
                    }
                    if (measurement[4].Index < lineElements.Length && lineElements[measurement[4].Index] != "")
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[4].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAF = val;
                    }
                    if (measurement[5].Index < lineElements.Length && lineElements[measurement[5].Index] != "")
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[5].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAeq = val;
                    }
                    if (measurement[6].Index < lineElements.Length && lineElements[measurement[6].Index] != "")
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[6].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LAS = val;
                    }
                    if (measurement[7].Index < lineElements.Length && lineElements[measurement[7].Index] != "")
                    {
                        val = 0;
                        if (!float.TryParse(lineElements[measurement[7].Index], NumberStyles.Float, culture, out val))
                        {
                            DebugLog.Log("error parsing with current culture");
                        }
                        item.LCpeak = val;
                        if (item.LCpeak > 105f) { item.PeakCounters[0] = 1; }
                        if (item.LCpeak > 110f) { item.PeakCounters[1] = 1; }
                        if (item.LCpeak > 115f) { item.PeakCounters[2] = 1; }
                        if (item.LCpeak > 120f) { item.PeakCounters[3] = 1; }
                    }
                    if (measurement[8].Index < lineElements.Length && lineElements[measurement[8].Index] != "")
                    {
                        val = 0;
                        // Here a failed parse leaves LCeq at 0 without logging.
                        float.TryParse(lineElements[measurement[8].Index], NumberStyles.Float, culture, out val);
                        item.LCeq = val;
                    }

                    result.Add(item);
                    linesread++;
                    if (linesread % 1000 == 0)
                    {
                        ProgressIndicator.HandleProgress(linesread * 90 / numoflines);
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                DebugTools.DebugLog.Log("At i,port: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The header's columns in the order a loader reads them, found by title ("A|B" takes
        /// either); a title the header lacks gets an index past the end of every row.
        /// </summary>
        private static List<LoggedMeasurement> ColumnsByTitle(List<LoggedMeasurement> available, params string[] titles)
        {
            return titles.Select(t => available.Find(x => t.Split('|').Contains(x.Title)) ?? new LoggedMeasurement { Index = int.MaxValue }).ToList();
        }

        /// <summary>
        /// Copies the source file into the folder of the destination path under the source's own
        /// file name; the destination's file name plays no part. File.Copy without overwrite throws
        /// if that file already exists, and ImportHighResCsv's outer catch then reports the error
        /// and ends the import.
        /// </summary>
        private void CopyLowResFile(string sourcePath, string destPath)
        {
            string descFile = Path.GetDirectoryName(destPath);
            string srcFile = Path.GetFileName(sourcePath);
            File.Copy(sourcePath, descFile + "\\" + srcFile);
        }

        /// <summary>
        /// Converts a batch of logs, pairing path[i] with baseDst[i]. Files sampled less often than
        /// every 10 seconds are copied unchanged. Faster files are matched to one of two layouts by
        /// their column titles, loaded, prefixed with the previous file's last-minute samples and
        /// reduced to per-minute rows. Those rows accumulate until the destination changes and are
        /// then written to the previous destination through DataFileCommon. The second layout also
        /// sends the rows to the measurement database. Progress, notices and errors go to
        /// ProgressIndicator.
        /// </summary>
        public void ImportHighResCsv(List<string> path, List<string> baseDst)
        {
            try
            {
                string destBase = baseDst[0];
                var measurements = new List<LogMeasurement>();
                int dstindex = 0;
                List<LogMeasurement> prevMeasurements = new List<LogMeasurement>();
                ProgressIndicator.DescribeAction("Converting log files...");
                ProgressIndicator.HandleProgress(20);
                int index = 1;
                foreach (string p in path)
                {
                    ProgressIndicator.DescribeAction("Converting " + Path.GetFileName(p) + "(" + index.ToString() + " of " + path.Count.ToString());
                    // Progress is the share of files started; e.g. the second of four files
                    // reports 50.
                    ProgressIndicator.HandleProgress(index * 100 / path.Count);
                    index++;
                    double IntervalInSeconds = GetLogIntervalSecs(p);
                    // An interval over 10 seconds means the log is already coarse enough to keep
                    // as it is.
                    if (IntervalInSeconds > 10)
                    {
                        CopyLowResFile(p, baseDst[dstindex]);
                    }
                    else
                    {
                        // When this file's destination differs from the one the pending rows
                        // belong to, the rows are flushed there first and the buffer is cleared,
                        // so each destination receives only its own rows.
                        if (destBase != baseDst[dstindex])
                        {
                            DataFileCommon dataFile = new DataFileCommon();
                            dataFile.AddMeasurementsToFile(destBase, measurements);
                            measurements.Clear();
                        }
                        var culture = GetCultureInfoFromFile(p);
                        var available = AvailableMeasurements(p, culture);
                        // A file needs at least one column and a fast A-weighted column titled LAF
                        // max or LAF to be converted; otherwise the user is told and the file is
                        // skipped.
                        if(available.Count == 0 || (!available.Exists(x => x.Title == "LAF max") && !available.Exists(x => x.Title == "LAF")))
                        {
                            ProgressIndicator.HandleInfo("It seems that there are no valid measurements in this file");
                            destBase = baseDst[dstindex++];
                            continue;
                        }
                        // Titles LAS max, LAeq,1s and LC peak select the first layout; LAF,
                        // LAeq,1s and LCeq,1s select the second.
                        if (available.Exists(x => x.Title == "LAS max") && available.Exists(x => x.Title == "LAeq,1s") && available.Exists(x => x.Title == "LC peak"))
                        {
                            var logMeasurements = LoadFromHighResFile(p, available, new TimeSpan(0), new TimeSpan(0, 23, 59, 59, 999));
                            // Samples after 23:59:00 kept from the previous file are joined on
                            // when the files are contiguous, so the minute that spans midnight is
                            // completed; ReduceLog only emits a minute once the next minute
                            // begins.
                            AddLastDaysMeasurment(logMeasurements, prevMeasurements);
                            measurements.AddRange(ReduceLog(logMeasurements));
                            // The last row fixes the day, and every row after 23:59:00 of that day
                            // becomes the carry-over for the next file; a file that yields no rows
                            // makes this index throw, which ends the import through the catch.
                            var last = logMeasurements[logMeasurements.Count - 1].Time;
                            var lastOfDay = new DateTime(last.Year, last.Month, last.Day, 23, 59, 0);
                            prevMeasurements = logMeasurements.Where(x => x.Time > lastOfDay).ToList();
                        }
                        else if (available.Exists(x => x.Title == "LAF") && available.Exists(x => x.Title == "LAeq,1s") && available.Exists(x => x.Title == "LCeq,1s"))
                        {
                            var logMeasurements = LoadFromHighResFile2(p, available, new TimeSpan(0), new TimeSpan(0, 23, 59, 59, 999));
                            AddLastDaysMeasurment(logMeasurements, prevMeasurements);
                            measurements.AddRange(ReduceLog(logMeasurements));
                            var last = logMeasurements[logMeasurements.Count - 1].Time;
                            var lastOfDay = new DateTime(last.Year, last.Month, last.Day, 23, 59, 0);
                            prevMeasurements = logMeasurements.Where(x => x.Time > lastOfDay).ToList();
                            // Sends the accumulated buffer, holding every reduced row since the
                            // last flush, to the database under the meter name read from this
                            // file.
                            AddMeasurementsToSlowDatabase(soundMeterName, measurements);
                        }
                        else
                        {
                            ProgressIndicator.HandleInfo("It seems that some required measurements are missing in the file");
                            destBase = baseDst[dstindex++];
                            continue;
                        }
                    }
                    // destBase records the destination of the file just handled, for the change
                    // test in the next iteration.
                    destBase = baseDst[dstindex];
                    dstindex++;
                }
                ProgressIndicator.HandleProgress(90);
                if (measurements.Count > 0)
                {
                    ProgressIndicator.DescribeAction("Saving log files...");
                    DataFileCommon dataFile = new DataFileCommon();
                    dataFile.AddMeasurementsToFile(destBase, measurements);
                }
                ProgressIndicator.HandleProgress(100);
            }
            catch (Exception ex)
            {
                ProgressIndicator.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Spreads per-minute rows into sixteen MeasurementCollections, one per stored quantity,
        /// each value stamped with its row's time cut to the whole minute as an OLE Automation
        /// date. Rows are copied only when there are more than two; otherwise the empty collections
        /// are still passed on. The set is then stored under the device named by destBase.
        /// </summary>
        private void AddMeasurementsToSlowDatabase(string destBase, List<LogMeasurement> measurements)
        {
            int count = measurements.Count;
            var fastA = new MeasurementCollection(count) { Type = Measurement.fastdBA };
            var laeq1s = new MeasurementCollection(count) { Type = Measurement.laeq1s };
            var slowA = new MeasurementCollection(count) { Type = Measurement.slowdBA };
            var lcpeak = new MeasurementCollection(count) { Type = Measurement.LCpeak };
            var leq1 = new MeasurementCollection(count) { Type = Measurement.leq1min };
            var leq15 = new MeasurementCollection(count) { Type = Measurement.leq15min };
            var leq60 = new MeasurementCollection(count) { Type = Measurement.leq60min };
            var peaks105 = new MeasurementCollection(count) { Type = Measurement.peaksAbove105 };
            var peaks110 = new MeasurementCollection(count) { Type = Measurement.peaksAbove110 };
            var peaks115 = new MeasurementCollection(count) { Type = Measurement.peaksAbove115 };
            var peaks120 = new MeasurementCollection(count) { Type = Measurement.peaksAbove120 };
            var fastC = new MeasurementCollection(count) { Type = Measurement.fastdBC };
            var slowC = new MeasurementCollection(count) { Type = Measurement.slowdBC };
            var lceq1 = new MeasurementCollection(count) { Type = Measurement.lceq1min };
            var lceq15 = new MeasurementCollection(count) { Type = Measurement.lceq15min };
            var lceq60 = new MeasurementCollection(count) { Type = Measurement.lceq60min };

            if (measurements.Count > 2)
            {
                var interval = measurements[1].Time - measurements[0].Time; // in order to calculate leq15, we need the interval of input measurements
                foreach (var m2 in measurements)
                {
                    // Seconds are dropped so every value lands on its minute; e.g. 08:30:17
                    // becomes 08:30:00.
                    Double time = new DateTime(Convert.ToInt32(m2.Time.Year), Convert.ToInt32(m2.Time.Month), Convert.ToInt32(m2.Time.Day),
                        Convert.ToInt32(m2.Time.Hour), Convert.ToInt32(m2.Time.Minute), 0).ToOADate();
                    fastA.Add(time, m2.LAF);
                    laeq1s.Add(time, m2.LAeq);
                    slowA.Add(time, m2.LAS);
                    lcpeak.Add(time, m2.LCpeak);
                    leq1.Add(time, m2.LAeq);
                    leq15.Add(time, m2.LEQ15);
                    leq60.Add(time, m2.LEQ60);
                    peaks105.Add(time, m2.PeakCounters[0]);
                    peaks110.Add(time, m2.PeakCounters[1]);
                    peaks115.Add(time, m2.PeakCounters[2]);
                    peaks120.Add(time, m2.PeakCounters[3]);
                    fastC.Add(time, m2.LCF);
                    slowC.Add(time, m2.LCS);
                    lceq1.Add(time, m2.LCeq);
                    lceq15.Add(time, m2.LCEQ15);
                    lceq60.Add(time, m2.LCEQ60);
                }
            }
            var dm = new DeviceMeasurements();
            dm.Measurements.Add(fastA); dm.Measurements.Add(laeq1s); dm.Measurements.Add(slowA); dm.Measurements.Add(lcpeak);
            dm.Measurements.Add(leq1); dm.Measurements.Add(leq15); dm.Measurements.Add(leq60); dm.Measurements.Add(peaks105);
            dm.Measurements.Add(peaks110); dm.Measurements.Add(peaks115); dm.Measurements.Add(peaks120); dm.Measurements.Add(fastC);
            dm.Measurements.Add(slowC); dm.Measurements.Add(lceq1); dm.Measurements.Add(lceq15); dm.Measurements.Add(lceq60);

            AddMeasurementsToSlowDatabase(destBase, dm);
        }

        /// <summary>
        /// Reads the device from destBase's file name in the form name_id: the part after the last
        /// underscore is the numeric id and everything before it is the name. So Hall_B_12 gives
        /// name Hall_B and id 12, and Meter_7 gives Meter and 7. A name without an underscore
        /// stores nothing, and a non-numeric last part makes Int32.Parse throw a FormatException.
        /// An unknown id is registered with MeasurementDatabase.AddDevice before the measurements
        /// are added.
        /// </summary>
        private void AddMeasurementsToSlowDatabase(string destBase, DeviceMeasurements deviceMeasurements)
        {
            string file = Path.GetFileNameWithoutExtension(destBase);
            string[] nameElements = file.Split('_');
            int id = 0;
            if (nameElements.Length >= 2)
            {
                id = Int32.Parse(nameElements[nameElements.Length - 1]);
                string name = "";
                if (nameElements.Length > 2)
                {
                    name = String.Join("_", nameElements.Take(nameElements.Length - 1));
                }
                else
                {
                    name = nameElements[0];
                }
                if (!MeasurementDatabase.DeviceExists(id))
                {
                    MeasurementDatabase.AddDevice(name, id);
                }
                deviceMeasurements.Name = name;
                deviceMeasurements.Id = id.ToString();
                MeasurementDatabase.AddSlowMeasurements(new List<DeviceMeasurements> { deviceMeasurements });
            }
        }

        /// <summary>
        /// Condenses samples into one row per minute. When a sample's minute differs from the
        /// previous sample's, a row is emitted that is stamped with the new minute's start but
        /// holds the finished minute's figures. These are the maxima of LAF, LAS and LCpeak, the
        /// LEQ mean of the positive LAeq values, the summed peak flags, and the 15 and 60 minute
        /// values from AccumulateLEQ. The last minute in the list is never emitted; at midnight the
        /// carry-over in ImportHighResCsv supplies it.
        /// </summary>
        public List<LogMeasurement> ReduceLog(List<LogMeasurement> measurements)
        {
            LEQ leq = new LEQ();
            DateTime prev = DateTime.MinValue;

            DataFileCommon dataFile = new DataFileCommon();
            float lafmax = 0;
            float lasmax = 0;
            float lcpeakmax = 0;
            int[] peakCounters = new int[4];
            var retVal = new List<LogMeasurement>();
            foreach (var m in measurements)
            {
                // The first sample only seeds the accumulators, because prev is still MinValue.
                if (prev != DateTime.MinValue)
                {
                    if (prev.Minute != m.Time.Minute)
                    {
                        var item = new LogMeasurement();
                        item.Time = new DateTime(m.Time.Year, m.Time.Month, m.Time.Day, m.Time.Hour, m.Time.Minute, 0);
                        item.LAF = lafmax;
                        item.LAS = lasmax;
                        item.LCpeak = lcpeakmax;
                        leq.CalculateMean();
                        item.LAeq = (float)leq.Mean;
                        leq.Reset();
                        // The same DataFileCommon instance is used for every minute of the list;
                        // entries 0 and 2 of the returned array become LEQ15 and LEQ60.
                        float[] leqs = dataFile.AccumulateLEQ(m.Time, item.LAeq);
                        item.LEQ15 = leqs[0];
                        item.LEQ60 = leqs[2];
                        // Peak counts are copied out and reset; e.g. a minute with 5 samples above
                        // 105 dB and 3 above 110 dB stores 5 and 3 in the first two counters.
                        for (int index = 0; index < 4; index++)
                        {
                            item.PeakCounters[index] = peakCounters[index];
                            peakCounters[index] = 0;
                        }
                        lafmax = 0;
                        lasmax = 0;
                        lcpeakmax = 0;
                        // A minute already in the output is not added again, so carry-over samples
                        // cannot produce two rows for one minute; the first row wins.
                        if (!retVal.Exists(x => x.Time.Date == item.Time.Date && x.Time.Hour == item.Time.Hour && x.Time.Minute == item.Time.Minute))
                        {
                            retVal.Add(item);
                        }
                    }
                }
                lafmax = Math.Max(lafmax, m.LAF);
                lasmax = Math.Max(lasmax, m.LAS);
                lcpeakmax = Math.Max(lcpeakmax, m.LCpeak);
                // Zero and negative LAeq values are left out of the mean, so empty fields do not
                // pull the average down.
                if (m.LAeq > 0)
                {
                    leq.NewLAEQ(m.LAeq);
                }
                for (int index = 0; index < 4; index++)
                {
                    peakCounters[index] += m.PeakCounters[index];
                }
                prev = m.Time;
            }
            return retVal;
        }

        /// <summary>
        /// Starts ImportHighResCsv on a new thread and returns true at once, before any file is
        /// processed; completion and errors are reported only through ProgressIndicator.
        /// </summary>
        public bool CopyWithLEQ(List<string> paths, List<string> destPaths)
        {
            bool verdict = false;
            Thread fileThread = new Thread(() => ImportHighResCsv(paths, destPaths)); fileThread.Start();
            verdict = true;
            return verdict;
        }

        /// <summary>
        /// Serialises file loads in LoadFromDevice and in the single-device LoadMeasurements; in
        /// the library overload it only guards the creation of the tasks.
        /// </summary>
        private readonly object fileLock = new object();
        private readonly object measurementLock = new object();
        /// <summary>
        /// Loads every column of each date's file, one date at a time under fileLock. A fresh
        /// container is fetched from Library.GetDeviceMeasurements for each date and handed back
        /// with the request id only when LoadAllMeasurements succeeds; the elapsed time is logged
        /// at the end.
        /// </summary>
        public void LoadMeasurements(int requestId, KnownDevice device, List<DateTime> dates, TimeSpan measStart, TimeSpan measEnd)
        {
            DateTime t = DateTime.Now;
            foreach (var d in dates)
            {
                string path = Common.PathFromDevice(device, d);
                lock (fileLock)
                {
                    var measurement = Model.Library.GetDeviceMeasurements(device.UniqueId, device.Name);
                    bool result = LoadAllMeasurements(path, measurement, d, measStart, measEnd);
                    if (result)
                    {
                        Model.Library.AddDeviceMeasurements(requestId, measurement);
                    }
                }
            }
            DebugLog.Log("Loaded measurements in " + (DateTime.Now - t).TotalSeconds);
        }

        /// <summary>
        /// Loads the requested types for each date in parallel, one Task per date, and returns
        /// before they finish. Each task fills its own DeviceMeasurements and then merges it into
        /// the shared devMeasAll under measLock. A final background task waits for all of them,
        /// sorts every collection by time because tasks finish in any order, and publishes the
        /// result to Library under requestId. The caller's dates list is sorted in place.
        /// </summary>
        public void LoadMeasurements(int requestId, KnownLibraryDevice device, List<DateTime> dates, TimeSpan measStart, TimeSpan measEnd, List<Measurement> types, bool forceCompactFile = false)
        {
            // One slot per date; taskCount fills the slots in date order.
            Task[] fileTasks = new Task[dates.Count];
            int taskCount = 0;
            dates.Sort();
            object measLock = new object();
            var devMeasAll = new DeviceMeasurements { Id = device.UniqueId, Name = device.Name };
            foreach (var date in dates)
            {
                lock (fileLock)
                {
                    fileTasks[taskCount] = Task.Run(() =>
                    {
                        // Peak counters may sit in a separate file from the one holding the
                        // requested types. forceCompactFile points both paths at the 1 minute
                        // file, which also skips the separate peak load below.
                        string pathLowRes = Common.PathFromDeviceForLCpeak(device.LibraryPath, date);
                        string pathSound = Common.PathFromDevice(device.LibraryPath, date, types);
                        if (forceCompactFile)
                        {
                            pathSound = Common.PathFromDevice(device.LibraryPath, date, new List<Measurement> { Measurement.leq1min });
                            pathLowRes = pathSound;
                        }
                        DateTime startTime = DateTime.Now;
                        DeviceMeasurements devMeas = new DeviceMeasurements
                        {
                            Id = device.UniqueId,
                            Name = device.Name
                        };
                        LoadSelectedMeasurements(pathSound, devMeas, date, measStart, measEnd, types);
                        // The peak file is read only when it differs from the main file and the
                        // main file has not already supplied peaksAbove105, so counters are not
                        // loaded twice.
                        if(pathLowRes != pathSound)
                        {
                            if(!devMeas.Measurements.Exists(x=>x.Type == Measurement.peaksAbove105))
                            {
                                LoadSelectedMeasurements(pathLowRes, devMeas, date, measStart, measEnd, new List<Measurement> {
                                    Measurement.peaksAbove105, Measurement.peaksAbove110, Measurement.peaksAbove115, Measurement.peaksAbove120});
                            }
                        }
                        // Several tasks add to the one shared devMeasAll, so the merge is
                        // serialised.
                        lock (measLock)
                        {
                            foreach (MeasurementCollection mc in devMeas.Measurements)
                            {
                                devMeasAll.AddMeasurementCollection(mc);
                            }
                        }
                    });
                    taskCount++;
                }
            }
            // If any file task faults, WaitAll throws inside this background task and the result
            // is not published.
            Task.Run(() =>
            {
                Task.WaitAll(fileTasks);
                foreach (var mc in devMeasAll.Measurements)
                {
                    mc.SortAscending();
                }
                Model.Library.AddDeviceMeasurements(requestId, devMeasAll);
            });
        }

        /// <summary>
        /// Loads every header column of one day's file into devMeas. The whole file is read into
        /// memory and the header row skipped; each row's time is date plus time plus milliseconds.
        /// Rows that repeat the previous kept time or fall outside start..end are skipped. Only
        /// non-zero values dated on the requested day are added, so rows from neighbouring days in
        /// the same file are left out. Returns false for an empty path or for a failure outside the
        /// per-row handling.
        /// </summary>
        public bool LoadAllMeasurements(string path, DeviceMeasurements devMeas, DateTime date, TimeSpan start, TimeSpan end)
        {
            bool result = false;
            try
            {
                if (path == "") { return false; }
                CultureInfo culture = GetCultureInfoFromFile(path);
                List<LoggedMeasurement> availableMeasurements = AvailableMeasurements(path, culture);
                MeasurementCollection[] measurements = new MeasurementCollection[availableMeasurements.Count];
                for (int i = 0; i < availableMeasurements.Count; i++)
                {
                    // Each column starts with a capacity of 100000 points.
                    measurements[i] = new MeasurementCollection(100000);
                    measurements[i].Type = availableMeasurements[i].Measurement;
                }
                string line = "  -";
                var lines = File.ReadAllLines(path);
                int numoflines = lines.Length;

                DateTime previousItem = DateTime.MinValue;
                DateTime firstReadItem = DateTime.MinValue;
                DateTime currentItem = DateTime.MinValue;
                for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
                {
                    line = lines[lineIndex];
                    if (line == null || line == "\\END") break;
                    string[] lineElements = line.Split(culture.TextInfo.ListSeparator[0]);
                    try
                    {
                        currentItem = DateTime.Parse(lineElements[0] + " " + lineElements[1], culture);
                        currentItem = currentItem.AddMilliseconds(Convert.ToInt32(lineElements[2], culture));

                        //filter out duplicates
                        if (currentItem == previousItem) { continue; }

                        double it = (currentItem - previousItem).TotalMilliseconds;

                        //filter out measurements outside measurement start and end window
                        if (currentItem.TimeOfDay < start || currentItem.TimeOfDay > end) { continue; }

                        previousItem = currentItem;

                        float val = 0;
                        int index = 0;
                        foreach (LoggedMeasurement m in availableMeasurements)
                        {
                            if (lineElements.Length > m.Index)
                            {
                                // index is advanced before skipping, so it keeps pointing at this
                                // column's collection.
                                if (lineElements[m.Index] == "") { index++; continue; }
                                if (!float.TryParse(lineElements[m.Index], NumberStyles.Float, culture, out val))
                                {
                                    DebugLog.Log("Parse error with current culture");
                                }
                                if (val < 0f)
                                {
                                    val = 0;
                                }
                                // Zero values, including clamped negatives, are not stored.
                                if (val != 0 && currentItem.Date == date.Date)
                                {
                                    measurements[index].Add(currentItem.ToOADate(), val);
                                    if (firstReadItem == DateTime.MinValue) firstReadItem = currentItem;
                                }
                            }
                            index++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to parse is logged and skipped, and reading continues
                        // with the next row.
                        DebugLog.Log(ex.Message);
                    }
                }
                int j = 0;
                foreach (LoggedMeasurement m in availableMeasurements)
                {
                    var n = measurements[j].Count;
                    measurements[j].Truncate();
                    devMeas.AddMeasurementCollection(measurements[j]);
                    j++;
                }
                result = true;
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Works like LoadAllMeasurements but only for the requested types present in the file.
        /// Timestamps use date and time without the milliseconds field, and a row is stored only
        /// when its whole-second time differs from the previous row's, so of rows at 10:00:00.000
        /// and 10:00:00.500 only the first is kept. Zero values are stored here. Returns false for
        /// an empty path or for a failure outside the per-row handling.
        /// </summary>
        private bool LoadSelectedMeasurements(string path, DeviceMeasurements devMeas, DateTime date, TimeSpan start, TimeSpan end, List<Measurement> types)
        {
            bool result = false;
            try
            {
                if (path == "") { return false; }
                CultureInfo culture = GetCultureInfoFromFile(path);
                List<LoggedMeasurement> availableMeasurements = AvailableMeasurements(path, culture);
                List<LoggedMeasurement> lms = new List<LoggedMeasurement>();
                var lines = File.ReadAllLines(path);
                int numoflines = lines.Length;
                MeasurementCollection[] measurements = new MeasurementCollection[types.Count];

                int measCount = 0;
                int[] intervals = new int[types.Count];
                // Collections are created in header order for the requested types found in the
                // file, so slot k matches the k-th entry left after the RemoveAll below; requested
                // types absent from the file leave trailing slots null.
                for (int i = 0; i < availableMeasurements.Count; i++)
                {
                    if (types.Contains(availableMeasurements[i].Measurement))
                    {
                        measurements[measCount] = new MeasurementCollection(numoflines);
                        measurements[measCount].Type = availableMeasurements[i].Measurement;
                        intervals[measCount] = (int)Helpers.TimeSpanFromMeasurement(availableMeasurements[i].Measurement).TotalMinutes;
                        measCount++;
                    }
                }

                // Dropping the other columns keeps the list in step with the measurements array,
                // which the index in the row loop relies on.
                availableMeasurements.RemoveAll(x => !types.Contains(x.Measurement));

                string line = "  -";

                DateTime previousItem = DateTime.MinValue;
                DateTime firstReadItem = DateTime.MinValue;
                DateTime currentItem = DateTime.MinValue;
                for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
                {
                    line = lines[lineIndex];
                    if (line == null || line == "\\END") break;
                    string[] lineElements = line.Split(culture.TextInfo.ListSeparator[0]);
                    try
                    {
                        currentItem = DateTime.Parse(lineElements[0] + " " + lineElements[1], culture);
                        // The window check comes before the duplicate check, so previousItem only
                        // advances on rows inside the window.
                        if (currentItem.TimeOfDay < start || currentItem.TimeOfDay > end) { continue; }

                        float val = 0;
                        int index = 0;
                        foreach (LoggedMeasurement m in availableMeasurements)
                        {
                            if (lineElements.Length > m.Index)
                            {
                                if (lineElements[m.Index] == "") { index++; continue; }
                                if (!float.TryParse(lineElements[m.Index], NumberStyles.Float, culture, out val))
                                {
                                    DebugLog.Log("Parse error with current culture");
                                }
                                if (val < 0f)
                                {
                                    val = 0;
                                }
                                if (currentItem.Date == date.Date && previousItem != currentItem)
                                {
                                    measurements[index].Add(currentItem.ToOADate(), val);
                                    if (firstReadItem == DateTime.MinValue) firstReadItem = currentItem;
                                }
                            }
                            index++;
                        }
                        previousItem = currentItem;
                    }
                    catch (Exception ex)
                    {
                        DebugLog.Log(ex.Message);
                    }
                }
                int j = 0;
                foreach (LoggedMeasurement m in availableMeasurements)
                {
                    var n = measurements[j].Count;
                    measurements[j].Truncate();
                    devMeas.AddMeasurementCollection(measurements[j]);
                    j++;
                }

                result = true;
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
            return result;
        }
    }
}

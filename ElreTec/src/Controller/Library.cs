/*
 * Finds the measuring devices, either by scanning device folders under the data directory or by
 * asking the web service or the local measurement database, and checks a device against the known
 * devices by its unique id. Everything else is static helpers over parallel arrays of OLE
 * Automation dates (x) and levels (y): splitting them into calendar days, into days cut at a given
 * time of day, or into weeks, and summarising each day. The split methods compare each reading
 * only with the one before it, so x must be in time order, and y must be at least as long as x.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Library;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.View;

namespace ElreTec.Controller
{
    /// <summary>
    /// Funktioner för datamängder i olika storlekar.
    /// </summary>
    public class Library
    {
        /// <summary>
        /// Folder names scanned under Common.DataDir. The last entry is treated as the one whose
        /// devices are not connected on USB.
        /// </summary>
        private readonly string[] _subdirs = new[] {"USB", "Internal", "PC", "Wireless" };

        private readonly Random _rnd = new Random();

        /// <summary>
        /// Ladda enheter från tidigare versioner av programmet.
        /// </summary>
        /// <returns></returns>
        public List<KnownLibraryDevice> LoadKnownLibraryDevicesLegacy()
        {
            // Devices found before an exception are still returned, because the exception is
            // caught outside the loops.
            var devs = new List<KnownLibraryDevice>();
            try
            {
                foreach (var subdir in _subdirs)
                {
                    // Plain concatenation, so Common.DataDir must end with a path separator for
                    // this to name a subfolder.
                    var path = Common.DataDir + subdir;
                    if (Directory.Exists(path))
                    {
                        var dirs = Directory.GetDirectories(path);
                        foreach (var dev in dirs)
                        {
                            // The duplicate check is on the full folder path, which includes the
                            // subfolder, so a device folder with the same name under two
                            // subfolders yields two devices.
                            if (!(devs.Exists(x => x.LibraryPath == dev)))
                            {
                                var d = new KnownLibraryDevice();
                                d.Name = Path.GetFileName(dev);
                                d.LibraryPath = dev;
                                d.Origin = subdir;
                                devs.Add(d);
                                // Only the last subfolder in _subdirs marks its devices as not
                                // connected on USB; all other subfolders mark them as connected.
                                if (subdir == _subdirs[_subdirs.Length - 1])
                                {
                                    d.ConnectedOnUsb = false;
                                }
                                else
                                {
                                    d.ConnectedOnUsb = true;
                                }

                                if (d.Name == "Feb1")
                                {
                                    DebugLog.Log("Debug");
                                }

                                // A device whose name already appears in Common.KnownDevices keeps
                                // that device's id; otherwise it gets a new random one, so ids
                                // stay stable across loads only through KnownDevices.
                                d.UniqueId = Common.CompactId(GetId(d.Name));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }

            return devs;
        }

        /// <summary>
        /// Ladda alla tillgängliga enheter.
        /// </summary>
        /// <returns>Lista med enhter</returns>
        public List<KnownLibraryDevice> LoadKnownLibraryDevices()
        {
            var devs = new List<KnownLibraryDevice>();

            try
            {
                // The web service takes precedence whenever a login is active; the local
                // measurement database is used only otherwise.
                if (Common.NoiseWebService.IsLoggedIn())
                {
                    devs = Common.NoiseWebService.GetDevices(Model.NoiseWebService.Login.SiteId);
                }
                else
                {
                    devs = Common.MeasurementDatabase.GetDevices();
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.ToString());
            }

            // On an exception this is the empty list created above, because devs is replaced only
            // when a call succeeds.
            return devs;
        }

        /// <summary>
        /// Builds a fallback id from three random integers in the range 100000 to int.MaxValue,
        /// written in hex and joined with dashes. The first known device with the same name
        /// overrides it with its own UniqueId.
        /// </summary>
        private string GetId(string name)
        {
            var id = string.Format("{0:X}-{1:X}-{2:X}", _rnd.Next(100000, int.MaxValue), _rnd.Next(100000, int.MaxValue),
                _rnd.Next(100000, int.MaxValue));
            if (Common.KnownDevices.Exists(x => x.Name == name))
            {
                var x = Common.KnownDevices.First(y => y.Name == name);
                id = x.UniqueId;
            }

            return id;
        }

        /// <summary>
        /// Returnerar sant om argument finns med i alla kanda enheter.
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        public static bool ExistsInKnownDevices(KnownLibraryDevice dev)
        {
            // Matches on UniqueId only, so a device with a known name but a different id is
            // reported as absent.
            return Common.KnownDevices.Exists(x => x.UniqueId == dev.UniqueId);
        }

        /// <summary>
        /// Partitionera mätdata i daglistor. Returnerade x-värden kommer att ligga
        /// på datumet 1:a januari år 2000.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static List<DayData> SplitInDays(string name, double[] x, double[] y)
        {
            // The x values of each DayData are moved onto the same reference date while keeping
            // their time of day, so several days can be drawn over one shared time axis.
            var dataDays = new List<DayData>();
            DayData dataDay = null;
            // Starting from DateTime.MinValue guarantees that the first reading opens a new
            // DayData, so dataDay is set before it is used.
            var date = DateTime.MinValue;
            for (var i = 0; i < x.Length; i++)
            {
                var x0 = DateTime.FromOADate(x[i]);
                // Compared with the previous reading, not with the day's first reading, so a
                // reading that goes back to an earlier date opens another DayData for that date.
                if (date.Date != x0.Date)
                {
                    dataDay = new DayData { Date = x0, DeviceName = name };
                    dataDays.Add(dataDay);
                }

                // Example: a reading at 14:30 on any date is stored as 14:30 on the reference
                // date, and its date survives only in DayData.Date.
                var day0 = new DateTime(2000, 1, 1);
                day0 = day0.Add(DateTime.FromOADate(x[i]).TimeOfDay);
                dataDay.X.Add(day0.ToOADate());
                dataDay.Y.Add(y[i]);
                date = x0;
            }

            return dataDays;
        }

        /// <summary>
        /// Tracks whether the current collection has crossed midnight yet. GetFirstDay means it is
        /// still on its starting date; GetSecondDay means the next reading after the cut time
        /// closes it.
        /// </summary>
        private enum CollectState
        {
            GetFirstDay,
            GetSecondDay
        }

        /// <summary>
        /// Partitionera mätdata i dygnslistor med given klockslagsseparation
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="cut">Klockslag för separation</param>
        /// <returns></returns>
        public static List<MeasurementCollection> SplitInDays(double[] x, double[] y, TimeSpan cut)
        {
            // Each collection runs from the cut time on one date to the cut time on the next date.
            // Example with cut 06:00 and readings starting at 22:00 on day D: the start state is
            // GetFirstDay; at midnight the date becomes D+1, so the state turns to GetSecondDay;
            // the first reading after 06:00 closes the collection that holds D 22:00 to D+1 06:00.
            var state = CollectState.GetFirstDay;
            var dataDays = new List<MeasurementCollection>();
            var day = new MeasurementCollection(100000);

            if (x.Length == 0)
            {
                return dataDays;
            }

            var x0 = DateTime.FromOADate(x[0]);
            // A first reading at or before the cut time already belongs to the tail of a
            // collection, so it starts in GetSecondDay and the first reading after the cut closes
            // that collection.
            if (x0.TimeOfDay > cut)
            {
                state = CollectState.GetFirstDay;
            }
            else
            {
                state = CollectState.GetSecondDay;
            }

            // y0 is the date the current collection has reached, used to tell a move to the next
            // date from a jump of several days.
            var y0 = x0.Date;
            for (var i = 0; i < x.Length; i++)
            {
                var x0i = DateTime.FromOADate(x[i]);
                // The comparison is strict: a reading exactly at the cut time stays in the old
                // collection, and the reading that triggers the close goes into the new one.
                if (state == CollectState.GetSecondDay && x0i.TimeOfDay > cut)
                {
                    // Omedelbar byte av dag.
                    if (day != null)
                    {
                        day.Truncate();
                        day.SortAscending();
                    }
                    dataDays.Add(day); // ny dag skall påbörjas
                    day = new MeasurementCollection(100000);
                    state = CollectState.GetFirstDay;
                }
                else if (y0.Date != x0i.Date)
                {
                    // Moving to the very next date does not split; it only arms the cut for that
                    // date.
                    if (x0i.Date == y0.Date.AddDays(1))
                    {
                        y0 = x0i.Date;
                        state = CollectState.GetSecondDay;
                    }
                    else
                    {
                        // A jump of more than one day, or a move back to an earlier date, closes
                        // the current collection at once, and the new one starts in GetFirstDay.
                        if (day != null)
                        {
                            day.Truncate();
                            day.SortAscending();
                        }

                        dataDays.Add(day); // ny dag skall påbörjas

                        day = new MeasurementCollection(100000);
                        state = CollectState.GetFirstDay;

                        // y0 advances only on a forward jump; after a move back it keeps the later
                        // date.
                        if (x0i.Date > y0.Date.AddDays(1))
                        {
                            y0 = x0i.Date;
                        }
                    }
                }

                day.Add(x0i.ToOADate(), y[i]);
            }

            day.Truncate();
            day.SortAscending();
            dataDays.Add(day);

            return dataDays;
        }

        /// <summary>
        /// Partitionera mätdata i daglistor.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static List<MeasurementCollection> SplitInDays(double[] x, double[] y)
        {
            // Each calendar date that appears in a run of readings becomes one collection, and
            // each collection is truncated and sorted once the next date begins. An empty x gives
            // an empty list.
            var dataDays = new List<MeasurementCollection>();
            var day = new MeasurementCollection(100000);
            var date = DateTime.MinValue;
            for (var i = 0; i < x.Length; i++)
            {
                var x0 = DateTime.FromOADate(x[i]);
                // The previous date starts at DateTime.MinValue, so the first reading always opens
                // a new collection, replacing the one created above.
                if (date.Date != x0.Date)
                {
                    if (day != null)
                    {
                        day.Truncate();
                        day.SortAscending();
                    }

                    day = new MeasurementCollection(100000);
                    dataDays.Add(day); // ny dag skall påbörjas
                }

                day.Add(x0.ToOADate(), y[i]);
                date = x0;
            }

            // The last collection is never closed by a change of date, so it is truncated and
            // sorted here.
            day.Truncate();
            day.SortAscending();

            return dataDays;
        }

        /// <summary>
        /// Partitionera mätdata i veckolistor.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static List<WeekData> SplitInWeeks(double[] x, double[] y)
        {
            // Starts a new WeekData whenever WeekOfYear differs from the previous reading's, so
            // the first reading always opens one. Consecutive readings from different years that
            // share a week number stay together.
            var dataWeeks = new List<WeekData>();
            WeekData dataWeek = null;
            var date = DateTime.MinValue;
            for (var i = 0; i < x.Length; i++)
            {
                var x0 = DateTime.FromOADate(x[i]);
                if (dataWeek == null || date.WeekOfYear() != x0.WeekOfYear())
                {
                    dataWeek = new WeekData { Week = x0.WeekOfYear() };
                    dataWeeks.Add(dataWeek);
                }

                dataWeek.X.Add(x0.ToOADate());
                dataWeek.Y.Add(y[i]);
                date = x0;
            }

            return dataWeeks;
        }

        /// <summary>
        /// Summering för en mätning över en dataserie. Summeringen räknas per dag.
        /// </summary>
        /// <param name="device">Namn på mätenheten</param>
        /// <param name="type">Typen av mätning</param>
        /// <param name="xvalues"></param>
        /// <param name="yvalues"></param>
        /// <returns>Lista på dagsummeringar</returns>
        public static List<DaySummary> GetDaySummary(string device, Measurement type, double[] xvalues, double[] yvalues)
        {
            // Each DayData from SplitInDays gives one DaySummary holding its date without time,
            // the device, the measurement type, the mean and the number of readings.
            var daySummaries = new List<DaySummary>();
            try
            {
                var days = SplitInDays(device, xvalues, yvalues);
                // Declared outside the loop, so a type that matches none of the cases repeats the
                // previous day's mean, or 0 on the first day.
                var mean = 0.0;
                foreach (var day in days)
                {
                    switch (type)
                    {
                        case Measurement.fastdBA:
                        case Measurement.slowdBA:
                            // Plain arithmetic mean of the day's levels; every DayData has at
                            // least one reading, so Average has values to work on.
                            mean = day.Y.Average();
                            break;
                        case Measurement.leqall:
                        case Measurement.leq1min:
                        case Measurement.leq10min:
                        case Measurement.leq15min:
                        case Measurement.leq2min:
                        case Measurement.leq30min:
                        case Measurement.leq3min:
                        case Measurement.leq4min:
                        case Measurement.leq5min:
                        case Measurement.leq6min:
                        case Measurement.leq7min:
                        case Measurement.leq8h:
                        case Measurement.leq8min:
                        case Measurement.leq9min:
                        case Measurement.leq24h:
                        case Measurement.leq60min:
                        case Measurement.laeq1s:
                        case Measurement.LCpeak:
                            // Equivalent-level types are combined with the LEQ helper's TotalLAeq
                            // instead of an arithmetic mean.
                            var leq = new LEQ();
                            mean = leq.TotalLAeq(day.Y);
                            break;
                        case Measurement.peaksAbove105:
                        case Measurement.peaksAbove110:
                        case Measurement.peaksAbove115:
                        case Measurement.peaksAbove120:
                        case Measurement.unknown:
                            mean = day.Y.Average();
                            break;
                    }

                    daySummaries.Add(new DaySummary(day.Date.Date, device, type, mean, day.Y.Count));
                }
            }
            catch (Exception ex)
            {
                // Summaries built before an exception are still returned.
                DebugLog.Log(ex.Message);
            }

            return daySummaries;
        }
    }
}

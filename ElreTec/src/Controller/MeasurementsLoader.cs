/*
 * Loads measurements for a set of devices over a range of dates. Load asks DataFileCsv to read
 * each device in turn, then blocks on _waitData until the static
 * Model.Library.OnDeviceMeasurementsAdded event delivers that device's data. The handler accepts
 * only events carrying this instance's random request id, trims them to the _start/_end range and
 * appends them to _measurements, which Load sorts and returns. LoadFake builds random data with
 * the same shape, and the static helpers pick out one type or one time range from a loaded list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller
{
    /// <summary>
    /// Filhanterare för mätdata. Returnerar inlästa mätningar när all data från alla enheter som efterforskas är tillgänglig.
    /// </summary>
    public class MeasurementsLoader
    {
        /// <summary>
        /// Random per instance, so events raised for other loaders are ignored by this one's
        /// handler.
        /// </summary>
        private int _requestId;
        /// <summary>
        /// Load clears and returns this same list, so a list returned earlier changes on the next
        /// call to Load.
        /// </summary>
        private List<DeviceMeasurements> _measurements = new List<DeviceMeasurements>();
        private DateTime _start = DateTime.Now;
        private DateTime _end = DateTime.Now;

        /// <summary>
        /// Released by the event handler once a device's data has arrived; Load resets it before
        /// each device and waits on it.
        /// </summary>
        protected AutoResetEvent _waitData = new AutoResetEvent(false);

        private readonly object _lock = new object();
        private KnownLibraryDevice _expectedDevice;

        /// <summary>
        /// Klass för att läsa in mätdata från enheter.
        /// </summary>
        public MeasurementsLoader()
        {
            // The handler is attached to a static event for the loader's whole lifetime, and it is
            // never detached in this class.
            Model.Library.OnDeviceMeasurementsAdded += Library_OnDeviceMeasurementsAdded;
            _requestId = new Random().Next();
        }


        private void Library_OnDeviceMeasurementsAdded(int requestId, DeviceMeasurements d)
        {
            // The filter uses _start and _end as set by the latest Load or LoadFake call.
            if (requestId == _requestId)
            {
                var dm = new DeviceMeasurements();
                dm.Id = d.Id;
                dm.Name = d.Name;
                //selecting between startdate and enddate of all measurement collections.
                dm.Measurements = GetRelevantMeasurements(d.Measurements, _start, _end);
                lock (_lock)
                {
                    if (_expectedDevice == null || !object.Equals(_expectedDevice.UniqueId, d.Id))
                    {
                        return;
                    }

                    _measurements.Add(dm);

                    // Wakes the Load call that is waiting for this device.
                    _waitData.Set();
                }
            }
        }

        /// <summary>
        /// Select measurement collections for the set start and end.
        /// </summary>
        /// <param name="all"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static List<MeasurementCollection> GetRelevantMeasurements(List<MeasurementCollection> all, DateTime start, DateTime end)
        {
            // Equal start and end mean a single date, so the range is widened to that date plus
            // one day.
            if (start == end)
            {
                end = end.AddDays(1);
            }

            var mStart = start.ToOADate();
            var mEnd = end.ToOADate();
            var mcs = new List<MeasurementCollection>();
            foreach (var source in all)
            {
                var n = new MeasurementCollection(source.Count);
                n.Type = source.Type;
                for (var i = 0; i < source.Xvalues.Length; i++)
                {
                    // Both ends are inclusive. A source with no readings in range still yields an
                    // empty collection, so the output has one collection per input.
                    if (source.Xvalues[i] >= mStart && source.Xvalues[i] <= mEnd)
                    {
                        n.Add(source.Xvalues[i], source.Yvalues[i]);
                    }
                }

                n.Truncate();
                mcs.Add(n);
            }

            return mcs;
        }

        /// <summary>
        /// Hämta datum från en enhets samling.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public List<DateTime> GetAvailableDates(KnownLibraryDevice device)
        {
            var dates = new List<DateTime>();
            // Sits outside the try, so a missing or unreadable folder throws to the caller.
            var files = Directory.GetFiles(device.LibraryPath);

            try
            {
                var df = new DataFileCsv();
                foreach (var file in files)
                {
                    try
                    {
                        var name = Path.GetFileNameWithoutExtension(file);
                        // The last three dash-separated parts of the file name are read as year,
                        // month and day, so a name ending in -YYYY-MM-DD parses. Files named
                        // otherwise throw here, and are logged and skipped.
                        var ss = name.Split('-');
                        var date = new DateTime(int.Parse(ss[ss.Length - 3]), int.Parse(ss[ss.Length - 2]),
                            int.Parse(ss[ss.Length - 1]));
                        // Dates up to one day after today are accepted.
                        if (date.Date > DateTime.MinValue && date.Date <= DateTime.Now.Date.AddDays(1))
                        {
                            dates.Add(date.Date);
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugLog.Log("GetDatesWithMeasurements exception: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }

            // Several files on the same date count once.
            return dates.Distinct().ToList();
        }

        /// <summary>
        /// Create fake measurement database for debugging
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startOfDay"></param>
        /// <param name="endOfDay"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        public List<DeviceMeasurements> LoadFake(List<KnownLibraryDevice> devices, DateTime start, DateTime end,
            TimeSpan startOfDay,
            TimeSpan endOfDay, List<Measurement> types)
        {
            var measurements = new List<DeviceMeasurements>();
            // Stored like Load does, even though the synthetic data below is not filtered by them.
            _start = start;
            _end = end;
            var dates = CreateDateList(start, end);
            var rnd = new Random();
            foreach (var dev in devices)
            {
                var devMeasurement = new DeviceMeasurements { Id = dev.UniqueId, Name = dev.Name };
                foreach (var type in types)
                {
                    var t = Helpers.TimeSpanFromMeasurement(type);
                    // Capacity is one reading per interval for every date across a whole day.
                    // Example: a 60-second type over 3 dates reserves 86400 * 3 / 60 = 4320
                    // entries.
                    var c1 = (int)(86400 * dates.Count / t.TotalSeconds);
                    var mColl = new MeasurementCollection(c1) { Type = type };
                    foreach (var date in dates)
                    {
                        // Start och stopptider för mätningen
                        var dayStart = new DateTime(date.Year, date.Month, date.Day, startOfDay.Hours,
                            startOfDay.Minutes, startOfDay.Seconds);
                        var dayEnd = new DateTime(date.Year, date.Month, date.Day, endOfDay.Hours, endOfDay.Minutes,
                            endOfDay.Seconds);
                        // Readings run from startOfDay up to, but not including, endOfDay, one per
                        // interval of the measurement type.
                        for (var i = dayStart; i < dayEnd; i = i.Add(t))
                        {
                            // Synthetiskt värde
                            mColl.Add(i.ToOADate(), 30 + 60 * rnd.NextDouble());
                        }
                    }

                    devMeasurement.AddMeasurementCollection(mColl);
                }

                measurements.Add(devMeasurement);
            }

            foreach (var t in measurements)
            {
                if (t.Measurements != null)
                {
                    foreach (var c in t.Measurements)
                    {
                        c.Truncate();
                        c.SortAscending();
                    }
                }
            }

            return measurements;
        }

        /// <summary>
        /// Skild från LoadFake på så sätt att mätdata läses in från enheternas filer.
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startOfDay"></param>
        /// <param name="endOfDay"></param>
        /// <param name="types"></param>
        /// <param name="forceCompactFile"></param>
        /// <returns></returns>
        public List<DeviceMeasurements> Load(List<KnownLibraryDevice> devices, DateTime start, DateTime end,
            TimeSpan startOfDay, TimeSpan endOfDay, List<Measurement> types, bool forceCompactFile = false)
        {
            _start = start;
            _end = end;
            var dates = CreateDateList(start, end);
            foreach (var date in dates)
            {
                foreach (var dev in devices)
                {
                    // Asks Model.Library to drop what it holds for this request id, device and
                    // date before loading again.
                    Model.Library.RemoveDeviceMeasurements(_requestId, dev, date);
                }
            }

            var df = new DataFileCsv();
            _measurements.Clear();
            foreach (var dev in devices)
            {
                // Reset before starting the load so that a signal left from the previous device
                // cannot end this wait early.
                _waitData.Reset();
                lock (_lock)
                {
                    _expectedDevice = dev;
                }
                df.LoadMeasurements(_requestId, dev, dates, startOfDay, endOfDay, types,
                    forceCompactFile);

                // If the data does not arrive within 60 seconds the loop moves on to the next
                // device; data that arrives later is ignored by the handler.
                _waitData.WaitOne(TimeSpan.FromSeconds(60));
                lock (_lock)
                {
                    _expectedDevice = null;
                }
                Task.Delay(10);
            }

            // Sort all
            foreach (var t in _measurements)
            {
                if (t.Measurements != null)
                {
                    foreach (var c in t.Measurements)
                    {
                        c.Truncate();
                        c.SortAscending();
                    }
                }
            }

            return _measurements;
        }

        /// <summary>
        /// Hämta data från listan med lästa mätdata
        /// </summary>
        /// <param name="measurements"></param>
        /// <param name="dev"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static MeasurementCollection GetMeasurements(List<DeviceMeasurements> measurements,
            KnownLibraryDevice dev, Measurement type)
        {
            // Looks the device up by Name, not by id; First throws if the list has no device with
            // that name.
            var devMeasures = measurements.First(x => x.Name == dev.Name);
            var yardstick = devMeasures.MeasurementsFromType(type);
            yardstick.SortAscending();
            yardstick.Truncate();
            return yardstick;
        }

        /// <summary>
        /// Hämta outtrimmade mätdata mellan ett givet datum och tid.
        /// </summary>
        /// <param name="measurements"></param>
        /// <param name="dev"></param>
        /// <param name="type"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static MeasurementCollection GetMeasurements(List<DeviceMeasurements> measurements,
            KnownLibraryDevice dev, Measurement type, DateTime start, DateTime end)
        {
            // Sorts and truncates the whole series before searching, so the index search runs on
            // ordered x values.
            var devMeasures = measurements.First(x => x.Name == dev.Name);
            var all = devMeasures.MeasurementsFromType(type);
            all.SortAscending();
            all.Truncate();
            var startIndex = all.Xvalues.FindNearestIndex(start.ToOADate());
            var endIndex = all.Xvalues.FindNearestIndex(end.ToOADate());
            var m = new MeasurementCollection(100000) { Type = type };
            // Keeps readings from startIndex up to but not including endIndex, so the reading
            // nearest to end is left out, and an end before the start gives an empty result.
            m.Xvalues = all.Xvalues.Skip(startIndex).Take(endIndex - startIndex).ToArray();
            m.Yvalues = all.Yvalues.Skip(startIndex).Take(endIndex - startIndex).ToArray();
            return m;
        }

        /// <summary>
        /// The do-while always yields start, even when end is not later than start. Each entry
        /// keeps start's time of day; end is excluded. Example: start D 00:00 and end D+2 00:00
        /// give D and D+1.
        /// </summary>
        private List<DateTime> CreateDateList(DateTime start, DateTime end)
        {
            // skapa listan på de dagar som skall studeras
            var dates = new List<DateTime>();
            DateTime d = start;
            do
            {
                dates.Add(d);
                d = d.AddDays(1);
            } while (d < end);

            return dates;
        }
    }
}

/*
 * Keeps the program-wide lists behind the device library: known library devices loaded through
 * Controller.Library, a legacy list merged by path, and the measurements held per device. Both
 * device lists load lazily on first property access, and DeviceAdded or DeviceRemoved reloads the
 * main list before OnLibraryDevicesChanged fires. Measurement lists are guarded by one lock, and
 * their add and remove events are raised while that lock is held, so a handler must not wait on
 * another thread that needs the lock.
 */
using ElreTec.Shared.Measurements;
using System.Collections.Generic;
using System;
using ElreTec.Controller;
using ElreTec.Shared.Devices;
using System.Linq;

namespace ElreTec.Model
{
    public static class Library
    {

        public delegate void DeviceMeasurementsChanged(int requestId, DeviceMeasurements d);
        [Serializable]
        public delegate void LibraryDevicesChanged();
        public delegate void RemoteSitesChanged();
        /// <summary>
        /// Two summaries are equal when their dates fall on the same calendar day, regardless of
        /// device, type or values; the hash uses the same day ticks, so hashed sets keep one entry
        /// per day.
        /// </summary>
        public class DaySummary : IEquatable<DaySummary>
        {
            public DaySummary(DateTime date, string devicename, Measurement type, double average, int count)
            {
                Date = date;
                DeviceName = devicename;
                Type = type;
                Average = average;
                MeasurementCount = count;
            }

            public bool Equals(DaySummary other)
            {
                if (other is null)
                    return false;
                return this.Date.Date.Ticks == other.Date.Date.Ticks;
            }

            public override int GetHashCode()
            {
                var hashDate = Date.Date.Ticks.GetHashCode();                
                return hashDate;
            }

            public DateTime Date { get; set; }
            public string DeviceName { get; set; }
            public Measurement Type { get; set; }
            public double Average { get; set; }
            public int MeasurementCount { get; set; }
        }

        public class DayData
        {
            public DayData()
            {
                X = new List<double>();
                Y = new List<double>();
            }
            public DateTime Date { get; set; }
            public List<double> X { get; set; }
            public List<double> Y { get; set; }
            public string DeviceName { get; set; }
        }

        public class WeekData
        {
            public WeekData()
            {
                X = new List<double>();
                Y = new List<double>();
            }
            public int Week { get; set; }            
            public List<double> X { get; set; }
            public List<double> Y { get; set; }
        }

        private static List<WeekData> _weekData = null;
        public static List<WeekData> CurrentWeekData { get => _weekData; set => _weekData = value; }
        public static void RemoteSites()
        {
            if (OnRemoteSitesChanged != null)
            {
                OnRemoteSitesChanged();
            }
        }
        private static List<KnownLibraryDevice> _libraryDevices = null;
        private static List<KnownLibraryDevice> _libraryDevicesLegacy = null;

        public static event LibraryDevicesChanged OnLibraryDevicesChanged;

        /// <summary>
        /// Replaces the list with a fresh load on every call, so devices no longer found disappear
        /// from it.
        /// </summary>
        public static void LoadLibraryDevices()
        {
            if (_libraryDevices == null)
            {
                _libraryDevices = new List<KnownLibraryDevice>();
            }

            Controller.Library lib = new Controller.Library();
            _libraryDevices = lib.LoadKnownLibraryDevices();            
        }

        /// <summary>
        /// Unlike LoadLibraryDevices, this merges: only devices whose LibraryPath is not yet listed
        /// are added, and entries are never removed.
        /// </summary>
        public static void LoadLibraryDevicesLegacy()
        {
            if (_libraryDevicesLegacy == null)
            {
                _libraryDevicesLegacy = new List<KnownLibraryDevice>();
            }

            Controller.Library lib = new Controller.Library();
            var newDevs = lib.LoadKnownLibraryDevicesLegacy();
            foreach (var dev in newDevs)
            {
                if (!_libraryDevicesLegacy.Exists(x => x.LibraryPath == dev.LibraryPath))
                {
                    _libraryDevicesLegacy.Add(dev);
                }
            }
        }

        public static List<KnownLibraryDevice> LibraryDevices
        {
            get
            {
                if (_libraryDevices == null)
                {
                    LoadLibraryDevices();
                }
                return _libraryDevices;
            }
        }
        
        public static List<KnownLibraryDevice> LibraryDevicesLegacy
        {
            get
            {
                if (_libraryDevicesLegacy == null)
                {
                    LoadLibraryDevicesLegacy();
                }
                return _libraryDevicesLegacy;
            }
        }

        public static void DeviceRemoved()
        {
            LoadLibraryDevices();
            OnLibraryDevicesChanged?.Invoke();
        }

        public static void DeviceAdded()
        {
            LoadLibraryDevices();
            OnLibraryDevicesChanged?.Invoke();
        }

        private static List<DeviceMeasurements> _measurementsFromDevices = new List<DeviceMeasurements>();
        private static object _deviceLock = new object();
        public static List<DeviceMeasurements> DevicesMeasurements { get => _measurementsFromDevices; set => _measurementsFromDevices = value; }
        public static event DeviceMeasurementsChanged OnDeviceMeasurementsAdded;
        public static event DeviceMeasurementsChanged OnDeviceMeasurementsRemoved;

        /// <summary>
        /// An entry whose Id is already listed is not added again, yet the added event still fires
        /// with the passed object, which may differ from the stored one.
        /// </summary>
        public static void AddDeviceMeasurements(int requestId, DeviceMeasurements d)
        {
            lock (_deviceLock)
            {
                if (!_measurementsFromDevices.Exists(x => x.Id == d.Id))
                {
                    _measurementsFromDevices.Add(d);
                }

                OnDeviceMeasurementsAdded?.Invoke(requestId, d);
            }
        }

        /// <summary>
        /// Removes the first entry with the device's UniqueId and sets its Measurements to null
        /// before notifying, so handlers see the object with null measurements.
        /// </summary>
        public static void RemoveDeviceMeasurements(int requestId, KnownLibraryDevice dev)
        {
            lock (_deviceLock)
            {
                if (_measurementsFromDevices.Exists(x => x.Id == dev.UniqueId))
                {
                    var d = _measurementsFromDevices.First(x => x.Id == dev.UniqueId);
                    _measurementsFromDevices.Remove(d);

                    d.Measurements = null;
                    OnDeviceMeasurementsRemoved?.Invoke(requestId,d);
                }
            }
        }

        /// <summary>
        /// Removes one date from every measurement series of the device. If all series end up
        /// empty, or there were none, Measurements is set to null, but the entry stays in the list.
        /// The event fires in either case, though not when the entry or its measurements were
        /// already null.
        /// </summary>
        public static void RemoveDeviceMeasurements(int requestId, KnownLibraryDevice dev, DateTime date)
        {
            lock (_deviceLock)
            {
                if (_measurementsFromDevices.Exists(x => x.Id == dev.UniqueId))
                {
                    var d = _measurementsFromDevices.First(x => x.Id == dev.UniqueId);
                    if (d == null || d.Measurements == null)
                        return;

                    bool empty = true;

                    for(int i = 0; i < d.Measurements.Count; i++)
                    {
                        d.Measurements[i].Remove(date);
                        empty &= d.Measurements[i].Count == 0;
                    }

                    if (empty)
                    {
                        d.Measurements = null;
                    }

                    OnDeviceMeasurementsRemoved?.Invoke(requestId, d);
                }
            }
        }

        /// <summary>
        /// Removes the entry without raising any event.
        /// </summary>
        public static void RemoveDeviceMeasurements(string uniqueId)
        {
            lock (_deviceLock)
            {
                if (_measurementsFromDevices.Exists(x => x.Id == uniqueId))
                {
                    var d = _measurementsFromDevices.First(x => x.Id == uniqueId);
                    _measurementsFromDevices.Remove(d);
                }
            }
        }

        /// <summary>
        /// Matches on both Id and Name; when none matches, a new empty entry is added and returned,
        /// so this never returns null. An entry with the same Id but another Name leads to a second
        /// entry with that Id.
        /// </summary>
        public static DeviceMeasurements GetDeviceMeasurements(string id, string name)
        {
            DeviceMeasurements ret;
            lock (_deviceLock)
            {
                if (_measurementsFromDevices.Exists(x => x.Id == id && x.Name == name))
                {
                    ret = _measurementsFromDevices.First(x => x.Id == id && x.Name == name);
                }
                else
                {
                    var d = new DeviceMeasurements
                    {
                        Id = id,
                        Name = name
                    };
                    _measurementsFromDevices.Add(d);
                    ret = d;
                }
            }
            return ret;
        }

        public static event RemoteSitesChanged OnRemoteSitesChanged;
    }
}

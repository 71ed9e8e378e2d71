/*
 * Stores sound level readings in a local SQLite file with two tables per device: a fast table of
 * per-second rows and a slow table of per-minute summaries, both keyed by a Date column holding an
 * OLE Automation date. Readings arrive through event handlers attached in the constructor.
 * Wireless and high-resolution readings are written only while the noise web service is not logged
 * in. Cabled-meter readings are batched under a lock and folded into a per-minute accumulator that
 * the LEQ event writes out. Readers take each requested type from the fast table first and fall
 * back to the slow table for types the fast table had no rows for that day. Bulk imports run
 * inside the transaction held in _tr, which StartTransaction opens and CommitTransaction finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using SQLite.Models;

namespace ElreTec.Controller.Database
{
    public class MeasurementDatabase
    {
        /// <summary>
        /// Single list reused by the first LoadMeasurements overload: it is cleared and refilled on
        /// each call and the same object is returned, so a list handed out earlier changes when
        /// that method runs again.
        /// </summary>
        private readonly List<DeviceMeasurements> _measurements = new List<DeviceMeasurements>();
        private const string _dbName = "measurements.db";
        /// <summary>
        /// Shared connection used by most queries here; it is opened in the constructor and closed
        /// in the finalizer. AddDevice, RemoveDevice and GetDevices open their own separate
        /// connections to the same file instead.
        /// </summary>
        private readonly SQLiteDatabase _db = new SQLiteDatabase(Common.DataDir + "\\" + _dbName, true, true);
        /// <summary>
        /// Number of cabled real-time events since the last stored sample; it counts up to 8 and is
        /// then reset to 0.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Highest LCpeak seen in the current batch of eight real-time events; reset together with
        /// count.
        /// </summary>
        private float _LCpeakMax;

        /// <summary>
        /// The connection is opened before any handler is attached, because each handler may write
        /// through _db as soon as it is subscribed.
        /// </summary>
        public MeasurementDatabase()
        {
            _db.OpenConnection(false);
            Common.OnNewHighResRecord += Common_OnNewHighResRecord;
            Common.OnCachedHighResRecord += Common_OnCachedHighResRecord;
            WirelessDevices.OnMeasurementReceived += WirelessDevices_OnMeasurementReceived;
            WirelessDevices.OnCachedMeasurementReceived += WirelessDevices_OnCacheMeasurementReceived;
            WirelessDevices.OnDeviceConnectionChange += WirelessDevices_OnDeviceConnectionChange;
            LevelMeter.OnRealTimeDataBasic += LevelMeter_OnRealTimeDataBasic;
            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            // The meter's id, which names its tables, is known only once its version has been read.
            LevelMeter.OnFirmwareVersion += (version, id, longId) => LevelMeter_OnConnectionChange(true);
            // The meter on USB joins the library under the name it reports, as the imported and
            // wireless devices do. It is also the known device on USB that the settings page and
            // AlarmMonitor find by its id, made known as WirelessSocket makes an announced meter known.
            LevelMeter.OnNameOnlyConfiguration += name =>
            {
                if (int.TryParse(Common.CompactId(LevelMeter.Id), out int id) && !DeviceExists(id))
                    AddDevice(name, id);
                if (!Common.IsDeviceKnown(LevelMeter.Id))
                    Common.AddKnownDevice(new Shared.KnownDevice { UniqueId = LevelMeter.Id, Name = name, Variant = LevelMeter.CurrentVariant, ConnectedOnUsb = true });
                LevelMeter.UsbDevice = Common.DeviceFromUniqueId(LevelMeter.Id);
            };
            LevelMeter.OnLEQDataBasic += LevelMeter_OnLEQDataBasic;
        }

        // Make sure the measurements DB is up-to-date
        public void UpdateDatabase()
        {
            // Each UniqueId must parse as an int: CreateTables runs outside the try, so a
            // non-numeric id throws out of the method and leaves later devices unchecked.
            var list = Model.Library.LibraryDevices;

            foreach (var dev in list)
            {
                DebugLog.Log("Updating Database for  " + dev.UniqueId);
                CreateTables(int.Parse(dev.UniqueId));
                try
                {
                    // Only the fast table is migrated here. Each missing column is added as a
                    // nullable FLOAT, so existing rows read NULL for it, and ReadFast skips those
                    // cells.
                    var fastTable = GetFastTableName(int.Parse(dev.UniqueId));

                    // Each ColumnExists call re-reads the column list, so a column added by an
                    // earlier check is seen by the later ones. Tables made by CreateFastTable
                    // already have LCFmax, LCS and LCeq1s, so these first three checks act only on
                    // tables that lack them.
                    if (!ColumnExists(fastTable, "LCFmax", int.Parse(dev.UniqueId)))
                    {
                        Console.WriteLine("Column does NOT exist");
                        AddColumn(fastTable, "LCFmax", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCS", int.Parse(dev.UniqueId)))
                    {
                        Console.WriteLine("Column does NOT exist");
                        AddColumn(fastTable, "LCS", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq1s", int.Parse(dev.UniqueId)))
                    {
                        Console.WriteLine("Column does NOT exist");
                        AddColumn(fastTable, "LCeq1s", "FLOAT");
                    }

                    if (!ColumnExists(fastTable, "LCFmax", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCFmax", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCSmax", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCSmax", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq1sMax", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCeq1sMax", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq1min", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCeq1min", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LAeq10min", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LAeq10min", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq10min", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCeq10min", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq15min", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCeq15min", "FLOAT");
                    }
                    if (!ColumnExists(fastTable, "LCeq60min", int.Parse(dev.UniqueId)))
                    {
                        DebugLog.Log("Column does NOT exist");
                        AddColumn(fastTable, "LCeq60min", "FLOAT");
                    }
                }
                catch (Exception e)
                {
                    // An exception from any column check or ALTER ends migration for this device
                    // only; the loop continues with the next device.
                    DebugLog.Log(e.Message);
                }
            }
        }

        private List<string> GetColumns(string tableName, int uniqueId)
        {
            var columns = new List<string>();

            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText = string.Format("PRAGMA table_info({0});", tableName);
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                columns.Add(reader.GetString(1));
            }

            // Table was not initialized, so re-initializing
            if (!columns.Any())
            {
                CreateSlowTable(uniqueId);
            }


            return columns;
        }

        /// <summary>
        /// Check if column exists
        /// </summary>
        private bool ColumnExists(string tableName, string columnName, int uniqueId)
        {
            // The match uses List.Contains, so it is exact and case-sensitive: a column stored as
            // LCeq1smax would not match a request for LCeq1sMax.
            var columns = GetColumns(tableName, uniqueId);


            return columns.Contains(columnName);
        }

        /// <summary>
        /// Add new datafield
        /// </summary>
        private void AddColumn(string tableName, string columnName, string datatype)
        {
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            // Table, column and type are placed straight into the statement text, because
            // identifiers cannot be bound as parameters. ALTER TABLE fails if the column already
            // exists, which is why callers check ColumnExists first.
            command.CommandText = string.Format("ALTER TABLE {0} ADD COLUMN {1} {2};", tableName, columnName, datatype);
            command.ExecuteNonQuery();
        }

        #region LevelMeter
        /// <summary>
        /// Creates tables on any connection change, connect or disconnect, regardless of the
        /// web-service login. The id comes from the compacted meter Id, and nothing happens when
        /// that is not numeric.
        /// </summary>
        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            int id = 0;
            if (int.TryParse(Common.CompactId(LevelMeter.Id), out id))
            {
                CreateTables(id);
            }
        }


        /// <summary>
        /// Per-minute accumulator for the cabled meter. AddToSlow raises its maximum fields and
        /// sets its time from batched real-time data; LevelMeter_OnLEQDataBasic fills the Leq
        /// fields and writes it out as one slow row.
        /// </summary>
        private Common.MeasurementFromWirelessV2 _slow = new Common.MeasurementFromWirelessV2();

        /// <summary>
        /// Serializes both cabled-meter handlers, so the accumulator, count and _LCpeakMax are
        /// never updated by two events at once.
        /// </summary>
        private readonly object _usbLock = new object();
        /// <summary>
        /// peakCounters must hold at least four entries; indices 0 to 3 fill the counters above
        /// 105, 110, 115 and 120 in that order.
        /// </summary>
        private void LevelMeter_OnLEQDataBasic(float laeq1min, float laeq10min, float laeq15min, float laeq60min, float lceq1min, float lceq10min, float lceq15min, float lceq60min, byte[] peakCounters)
        {
            lock (_usbLock)
            {
                _slow.LAeq1min = laeq1min;
                _slow.LAeq10min = laeq10min;
                _slow.LAeq15min = laeq15min;
                _slow.LAeq60min = laeq60min;
                _slow.LCeq1min = lceq1min;
                _slow.LCeq10min = lceq10min;
                _slow.LCeq15min = lceq15min;
                _slow.LCeq60min = lceq60min;
                _slow.LCpeakAbove105 = peakCounters[0];
                _slow.LCpeakAbove110 = peakCounters[1];
                _slow.LCpeakAbove115 = peakCounters[2];
                _slow.LCpeakAbove120 = peakCounters[3];
                // No login check is made here, so cabled slow rows are written even while the web
                // service is logged in.
                if (int.TryParse(Common.CompactId(LevelMeter.Id), out int id))
                {
                    // Rounds the time of the last stored real-time sample to the nearest whole
                    // minute. For example, 12:04:45 moves 15 s forward to 12:05:00, while 12:04:30
                    // and 12:04:10 move back to 12:04:00. Only whole seconds are changed, so any
                    // fraction of a second stays in the key.
                    if (_slow.MeasurementTime.Second > 30)
                    {
                        _slow.MeasurementTime = _slow.MeasurementTime.AddSeconds(60 - _slow.MeasurementTime.Second);
                    }
                    else
                    {
                        _slow.MeasurementTime = _slow.MeasurementTime.AddSeconds(-_slow.MeasurementTime.Second);
                    }
                    // Date is the slow table's primary key. If no real-time sample moved
                    // MeasurementTime since the previous call, this INSERT OR REPLACE overwrites
                    // the previous slow row, which has the same rounded time.
                    AddSlow(id, _slow, false);
                }
                // Clearing the maxima starts a fresh maximum for the next minute. The Leq fields
                // and peak counters are not cleared, because the next LEQ event overwrites all of
                // them.
                _slow.LAFmax = 0;
                _slow.LASmax = 0;
                _slow.LAeq1sMax = 0;
                _slow.LCpeak = 0;
                _slow.LCFmax = 0;
                _slow.LCSmax = 0;
                _slow.LCeq1sMax = 0;
            }
        }

        /// <summary>
        /// Each field keeps the highest value since the last reset. After a reset to 0, samples of
        /// 62.1 and then 58.4 leave 62.1. The time is simply overwritten with the latest sample's
        /// time. The caller already holds _usbLock.
        /// </summary>
        private void AddToSlow(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s)
        {
            _slow.LAFmax = Math.Max(_slow.LAFmax, dBAfast);
            _slow.LASmax = Math.Max(_slow.LASmax, dBAslow);
            _slow.LAeq1sMax = Math.Max(_slow.LAeq1sMax, laeq1s);
            _slow.LCpeak = Math.Max(_slow.LCpeak, LCpeak);
            _slow.LCFmax = Math.Max(_slow.LCFmax, dbCfast);
            _slow.LCSmax = Math.Max(_slow.LCSmax, dbCslow);
            _slow.LCeq1sMax = Math.Max(_slow.LCeq1sMax, lceq1s);
            _slow.MeasurementTime = dt;
        }

        /// <summary>
        /// Only every eighth event is stored. count runs from 1 to 8, and on the eighth event that
        /// event's values are written, except LCpeak, which is the highest of all eight. With peaks
        /// of 90, 97, 93 and so on, the batch stores 97 even though it arrived second. All other
        /// readings of the first seven events are dropped.
        /// </summary>
        private void LevelMeter_OnRealTimeDataBasic(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s)
        {

            lock (_usbLock)
            {
                count++;
                if (LCpeak > _LCpeakMax)
                {
                    _LCpeakMax = LCpeak;
                }
                if (count >= 8)
                {
                    if (int.TryParse(Common.CompactId(LevelMeter.Id), out int id))
                    {
                        AddToSlow(dt, dBAfast, laeq1s, dBAslow, _LCpeakMax, dbCfast, dbCslow, lceq1s);
                        AddFastV2(id, dt, dBAfast, laeq1s, dBAslow, _LCpeakMax, dbCfast, dbCslow, lceq1s, false);
                    }
                    // The reset happens even when the id is not numeric, so a batch that could not
                    // be stored is discarded rather than carried into the next one.
                    _LCpeakMax = 0;
                    count = 0;
                }

            }
        }

        #endregion LevelMeter
        #region WirelessDevices

        /// <summary>
        /// Tables are created only on connect and only while the web service is not logged in,
        /// which matches the wireless handlers that skip local storage during a login.
        /// </summary>
        private void WirelessDevices_OnDeviceConnectionChange(int id, bool isConnected)
        {
            if (isConnected && !Common.NoiseWebService.IsLoggedIn())
            {
                CreateTables(id);
            }
        }

        #endregion WirelessDevices

        /// <summary>
        /// Closes the shared connection only when the garbage collector finalizes this instance;
        /// nothing else here closes _db.
        /// </summary>
        ~MeasurementDatabase()
        {
            _db.CloseConnection();
        }

        #region get/add/remove measurements

        #region Common highres events

        public void Common_OnNewHighResRecord(int id, Common.HighResRecordV2 record)
        {
            // Never add measurements if user if logged in, since all
            //measurements goes to webservice instead.
            if (!Common.NoiseWebService.IsLoggedIn())
            {
                // isTransaction is false, so each row of the record is committed on its own.
                AddFast(id, record, false);
            }
        }

        private void Common_OnCachedHighResRecord(int id, Common.HighResRecordV2 record)
        {
            if (!Common.NoiseWebService.IsLoggedIn())
            {
                // Cached blocks join the cache's transaction, as cached readings do.
                AddFast(id, record, true);
            }
        }

        #endregion Common highres events

        #region WirelessDevices events

        private void WirelessDevices_OnMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            // Never add measurements if user if logged in, since all
            //measurements goes to webservice instead.
            if (!Common.NoiseWebService.IsLoggedIn())
            {
                // Live readings are written with isTransaction false and commit immediately, one
                // slow row each.
                AddSlow(id, meas, false);
            }
        }

        private void WirelessDevices_OnCacheMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            if (!Common.NoiseWebService.IsLoggedIn())
            {
                // Cached readings pass isTransaction true, so they join _tr when it is set; while
                // _tr is null, AddSlow writes them without a transaction.
                AddSlow(id, meas, true);
            }
        }

        private string GetFastTableName(int id)
        {
            // Table names are built from the numeric id: id 1234 gives Device_1234_Fast here and
            // Device_1234_Slow below. Every query in this class embeds these names in its SQL
            // text.
            return "Device_" + id + "_Fast";
        }

        private string GetSlowTableName(int id)
        {
            return "Device_" + id + "_Slow";
        }

        #endregion WirelessDevices events

        /// <summary>
        /// Determines whether the given device name is known - or on the other hand, if it is a new device.
        /// </summary>
        public bool DeviceExists(string name, ref int id)
        {
            // Only the first matching row is used. id is set to that row's Id and is left
            // unchanged when no row matches, so callers must check the return value before relying
            // on id.
            var exists = false;
            var conn = _db.Connection;
            var command = conn.CreateCommand();

            command.CommandText =
                string.Format(CultureInfo.InvariantCulture, "SELECT Id,Name FROM {0} WHERE Name = @Name", "Devices");
            command.Parameters.AddWithValue("@Name", name);
            using (var dataset = command.ExecuteReader())
            {
                while (dataset.Read())
                {
                    id = dataset.GetInt32(0);
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Determines whether the given device id is known - or on the other hand, if it is a new device.
        /// </summary>
        public bool DeviceExists(int id)
        {
            // The id is written quoted into the query. SQLite converts the text when comparing it
            // against the INTEGER Id column, so '7' matches Id 7.
            var exists = false;
            var conn = _db.Connection;
            var command = conn.CreateCommand();

            command.CommandText =
                string.Format(CultureInfo.InvariantCulture, "SELECT Id,Name FROM {0} WHERE Id = '{1}'", "Devices",
                    id);
            var dataset = command.ExecuteReader();

            while (dataset.Read())
            {
                exists = true;
                break;
            }

            return exists;
        }


        /// <summary>
        /// Adds a device in library
        /// </summary>
        public void AddDevice(string name, int id)
        {
            // INSERT OR REPLACE is keyed by Id: an existing Id gets its Name replaced, and a new
            // Id adds a row. A separate connection is opened and closed for this.
            // Model.Library.DeviceAdded runs only after the insert succeeds, because any failure jumps
            // to the catch.
            try
            {
                var sql =
                    $"INSERT or REPLACE INTO {"Devices"} (Id,Name)VALUES({id},@Name)";
                var db = new SQLiteDatabase(Common.DataDir + "\\measurements.db", true, true);
                db.OpenConnection(false);
                var command = new SQLiteCommand(sql, db.Connection);
                command.Parameters.AddWithValue("@Name", name);
                command.ExecuteNonQuery();
                db.CloseConnection();
                Model.Library.DeviceAdded();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        public void RemoveDevice(string name, int id)
        {
            try
            {
                // The row is deleted only when both Id and Name match. DropAllTables, however,
                // runs whenever the DELETE does not throw, so the device's tables are dropped even
                // when no row matched.
                var sql =
                    $"DELETE FROM {"Devices"} WHERE Id = {id} AND Name =@Name;";
                var db = new SQLiteDatabase(Common.DataDir + "\\measurements.db", true, true);
                db.OpenConnection(false);
                var command = new SQLiteCommand(sql, db.Connection);
                command.Parameters.AddWithValue("@Name", name);
                command.ExecuteNonQuery();
                db.CloseConnection();
                DropAllTables(id);
                Model.Library.DeviceRemoved();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        public List<KnownLibraryDevice> GetDevices()
        {
            // Reads every stored device over a separate connection. When Common.DeviceFromUniqueId
            // knows a device, its name replaces the stored one; otherwise the stored Name is kept.
            var devices = new List<KnownLibraryDevice>();

            var db = new SQLiteDatabase(Common.DataDir + "\\measurements.db", true, true);
            db.OpenConnection(false);
            var conn = db.Connection;
            var command = conn.CreateCommand();

            command.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT Id,Name FROM {0}", "Devices");
            var dataset = command.ExecuteReader();

            var tmpDevice = new KnownLibraryDevice();


            while (dataset.Read())
            {
                tmpDevice = new KnownLibraryDevice
                {
                    UniqueId = dataset.GetInt32(0).ToString(),
                    Name = dataset.GetString(1),
                };

                var knownDevice = Common.DeviceFromUniqueId(tmpDevice.UniqueId);

                if (knownDevice != null)
                {
                    tmpDevice.Name = knownDevice.Name;
                }
                devices.Add(tmpDevice);
            }

            db.CloseConnection();
            return devices;
        }

        /// <summary>
        /// Returns one entry per day from start onward, keeping start's time of day. Because the
        /// test comes after the add, start is always included, even when end is not later. For
        /// example, start 1 Mar 09:00 and end 3 Mar 00:00 give 1 Mar 09:00 and 2 Mar 09:00, because
        /// 3 Mar 09:00 is not before end.
        /// </summary>
        private List<DateTime> CreateDateList(DateTime start, DateTime end)
        {
            var datesList = new List<DateTime>();
            var next = start;
            do
            {
                datesList.Add(next);
                next = next.AddDays(1);
            } while (next < end);

            return datesList;
        }

        /// <summary>
        /// Loads each device for every day of the range, limited each day to the time-of-day window
        /// from startOfDay to endOfDay, and returns the shared _measurements list.
        /// </summary>
        public List<DeviceMeasurements> LoadMeasurements(List<KnownLibraryDevice> devices, DateTime start, DateTime end,
            TimeSpan startOfDay, TimeSpan endOfDay, List<Measurement> types)
        {
            var datesList = CreateDateList(start, end);
            _measurements.Clear();
            // fastdBA, slowdBA, fastdBC, slowdBC and LCpeak appear in both lists, so they come from
            // the fast table when it has rows for the day and from the slow table otherwise. The
            // per-minute Leq types and peak counters come only from the slow table.
            var fastTypes = types.Where(x => x == Measurement.fastdBA || x == Measurement.slowdBA || x == Measurement.fastdBC || x == Measurement.slowdBC || x == Measurement.laeq1s || x == Measurement.lceq1s || x == Measurement.LCpeak).ToList();
            var slowTypes = types.Where(x => x == Measurement.leq1min || x == Measurement.leq10min || x == Measurement.leq15min || x == Measurement.leq60min || x == Measurement.lceq1min || x == Measurement.lceq10min || x == Measurement.lceq15min || x == Measurement.lceq60min || x == Measurement.LCpeak || x == Measurement.peaksAbove105 || x == Measurement.peaksAbove110 || x == Measurement.peaksAbove115 || x == Measurement.peaksAbove120 || x == Measurement.fastdBA || x == Measurement.slowdBA || x == Measurement.fastdBC || x == Measurement.slowdBC).ToList();
            foreach (var dev in devices)
            {

                var meas = new DeviceMeasurements()
                {
                    Id = dev.UniqueId,
                    Name = dev.Name,
                };
                foreach (var date in datesList)
                {
                    // Read fast measurements if available
                    var typesLeft = ReadFast(int.Parse(dev.UniqueId), date, startOfDay, endOfDay, fastTypes, ref meas);
                    // Example with types fastdBA and leq1min. If the fast table has LAFmax rows
                    // that day, typesLeft is {fastdBA} and only leq1min is read from the slow
                    // table. If it has none, typesLeft is empty and fastdBA is read from the slow
                    // table's LAFmax as well.
                    var typesLeft2 = slowTypes.Except(typesLeft).ToList();

                    // Read slow measurements
                    ReadSlow(int.Parse(dev.UniqueId), date, startOfDay, endOfDay, typesLeft2, ref meas);
                }
                // Collections are added once per day, so sorting after the last day puts each one
                // in time order.
                foreach (var measurement in meas.Measurements)
                {
                    measurement.SortAscending();
                }
                _measurements.Add(meas);
            }

            return _measurements;
        }

        /// <summary>
        /// Fetches measurements from a given device, restricted by date
        /// </summary>
        public void LoadMeasurements(int requestId, KnownLibraryDevice device, List<DateTime> dates,
            TimeSpan measStart, TimeSpan measEnd, List<Measurement> types)
        {

            // Unlike the other overload, LCpeak is not in the fast list here, so it is read only
            // from the slow LCpeakMax column. The four weighted levels still fall back to the slow
            // table per day. Results go to Model.Library.AddDeviceMeasurements under requestId instead
            // of being returned, and _measurements is not touched.
            var fastTypes = types.Where(x => x == Measurement.fastdBA || x == Measurement.slowdBA || x == Measurement.fastdBC || x == Measurement.slowdBC || x == Measurement.laeq1s || x == Measurement.lceq1s).ToList();
            var slowTypes = types.Where(x => x == Measurement.leq1min || x == Measurement.leq10min || x == Measurement.leq15min || x == Measurement.leq60min || x == Measurement.lceq1min || x == Measurement.lceq10min || x == Measurement.lceq15min || x == Measurement.lceq60min || x == Measurement.LCpeak || x == Measurement.peaksAbove105 || x == Measurement.peaksAbove110 || x == Measurement.peaksAbove115 || x == Measurement.peaksAbove120 || x == Measurement.fastdBA || x == Measurement.slowdBA || x == Measurement.fastdBC || x == Measurement.slowdBC).ToList();

            var meas = new DeviceMeasurements()
            {
                Id = device.UniqueId,
                Name = device.Name,
            };

            foreach (var date in dates)
            {
                // Read fast measurements if available
                var typesLeft = ReadFast(int.Parse(device.UniqueId), date, measStart, measEnd, fastTypes, ref meas);
                var typesLeft2 = slowTypes.Except(typesLeft).ToList();

                // Read slow measurements
                ReadSlow(int.Parse(device.UniqueId), date, measStart, measEnd, typesLeft2, ref meas);
            }

            foreach (var measurement in meas.Measurements)
            {
                measurement.SortAscending();
            }
            Model.Library.AddDeviceMeasurements(requestId, meas);
        }

        /// <summary>
        /// Runs one fast-table query per type over the window from date + start to date + end. It
        /// returns the types that produced at least one row, which the caller removes from its
        /// slow-table list.
        /// </summary>
        private List<Measurement> ReadFast(int id, DateTime date, TimeSpan start, TimeSpan end, List<Measurement> types,
            ref DeviceMeasurements deviceMeasurements)
        {
            var typesRead = new List<Measurement>();
            var conn = _db.Connection;

            // The bounds are OADates, where the time of day is the fraction of a day: 06:00 adds
            // 0.25 and 18:00 adds 0.75. BETWEEN includes both ends, and InvariantCulture in the
            // format keeps a decimal point whatever the locale.
            var dateStart = date.Date.Add(start).ToOADate();
            var dateEnd = date.Date.Add(end).ToOADate();

            var dbTypes = new Dictionary<Measurement, string>()
            {
                {Measurement.fastdBA, "LAFmax"},
                {Measurement.laeq1s, "LAeq1s"},
                {Measurement.slowdBA, "LAS"},
                {Measurement.fastdBC, "LCFmax"},
                {Measurement.slowdBC, "LCS"},
                {Measurement.LCpeak, "LCpeakMax"},
                {Measurement.lceq1s, "LCeq1s"},
            };

            // Every type passed in must be a key of dbTypes, or the lookup throws; both callers
            // filter their fast lists down to these keys.
            foreach (var type in types)
            {
                var command = conn.CreateCommand();
                command.CommandText =
                    string.Format(CultureInfo.InvariantCulture, "SELECT Date,{0} FROM {1} WHERE Date BETWEEN {2} AND {3}", dbTypes[type], GetFastTableName(id), dateStart, dateEnd);

                var dataset = command.ExecuteReader();
                var meas = new MeasurementCollection(100000) { Type = type };
                while (dataset.Read())
                {
                    // NULL cells, such as columns an insert left out, are skipped rather than
                    // stored as zero.
                    if (!dataset.IsDBNull(1))
                        meas.Add(dataset.GetDouble(0), dataset.GetFloat(1));
                }

                if (meas.Count > 0)
                {
                    typesRead.Add(type);
                }

                // The collection is added even when it is empty, so every requested type gets an
                // entry for each day.
                deviceMeasurements.AddMeasurementCollection(meas);
            }

            return typesRead;
        }

        /// <summary>
        /// Uses the same per-type window query as ReadFast, but against the slow table, and logs
        /// failures per type instead of throwing them.
        /// </summary>
        private void ReadSlow(int id, DateTime date, TimeSpan start, TimeSpan end, List<Measurement> types,
            ref DeviceMeasurements deviceMeasurements)
        {
            var conn = _db.Connection;


            var dateStart = date.Date.Add(start).ToOADate();
            var dateEnd = date.Date.Add(end).ToOADate();

            // Measurement types from database
            var dbTypes = new Dictionary<Measurement, string>
            {
                {Measurement.leq1min, "LAeq1min"},
                {Measurement.leq10min, "LAeq10min"},
                {Measurement.leq15min, "LAeq15min"},
                {Measurement.leq60min, "LAeq60min"},
                {Measurement.LCpeak, "LCpeakMax"},
                {Measurement.peaksAbove105, "LCpeakAbove105dBCount"},
                {Measurement.peaksAbove110, "LCpeakAbove110dBCount"},
                {Measurement.peaksAbove115, "LCpeakAbove115dBCount"},
                {Measurement.peaksAbove120, "LCpeakAbove120dBCount"},
                {Measurement.fastdBA, "LAFmax"},
                {Measurement.slowdBA, "LASmax"},
                {Measurement.fastdBC, "LCFmax"},
                {Measurement.slowdBC, "LCSmax"},
                {Measurement.lceq1min, "LCeq1min"},
                {Measurement.lceq10min, "LCeq10min"},
                {Measurement.lceq15min, "LCeq15min"},
                {Measurement.lceq60min, "LCeq60min"},
            };
            foreach (var type in types)
            {
                var command = conn.CreateCommand();
                command.CommandText =
                    string.Format(CultureInfo.InvariantCulture, "SELECT Date,{0} FROM {1} WHERE Date BETWEEN {2} AND {3}", dbTypes[type], GetSlowTableName(id), dateStart, dateEnd);
                try
                {
                    var dataset = command.ExecuteReader();
                    var meas = new MeasurementCollection(100000) { Type = type };

                    // Peak counters are INTEGER columns read with GetInt32, and no upper limit is
                    // applied to them.
                    if (type == Measurement.peaksAbove105
                        || type == Measurement.peaksAbove110
                        || type == Measurement.peaksAbove115
                        || type == Measurement.peaksAbove120)
                    {
                        while (dataset.Read())
                        {
                            meas.Add(dataset.GetDouble(0), dataset.GetInt32(1));
                        }
                    }
                    else
                    {
                        // Any exception while reading rows ends this type's loop but keeps the
                        // rows already added, which are still truncated and added below. In the
                        // peak-counter branch an exception goes to the outer catch instead, and
                        // the collection is dropped.
                        try
                        {
                            while (dataset.Read())
                            {
                                var val = dataset.GetFloat(1);
                                // Values of 130 or more are left out of the collection.
                                if (val < 130)
                                    meas.Add(dataset.GetDouble(0), val);
                            }
                        }
                        catch (Exception e)
                        {
                            DebugLog.Log(e.Message);
                        }
                    }
                    meas.Truncate();
                    deviceMeasurements.AddMeasurementCollection(meas);
                }
                catch (Exception ex)
                {
                    // A failing query, such as one on a missing table or column, skips only this
                    // type; the loop continues with the next one.
                    DebugLog.Log(ex.Message);
                }
            }
        }

        #endregion get/add/remove measurements

        #region database handling

        public void CreateTables(int id)
        {
            // Each table is checked and created on its own, so a device that has only one of the
            // two gets the other.
            var fastTable = GetFastTableName(id);
            var slowTable = GetSlowTableName(id);

            if (!TableExists(fastTable))
                CreateFastTable(id);

            if (!TableExists(slowTable))
                CreateSlowTable(id);
        }

        private bool TableExists(string tableName)
        {
            // ExecuteScalar returns null when sqlite_master has no table of that name.
            using (var cmd = new SQLiteCommand(_db.Connection))
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + tableName + "';";
                var result = cmd.ExecuteScalar();
                return result != null;
            }
        }

        public void DropAllTables(int id)
        {
            // DROP TABLE IF EXISTS turns this into a no-op for tables that were never created.
            DropTable(GetFastTableName(id));
            DropTable(GetSlowTableName(id));
        }

        private void DropTable(string name)
        {
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText = string.Format("DROP TABLE IF EXISTS {0};", name);
            command.ExecuteNonQuery();
        }

        public void CreateDeviceTable()
        {
            // Id is INTEGER PRIMARY KEY, so AddDevice's INSERT OR REPLACE replaces the row with
            // the same Id. This table must exist before DeviceExists, AddDevice, RemoveDevice or
            // GetDevices run.
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText =
                string.Format("CREATE TABLE IF NOT EXISTS {0} (Id INTEGER PRIMARY KEY, Name TEXT);", "Devices");
            command.ExecuteNonQuery();
        }

        private void CreateFastTable(int id)
        {
            // Date is the primary key, so there is one row per OADate, and writes at the same
            // instant replace each other. This column set is the base that UpdateDatabase extends.
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText =
                string.Format(
                    "CREATE TABLE IF NOT EXISTS {0} (Date DOUBLE PRIMARY KEY, LAFmax FLOAT, LAeq1s FLOAT, LAS FLOAT, LCpeakMax FLOAT, LCFmax FLOAT, LCS FLOAT, LCeq1s FLOAT);",
                    GetFastTableName(id));
            command.ExecuteNonQuery();
        }

        private void CreateSlowTable(int id)
        {
            // Column order matters, because ExportTableToCSV skips columns by position rather than
            // by name.
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText =
                string.Format(@"CREATE TABLE IF NOT EXISTS
                    {0} (
                    Date   DOUBLE PRIMARY KEY,
                    LAFmax FLOAT,
                    LAeq1smax FLOAT,
                    LASmax FLOAT,
                    LCpeakMax FLOAT,
                    LAeq1min FLOAT,
                    LAeq15min FLOAT,
                    LAeq60min FLOAT,
                    LCpeakAbove105dBCount INTEGER, 
                    LCpeakAbove110dBCount INTEGER,
                    LCpeakAbove115dBCount INTEGER,
                    LCpeakAbove120dBCount INTEGER,
                    LCFmax FLOAT, 
                    LCSmax FLOAT,
                    LAeq10min FLOAT,
                    LCeq1sMax FLOAT,
                    LCeq1min FLOAT,
                    LCeq10min FLOAT,
                    LCeq15min FLOAT,
                    LCeq60min FLOAT); ",
                    GetSlowTableName(id));
            command.ExecuteNonQuery();
        }

        public List<DateTime> GetAvailableDates(string uid)
        {
            // A non-numeric uid gives an empty list. Dates whose year is later than the current
            // year are removed.
            var ret = new List<DateTime>();
            int id = 0;
            if (int.TryParse(uid, out id))
            {
                ret = GetAvailableDates(id);
                ret.RemoveAll(x => x.Year > DateTime.Now.Year);
                
            }
            return ret;
            
        }



        /// <summary>
        /// Returns all the available dates for the given device in slow table
        /// </summary>
        public List<DateTime> GetAvailableDates(int id)
        {
            // Each slow row's OADate is reduced to its day, and Distinct keeps one entry per day
            // in first-seen order. The query has no ORDER BY, so the list is not sorted here. A
            // missing table is logged and yields an empty list.
            var dates = new List<DateTime>();
            var conn = _db.Connection;
            var command = conn.CreateCommand();
            command.CommandText =
                string.Format(CultureInfo.InvariantCulture, "SELECT Date FROM {0}",
                    GetSlowTableName(id));
            try
            {
                var dataset = command.ExecuteReader();

                while (dataset.Read())
                {
                    dates.Add(DateTime.FromOADate(dataset.GetDouble(0)).Date);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }

            return dates.Distinct().ToList();
        }

        #endregion database handling

        #region export to file

        public void StartTransaction()
        {
            // Opens a transaction on the shared connection and keeps it in _tr. InsertInFastDb,
            // InsertInSlowDb and writes called with isTransaction true attach their commands to
            // it. It must be followed by CommitTransaction.
            _tr = _db.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public void CommitTransaction()
        {
            // StartTransaction must have run first; while _tr is null this throws.
            _tr.Commit();
            _tr = null;
        }
        public void ExportTableToCSV(string uid,string path)
        {
            // Writes the device's slow-table rows between Common.SelectedRange's Start date plus
            // TimeStart and its End date plus TimeEnd, as semicolon-separated lines. The file at
            // path is overwritten. A non-numeric uid writes nothing and creates no file.
            var command = _db.Connection.CreateCommand();

            var dateStart = Common.SelectedRange.Start.Date.Add(Common.SelectedRange.TimeStart).ToOADate();
            var dateEnd = Common.SelectedRange.End.Date.Add(Common.SelectedRange.TimeEnd).ToOADate();
            int id = 0;
            if(int.TryParse(uid,out id))
            {
                command.CommandText =
               string.Format(CultureInfo.InvariantCulture, "SELECT * FROM {0} WHERE Date BETWEEN {1} AND {2}",
                   GetSlowTableName(id), dateStart, dateEnd);

                var dataset = command.ExecuteReader();
                const string delimiter = ";";
                string line = "";
                var filewriter = new StreamWriter(path);



                // Skriv overskriften
                if (dataset.Read())
                {
                    // The first Read enables the header and also positions the reader on the first
                    // data row, which the do-while below writes before reading the next. With no
                    // rows, neither header nor data is written and the file is left empty.
                    for (int i = 0; i < dataset.FieldCount; i++)
                    {
                        // With the column order from CreateSlowTable, counting Date as 0, the
                        // skipped positions are LAeq60min (7), the four peak-counter columns (8 to
                        // 11), LAeq10min and LCeq1sMax (14, 15), and LCeq10min, LCeq15min and
                        // LCeq60min (17 to 19). The same list appears in the row loop, and both
                        // must stay in step so headers and values line up.
                        if (i == 7
                            || i == 8
                            || i == 9
                            || i == 10
                            || i == 11
                            || i == 14
                            || i == 15
                            || i == 17
                            || i == 18
                            || i == 19)
                            continue;
                        line += dataset.GetName(i);

                        // Kun tilføj delimiteren hvis vi IKKE er ved den sidste værdi
                        if (i < dataset.FieldCount - 1)
                            line += delimiter;
                    }

                    filewriter.WriteLine(line);
                }

                if (dataset.HasRows)
                {
                    // The header branch already read the first row, so the do-while writes that
                    // row first and then continues with each further Read.
                    do
                    {
                        line = "";

                        for (int i = 0; i < dataset.FieldCount; i++)
                        {
                            if (i == 7
                                || i == 8
                                || i == 9
                                || i == 10
                                || i == 11
                                || i == 14
                                || i == 15
                                || i == 17
                                || i == 18
                                || i == 19)
                                continue;

                            if (i == 0)
                            {
                                // Column 0 holds the OADate, which is converted back and formatted
                                // with the current culture's default date and time format.
                                var dt = dataset.GetDouble(i);
                                var date = DateTime.FromOADate(dt);
                                line += date.ToString();
                            }
                            else if (dataset.GetFieldType(i) == typeof(double))
                            {
                                // Double columns get one decimal in the current culture's format,
                                // so 63.27 becomes 63.3. NULL cells become "0" in every column
                                // except Date.
                                if (!dataset.IsDBNull(i))
                                    line += dataset.GetFieldValue<double>(i).ToString("F1");
                                else
                                    line += "0";
                            }
                            else
                            {
                                if (!dataset.IsDBNull(i))
                                    line += dataset.GetValue(i).ToString();
                                else
                                    line += "0";
                            }

                            // Kun tilføj delimiteren hvis vi IKKE er ved den sidste værdi
                            if (i < dataset.FieldCount - 1)
                                line += delimiter;
                        }

                        filewriter.WriteLine(line);
                        // Each row is flushed as soon as it is written, so rows already written
                        // stay in the file if a later row throws.
                        filewriter.Flush();
                    } while (dataset.Read());
                }

                filewriter.Close();
            }

            
        }

        #endregion export to file

        #region Importing from web to Database

        public void AddFastMeasurements(List<DeviceMeasurements> measurements)
        {
            // For each device with a numeric compact id, makes sure both tables exist and writes
            // all rows in one transaction begun on Common.MeasurementDatabase. InsertInFastDb
            // attaches this instance's _tr, so Common.MeasurementDatabase must be this same
            // instance.
            foreach (var measurement in measurements)
            {
                int id = 0;
                if (int.TryParse(Common.CompactId(measurement.Id), out id))
                {
                    CreateTables(id);
                    Common.MeasurementDatabase.StartTransaction();
                    // The insert leaves out LCeq1s, and InsertInFastDb binds 0 for LCFmax and LCS.
                    // Imported fast rows therefore have LCeq1s NULL and C-weighted fast levels of
                    // 0. Because INSERT OR REPLACE replaces whole rows, a row already stored at
                    // the same Date loses its LCeq1s.
                    var sql =
                   $"INSERT or REPLACE INTO {GetFastTableName(id)} (Date,LAFmax,LAeq1s,LAS,LCpeakMax,LCFmax,LCS)VALUES(@Date,@LAFmax,@LAeq1s,@LAS,@LCpeakMax,@LCFmax,@LCS)";
                    using (var cmd = new SQLiteCommand(sql, _db.Connection))
                    {
                        var lafMax = measurement.MeasurementsFromType(Measurement.fastdBA);
                        var leq1s = measurement.MeasurementsFromType(Measurement.laeq1s);
                        var lasMax = measurement.MeasurementsFromType(Measurement.slowdBA);
                        var lcpeakMax = measurement.MeasurementsFromType(Measurement.LCpeak);
                        lafMax.Truncate();
                        leq1s.Truncate();
                        lasMax.Truncate();
                        lcpeakMax.Truncate();

                        // The row count and dates come from the LAeq1s series, and the other
                        // series are read at the same index. A shorter series throws for the
                        // surplus rows, which are logged with their date and skipped while the
                        // rest still commit.
                        for (int i = 0; i < leq1s.Xvalues.Length; i++)
                        {
                            try
                            {
                                InsertInFastDb(cmd, leq1s.Xvalues[i], lafMax.Yvalues[i], leq1s.Yvalues[i], lasMax.Yvalues[i], lcpeakMax.Yvalues[i]);
                            }
                            catch
                            {
                                DebugLog.Log("EX: Date " + DateTime.FromOADate(leq1s.Xvalues[i]).ToString());
                            }
                        }
                    }
                    Common.MeasurementDatabase.CommitTransaction();
                }
            }
        }

        public void AddSlowMeasurements(List<DeviceMeasurements> measurements)
        {
            // Imports slow rows per device the same way, with one transaction per device begun on
            // Common.MeasurementDatabase, which must be this instance.
            foreach (var measurement in measurements)
            {
                int id = 0;
                if (int.TryParse(Common.CompactId(measurement.Id), out id))
                {
                    CreateTables(id);
                    Common.MeasurementDatabase.StartTransaction();

                    // The column list leaves out LAeq1smax, LAeq10min, LCeq1sMax and LCeq10min.
                    // Imported slow rows hold NULL there, and a replaced row loses any values it
                    // had in those columns.
                    var sql =
                   $"INSERT or REPLACE INTO {GetSlowTableName(id)} (Date,LAFmax,LASmax,LAeq1min,LAeq15min,LAeq60min,LCpeakMax,LCFmax,LCSmax,LCeq1min,LCeq15min,LCeq60min,LCpeakAbove105dBCount,LCpeakAbove110dBCount,LCpeakAbove115dBCount,LCpeakAbove120dBCount)VALUES(@Date,@LAFmax,@LASmax,@LAeq1min,@LAeq15min,@LAeq60min,@LCpeakMax,@LCFmax,@LCSmax,@LCeq1min,@LCeq15min,@LCeq60min,@LCpeakAbove105dBCount,@LCpeakAbove110dBCount,@LCpeakAbove115dBCount,@LCpeakAbove120dBCount)";
                    using (var cmd = new SQLiteCommand(sql, _db.Connection))
                    {
                        var lafMax = measurement.MeasurementsFromType(Measurement.fastdBA);
                        var lasMax = measurement.MeasurementsFromType(Measurement.slowdBA);
                        var leq1min = measurement.MeasurementsFromType(Measurement.leq1min);
                        var leq15min = measurement.MeasurementsFromType(Measurement.leq15min);
                        var leq60min = measurement.MeasurementsFromType(Measurement.leq60min);
                        var lcpeakMax = measurement.MeasurementsFromType(Measurement.LCpeak);
                        var lcMax = measurement.MeasurementsFromType(Measurement.fastdBC);
                        var lcsMax = measurement.MeasurementsFromType(Measurement.slowdBC);
                        var lceq1min = measurement.MeasurementsFromType(Measurement.lceq1min);
                        var lceq15min = measurement.MeasurementsFromType(Measurement.lceq15min);
                        var lceq60min = measurement.MeasurementsFromType(Measurement.lceq60min);
                        var peaksAbove105 = measurement.MeasurementsFromType(Measurement.peaksAbove105);
                        var peaksAbove110 = measurement.MeasurementsFromType(Measurement.peaksAbove110);
                        var peaksAbove115 = measurement.MeasurementsFromType(Measurement.peaksAbove115);
                        var peaksAbove120 = measurement.MeasurementsFromType(Measurement.peaksAbove120);
                        leq1min.Truncate();

                        // The leq1min count after Truncate sets the row count, and every other
                        // series is cut to it. Each row's Date is taken from lafMax rather than
                        // leq1min, so the two series must share timestamps index by index.
                        int count = leq1min.Count;
                        lafMax.TruncateTo(count);
                        lasMax.TruncateTo(count);
                        leq1min.TruncateTo(count);
                        leq15min.TruncateTo(count);
                        leq60min.TruncateTo(count);
                        lcpeakMax.TruncateTo(count);
                        lcMax.TruncateTo(count);
                        lcsMax.TruncateTo(count);
                        lceq1min.TruncateTo(count);
                        lceq15min.TruncateTo(count);
                        lceq60min.TruncateTo(count);
                        peaksAbove105.TruncateTo(count);
                        peaksAbove110.TruncateTo(count);
                        peaksAbove115.TruncateTo(count);
                        peaksAbove120.TruncateTo(count);
                        for (int i = 0; i < leq1min.Xvalues.Length; i++)
                        {
                            try
                            {
                                // The zeros passed here go to @LAeq1smax, @LAeq10min, @LCeq1sMax
                                // and @LCeq10min, which this insert's SQL does not list. Peak
                                // counts are cast from double to int, which drops any fraction.
                                InsertInSlowDb(cmd, lafMax.Xvalues[i], lafMax.Yvalues[i], 0, lasMax.Yvalues[i], lcpeakMax.Yvalues[i],
                                    leq1min.Yvalues[i], 0, leq15min.Yvalues[i], leq60min.Yvalues[i],
                                    (int)peaksAbove105.Yvalues[i],
                                    (int)peaksAbove110.Yvalues[i],
                                    (int)peaksAbove115.Yvalues[i],
                                    (int)peaksAbove120.Yvalues[i],
                                    lcMax.Yvalues[i],
                                    lcsMax.Yvalues[i], 0, lceq1min.Yvalues[i], 0,
                                    lceq15min.Yvalues[i], lceq60min.Yvalues[i]);
                            }
                            catch
                            {
                                // Only the SQL text is logged, not the failing row or its
                                // exception.
                                DebugLog.Log(sql);
                            }
                        }
                    }
                    Common.MeasurementDatabase.CommitTransaction();
                }
            }
        }

        /// <summary>
        /// Binds one row's values to the shared command and runs it inside _tr, which
        /// StartTransaction must have opened. LCFmax and LCS are always bound to 0, whatever the
        /// source data holds.
        /// </summary>
        private void InsertInFastDb(SQLiteCommand cmd, double oadate, double lafMax, double laeq1s, double LAS, double LCpeakMax)
        {
            cmd.Transaction = _tr;
            cmd.Parameters.AddWithValue("@Date", oadate);
            cmd.Parameters.AddWithValue("@LAFmax", lafMax);
            cmd.Parameters.AddWithValue("@LAeq1s", laeq1s);
            cmd.Parameters.AddWithValue("@LAS", LAS);
            cmd.Parameters.AddWithValue("@LCpeakMax", LCpeakMax);
            cmd.Parameters.AddWithValue("@LCFmax", 0);
            cmd.Parameters.AddWithValue("@LCS", 0);
            cmd.ExecuteNonQuery();
        }

        private void InsertInSlowDb(SQLiteCommand cmd, double oadate, double lafMax, double laeq1sMax, double LASmax,
            double LCpeakMax, double LAeq1min, double LAeq10min, double LAeq15min, double LAeq60min, int LCpeakAbove105,
            int LCpeakAbove110, int LCpeakAbove115, int LCpeakAbove120, double LCFmax, double LCSmax, double LCeq1s,
            double LCeq1min, double LCeq10min, double LCeq15min, double LCeq60min)
        {
            cmd.Transaction = _tr;
            cmd.Parameters.AddWithValue("@Date", oadate);
            cmd.Parameters.AddWithValue("@LAFmax", lafMax);
            cmd.Parameters.AddWithValue("@LAeq1smax", laeq1sMax);
            cmd.Parameters.AddWithValue("@LASmax", LASmax);
            cmd.Parameters.AddWithValue("@LCpeakMax", LCpeakMax);
            cmd.Parameters.AddWithValue("@LAeq1min", LAeq1min);
            cmd.Parameters.AddWithValue("@LAeq10min", LAeq10min);
            cmd.Parameters.AddWithValue("@LAeq15min", LAeq15min);
            cmd.Parameters.AddWithValue("@LAeq60min", LAeq60min);
            cmd.Parameters.AddWithValue("@LCpeakAbove105dBCount", LCpeakAbove105);
            cmd.Parameters.AddWithValue("@LCpeakAbove110dBCount", LCpeakAbove110);
            cmd.Parameters.AddWithValue("@LCpeakAbove115dBCount", LCpeakAbove115);
            cmd.Parameters.AddWithValue("@LCpeakAbove120dBCount", LCpeakAbove120);
            cmd.Parameters.AddWithValue("@LCFmax", LCFmax);
            cmd.Parameters.AddWithValue("@LCSmax", LCSmax);
            cmd.Parameters.AddWithValue("@LCeq1sMax", LCeq1s);
            cmd.Parameters.AddWithValue("@LCeq1min", LCeq1min);
            cmd.Parameters.AddWithValue("@LCeq10min", LCeq10min);
            cmd.Parameters.AddWithValue("@LCeq15min", LCeq15min);
            cmd.Parameters.AddWithValue("@LCeq60min", LCeq60min);
            cmd.ExecuteNonQuery();
        }

        #endregion Importing from web to Database

        #region DatabaseWrites

        /// <summary>
        /// Transaction shared by every write that opts in. It is null until StartTransaction runs,
        /// is set again by each later call, and is cleared by CommitTransaction.
        /// </summary>
        private SQLiteTransaction _tr;

        /// <summary>
        /// Writes one fast row per second of a high-resolution record, then deletes older fast rows
        /// for the same device.
        /// </summary>
        private void AddFast(int id, Common.HighResRecordV2 record, bool isTransaction)
        {
            // An empty record returns before any write, and also before any pruning.
            if (record.LAeq1s.Count < 1)
                return;
            var sql =
               $"INSERT or REPLACE INTO {GetFastTableName(id)} (Date,LAFmax,LAeq1s,LAS,LCpeakMax,LCFmax,LCS,LCeq1s)VALUES(@Date,@LAFmax,@LAeq1s,@LAS,@LCpeakMax,@LCFmax,@LCS,@LCeq1s)";
            using (var cmd = new SQLiteCommand(sql, _db.Connection))
            {
                for (int i = 0; i < record.LAeq1s.Count; i++)
                {
                    // Row i is stamped StartTime + i seconds, so a record starting 10:15:00 with
                    // three values gives rows at 10:15:00, 10:15:01 and 10:15:02. Every other
                    // array must be at least as long as LAeq1s; a shorter one throws for that row,
                    // which is logged and skipped.
                    var date = record.StartTime;
                    try
                    {
                        date = date.AddSeconds(i);
                        if (isTransaction)
                        {
                            cmd.Transaction = _tr;
                        }
                        cmd.Parameters.AddWithValue("@Date", date.ToOADate());
                        cmd.Parameters.AddWithValue("@LAFmax", record.LAFmax[i]);
                        cmd.Parameters.AddWithValue("@LAeq1s", record.LAeq1s[i]);
                        cmd.Parameters.AddWithValue("@LAS", record.LAS[i]);
                        cmd.Parameters.AddWithValue("@LCpeakMax", record.LCpeakMax[i]);
                        cmd.Parameters.AddWithValue("@LCFmax", record.LCFmax[i]);
                        cmd.Parameters.AddWithValue("@LCS", record.LCS[i]);
                        cmd.Parameters.AddWithValue("@LCeq1s", record.LCeq1s[i]);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        DebugLog.Log("Exception date: " + date.ToString() + ": " + ex.ToString());
                    }
                }
            }

            //clean up older than 30 minutes
            var deleteOld = "DELETE FROM {0} WHERE Date < {1}";
            // The cut-off is taken from the record's start, not from the clock: a record starting
            // 14:00:00 deletes rows dated before 13:30:00. Pruning happens only here, so rows from
            // AddFastV2 and imports remain until a high-resolution record for the same id arrives.
            var sqlDelete = string.Format(deleteOld, GetFastTableName(id),
                record.StartTime.AddMinutes(-30).ToOADate().ToString(CultureInfo.InvariantCulture));
            using (var cmd = new SQLiteCommand(sqlDelete, _db.Connection))
            {
                try
                {
                    if (isTransaction)
                    {
                        cmd.Transaction = _tr;
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    DebugLog.Log("Failed to delete oldes entries for " + id + " using " + sqlDelete );
                    DebugLog.Log("Error cleaning up fasttable: " + ex.Message);
                    DebugLog.Log(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Writes one slow row keyed by the measurement time, and INSERT OR REPLACE overwrites any
        /// row with the same Date. Every exception is logged and swallowed, so a missing table
        /// or an unbindable value loses the row. The transaction is attached only when it
        /// is requested and _tr is set.
        /// </summary>
        private void AddSlow(int id, Common.MeasurementFromWirelessV2 meas, bool isTransaction)
        {
            var sql =
               $"INSERT or REPLACE INTO {GetSlowTableName(id)} (Date,LAFmax,LAeq1smax,LASmax,LCpeakMax,LAeq1min,LAeq10min,LAeq15min,LAeq60min,LCpeakAbove105dBCount,LCpeakAbove110dBCount,LCpeakAbove115dBCount,LCpeakAbove120dBCount,LCFmax,LCSmax,LCeq1smax,LCeq1min,LCeq10min,LCeq15min,LCeq60min)VALUES(@Date,@LAFmax,@LAeq1smax,@LASmax,@LCpeakMax,@LAeq1min,@LAeq10min,@LAeq15min,@LAeq60min,@LCpeakAbove105dBCount,@LCpeakAbove110dBCount,@LCpeakAbove115dBCount,@LCpeakAbove120dBCount,@LCFmax,@LCSmax,@LCeq1smax,@LCeq1min,@LCeq10min,@LCeq15min,@LCeq60min)";
            using (var cmd = new SQLiteCommand(sql, _db.Connection))
            {
                try
                {
                    cmd.Parameters.AddWithValue("@Date", meas.MeasurementTime.ToOADate());
                    cmd.Parameters.AddWithValue("@LAFmax", meas.LAFmax);
                    cmd.Parameters.AddWithValue("@LAeq1smax", meas.LAeq1sMax);
                    cmd.Parameters.AddWithValue("@LASmax", meas.LASmax);
                    cmd.Parameters.AddWithValue("@LCpeakMax", meas.LCpeak);
                    cmd.Parameters.AddWithValue("@LAeq1min", meas.LAeq1min);
                    cmd.Parameters.AddWithValue("@LAeq10min", meas.LAeq10min);
                    cmd.Parameters.AddWithValue("@LAeq15min", meas.LAeq15min);
                    cmd.Parameters.AddWithValue("@LAeq60min", meas.LAeq60min);
                    cmd.Parameters.AddWithValue("@LCpeakAbove105dBCount", meas.LCpeakAbove105);
                    cmd.Parameters.AddWithValue("@LCpeakAbove110dBCount", meas.LCpeakAbove110);
                    cmd.Parameters.AddWithValue("@LCpeakAbove115dBCount", meas.LCpeakAbove115);
                    cmd.Parameters.AddWithValue("@LCpeakAbove120dBCount", meas.LCpeakAbove120);
                    cmd.Parameters.AddWithValue("@LCFmax", meas.LCFmax);
                    cmd.Parameters.AddWithValue("@LCSmax", meas.LCSmax);
                    cmd.Parameters.AddWithValue("@LCeq1smax", meas.LCeq1sMax);
                    cmd.Parameters.AddWithValue("@LCeq1min", meas.LCeq1min);
                    cmd.Parameters.AddWithValue("@LCeq10min", meas.LCeq10min);
                    cmd.Parameters.AddWithValue("@LCeq15min", meas.LCeq15min);
                    cmd.Parameters.AddWithValue("@LCeq60min", meas.LCeq60min);
                    if (isTransaction && _tr != null)
                    {
                        cmd.Transaction = _tr;
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes one fast row of cabled-meter values at dt. Its only caller passes isTransaction
        /// false, so each row commits immediately. Failures are logged with the date, and unlike
        /// AddFast nothing is pruned afterwards.
        /// </summary>
        private void AddFastV2(int id, DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s, bool isTransaction)
        {
            var sql =
               $"INSERT or REPLACE INTO {GetFastTableName(id)} (Date,LAFmax,LAeq1s,LAS,LCpeakMax,LCFmax,LCS,LCeq1s)VALUES(@Date,@LAFmax,@LAeq1s,@LAS,@LCpeakMax,@LCFmax,@LCS,@LCeq1s)";
            using (var cmd = new SQLiteCommand(sql, _db.Connection))
            {
                try
                {
                    if (isTransaction)
                    {
                        cmd.Transaction = _tr;
                    }
                    cmd.Parameters.AddWithValue("@Date", dt.ToOADate());
                    cmd.Parameters.AddWithValue("@LAFmax", dBAfast);
                    cmd.Parameters.AddWithValue("@LAeq1s", laeq1s);
                    cmd.Parameters.AddWithValue("@LAS", dBAslow);
                    cmd.Parameters.AddWithValue("@LCpeakMax", LCpeak);
                    cmd.Parameters.AddWithValue("@LCFmax", dbCfast);
                    cmd.Parameters.AddWithValue("@LCS", dbCslow);
                    cmd.Parameters.AddWithValue("@LCeq1s", lceq1s);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    DebugLog.Log("Exception date: " + dt.ToString() + ": " + ex.ToString());
                }
            }
        }
        #endregion DatabaseWrites

    }
}

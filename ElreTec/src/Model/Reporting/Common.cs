/*
 * Keeps the periodic report definitions in periodicreports.bin under DataDir, loading them lazily
 * and rewriting the whole file after each add, remove or save. LoadPeriodicReports first copies
 * the file from the older CommonProgramDir location when the new one is missing, then deserializes
 * it and sorts it by title. LoadReports also converts the older ReportGenerator entries from
 * Model.Common into PeriodicReport and deletes the old reports file once the merged list is
 * written. A failed read of an existing file sets _loadFailed, and from then on every write is
 * skipped so that file is kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ElreTec.Controller;
using ElreTec.DebugTools;
using static ElreTec.Model.Library;

namespace ElreTec.Model.Reporting
{
    public static class Common
    {
        /// <summary>
        /// Path to file with all reports
        /// </summary>
        private static string _reportsFileOldLocation = Model.Common.CommonProgramDir + "periodicreports.bin";

        /// <summary>
        /// Both paths are built once, when the class is first used, so a later change of the data
        /// folder setting does not move them; reading DataDir also creates that folder.
        /// </summary>
        private static string _reportsFile = Model.Common.DataDir + "periodicreports.bin";

        /// <summary>
        /// List of all periodic report generators
        /// </summary>
        private static List<PeriodicReport> _periodicReports;

        /// <summary>
        /// Set when the reports file exists but could not be read; the file is then left untouched
        /// </summary>
        private static bool _loadFailed;

        public static void LoadReports()
        {
            try
            {
                LoadPeriodicReports();
                Model.Common.LoadReports();
                foreach (var report in Model.Common.Reports)
                {
                    // Conversion is skipped for ids already in the list, so running this again
                    // adds no duplicates.
                    if (!Reports.Exists(x => x.Id == report.Id))
                        Reports.Add(ConvertToNew(report));
                }

                // With an unreadable reports file nothing is written, and the old file is kept too
                // because this return comes before the delete.
                if (_loadFailed)
                    return;

                using (Stream openFileStream = File.Open(_reportsFile, FileMode.Create))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(openFileStream, _periodicReports);
                }

                // The old file is deleted only after the new one was written; if writing throws,
                // the catch skips the delete and the old entries are converted again on the next
                // run.
                File.Delete(Model.Common.ReportsFile);
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        public static PeriodicReport ConvertToNew(ReportGenerator r)
        {
            var res = new PeriodicReport();

            // Devices
            res.Devices = new List<Shared.Devices.KnownLibraryDevice>();
            foreach (var dev in r.Devices)
            {
                // A device is matched by name and USB flag together; a device with no match in the
                // library is dropped from the report instead of failing the conversion.
                if (Model.Library.Library.LibraryDevices.Exists(x => x.Name == dev.Name && x.ConnectedOnUsb == dev.ConnectedOnUsb))
                {
                    var libDev = Model.Library.Library.LibraryDevices
                        .First(x => x.Name == dev.Name && x.ConnectedOnUsb == dev.ConnectedOnUsb);
                    if (libDev != null)
                        res.Devices.Add(libDev);
                }
            }

            // Subscriptions

            res.Emails = r.EmailRecipients;

            // Thresholds

            res.EndTime = r.MeasurementsTo;
            res.StartTime = r.MeasurementsFrom;
            // Start and end keep the full dates, while the daily measurement window keeps only the
            // time of day of the same two values.
            res.MeasurementsFrom = r.MeasurementsFrom.TimeOfDay;
            res.MeasurementsTo = r.MeasurementsTo.TimeOfDay;
            // The interval is carried over by its numeric value.
            res.GenerateInterval = (PeriodicReport.Interval)r.GenerateInterval;
            res.GenerateTime = r.GenerateTime;
            res.Id = r.Id;
            res.LowerLimit = r.YellowStart;
            res.UpperLimit = r.RedStart;
            res.Title = r.Name;


            // Sections

            var peroid = res.EndTime - res.StartTime;
            var devSummary = new ReportSection() { Measurements = new List<ElreTec.Shared.Measurements.Measurement> { ElreTec.Shared.Measurements.Measurement.laeq1s }, Type = SectionType.DeviceSummary };

            // The summary resolution follows the span: over 24 hours uses leq60min, over 1 hour
            // leq1min, otherwise laeq1s; for example 3 days gives leq60min, 6 hours gives leq1min
            // and 30 minutes keeps laeq1s.
            if (peroid.TotalHours > 24)
                devSummary.Measurements = new List<ElreTec.Shared.Measurements.Measurement> { ElreTec.Shared.Measurements.Measurement.leq60min };
            else if (peroid.TotalHours > 1)
                devSummary.Measurements = new List<ElreTec.Shared.Measurements.Measurement> { ElreTec.Shared.Measurements.Measurement.leq1min };

            res.Sections = new List<ReportSection> { devSummary };

            

            // Other
            
            res.Filename = res.Title + ".pdf";
            // The file is named after the title and goes to the generated-reports folder.
            res.Path = Model.Common.CommonGeneratedReportsDir;

            return res;
        }

        public static List<PeriodicReport> Reports
        {
            get
            {
                if (_periodicReports == null)
                    LoadPeriodicReports();

                return _periodicReports;
            }
        }

        private static void LoadPeriodicReports()
        {
            try
            {
                // The copy happens only when the new file is absent, so older data never
                // overwrites a newer file; the old file is left in place.
                if (File.Exists(_reportsFileOldLocation) && !File.Exists(_reportsFile))
                    File.Copy(_reportsFileOldLocation, _reportsFile, true);

                if (File.Exists(_reportsFile))
                {
                    using (Stream openFileStream = File.Open(_reportsFile, FileMode.Open))
                    {
                        var deserializer = new BinaryFormatter();
                        // The binder is set before Deserialize so the stored type names can be
                        // resolved to current types.
                        deserializer.Binder = new NamespaceRemappingBinder();
                        _periodicReports = (List<PeriodicReport>)deserializer.Deserialize(openFileStream);
                        // Sorting by title happens only on load; reports added later are appended
                        // at the end.
                        _periodicReports = _periodicReports
                            .OrderBy(x => x.Title, new SemiNumericComparer())
                            .ToList();
                    }
                }
                else _periodicReports = new List<PeriodicReport>();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
                // Only an existing file marks the load as failed; if the error came without a
                // file, later saves may still create one.
                _loadFailed = File.Exists(_reportsFile);
                _periodicReports = new List<PeriodicReport>();
            }
        }

        public static void UpdateReport(PeriodicReport k)
        {
            if (_periodicReports == null)
                LoadPeriodicReports();

            // The add keeps the report's id because it is already set, so the updated report is
            // stored under the same id; the file is written once by each step.
            RemoveReport(k.Id, false);
            AddReport(k, false);
        }

        public static void AddReport(PeriodicReport k)
        {
            AddReport(k, true);
        }

        public static void RemoveReport(Guid guid)
        {
            RemoveReport(guid, true);
        }

        private static void AddReport(PeriodicReport k, bool notify)
        {
            try
            {
                if (_periodicReports == null)
                    LoadPeriodicReports();

                // An entry with the same id is replaced, not duplicated.
                if (_periodicReports.Exists(x => x.Id == k.Id))
                {
                    var old = _periodicReports.First(x => x.Id == k.Id);
                    _periodicReports.Remove(old);
                }

                // A new report gets its id here; an updated one keeps the id it was stored under.
                if (k.Id == Guid.Empty)
                    k.Id = Guid.NewGuid();
                _periodicReports.Add(k);

                if (_loadFailed)
                    return;

                if (!Directory.Exists(Path.GetDirectoryName(_reportsFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(_reportsFile));

                // FileMode.Create truncates the file, so the whole list is written each time.
                using (Stream openFileStream = File.Open(_reportsFile, FileMode.Create))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(openFileStream, _periodicReports);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        private static void RemoveReport(Guid guid, bool notify)
        {
            DebugLog.Log("Removing " + guid);
            try
            {
                if (_periodicReports == null)
                    LoadPeriodicReports();

                // An unknown id removes nothing, but the list is still written.
                if (_periodicReports.Exists(x => x.Id == guid))
                {
                    var old = _periodicReports.First(x => x.Id == guid);
                    _periodicReports.Remove(old);
                    Console.Write(" | removed");
                }

                if (_loadFailed)
                    return;

                if (!Directory.Exists(Path.GetDirectoryName(_reportsFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(_reportsFile));

                using (Stream openFileStream = File.Open(_reportsFile, FileMode.Create))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(openFileStream, _periodicReports);
                    Console.Write(" | saved");
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Save periodic reports
        /// </summary>
        public static void SavePeriodicReports()
        {
            try
            {
                // Nothing is saved after a failed load, so the unreadable file stays as it was.
                if (_loadFailed)
                    return;
                using (Stream openFileStream = File.Open(_reportsFile, FileMode.Create))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(openFileStream, _periodicReports);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }
    }
}

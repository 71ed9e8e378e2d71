/*
 * Keeps the periodic report list in a static field that is filled lazily and mirrors a binary file
 * in the data directory. A failed read leaves an empty list and blocks every later save, so the
 * unreadable file is not overwritten. Each add or remove changes the list, writes the whole list
 * back, and undoes the list change if that write fails. LoadReports also moves reports of the
 * older generator type into this list.
 */
using ElreTec.Shared.Devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace ElreTec.Controller.Reporting
{
    public static class Common
    {
        private static readonly string _reportsFileOldLocation =
            Model.Common.CommonProgramDir + "periodicreports.bin";
        private static readonly string _reportsFile =
            Model.Common.DataDir + "periodicreports.bin";
        private static List<PeriodicReport> _periodicReports;
        // Set when the reports file exists but could not be read; the file is then left untouched.
        private static bool _loadFailed;

        /// <summary>
        /// Rereads the file even when the list is already filled, then adds a converted copy of
        /// each older report whose Id is not yet listed. The older reports file is deleted only
        /// after the merged list has been written, so a failed save keeps both sources for the next
        /// start.
        /// </summary>
        public static void LoadReports() 
        {
            try
            {
                LoadPeriodicReports();
                Model.Common.LoadReports();

                foreach (var report in Model.Common.Reports)
                {
                    if (!Reports.Exists(x => x.Id == report.Id))
                        Reports.Add(ConvertToNew(report));
                }
                if (!TrySaveReports())
                    return;
                File.Delete(Model.Common.ReportsFile);
            }
            catch (Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Devices are matched against the library by name and USB flag, and an older device with
        /// no match is left out. The span between the older start and end picks the one summary
        /// measurement: over 24 hours gives 60-minute Leq, over one hour gives 1-minute Leq, and
        /// anything shorter gives 1-second LAeq. For example, a 6-hour span gets 1-minute Leq.
        /// </summary>
        public static PeriodicReport ConvertToNew(Model.ReportGenerator r)
        {
            var report = new PeriodicReport()
            {
                Devices = new List<KnownLibraryDevice>(),
                CompanyImage = Properties.Resources.AlnoTor_logo
            };
            foreach (var dev in r.Devices)
            {
                if (Model.Library.LibraryDevices.Exists(x =>
                x.Name == dev.Name && x.ConnectedOnUsb == dev.ConnectedOnUsb))
                {
                    var libDev = Model.Library.LibraryDevices.First(x =>
                    x.Name == dev.Name && x.ConnectedOnUsb == dev.ConnectedOnUsb);
                    if (libDev != null)
                    {
                        report.Devices.Add(libDev);
                    }
                }
            }
            report.Emails = r.EmailRecipients;
            report.StartTime = r.MeasurementsFrom;
            report.EndTime = r.MeasurementsTo;
            // Full dates go to StartTime and EndTime, while the daily window keeps only the time
            // of day.
            report.MeasurementsFrom = r.MeasurementsFrom.TimeOfDay;
            report.MeasurementsTo = r.MeasurementsTo.TimeOfDay;
            report.GenerateInterval = (PeriodicReport.Interval)r.GenerateInterval;
            report.GenerateTime = r.GenerateTime;
            report.Id = r.Id;
            report.LowerLimit = r.YellowStart;
            report.UpperLimit = r.RedStart;
            report.Title = r.Name;
            var diff = report.EndTime - report.StartTime;
            var section = new ReportSection()
            {
                Measurements = new List<Shared.Measurements.Measurement>() { Shared.Measurements.Measurement.laeq1s },
                Type = SectionType.DeviceSummary
            };
            if (diff.TotalHours > 24)
            {
                section.Measurements = new List<Shared.Measurements.Measurement>() { Shared.Measurements.Measurement.leq60min };
            }
            else if(diff.TotalHours > 1)
            {
                section.Measurements = new List<Shared.Measurements.Measurement>() { Shared.Measurements.Measurement.leq1min };
            }
            report.Sections = new List<ReportSection>() { section };
            report.Filename = report.Title + ".pdf";
            report.Path = Model.Common.CommonGeneratedReportsDir;
            return report;

        }

        /// <summary>
        /// Reads the file on first access; callers get an empty list when the file is missing or
        /// unreadable.
        /// </summary>
        public static List<PeriodicReport> Reports
        {
            get
            {
                if (_periodicReports == null)
                {
                    LoadPeriodicReports();
                }
                return _periodicReports;
            }
        }

        private static void LoadPeriodicReports()
        {
            try
            {

                // The program-directory copy is used only when the data directory has no file yet,
                // so it never replaces a newer file.
                if (File.Exists(_reportsFileOldLocation) && !File.Exists(_reportsFile))
                {
                    File.Copy(_reportsFileOldLocation, _reportsFile, true);
                }

                if (File.Exists(_reportsFile))
                {
                    using (Stream stream = File.Open(_reportsFile, FileMode.Open))
                    {
                        var binaryFormatter = new BinaryFormatter();
                        binaryFormatter.Binder = new NamespaceRemappingBinder();
                        _periodicReports = (List<PeriodicReport>)binaryFormatter.Deserialize(stream);
                        _periodicReports = _periodicReports.OrderBy(x => x.Title, new SemiNumericComparer()).ToList();
                    }
                }
                else
                {
                    _periodicReports = new List<PeriodicReport>();
                }
            }
            catch (Exception ex)
            {
                DebugTools.DebugLog.Log(ex.Message);
                // Only an existing but unreadable file sets the flag; a missing file is not
                // treated as a failure.
                _loadFailed = File.Exists(_reportsFile);
                _periodicReports = new List<PeriodicReport>();
            }
        }


        /// <summary>
        /// Loads the list if needed, then removes and re-adds the report, and each of the two steps
        /// writes the file.
        /// </summary>
        public static void UpdateReport(PeriodicReport k)
        {
            if (_periodicReports == null)
            {
                LoadPeriodicReports();
            }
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

        /// <summary>
        /// Returns false without writing after a failed load. The list is serialised into memory
        /// first, so a serialisation error throws before the file is opened, and the old file stays
        /// intact.
        /// </summary>
        private static bool TrySaveReports()
        {
            if (_loadFailed)
                return false;
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(_reportsFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_reportsFile));
                }
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(stream, _periodicReports);
                    data = stream.ToArray();
                }
                File.WriteAllBytes(_reportsFile, data);
                return true;
            }
            catch (Exception e)
            {
                DebugTools.DebugLog.Log(e.Message);
                return false;
            }
        }

        private static void AddReport(PeriodicReport k, bool notify)
        {
            if (_periodicReports == null)
            {
                LoadPeriodicReports();
            }
            // temp holds the stored report with the same Id, so that it can be put back if the
            // write fails.
            PeriodicReport temp = null;
            if (_periodicReports.Exists(x => x.Id == k.Id))
            {
                temp = _periodicReports.First(x => x.Id == k.Id);
                _periodicReports.Remove(temp);
            }

            // A new report gets its id here; an updated one keeps the id it was stored under.
            if (k.Id == Guid.Empty)
                k.Id = Guid.NewGuid();
            _periodicReports.Add(k);

            // On a failed write the list gets its earlier contents back, though the restored
            // report now sits at the end.
            if (!TrySaveReports())
            {
                _periodicReports.Remove(k);
                if (temp != null)
                {
                    _periodicReports.Add(temp);
                }
            }
        }

        /// <summary>
        /// An Id that is not in the list still writes the unchanged list to the file.
        /// </summary>
        private static void RemoveReport(Guid guid, bool notify)
        {
            DebugTools.DebugLog.Log("Removing " + guid.ToString());
            if (_periodicReports == null)
            {
                LoadPeriodicReports();
            }

            PeriodicReport temp = null;
            if (_periodicReports.Exists(x => x.Id == guid))
            {
                temp = _periodicReports.First(x => x.Id == guid);
                _periodicReports.Remove(temp);
            }

            // A report put back after a failed write is appended, so its place in the list
            // changes.
            if (!TrySaveReports())
            {
                if (temp != null)
                {
                    _periodicReports.Add(temp);
                }
            }
        }


        /// <summary>
        /// The result of the write is dropped, so a failure shows only in the debug log.
        /// </summary>
        public static void SavePeriodicReports()
        {
            TrySaveReports();
        }
    }
}

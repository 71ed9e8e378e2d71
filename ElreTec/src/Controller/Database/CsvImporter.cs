/*
 * Imports stored sound-level logs from chosen meters into the local measurement database on a
 * background thread. The id-list overload resolves ids to legacy library devices and hands them to
 * the device-list overload. That overload resets the cancel flag, marks the importer busy and
 * starts the thread. The thread registers each device, then loads and stores a fixed set of
 * measurements one whole day at a time, reporting each device's percent done. Cancel and IsBusy
 * read and set the same two flags that the thread checks and clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller.Database
{
    public class CsvImporter
    {
        // When true cancel the import after the current log
        private bool _cancel = false;

        // We are uploading logs
        private bool _busy = false;

        // Method to call to cancel an import already started
        public void Cancel()
        {
            _cancel = true;
        }

        // Method to call to know if the class is busy (currently uploading the logs)
        public bool IsBusy()
        {
            return _busy;
        }

        // Delegate for the import progress callback
        public delegate void ProgressReporter(string uniqueId, float progress);

        /// <summary>
        /// Ids with no matching legacy device are skipped without notice. An id that matches
        /// several devices adds all of them, and a repeated id adds its devices again.
        /// </summary>
        public void ImportDevices(List<string> uniqueids, ProgressReporter progressReporter)
        {
            var devices = new List<KnownLibraryDevice>();

            foreach (var id in uniqueids)
            {
                if (Model.Library.LibraryDevicesLegacy.Exists(x => x.UniqueId == id))
                {
                    devices.AddRange(Model.Library.LibraryDevicesLegacy.Where(x => x.UniqueId == id));
                }
            }
            ImportDevices(devices, progressReporter);
        }

        /// <summary>
        /// Returns as soon as the thread starts. Callers learn of completion from IsBusy or from
        /// the final report. A call made while an import is running starts a second thread and
        /// clears any pending cancel.
        /// </summary>
        public void ImportDevices(List<KnownLibraryDevice> devices, ProgressReporter progressReporter)
        {
            _cancel = false;
            _busy = true;
            Thread uploadThread = new Thread(() =>
            {
                MeasurementsLoader measurementsLoader = new MeasurementsLoader();
                foreach (var device in devices)
                {
                    // Cancellation is checked before each device and each date, so a day that is
                    // already loading still finishes.
                    if (_cancel) break;

                    // int.Parse throws if the compacted id is not an integer. A device that cannot
                    // be registered or whose dates cannot be read is logged and skipped.
                    List<DateTime> dates;
                    try
                    {
                        Common.MeasurementDatabase.AddDevice(device.Name, int.Parse(Common.CompactId(device.UniqueId)));
                        dates = measurementsLoader.GetAvailableDates(device);
                    }
                    catch (Exception ex)
                    {
                        DebugLog.Log(ex.Message);
                        continue;
                    }
                    int totalDates = dates.Count;
                    int currentDateDone = 0;
                    foreach (var date in dates)
                    {
                        if (_cancel) break;
                        currentDateDone += 1;
                        // Progress is reported before the day loads, as an integer percent: the
                        // 3rd of 8 dates gives 3*100/8 = 37. The loop only runs when there are
                        // dates, so totalDates is never zero here.
                        progressReporter?.Invoke(device.UniqueId, currentDateDone * 100 / totalDates);
                        try
                        {
                            List<Measurement> measurementsWhitlelist = new List<Measurement> {
                             Measurement.fastdBA,
                             Measurement.laeq1s,
                             Measurement.slowdBA,
                             Measurement.LCpeak,
                             Measurement.leq1min,
                             Measurement.leq15min,
                             Measurement.leq60min,
                             Measurement.peaksAbove105,
                             Measurement.peaksAbove110,
                             Measurement.peaksAbove115,
                             Measurement.peaksAbove120};
                            // Using the same date as start and end, with 00:00:00 to 23:59:59,
                            // loads exactly one whole day per call.
                            List<DeviceMeasurements> measurements = measurementsLoader.Load(
                                new List<KnownLibraryDevice> { device },
                                date,
                                date,
                                new TimeSpan(0, 0, 0),
                                new TimeSpan(23, 59, 59),
                                measurementsWhitlelist,
                                true);

                            Common.MeasurementDatabase.AddSlowMeasurements(measurements);
                        }
                        catch (Exception ex)
                        {
                            // A failed day is logged and skipped, so the device's remaining days
                            // still import.
                            DebugLog.Log(ex.Message);
                        }
                    }
                }

                // The flag clears and the "ALL" report is sent even after a cancel, so this report
                // also marks the end of a cancelled import.
                _busy = false;
                progressReporter?.Invoke("ALL", 100);
                return;
            });
            uploadThread.Start();
        }
    }
}

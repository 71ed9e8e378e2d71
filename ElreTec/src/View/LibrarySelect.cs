/*
 * Lets the user pick devices, dates and a daily time window, then loads matching noise
 * measurements into a shared library model that feeds the chart, and builds a PDF report for the
 * same selection. Each device's choices are kept in a SelectedMeasurements entry. The date and
 * time pickers and the chart's interval control all write into these entries. LoadAll then clears
 * what the library already holds and starts one background load per device, from the online
 * service when logged in or from the local database otherwise. A counter of pending device loads,
 * decremented by the library's "measurements added" event, decides when progress is shown as
 * complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.Controller;
using ElreTec.Controller.Reporting;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;

namespace ElreTec.View {
    public partial class LibrarySelect : UserControl {
        /// <summary>
        /// Passed as the request id to every library, service and database call made here; LoadAll
        /// also passes it to HandleProgress as the first progress value.
        /// </summary>
        private const int libraryRequestId = 1;
        private readonly SelectDevices _selectDevices = new SelectDevices();
        private readonly DateSelect _selectStartDate = new DateSelect();
        private readonly TimeSelect _selectTime = new TimeSelect();
        /// <summary>
        /// One entry per selected device, holding its dates, time window and measurement kind. It
        /// is read and changed both on the UI thread and inside Task.Run bodies.
        /// </summary>
        private readonly List<SelectedMeasurements> _selectedMeasurements = new List<SelectedMeasurements>();

        /// <summary>
        /// Devices are added here on deselection and on a chart interval change; LoadAll empties it
        /// on every run.
        /// </summary>
        private List<KnownLibraryDevice> _unselectedDevices = new List<KnownLibraryDevice>();
        /// <summary>
        /// Dates deselected since the last load; LoadAll removes their data for every selected
        /// device and then empties the list.
        /// </summary>
        private List<DateTime> _unselectedDates = new List<DateTime>();

        private Measurement _currentMeasurement = Measurement.leq1min;
        private RealTimeData.ViewType _currentView = RealTimeData.ViewType.Continous;
        private int _laeqMinutes = 1;
        private FileSystemWatcher _fileWatcher = new FileSystemWatcher();

        /// <summary>
        /// Set to the number of devices whose loads LoadAll starts, and counted down once per
        /// library "measurements added" event.
        /// </summary>
        private int deviceLoadingCount = 0;

        public LibrarySelect() {
            InitializeComponent();
            // Reading Handle forces the chart's window handle to be created; the value itself is
            // not used.
            IntPtr handle = libraryChart1.Handle;
            mddDevices.MenuPopup = _selectDevices;
            mddDateStart.MenuPopup = _selectStartDate;
            _selectStartDate.OnDateSelected += SelectStartDate_OnDateSelected;
            _selectTime.OnTimeChanged += SelectTime_OnTimeChanged;
            mddSelectTime.MenuPopup = _selectTime;
            mddDevices.OnMenuDropDownChange += OnMenuDropDownChange;
            mddDateStart.OnMenuDropDownChange += OnMenuDropDownChange;
            mddSelectTime.OnMenuDropDownChange += OnMenuDropDownChange;
            _selectDevices.OnDeviceSelected += SelectDevices_OnDeviceSelected;
            _selectDevices.OnDevicesSelected += SelectDevices_OnDevicesSelected;
            libraryChart1.OnLoadMeasurement += LibraryChart1_OnLoadMeasurement;
            libraryChart1.CurrentMeasurement = _currentMeasurement;
            // Subscribes to an event on the shared library model, so loads started from anywhere
            // that raise it also reach this handler.
            Model.Library.OnDeviceMeasurementsAdded += Library_OnDeviceMeasurementsAdded;
        }

        /// <summary>
        /// Returns true as soon as any device in the library has a non-empty measurement
        /// collection. Null devices and null collection lists are skipped, and any exception during
        /// enumeration is logged and gives false.
        /// </summary>
        private bool HasMeasurements() {
            try {
                foreach (DeviceMeasurements dm in Model.Library.DevicesMeasurements) {
                    if (dm != null) {
                        if (dm.Measurements != null) {
                            foreach (MeasurementCollection mc in dm.Measurements) {
                                if (mc.Count > 0) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                DebugLog.Log(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// The requestId is not checked, so every added-device event counts. With 3 devices the
        /// counter goes 3, 2, 1, 0. Progress is set to 100 only at zero or below and only if some
        /// data actually arrived.
        /// </summary>
        private void Library_OnDeviceMeasurementsAdded(int requestId, DeviceMeasurements d) {
            deviceLoadingCount--;
            if (deviceLoadingCount <= 0 && HasMeasurements()) {
                CommandProgress.HandleProgress(100);
            }
        }

        /// <summary>
        /// Replaces the date list of every selected device with the given dates and resets each
        /// entry to the current measurement.
        /// </summary>
        private void AddDates(List<DateTime> dates) {
            foreach (SelectedMeasurements sm in _selectedMeasurements) {
                sm.Measurement = _currentMeasurement;
                sm.Dates.Clear();
                sm.Dates.AddRange(dates);
            }
        }

        private void LoadAll() {
            BaseColors.ClearHistory();
            // Dates are counted per device, so 3 devices with 5 dates each give 15. That is above
            // 14, so the confirmation appears for the fine-grained measurement kinds listed below.
            int totalDates = _selectedMeasurements.Sum(x => x.Dates.Count);
            if (totalDates > 14) {
                if (_currentMeasurement == Measurement.leq1min || _currentMeasurement == Measurement.slowdBA
                    || _currentMeasurement == Measurement.laeq1s
                    || _currentMeasurement == Measurement.LCpeak) {
                    SEdialog dialog = new SEdialog {
                        Title = "Many days selected...",
                        Message = "Many days selected for the current measuruement. Loading data may take a while. Proceed?"
                    };
                    // Cancelling returns before any progress or library state is touched.
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    dialog.Close();
                }
            }
            CommandProgress.DescribeAction("");
            CommandProgress.HandleProgress(libraryRequestId);

            // Clears data for every device the library knows, not only the deselected ones, so
            // each load starts from an empty library.
            foreach (KnownLibraryDevice unSelectedDevice in Model.Library.LibraryDevices) {
                CommandProgress.DescribeAction("Removing " + unSelectedDevice.Name);
                Model.Library.RemoveDeviceMeasurements(libraryRequestId, unSelectedDevice);
            }


            _unselectedDevices.Clear();

            // Removes each deselected date for each currently selected device. This runs before
            // the reload, which only requests the dates still in each entry.
            _unselectedDates.ForEach(x => {
                CommandProgress.DescribeAction("Removing date " + x.ToShortDateString());
                _selectedMeasurements.ForEach(i => {
                    Model.Library.RemoveDeviceMeasurements(libraryRequestId, i.Device, x);
                });
            });
            _unselectedDates.Clear();
            if (_selectedMeasurements.Count > 0) {
                CommandProgress.DescribeAction("Loading measurements...");
                CommandProgress.HandleProgress(10);
                // Set before any task starts, so completion events raised by fast loads count down
                // from the full number.
                deviceLoadingCount = _selectedMeasurements.Count;
                foreach (SelectedMeasurements selMeasurement in _selectedMeasurements) {
                    // Starts one task per device and does not wait for them. Results reach the
                    // chart through the library's events. Each iteration captures its own
                    // selMeasurement.
                    Task.Run(() => {
                        // LCpeak and the four peak-count series are always requested. The selected
                        // measurement is appended unless it is LCpeak, so LCpeak is never listed
                        // twice.
                        var measurements = new List<Measurement> {
                            Measurement.LCpeak,
                            Measurement.peaksAbove105,
                            Measurement.peaksAbove110,
                            Measurement.peaksAbove115,
                            Measurement.peaksAbove120,
                        };
                        if (selMeasurement.Measurement != Measurement.LCpeak) {
                            measurements.Add(selMeasurement.Measurement);
                        }
                        // Drops this device's current data again right before its load, so a
                        // reload never adds to older data.
                        Model.Library.RemoveDeviceMeasurements(libraryRequestId, selMeasurement.Device);
                        // The online service is asked by device and dates when logged in;
                        // otherwise the local database is asked with the same arguments.
                        if (NoiseWebService.IsLoggedIn()) {
                            NoiseWebService.LoadMeasurements(libraryRequestId, selMeasurement.Device, selMeasurement.Dates,
                                selMeasurement.TimeStart, selMeasurement.TimeEnd, measurements);
                        } else {
                            MeasurementDatabase.LoadMeasurements(libraryRequestId, selMeasurement.Device, selMeasurement.Dates,
                                selMeasurement.TimeStart, selMeasurement.TimeEnd, measurements);
                        }
                    });

                }
            } else {
                // With no devices selected nothing is loaded, so progress is completed
                // immediately.
                CommandProgress.HandleProgress(100);
            }
        }
      
        /// <summary>
        /// The device list argument is ignored; the reload uses _selectedMeasurements and runs on a
        /// worker thread.
        /// </summary>
        private void SelectDevices_OnDevicesSelected(List<KnownLibraryDevice> devices) {
            Task.Run(() => {
                LoadAll();
            });
        }

        public bool IsActive {
            get {
                return libraryChart1.IsActive;
            }
            set {
                libraryChart1.IsActive = value;
            }
        }

        /// <summary>
        /// When raised from another thread, the handler re-invokes itself on the UI thread with the
        /// same arguments and returns. The UI-thread call maps the interval in minutes to a
        /// measurement kind, applies it to every selection, clears the chart and reloads.
        /// </summary>
        private void LibraryChart1_OnLoadMeasurement(RealTimeData.ViewType typeOfView, int laeqMinutes) {
            if (this.InvokeRequired) {
                this.Invoke((new LibraryChart.LoadMeasurement(LibraryChart1_OnLoadMeasurement)), typeOfView, laeqMinutes);
                return;
            }

            _currentMeasurement = Model.Common.MeasurementFromInterval(laeqMinutes);
            _currentView = typeOfView;
            foreach (SelectedMeasurements selMeasurement in _selectedMeasurements) {
                selMeasurement.Measurement = _currentMeasurement;
            }
            _laeqMinutes = laeqMinutes;
            libraryChart1.CurrentMeasurement = _currentMeasurement;
            libraryChart1.ClearChart();
            _unselectedDevices.AddRange(_selectedMeasurements.Select(x => x.Device));
            LoadAll();
        }

        /// <summary>
        /// Runs on a worker thread. On selection, an existing entry is refreshed; otherwise a new
        /// entry is created with its available dates, the current measurement, the current time
        /// window and any dates already picked. On deselection, the entry is removed. In both cases
        /// the date picker's available dates are rebuilt afterwards, on the UI thread.
        /// </summary>
        private void SelectDevices_OnDeviceSelected(bool selected, KnownLibraryDevice dev) {
            Task.Run(() => {
                if (selected) {
                    CommandProgress.DescribeAction("Adding device...");
                    CommandProgress.HandleProgress(10);
                    if (_selectedMeasurements.Exists(x => x.Device.UniqueId == dev.UniqueId)) {
                        SelectedMeasurements sm = _selectedMeasurements.Find(x => x.Device.UniqueId == dev.UniqueId);
                        if (NoiseWebService.IsLoggedIn()) {
                            // The service looks dates up by MeasPointId and the database by
                            // UniqueId. .Result blocks this worker thread until the service
                            // answers.
                            sm.AvailableDates = NoiseWebService.GetAvailableDates(sm.Device.MeasPointId).Result;
                        } else {
                            sm.AvailableDates = MeasurementDatabase.GetAvailableDates(sm.Device.UniqueId);
                        }
                        sm.Measurement = _currentMeasurement;
                        sm.TimeStart = _selectTime.StartTime;
                        sm.TimeEnd = _selectTime.EndTime;
                        if (_selectStartDate.SelectedDates.Count > 0) {
                            sm.Dates.Clear();
                            sm.Dates.AddRange(_selectStartDate.SelectedDates);
                        }
                    } else {
                    // Starts as laeq1s, but the entry is set to the current measurement right
                    // after it is added.
                    SelectedMeasurements newDev = new SelectedMeasurements {
                        Device = dev,
                        Measurement = Measurement.laeq1s,
                        Dates = new List<DateTime>()
                    };
                    if (NoiseWebService.IsLoggedIn()) {
                        newDev.AvailableDates = NoiseWebService.GetAvailableDates(newDev.Device.MeasPointId).Result;
                    } else {
                        newDev.AvailableDates = MeasurementDatabase.GetAvailableDates(newDev.Device.UniqueId);
                    }
                    _selectedMeasurements.Add(newDev);
                    newDev.Measurement = _currentMeasurement;
                    newDev.TimeStart = _selectTime.StartTime;
                    newDev.TimeEnd = _selectTime.EndTime;
                    if (_selectStartDate.SelectedDates.Count > 0) {
                        newDev.Dates.AddRange(_selectStartDate.SelectedDates);
                    }
                }
                CommandProgress.HandleProgress(100);
            } else {
                // remove unselected device
                if (_selectedMeasurements != null && _selectedMeasurements.Count > 0) {
                    if (_selectedMeasurements.Exists(x => x.Device.UniqueId == dev.UniqueId)) {
                        SelectedMeasurements existing = _selectedMeasurements.Find(x => x.Device.UniqueId == dev.UniqueId);
                        _selectedMeasurements.Remove(existing);
                    }
                }
                _unselectedDevices.Add(dev);
            }
            // The controls and the picker, which paints from its available dates, are updated on
            // the UI thread.
            this.Invoke(new Action(() => {
                if (_selectedMeasurements.Count > 0) {
                    mddDevices.Highlight = false;
                }
                // Rebuilds the picker's available dates as the union of every selected device's
                // dates. Distinct collapses a date shared by two devices into one entry.
                _selectStartDate.AvailableDates.Clear();
                foreach (SelectedMeasurements selectedMeasurement in _selectedMeasurements) {
                    _selectStartDate.AvailableDates.AddRange(selectedMeasurement.AvailableDates);
                }
                _selectStartDate.AvailableDates = _selectStartDate.AvailableDates.Distinct().ToList();
                // Falls back to the current time when no selected device has any available date,
                // for example after the last device is deselected.
                DateTime max = DateTime.Now;
                if (_selectStartDate.AvailableDates.Count > 0) {
                    max = _selectStartDate.AvailableDates.Max();
                }
                _selectStartDate.ResetSelected(max, false);
            }));
            });
        }

        /// <summary>
        /// When the flag is true, the date is added to every selection unless already present. When
        /// false, it is recorded for removal by the next LoadAll and taken out of every selection.
        /// </summary>
        private void SelectStartDate_OnDateSelected(DateTime date, bool userSelected) {
            if (userSelected) {
                foreach (SelectedMeasurements sm in _selectedMeasurements) {
                    sm.Measurement = _currentMeasurement;
                    if (!sm.Dates.Contains(date))
                        sm.Dates.Add(date);
                }
            } else {
                _unselectedDates.Add(date);
                foreach (SelectedMeasurements s in _selectedMeasurements) {
                    s.Dates.Remove(date);
                }
            }

        }



        /// <summary>
        /// The window is copied from the picker's StartTime and EndTime properties rather than from
        /// the parameters. Only the title uses start and end.
        /// </summary>
        private void SelectTime_OnTimeChanged(TimeSpan start, TimeSpan end) {
            foreach (SelectedMeasurements sm in _selectedMeasurements) {
                sm.Measurement = _currentMeasurement;
                sm.TimeStart = _selectTime.StartTime;
                sm.TimeEnd = _selectTime.EndTime;
            }
            // The colon is escaped because TimeSpan custom formats need literal characters
            // escaped; 8 h 5 min to 17 h 30 min gives "08:05-17:30".
            mddSelectTime.Title = start.ToString("hh\\:mm") + "-" + end.ToString("hh\\:mm");
        }

        private void OnMenuDropDownChange(object sender, object collapsed) {

        }

        private void LibraryChart1_Load(object sender, EventArgs e) {

        }

        private void LibrarySelect_MouseEnter(object sender, EventArgs e) {

        }

        private void LibrarySelect_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Needs at least one selected device, and the shared SelectedRange is filled from the
        /// first entry only. Its dates are sorted in place so the first and last become the start
        /// and end. If that entry has no dates, nothing is loaded and the report button stays as it
        /// was.
        /// </summary>
        private void BtnLoad_Click(object sender, EventArgs e) {
            if (_selectedMeasurements.Count() == 0)
                return;
            if (_selectedMeasurements.ElementAt(0).Dates.Count() > 0) {
                _selectedMeasurements.ElementAt(0).Dates.Sort();
                SelectedRange.Start = _selectedMeasurements.ElementAt(0).Dates.ElementAt(0);
                SelectedRange.End = _selectedMeasurements.ElementAt(0).Dates.Last();
                SelectedRange.TimeStart = _selectedMeasurements.ElementAt(0).TimeStart;
                SelectedRange.TimeEnd = _selectedMeasurements.ElementAt(0).TimeEnd;
                SelectedRange.Device = _selectedMeasurements.ElementAt(0).Device;
                libraryChart1.ClearChart();
                LoadAll();
                btnReport.Enabled = true;
            }
        }

        private void BtnReport_Click(object sender, EventArgs e) {
            try {
                ReportGeneratorSimple reportGeneratorSimple = new ReportGeneratorSimple();

                PeriodicReport periodicReport = new PeriodicReport();
                periodicReport.Devices = _selectedMeasurements.Select(x => x.Device).Distinct().ToList();
                // The report's daily window spans the earliest start and the latest end over all
                // selections.
                periodicReport.MeasurementsFrom = _selectedMeasurements.Select(x => x.TimeStart).Min();
                periodicReport.MeasurementsTo = _selectedMeasurements.Select(x => x.TimeEnd).Max();
                // StartTime is midnight of the earliest selected date plus MeasurementsFrom. With
                // the default window, it is that day at 00:00:01 and EndTime is the latest day at
                // 23:59:59.999. With no dates at all, Min throws and the outer catch reports it.
                periodicReport.StartTime = _selectedMeasurements.SelectMany(x => x.Dates).Min().Date;
                periodicReport.StartTime = periodicReport.StartTime.Add(periodicReport.MeasurementsFrom);
                periodicReport.EndTime = _selectedMeasurements.SelectMany(x => x.Dates).Max().Date;
                periodicReport.EndTime = periodicReport.EndTime.Add(periodicReport.MeasurementsTo);
                periodicReport.Path = Model.Common.CommonProgramDir;
                // The format string uses '_' as a literal separator, which is then replaced by
                // ':', so the title always shows colons whatever the culture's time separator.
                periodicReport.Title = "Alnotor report " + DateTime.Now.ToString("yyyy-MM-dd HH_mm_ss").Replace('_', ':');
                // A fixed date format with '-' between the time parts: file names can hold
                // neither ':' (Windows) nor the '/' of a culture's date.
                periodicReport.Filename = "Alnotor report " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".pdf";
                periodicReport.Id = Guid.NewGuid();
                periodicReport.LowerLimit = 60F;
                periodicReport.UpperLimit = 80F;
                // The report gets a single device-summary section covering leq1min and LCpeak.
                List<ElreTec.Shared.Measurements.Measurement> measures =
                    new List<Measurement>() { Measurement.leq1min, Measurement.LCpeak };
                ReportSection rs = new ReportSection() {
                    Measurements = measures,
                    Type = SectionType.DeviceSummary
                };
                periodicReport.Sections.Add(rs);

                reportGeneratorSimple.ReportGenerator = periodicReport;

                // Nothing is loaded or written unless the report dialog is confirmed.
                if (reportGeneratorSimple.ShowDialog() == DialogResult.OK) {
                    PdfCreator pdf = new PdfCreator() {
                        ChartBackImage = Properties.Resources._1000x464_graf_back
                    };
                    // Loading and PDF writing run on a worker thread. Progress and errors are
                    // reported through ProgressIndicator, not CommandProgress.
                    Task.Run(() => {
                        ProgressIndicator.DescribeAction("Creating report...");
                        ProgressIndicator.HandleProgress(1);
                        try {
                            // Collects each measurement kind requested by any section once,
                            // whatever the number of sections using it.
                            List<Measurement> measurements = periodicReport.Sections.SelectMany(x => x.Measurements)
                                .Distinct().ToList();
                            MeasurementsLoader loader = new MeasurementsLoader();
                            // The load call gets an end one day after the report's EndTime.
                            DateTime currEndTime = periodicReport.EndTime.AddDays(1);
                            List<DeviceMeasurements> dmsNew = new List<DeviceMeasurements>();
                            if (NoiseWebService.IsLoggedIn()) {
                                dmsNew = NoiseWebService.LoadMeasurements(periodicReport.Devices, periodicReport.StartTime,
                                    currEndTime, periodicReport.MeasurementsFrom, periodicReport.MeasurementsTo,
                                    measurements, Model.NoiseWebService.Login.Token, false);
                            } else {
                                dmsNew = MeasurementDatabase.LoadMeasurements(periodicReport.Devices, periodicReport.StartTime,
                                    currEndTime, periodicReport.MeasurementsFrom, periodicReport.MeasurementsTo,
                                    measurements);
                            }
                            string reportHeader = "Noise Report";
                            pdf.GenerateReport(periodicReport, ProgressIndicator.DescribeAction, dmsNew,
                                reportHeader, false);
                            ProgressIndicator.HandleProgress(100);
                            NoiseWebService.LogActivity("Report generated", new { devices = periodicReport.Devices.Count });
                            // Starts the finished file through the Windows shell, so it opens in
                            // whichever program handles PDF files.
                            System.Diagnostics.Process.Start(periodicReport.FullPath);
                        } catch (Exception ex) {
                            ProgressIndicator.HandleError(ex.Message);
                        }
                    });
                }
            } catch (Exception ex) {
                // Catches failures while building the report definition, such as Min on an empty
                // date set.
                ProgressIndicator.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Holds a device, date and measurement together with an AutoResetEvent that starts
        /// unsignalled.
        /// </summary>
        internal class ActiveDate {
            public string Device { get; set; }
            public DateTime Date { get; set; }
            public Measurement Measurement { get; set; }
            public AutoResetEvent FinishedLoading = new AutoResetEvent(false);
        }

        /// <summary>
        /// Per-device selection state shared by the pickers, LoadAll and the report. By default the
        /// time window runs from one second after midnight to 23:59:59.999. AvailableDates stays
        /// null until the device is selected and its dates are looked up.
        /// </summary>
        public class SelectedMeasurements {
            public SelectedMeasurements() {
                Dates = new List<DateTime>();
                TimeStart = new TimeSpan(0, 0, 1);
                TimeEnd = new TimeSpan(0, 23, 59, 59, 999);
            }

            public KnownLibraryDevice Device { get; set; }
            public Measurement Measurement { get; set; }
            public List<DateTime> Dates { get; set; }
            public List<DateTime> AvailableDates { get; set; }
            public TimeSpan TimeStart { get; set; }
            public TimeSpan TimeEnd { get; set; }
        }
    }
}

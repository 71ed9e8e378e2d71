/*
 * Shows one noise-monitoring device live: it charts the chosen measurement as readings arrive and
 * keeps peak statistics beside the chart. Selecting a device sets `_device` and `IsActive` and
 * starts a worker thread. That thread asks the web service, or the local database when not logged
 * in, for today's readings under request id 2. `Library` then raises `OnDeviceMeasurementsAdded`,
 * which rebuilds the chart. Live readings from `WirelessDevices` and `Common` are marshalled to
 * the UI thread and filtered by the device's wireless id. They are then appended to the chart and
 * to `Peaks` under `_chartLock`. Alarm e-mail events are kept in `_alarms` and drawn as labelled
 * markers on the chart.
 */
using ElreTec.Model;
using Common = ElreTec.Model.Common;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.DebugTools;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElreTec.Controller.Reporting;

namespace ElreTec.View
{
    public partial class LiveSingle : UserControl
    {
        /// <summary>
        /// Holds every alarm e-mail reported for any device, not only the shown one, so that a
        /// later chart rebuild for another device can still mark its alarms.
        /// </summary>
        List<Alarms> _alarms = new List<Alarms>();
        /// <summary>
        /// The device on screen. A blank instance with `WirelessId` -1 matches no live reading
        /// until a device is selected.
        /// </summary>
        KnownDevice _device = new KnownDevice();
        /// <summary>
        /// Decides which field of each live reading is charted and which series the history load
        /// asks for.
        /// </summary>
        Measurement _measurement = Measurement.leq1min;
        LaeqSlider _laeqSlider = new LaeqSlider();
        ChartStatistics _chartStatistics = new ChartStatistics();
        Peaks _peaks = new Peaks();
        DateTime _lastDate = DateTime.Now;
        NoiseCalculator _noiseCalculator = new NoiseCalculator();
        private bool _zoomAll = true;
        /// <summary>
        /// Serialises appends to the chart and to `_peaks` between the two live-reading handlers.
        /// </summary>
        private object _chartLock = new object();

        public LiveSingle()
        {
            InitializeComponent();



            // The control's handle must exist before `PrepareForMeasurements` or
            // `FinalizeMeasurements` call `Invoke` on it, because `Invoke` fails on a control
            // without a handle.
            var handle = realTimeData1.Handle; //Need to trigger creation of handle

            // High-resolution intervals are the default until a device is selected; a AlnoTor
            // device switches the slider to low resolution.
            _laeqSlider.SetHighResIntervals();
            mddShowInChart.MenuControl = _laeqSlider;

            mddPeaks.MenuControl = _peaks;


            realTimeData1.OnViewChanged += RealTimeData1_OnViewChanged;
            realTimeData1.ClearAllSeries();

            _laeqSlider.OnLaeqValueChange += _laeqSlider_OnLaeqValueChange;


            //This defines a live device, dont want to selectze in live screen
            _device.WirelessId = -1;

            WirelessDevices.OnMeasurementReceived += WirelessDevices_OnMeasurementReceived;
            Common.OnNewHighResRecord += Common_OnNewHighResRecord;
            Common.OnKnownDeviceUpdated += Common_OnKnownDeviceUpdated;
            Common.OnUserSelectedDevice += Common_OnUserSelectedDevice;
            Common.OnEmailSent += Common_OnEmailSent;
            _laeqSlider.SetValue(0, true);

            mddShowInChart.OpenMenu();
            mddPeaks.OpenMenu();


            // `Library` raises this event for every request, so the handler must filter by request
            // id and device.
            Library.OnDeviceMeasurementsAdded += Library_OnDeviceMeasurementsAdded;
        }
        /// <summary>
        /// Tag passed to the loaders so that `Library` results meant for this screen can be told
        /// apart from other requests.
        /// </summary>
        const int _libraryRequestId = 2;
        /// <summary>
        /// Stays false until the user selects a device; the library and live-reading handlers
        /// ignore everything while it is false.
        /// </summary>
        public bool IsActive { get; set; } = false;

        /// <summary>
        /// Re-enters on the UI thread, then accepts only results with request id 2 for the shown
        /// device. Null measurements mean the device's data was removed: its series is cleared by
        /// name, and the chart tab row is hidden once no series remain.
        /// </summary>
        private void Library_OnDeviceMeasurementsAdded(int requestId, DeviceMeasurements d)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Library.DeviceMeasurementsChanged(Library_OnDeviceMeasurementsAdded), requestId, d);
                return;
            }


            if (!IsActive)
                return;

            if (requestId != _libraryRequestId)
                return;
            if (d.Id != _device.UniqueId)
                return;
            if (d.Measurements != null)
            {
                AddToChart(d);
            }
            else
            {
                realTimeData1.ClearSeriesWithName(d.Name);
                if (realTimeData1.GetSeriesCount() == 0)
                    noFlickerTableLayout1.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the chart from scratch. It clears all series, binds the X/Y values of the
        /// current measurement, feeds the peaks panel, zooms to fit and redraws the alarm markers.
        /// </summary>
        public void AddToChart(DeviceMeasurements d)
        {
            MeasurementCollection collection = d.MeasurementsFromType(_measurement);
            realTimeData1.ClearAllSeries();
            realTimeData1.BindMeasurementsToChart(d.Name, _measurement, collection.Xvalues, collection.Yvalues);
            _peaks.AddDeviceMeasurements(d);
            noFlickerTableLayout1.Visible = true;
            realTimeData1.ZoomAll();
            realTimeData1.ClearAlarms();
            // Drops alarms not dated today, so an alarm from 23:50 yesterday disappears at the
            // first rebuild after midnight.
            _alarms = _alarms.Where(x => x.Time.Date == DateTime.Now.Date).ToList();

            if (_alarms.Exists(x => x.Device.UniqueId == d.Id))
            {
                List<Alarms> a = _alarms.Where(x => x.Device.UniqueId == d.Id).ToList();
                foreach (Alarms item2 in a)
                    realTimeData1.AddEmailAlarmTextbox(item2.Time.Ticks, item2.Value, "Alarm email sent");
            }
        }

        /// <summary>
        /// Runs through `Invoke` on the chart control because callers may be on other threads; the
        /// call blocks until the control is disabled.
        /// </summary>
        public void PrepareForMeasurements() //Prevents crash if device disconnects during loading
        {
            realTimeData1.Invoke(new MethodInvoker(delegate
            {
                this.Enabled = false;
            }));
        }

        public void FinalizeMeasurements()
        {
            realTimeData1.Invoke(new MethodInvoker(delegate
            {
                this.Enabled = true;
            }));
        }


        /// <summary>
        /// The start and end arrive as tick counts on the chart's X axis and are NaN when no range
        /// exists.
        /// </summary>
        private void RealTimeData1_OnViewChanged(double startX, double endX, bool zoomall)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RealTimeData.ViewChanged(RealTimeData1_OnViewChanged), startX, endX, zoomall);
                return;
            }
            try
            {
                if (!double.IsNaN(startX) && !double.IsNaN(endX))
                {
                    DateTime deviceStart = new DateTime((long)startX);
                    DateTime deviceEnd = new DateTime((long)endX);
                    // Rejects ranges that are not real dates. For example, an axis from 0 to 1
                    // tick converts to year 1, so `Peaks` keeps its previous window while
                    // `SelectAll` is still updated.
                    if (deviceStart.Year > 2012 && deviceEnd.Year > 2012)
                    {
                        _peaks.Start = deviceStart;
                        _peaks.End = deviceEnd;
                    }
                }
                _peaks.SelectAll = zoomall;
                _zoomAll = zoomall;
                _peaks.RefreshContent();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }


        /// <summary>
        /// Stores the alarm for every device but draws it at once only when it belongs to the
        /// device on screen.
        /// </summary>
        private void Common_OnEmailSent(DateTime dt, KnownDevice dev, float value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.dEmailSent(Common_OnEmailSent), dt, dev, value);
                return;
            }

            Alarms a = new Alarms();
            a.Time = dt;
            a.Device = dev;
            a.Value = value;
            _alarms.Add(a);

            if (dev.UniqueId == _device.UniqueId)
            {
                realTimeData1.AddEmailAlarmTextbox(dt.Ticks, value, "Alarm email sent");
            }
        }

        /// <summary>
        /// Refreshes the label and the yellow/red background limits when the shown device's
        /// settings change; a null device is ignored. It does not reload data or change `IsActive`.
        /// </summary>
        private void Common_OnKnownDeviceUpdated(KnownDevice newDev)
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceUpdated), newDev);
                return;
            }
            if (newDev != null && newDev.UniqueId == _device.UniqueId)
            {
                _device = newDev;
                lblUnit.Text = _device.Name + "( Device Id: " + _device.UniqueId + " )";
                realTimeData1.AddBackgroundLimits(_device.LedConfigYellow.LowLevel, _device.LedConfigRed.LowLevel);
            }
        }

        /// <summary>
        /// Touches controls without marshalling, so it must be raised on the UI thread. It always
        /// resets the view and the slider to `leq1min` and reloads today's history.
        /// </summary>
        private void Common_OnUserSelectedDevice(KnownDevice newDev)
        {
            if (newDev != null)
            {
                IsActive = true;
                _device = newDev;
                lblUnit.Text = _device.Name + "( Device Id: " + _device.UniqueId + " )";
                if (newDev.WirelessDeviceType == WirelessDeviceType.AlnoTor)
                    _laeqSlider.SetLowResIntervals();
                else
                    _laeqSlider.SetHighResIntervals();

                _peaks.SetActiveMeasurement(Measurement.leq1min);
                _measurement = Measurement.leq1min;
                _laeqSlider.CurrentValue = 1;

                realTimeData1.DeviceSelected(_device);
                LoadHistoricalData(Measurement.leq1min);
            }
        }

        /// <summary>
        /// Maps the slider's minutes to a `Measurement`, then resets peaks and reloads history for
        /// that type.
        /// </summary>
        private void _laeqSlider_OnLaeqValueChange(int valueMinutes)
        {
            _measurement = Common.MeasurementFromInterval(valueMinutes);
            _peaks.SetActiveMeasurement(_measurement);
            _peaks.ResetPeaks();


            LoadHistoricalData(_measurement);
        }

        /// <summary>
        /// A high-resolution record holds arrays of samples starting at `StartTime`. `LCpeakMax`
        /// samples are one second apart.
        /// </summary>
        private void Common_OnNewHighResRecord(int id, Common.HighResRecordV2 record)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.NewHighRes(Common_OnNewHighResRecord), id, record);
                return;
            }
            if (_device.WirelessId == id && IsActive)
            {
                string name = Common.DeviceFromUniqueId(id.ToString()).Name;
                DateTime dt = record.StartTime;
                foreach (float peakVal in record.LCpeakMax)
                {
                    // A sample whose date differs from today's clears the peak statistics instead
                    // of being added.
                    if (dt.Date != DateTime.Now.Date)
                        _peaks.ResetPeaks();
                    else
                        _peaks.AddLcPeakMeasurement(name, dt.Ticks, peakVal, true, true, false);
                    dt = dt.AddSeconds(1);
                }


                dt = record.StartTime;
                List<float> range = new List<float>();
                // Only the second-based measurement types are mapped. For a `leq` interval type,
                // `range` stays empty and nothing is charted from this record.
                switch (_measurement)
                {
                    case Measurement.fastdBA:
                        range = record.LAFmax;
                        break;
                    case Measurement.slowdBA:
                        range = record.LAS;
                        break;

                    case Measurement.LCpeak:
                        range = record.LCpeakMax;
                        break;
                    case Measurement.laeq1s:
                        range = record.LAeq1s;
                        break;

                    case Measurement.fastdBC:
                        range = record.LCFmax;
                        break;
                    case Measurement.slowdBC:
                        range = record.LCS;
                        break;
                    case Measurement.lceq1s:
                        range = record.LCeq1s;
                        break;
                }
                lock (_chartLock)
                {
                    for (int i = 0; i < range.Count; i++)
                    {
                        realTimeData1.AddMeasurementToSingleDevice(_device.Name, _measurement, dt, range[i]);
                        _peaks.AddMinMaxMeasurement(name, dt.Ticks, range[i], true, true, false);
                        // Chart samples are spaced by the record's own `IntervalSecs`, unlike the
                        // fixed one-second spacing of the peak loop above.
                        dt = dt.AddSeconds(record.IntervalSecs);
                    }
                }
            }
        }

        /// <summary>
        /// Each message carries one summary reading. The switch picks the field for `_measurement`;
        /// unmapped types leave `measValue` NaN and add no point to the chart or the statistics.
        /// </summary>
        private void WirelessDevices_OnMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new WirelessDevices.MeasurementReceived(WirelessDevices_OnMeasurementReceived), id, meas, rssi);
                return;
            }
            if (_device.WirelessId == id && IsActive)
            {
                try
                {
                    string name = Common.DeviceFromUniqueId(id.ToString()).Name;
                    float measValue = float.NaN;
                    switch (_measurement)
                    {
                        case Measurement.fastdBA:
                            measValue = meas.LAFmax;
                            break;
                        case Measurement.slowdBA:
                            measValue = meas.LASmax;
                            break;

                        case Measurement.LCpeak:
                            measValue = meas.LCpeak;
                            break;
                        case Measurement.laeq1s:
                            measValue = meas.LAeq1sMax;
                            break;

                        case Measurement.leq1min:
                            measValue = meas.LAeq1min;
                            break;
                        case Measurement.leq10min:
                            measValue = meas.LAeq10min;
                            break;
                        case Measurement.leq15min:
                            measValue = meas.LAeq15min;
                            break;
                        case Measurement.leq60min:
                            measValue = meas.LAeq60min;
                            break;

                        case Measurement.lceq1s:
                            measValue = meas.LCeq1sMax;
                            break;
                        case Measurement.lceq1min:
                            measValue = meas.LCeq1min;
                            break;
                        case Measurement.lceq10min:
                            measValue = meas.LCeq10min;
                            break;
                        case Measurement.lceq15min:
                            measValue = meas.LCeq15min;
                            break;
                        case Measurement.lceq60min:
                            measValue = meas.LCeq60min;
                            break;

                        case Measurement.fastdBC:
                            measValue = meas.LCFmax;
                            break;
                        case Measurement.slowdBC:
                            measValue = meas.LCSmax;
                            break;

                        case Measurement.leq30min:
                        case Measurement.leq8h:
                        case Measurement.leq24h:
                        case Measurement.leqall:

                        case Measurement.peaksAbove105:
                        case Measurement.peaksAbove110:
                        case Measurement.peaksAbove115:
                        case Measurement.peaksAbove120:
                        default:
                            break;
                    }
                    lock (_chartLock)
                    {
                        //T10007 Noise - Live lines becomes too jagged with mqtt paths  = 0 in last row
                        if ((!WirelessDevices.MqttConnected || _measurement != Measurement.laeq1s) && !float.IsNaN(measValue))
                        {
                            realTimeData1.AddMeasurementToSingleDevice(_device.Name, _measurement, meas.MeasurementTime, measValue);
                            _peaks.AddMinMaxMeasurement(name, meas.MeasurementTime.Ticks, measValue, true, true, false);
                        }
                        // Each reading also adds its LCpeak maximum and its counts above 105,
                        // 110, 115 and 120 to the peak counters, whatever the chart shows.
                        _peaks.AddPeakCount(new Common.PeakCounters() { Max = meas.LCpeak, Above105 = meas.LCpeakAbove105, Above110 = meas.LCpeakAbove110, Above115 = meas.LCpeakAbove115, Above120 = meas.LCpeakAbove120, Date = meas.MeasurementTime, DeviceName = Common.DeviceFromUniqueId(id.ToString()).Name, Device = Common.DeviceFromUniqueId(id.ToString()) });
                    }

                    _lastDate = meas.MeasurementTime;
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
        }

        private void InvokeUI(Action a)
        {
            this.BeginInvoke(new MethodInvoker(a));
        }

        /// <summary>
        /// The single background history loader; each new request replaces it.
        /// </summary>
        Thread _loadingHistory;

        /// <summary>
        /// Stops a loader that is still running and waits up to one second for it before starting
        /// another, so two loads do not feed the chart at once. The measurement type is captured
        /// for the new thread.
        /// </summary>
        private void LoadHistoricalData(Measurement type)
        {
            if (_loadingHistory != null && _loadingHistory.IsAlive)
            {
                _loadingHistory.Abort();
                _loadingHistory.Join(1000);
            }

            _peaks.ResetPeaks();

            _loadingHistory = new Thread(() => LoadHistoricalDataBlocking(type));
            _loadingHistory.Start();
        }

        /// <summary>
        /// Runs on the worker thread and reports progress from 1 to 100. It returns at once, with no
        /// progress, when the device has no name, as before any selection.
        /// </summary>
        private void LoadHistoricalDataBlocking(Measurement type)
        {
            try
            {
                if (_device.Name == null || _device.Name == "")
                    return;
                CommandProgress.DescribeAction("Loading measurements...");
                CommandProgress.HandleProgress(1);
                // Clears the library's copy of this device before loading again.
                Library.RemoveDeviceMeasurements(_device.UniqueId);
                // `First` throws when the device is not in `LibraryDevices`; the catch below then
                // logs the message and reports it as a progress error.
                KnownLibraryDevice d = Library.LibraryDevices.First(x => x.UniqueId == _device.UniqueId);
                d.Name = _device.Name;
                // Requests the whole day, 00:00:00 to 23:59:59, for the chosen type plus `LCpeak`.
                // The results return through `Library_OnDeviceMeasurementsAdded` with request id
                // 2.
                if (Common.NoiseWebService.IsLoggedIn())
                {
                    Common.NoiseWebService.LoadMeasurements(_libraryRequestId, d,
                        new List<DateTime>() { DateTime.Now.Date },
                        new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 59),
                        new List<Measurement>() { type, Measurement.LCpeak });
                }
                else
                {
                    Common.MeasurementDatabase.LoadMeasurements(_libraryRequestId, d,
                        new List<DateTime>() { DateTime.Now },
                        new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 59),
                        new List<Measurement>() { type, Measurement.LCpeak });
                }
                CommandProgress.HandleProgress(100);
            }
            catch (Exception ex)
            {
                DebugLog.Log("LoadHistoricalData exception: " + ex.Message);
                CommandProgress.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the chart 60 pixels narrower than the control.
        /// </summary>
        private void LiveSingle_SizeChanged(object sender, EventArgs e)
        {
            realTimeData1.Width = this.Width - 60;
        }

        private void btnChart_Click(object sender, EventArgs e)
        {
            pnlSep2.Visible = true;
            btnChart.Image = ElreTec.Properties.Resources.fane_aktiv_154x34;
            btnChart.ForeColor = Color.Black;
        }

        /// <summary>
        /// Shows the chart tab as inactive, hides the separator and removes the chart from the
        /// layout if it is present.
        /// </summary>
        private void btnSummary_Click(object sender, EventArgs e)
        {
            pnlSep2.Visible = false;
            btnChart.Image = ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnChart.ForeColor = Color.White;
            if (tableLayoutPanel1.Controls.Contains(realTimeData1))
                tableLayoutPanel1.Controls.Remove(realTimeData1);
        }

        /// <summary>
        /// One alarm e-mail: the device it concerns, when it was sent and the level reported.
        /// </summary>
        private class Alarms
        {
            public KnownDevice Device { get; set; }
            public DateTime Time { get; set; }
            public float Value { get; set; }
        }

    }
}

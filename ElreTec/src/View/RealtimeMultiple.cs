/*
 * Draws one vertical bar per wireless sound meter on a white chart panel, with a matching alarm
 * bar in the same slot, and keeps both updated from static events raised on other threads. Every
 * handler first moves to the UI thread with Invoke. It then picks the value that the bar's current
 * measurement type calls for and passes it to SetValue, which accepts at most one update per
 * device every 500 ms. Received measurements are also kept in a shared history and a per-device
 * running average, so averaging periods can be computed or switched without waiting for new data.
 * Bars can be dragged sideways, and ArrangeColumns reorders them from the saved order and spaces
 * them evenly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Controller;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using ElreTec.DebugTools;

namespace ElreTec.View
{
    public partial class RealtimeMultiple : UserControl
    {
        /// <summary>
        /// Vertical scale of the chart: _min and _max bound the labelled range and _interval is the
        /// step between gridlines and labels, so 0 to 130 in steps of 10 gives 13 bands.
        /// </summary>
        private int _min = 0;
        private int _max = 130;
        private int _interval = 10;
        public event DeviceSelected OnDeviceSelected;
        /// <summary>
        /// Saved left-to-right order as (Index, UniqueId) pairs; OrderColumns applies it on every
        /// layout pass and SaveColumnOrder rewrites it after a drag.
        /// </summary>
        private List<ColumnIndex> _columnIndices = new List<ColumnIndex>();
        /// <summary>
        /// _columns and _alarmColumns are parallel lists: CreateColumn and RemoveColumn always add
        /// or remove a pair, and ArrangeColumns indexes _alarmColumns with the bound of _columns,
        /// so their counts must stay equal.
        /// </summary>
        private List<StackedColumn> _columns = new List<StackedColumn>();
        private List<AlarmColumn> _alarmColumns = new List<AlarmColumn>();
        /// <summary>
        /// Y-axis labels are created once by AddYaxisLabels; ArrangeColumns only moves them.
        /// </summary>
        private List<Label> _yvalues = new List<Label>();
        /// <summary>
        /// One hover popup shared by all bars; each hover handler rewrites its text, image and
        /// position.
        /// </summary>
        private Callout _callout = new Callout();
        /// <summary>
        /// Devices that own a pair of bars; used to reject duplicates in AddDeviceToChart and to
        /// find bars in UpdateDevice.
        /// </summary>
        private readonly List<KnownDevice> _devicesToShow = new List<KnownDevice>();
        /// <summary>
        /// Measurement type given to newly created bars; SetMeasurement changes it for existing
        /// value bars too.
        /// </summary>
        private Measurement _measurement = Measurement.laeq1s;
        /// <summary>
        /// Drag state: the bar under the pressed mouse button, the pointer position inside it at
        /// MouseDown, and its location before the drag, which DidMoveEnough compares against.
        /// </summary>
        Control _activeControl;
        Point _previousMouseLocation;
        Point _previousControlLocation;
        /// <summary>
        /// Guards _measurementHistory and _runningLeq, and is taken around adding and removing
        /// devices.
        /// </summary>
        private object _deviceLock = new object();
        /// <summary>
        /// Recent measurements of all devices together, capped at 1441 entries, read by
        /// CalculateLEQ and UpdateColumn.
        /// </summary>
        private List<MeasurementHistory> _measurementHistory = new List<MeasurementHistory>();
        /// <summary>
        /// One running average per device id, fed with every LAeq1min received since the device was
        /// first heard; shown for Measurement.leqall.
        /// </summary>
        private List<RunningLeq> _runningLeq = new List<RunningLeq>();
        /// <summary>
        /// Wall-clock time at which each device's bar last accepted a value, used by SetValue to
        /// drop updates that come less than 500 ms apart.
        /// </summary>
        private Dictionary<int, DateTime> _lastUpdate = new Dictionary<int, DateTime>();

        public RealtimeMultiple()
        {            
            InitializeComponent();
            // The event sources are static and fire from other threads, which is why every handler
            // checks InvokeRequired.
            WirelessDevices.OnMeasurementReceived += new WirelessDevices.MeasurementReceived(WirelessDevices_OnMeasurementReceived);
            Common.OnNewHighResRecord += new NewHighRes(Common_OnNewHighResRecord);
            Common.OnKnownDeviceUpdated += new KnownDeviceEvent(Common_OnKnownDeviceUpdated);
            Common.OnEmailSent += new dEmailSent(Common_OnEmailSent);
            Common.OnCachedHighResRecord += new NewHighRes(Common_OnCachedHighResRecord);

            WirelessDevices.OnCachedMeasurementReceived += new WirelessDevices.MeasurementReceived(WirelessDevices_OnCachedMeasurementReceived);

            // The saved order must be loaded before ArrangeColumns, because ArrangeColumns calls
            // OrderColumns, which reads _columnIndices.
            LoadColumnOrder();
            ArrangeColumns();
            // Labels go on this control, not inside pnlChart, so they can sit left of the panel
            // edge.
            AddYaxisLabels();

            Gui.OnRequestMaximizeToggle += new Gui.dRequestMaximize(Gui_OnRequestMaximizeToggle);
        }

        /// <summary>
        /// A cached measurement only flags the device's bar with SetGettingCache; no value is drawn
        /// from it, and devices without a bar are ignored.
        /// </summary>
        private void WirelessDevices_OnCachedMeasurementReceived(int id, MeasurementFromWirelessV2 meas, int rssi)
        {
            if (InvokeRequired)
            {
                // Re-runs this handler synchronously on the UI thread with the same arguments; the
                // else branch then does the work.
                Invoke(new WirelessDevices.MeasurementReceived(WirelessDevices_OnCachedMeasurementReceived), new object[] { id, meas, rssi });
            }
            else
            {
                if (_columns.Exists(x => x.Device.UniqueId == id.ToString()))
                {
                    var col = _columns.First(x => x.Device.UniqueId == id.ToString());
                    col.SetGettingCache();
                }
            }
        }

        /// <summary>
        /// Same handling as the cached wireless measurement, for a cached high-resolution record.
        /// </summary>
        private void Common_OnCachedHighResRecord(int id, HighResRecordV2 record)
        {
            if (InvokeRequired)
            {
                Invoke(new NewHighRes(Common_OnCachedHighResRecord), new object[] { id, record });
            }
            else
            {
                if (_columns.Exists(x => x.Device.UniqueId == id.ToString()))
                {
                    var col = _columns.First(x => x.Device.UniqueId == id.ToString());
                    col.SetGettingCache();
                }
            }
        }


        /// <summary>
        /// An alarm email was sent for the device, so the alarm bar is raised to the value that
        /// triggered it. UniqueId must parse as an integer; otherwise the FormatException is only
        /// logged.
        /// </summary>
        private void Common_OnEmailSent(DateTime dt, KnownDevice dev, float value)
        {
            if (InvokeRequired)
            {
                Invoke(new dEmailSent(Common_OnEmailSent), new object[] { dt, dev, value });
            }
            else
            {
                try
                {
                    SetAlarmValue(Int32.Parse(dev.UniqueId), dt, value);
                }
                catch (System.Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// High-resolution records carry series of samples. The bar shows the highest sample of the
        /// series that matches its measurement type, with RSSI 0. Types not listed here, such as
        /// the averaging periods, are left to WirelessDevices_OnMeasurementReceived. An empty
        /// series makes Max throw, and the catch logs it.
        /// </summary>
        private void Common_OnNewHighResRecord(int id, HighResRecordV2 record)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new NewHighRes(Common_OnNewHighResRecord), new object[] { id, record });
                }
                else
                {
                    if (_columns.Exists(x => x.Device.UniqueId == id.ToString()))
                    {
                        var col = _columns.First(x => x.Device.UniqueId == id.ToString());

                        switch (col.MeasurementType)
                        {                           
                            case Measurement.laeq1s:
                                // Example: LAeq1s samples 62.1, 64.8 and 63.0 show as 64.8 dB.
                                SetValue(id, record.StartTime, record.LAeq1s.Max(), 0);
                                break;
                            case Measurement.LCpeak:
                                SetValue(id, record.StartTime, record.LCpeakMax.Max(), 0);
                                break;
                            case Measurement.lceq1s:
                                SetValue(id, record.StartTime, record.LCeq1s.Max(), 0);
                                break;
                            case Measurement.slowdBA:
                                SetValue(id, record.StartTime,  record.LAS.Max(), 0);
                                break;
                            case Measurement.fastdBA:
                                SetValue(id, record.StartTime, record.LAFmax.Max(), 0);
                                break;
                            case Measurement.slowdBC:
                                SetValue(id, record.StartTime, record.LCS.Max(), 0);
                                break;
                            case Measurement.fastdBC:
                                SetValue(id, record.StartTime, record.LCFmax.Max(), 0);
                                break;


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("Common_OnNewHighResRecord: " + ex.Message);
            }
        }

        /// <summary>
        /// Swaps the button icon and tooltip to match the new state; btnMaximize_Click only asks
        /// for the toggle, and this event reports the result.
        /// </summary>
        private void Gui_OnRequestMaximizeToggle(bool maximized)
        {
            if (InvokeRequired)
            {
                Invoke(new Gui.dRequestMaximize(Gui_OnRequestMaximizeToggle), new object[] { maximized });
            }
            else
            {
                if (maximized)
                {
                    btnMaximize.BackgroundImage = Properties.Resources.minimize;
                    toolTip1.SetToolTip(btnMaximize, "Click to return to normal view");
                }
                else
                {
                    btnMaximize.BackgroundImage = Properties.Resources.maximize;
                    toolTip1.SetToolTip(btnMaximize, "Click to fill screen with the measurements view");
                }
            }
            
        }

        /// <summary>
        /// Replaces the device object held by its bars, so hover texts use the new threshold and
        /// email settings.
        /// </summary>
        public void Common_OnKnownDeviceUpdated(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new KnownDeviceEvent(Common_OnKnownDeviceUpdated), new object[] { newDev });
            }
            else
            {
                UpdateDevice(newDev);
            }
        }

        /// <summary>
        /// Only value bars change type; alarm bars keep theirs. Each bar is redrawn at once from
        /// stored history: the 500 ms limit in SetValue starts afresh.
        /// </summary>
        public void SetMeasurement(Measurement m)
        {
            _measurement = m;
            _lastUpdate.Clear();
            foreach (StackedColumn column in _columns)
            {
                column.MeasurementType = m;
                UpdateColumn(column);
            }
        }

        /// <summary>
        /// Hides the hover popup when the pointer leaves either kind of bar.
        /// </summary>
        private void s_MouseLeave(object sender, EventArgs e)
        {
            _callout.Hide();
        }

        /// <summary>
        /// Hover text for a value bar. When waitingForData is set, it shows when data last arrived
        /// or that data is awaited. Otherwise it shows the current value and, depending on the
        /// device's email settings, the alarm threshold or a no-email note.
        /// </summary>
        private void s_OnMousePointerStationary(StackedColumn sender, float valueDB, int y, bool waitingForData)
        {
            // Anchors the popup at the bar's right edge with its bottom at pointer height y,
            // computed in this control's coordinates and then converted to screen coordinates.
            int xx = pnlChart.Left + sender.Left + sender.Width;
            int yy = pnlChart.Top + sender.Top + y - _callout.Height;
            Point p = this.PointToScreen(new Point(xx, yy));

            string strText = string.Format("{0:0.0} dB {1}\r\nAlarm email above {2} dB", sender.CurrentValue, sender.MeasurementType.TypeDescription(), sender.Device.AlarmThreshold);
            if (waitingForData)
            {
                _callout.SetImage(null);
                // DateTime.MinValue means the bar has never received a measurement.
                if (sender.LastMeasurementTime > DateTime.MinValue)
                {
                    strText = "Last measurement\r\nfrom:\r\n" + sender.LastMeasurementTime.ToShortDateString() + "\r\n" + sender.LastMeasurementTime.ToShortTimeString();
                }
                else
                {
                    strText = "Awaiting data\r\nfrom device...";
                }
            }
            else
            {               
                // With no email list, or with emails hidden on the chart, the threshold line is
                // dropped.
                if (sender.Device.AlarmEmail == null || !sender.Device.ShowEmailSendOnChart)
                {
                    strText = string.Format("{0:0.0} dB {1}", sender.CurrentValue, sender.MeasurementType.TypeDescription());
                }                
                else
                {
                    // An empty list or a blank first address counts as no email; a filled list
                    // keeps the default text with the threshold.
                    if (sender.Device.AlarmEmail.Count == 0 || (sender.Device.AlarmEmail.Count > 0 && sender.Device.AlarmEmail[0] == ""))
                    {
                        strText = string.Format("{0:0.0} dB {1}\r\nNo alarm email", sender.CurrentValue, sender.MeasurementType.TypeDescription());
                    }                    
                }

                // Signal bars are shown only for AirMonitor devices, chosen by RSSI: above -30
                // gives five bars and each lower band one less, so -65 falls in the above -70 band
                // and shows signal3. At -100 or below no branch matches and the image from the
                // previous call stays.
                if (sender.Device.WirelessDeviceType == WirelessDeviceType.AirMonitor)
                {
                    // adjust signal quality display
                    if (sender.RSSI > -30)
                        _callout.SetImage(Properties.Resources.signal5);
                    else if (sender.RSSI > -50)
                        _callout.SetImage(Properties.Resources.signal4);
                    else if (sender.RSSI > -70)
                        _callout.SetImage(Properties.Resources.signal3);
                    else if (sender.RSSI > -80)
                        _callout.SetImage(Properties.Resources.signal2);
                    else if (sender.RSSI > -90)
                        _callout.SetImage(Properties.Resources.signal1);
                    else if (sender.RSSI > -100)
                        _callout.SetImage(Properties.Resources.signal0);
                }
                else
                {
                    _callout.SetImage(null);                    
                }
            }
            // The popup is shown and moved on every stationary-pointer event, so it follows the
            // pointer along the bar.
            _callout.BringToFront();
            _callout.Show();
            _callout.Location = p;
            _callout.Size = new Size(200, 150);
            _callout.SetText(strText);

        }

        /// <summary>
        /// Hover text for an alarm bar: always the value with the threshold, and no signal image is
        /// set.
        /// </summary>
        private void a_OnMousePointerStationary(StackedColumn sender, float valueDB, int y, bool waitingForData)
        {
            int xx = pnlChart.Left + sender.Left + sender.Width;
            int yy = pnlChart.Top + sender.Top + y - _callout.Height;
            Point p = this.PointToScreen(new Point(xx, yy));

            string strText = string.Format("{0:0.0} dB {1}\r\nAlarm email above {2} dB", sender.CurrentValue, sender.MeasurementType.TypeDescription(), sender.Device.AlarmThreshold);
            
            _callout.BringToFront();
            _callout.Show();

            _callout.Location = p;
            _callout.Size = new Size(200, 150);
            _callout.SetText(strText);

        }

        /// <summary>
        /// Creates one label per gridline from _max downward. Example with a 380 px panel: 130 / 10
        /// = 13 bands, so labels sit every 380 / 13 ≈ 29.2 px, reading 130, 120, 110 and so on
        /// downward.
        /// </summary>
        private void AddYaxisLabels()
        {
            int x = pnlChart.Left;
            int y = pnlChart.Top;
            int h = pnlChart.Height;

            float n = h/((float)(_max - _min)/_interval);
            int label = _max;
            for(float i=y; i<=y+h; i+=n)
            {
                Label l = new Label();
                l.Text = label.ToString();
                // Offset 30 px left of the panel and 5 px up from the gridline.
                l.Location = new Point(x-30, (int)i-5);
                l.BackColor = Color.Transparent;
                Controls.Add(l);
                label -= _interval;
                _yvalues.Add(l);
            }
        }

        /// <summary>
        /// Reorders bars after a drag that passed DidMoveEnough. The target slot belongs to the
        /// other bar nearest to the dragged bar's current X. ObservableCollection.Move removes at
        /// the old index and inserts at the new one, so A,B,C,D with A dropped nearest C (index 2)
        /// becomes B,C,A,D. The order is then saved and the layout redone.
        /// </summary>
        private void MoveColumn(StackedColumn column)
        {
            try
            {
                var newCols = new System.Collections.ObjectModel.ObservableCollection<StackedColumn>(_columns);

                // The dragged bar is excluded, since it would otherwise be nearest at distance 0.
                // With a single bar the sequence is empty, First throws and the catch logs it.
                var movingTo = _columns.OrderBy(x => Math.Abs(x.Location.X - column.Location.X)).Where(x => x != column).First();

                int indexOfOther = _columns.IndexOf(movingTo);
                int indexOfColumn = _columns.IndexOf(column);

                newCols.Move(indexOfColumn, indexOfOther);

                _columns = newCols.ToList();
                SaveColumnOrder();
                ArrangeColumns();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
            
        }

        /// <summary>
        /// Rebuilds both lists in saved order. Bars whose device id appears in _columnIndices come
        /// first, in the list order of _columnIndices, which SaveColumnOrder writes by ascending
        /// Index. Bars not yet saved follow in their current order. Alarm bars are matched by the
        /// same ids, so they stay paired with their value bars.
        /// </summary>
        private void OrderColumns()
        {
            List<StackedColumn> newColumns = new List<StackedColumn>();
            List<AlarmColumn> newAlarmColumns = new List<AlarmColumn>();

            _columnIndices.OrderBy(x => x.Index);

            foreach (ColumnIndex index in _columnIndices)
            {
                try
                {
                    if (_columns != null && _columns.Count > 0 && _columns.Exists(x => x.Device.UniqueId == index.UniqueId))
                    {
                        var col = _columns.First(x => x.Device.UniqueId == index.UniqueId);
                        newColumns.Add(col);
                    }
                    if (_alarmColumns != null && _alarmColumns.Count > 0 && _alarmColumns.Exists(x => x.Device.UniqueId == index.UniqueId))
                    {
                        var col = _alarmColumns.First(x => x.Device.UniqueId == index.UniqueId);
                        newAlarmColumns.Add(col);
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }

            // Except compares the bar objects themselves, so every bar not already placed is kept
            // exactly once.
            var rest = _columns.Except(newColumns).ToList();
            var restAlarm = _alarmColumns.Except(newAlarmColumns).ToList();

            _columns.Clear();
            _columns.AddRange(newColumns);
            _columns.AddRange(rest);

            _alarmColumns.Clear();
            _alarmColumns.AddRange(newAlarmColumns);
            _alarmColumns.AddRange(restAlarm);
        }

        /// <summary>
        /// Applies the saved order, then splits the panel width into Count + 1 equal slots and
        /// centres each bar on a slot boundary. Example: 720 px and 3 bars gives n = 180 (integer
        /// division), width 144 and left edges 108, 288 and 468, so the centres are at 180, 360 and
        /// 540.
        /// </summary>
        private void ArrangeColumns()
        {
            OrderColumns();

            int x = 0;
            float n = pnlChart.Width / (_columns.Count + 1);
            int wid = (int)(0.8f * n);
            for (int i = 0; i < _columns.Count; i++)
            {
                _columns[i].Width = wid;
                x = (int)(n + (n * i - _columns[i].Width / 2));
                _columns[i].MaxHeight = pnlChart.Height;
                // Bars are children of pnlChart, so Y = panel height minus bar height keeps them
                // standing on the bottom edge.
                _columns[i].Location = new Point(x, pnlChart.Height - _columns[i].Height);
                _columns[i].MaxHeight = pnlChart.Height;
            }
            // Alarm bars take the same slots as the value bars, index by index; this loop relies
            // on both lists having equal length.
            for (int i = 0; i < _columns.Count; ++i)
            {
                _alarmColumns[i].Width = wid;
                x = (int)(n + (n * i - _alarmColumns[i].Width / 2));
                _alarmColumns[i].MaxHeight = pnlChart.Height;
                _alarmColumns[i].Location = new Point(x, pnlChart.Height - _alarmColumns[i].Height);
                _alarmColumns[i].MaxHeight = pnlChart.Height;
            }

            // Labels are moved with the same spacing as AddYaxisLabels, so they follow a panel
            // resize.
            x = pnlChart.Left;
            int y = pnlChart.Top;
            int h = pnlChart.Height;

            n = h / ((float)(_max - _min) / _interval);
            float labelY = y;
            for (int i = 0; i < _yvalues.Count; i++)
            {
                _yvalues[i].Location = new Point(x - 30, (int)labelY - 5);
                labelY += n;
            }
        }

        /// <summary>
        /// Averages, through LEQ, the stored one-minute LAeq values of a device over the last
        /// minutes, counted back from its newest entry rather than from the clock. Example: newest
        /// at minute 10 with minutes = 3 takes entries after minute 7 up to minute 10. With no
        /// history for the id, Max throws on the empty list and the fallback 21 is returned; any
        /// other failure also returns 21.
        /// </summary>
        private float CalculateLEQ(int id, int minutes)
        {
            float dbA = 21;
            try
            {
                var d = _measurementHistory.Where(x => x.Id == id).ToList();
                DateTime newest = d.Max(x => x.Measurements.MeasurementTime);
                DateTime start = newest.AddMinutes(-minutes);
                var d2 = d.Where(x => x.Measurements.MeasurementTime > start && x.Measurements.MeasurementTime <= newest).ToList();

                LEQ leq = new LEQ();
                foreach (var measurement in d2)
                {
                    leq.NewLAEQ(measurement.Measurements.LAeq1min, false);
                }
                leq.CalculateMean();
                dbA = (float)leq.Mean;
            }
            catch { }
            return dbA;
        }

        /// <summary>
        /// Main live path: stores the measurement, feeds the device's running average, then shows
        /// the value that matches the bar's measurement type.
        /// </summary>
        private void WirelessDevices_OnMeasurementReceived(int id, MeasurementFromWirelessV2 meas, int rssi)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new WirelessDevices.MeasurementReceived(WirelessDevices_OnMeasurementReceived), new object[] { id, meas, rssi });
                }
                else
                {
                    lock (_deviceLock)
                    {
                        // The cap counts entries of all devices together. Once over 1440, the
                        // single oldest entry is dropped before each add, so the list never
                        // exceeds 1441.
                        if (_measurementHistory.Count > 1440)
                        {
                            _measurementHistory.RemoveAt(0);
                        }
                        _measurementHistory.Add(new MeasurementHistory() { Id = id, Measurements = meas, RSSI = rssi });

                        double runningValue = 0;
                        // The first measurement from a device creates its RunningLeq; later ones
                        // add to it. Both paths read the mean after the new value is in.
                        if (_runningLeq.Exists(x => x.Id == id))
                        {
                            var running = _runningLeq.First(x => x.Id == id);
                            running.Leq.NewLAEQ(meas.LAeq1min, true);
                            runningValue = running.Leq.Mean;
                        }
                        else
                        {
                            RunningLeq running = new RunningLeq();
                            running.Id = id;
                            running.Leq = new LEQ();
                            running.Leq.NewLAEQ(meas.LAeq1min, true);
                            _runningLeq.Add(running);
                            runningValue = running.Leq.Mean;
                        }

                        if (_columns.Exists(x => x.Device.UniqueId == id.ToString()))
                        {
                            var col = _columns.First(x => x.Device.UniqueId == id.ToString());
                            // Instantaneous types (laeq1s, LCpeak, slow and fast A and C) are
                            // taken from this event only for AirMonitor devices; for other devices
                            // this handler leaves those bars unchanged.
                            bool isAirMonitor = col.Device.WirelessDeviceType == WirelessDeviceType.AirMonitor;

                            switch (col.MeasurementType)
                            {
                                case Measurement.leqall:
                                    SetValue(id, meas.MeasurementTime, (float)runningValue, rssi);
                                    break;
                                case Measurement.laeq1s:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LAeq1sMax, rssi);
                                    break;
                                case Measurement.LCpeak:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LCpeak, rssi);
                                    break;
                                case Measurement.leq15min:
                                    SetValue(id, meas.MeasurementTime, meas.LAeq15min, rssi);
                                    break;
                                case Measurement.leq60min:
                                    SetValue(id, meas.MeasurementTime, meas.LAeq60min, rssi);
                                    break;
                                case Measurement.leq1min:
                                    SetValue(id, meas.MeasurementTime, meas.LAeq1min, rssi);
                                    break;
                                case Measurement.leq2min:
                                case Measurement.leq3min:
                                case Measurement.leq4min:
                                case Measurement.leq5min:
                                case Measurement.leq6min:
                                case Measurement.leq7min:
                                case Measurement.leq8min:
                                case Measurement.leq9min:
                                    // The minute count is the enum distance from leq1min plus one.
                                    // This holds while leq1min to leq9min are numbered in
                                    // sequence, so leq4min gives 4.
                                    int minutes = ((int)col.MeasurementType) - ((int)Measurement.leq1min) + 1;
                                    SetValue(id, meas.MeasurementTime, CalculateLEQ(id, minutes), rssi);
                                    break;
                                case Measurement.leq10min:
                                    SetValue(id, meas.MeasurementTime, meas.LAeq10min, rssi);
                                    break;
                                case Measurement.lceq1min:
                                    SetValue(id, meas.MeasurementTime, meas.LCeq1min, rssi);
                                    break;
                                case Measurement.lceq10min:
                                    SetValue(id, meas.MeasurementTime, meas.LCeq10min, rssi);
                                    break;
                                case Measurement.lceq15min:
                                    SetValue(id, meas.MeasurementTime, meas.LCeq15min, rssi);
                                    break;
                                case Measurement.lceq60min:
                                    SetValue(id, meas.MeasurementTime, meas.LCeq60min, rssi);
                                    break;
                                case Measurement.slowdBA:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LASmax, rssi);
                                    break;
                                case Measurement.fastdBA:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LAFmax, rssi);
                                    break;
                                case Measurement.slowdBC:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LCSmax, rssi);
                                    break;
                                case Measurement.fastdBC:
                                    if (isAirMonitor)
                                        SetValue(id, meas.MeasurementTime, meas.LCFmax, rssi);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Redraws a bar from the newest stored measurement of its device; used when the
        /// measurement type changes. With no history for the device, Last throws and the empty
        /// catch leaves the bar as it was. Unlike the live handler, instantaneous types are not
        /// limited to AirMonitor devices here, and leq10min is also averaged from history.
        /// </summary>
        private void UpdateColumn(StackedColumn s)
        {
            try
            {
                lock (_deviceLock)
                {
                    // UniqueId must be numeric, because history is keyed by the int id from the
                    // events.
                    int id = Int32.Parse(s.Device.UniqueId);

                    var mh = _measurementHistory.Last(x => x.Id == id);

                    var meas = mh.Measurements;
                    int rssi = mh.RSSI;

                    switch (s.MeasurementType)
                    {
                        case Measurement.leqall:

                            // A device with no running average yet shows 0.
                            double dbval = 0;
                            if (_runningLeq.Exists(x => x.Id == id))
                            {
                                var leqVar = _runningLeq.First(x => x.Id == id);
                                dbval = leqVar.Leq.Mean;
                            }
                            SetValue(id, meas.MeasurementTime, (float)dbval, rssi);
                            break;

                        case Measurement.laeq1s:
                            SetValue(id, meas.MeasurementTime, meas.LAeq1sMax, rssi);
                            break;

                        case Measurement.LCpeak:
                            SetValue(id, meas.MeasurementTime, meas.LCpeak, rssi);
                            break;

                        case Measurement.leq15min:
                            SetValue(id, meas.MeasurementTime, meas.LAeq15min, rssi);
                            break;
                        case Measurement.leq60min:
                            SetValue(id, meas.MeasurementTime, meas.LAeq60min, rssi);
                            break;
                        case Measurement.leq1min:
                            SetValue(id, meas.MeasurementTime, meas.LAeq1min, rssi);
                            break;
                        case Measurement.leq2min:
                        case Measurement.leq3min:
                        case Measurement.leq4min:
                        case Measurement.leq5min:
                        case Measurement.leq6min:
                        case Measurement.leq7min:
                        case Measurement.leq8min:
                        case Measurement.leq9min:
                        case Measurement.leq10min:
                            int minutes = ((int)s.MeasurementType) - ((int)Measurement.leq1min) + 1;
                            SetValue(id, meas.MeasurementTime, CalculateLEQ(id, minutes), rssi);
                            break;
                        case Measurement.slowdBA:
                            SetValue(id, meas.MeasurementTime, meas.LASmax, rssi);
                            break;
                        case Measurement.fastdBA:
                            SetValue(id, meas.MeasurementTime, meas.LAFmax, rssi);
                            break;
                        case Measurement.slowdBC:
                            SetValue(id, meas.MeasurementTime, meas.LCSmax, rssi);
                            break;
                        case Measurement.fastdBC:
                            SetValue(id, meas.MeasurementTime, meas.LCFmax, rssi);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only devices shown on the chart are updated; both of their bars get the new device
        /// object.
        /// </summary>
        private void UpdateDevice(KnownDevice dev)
        {
            if (_devicesToShow.Exists(x=>x.UniqueId == dev.UniqueId))
            {
                StackedColumn c = _columns.First(x=>x.Device.UniqueId == dev.UniqueId);
                c.Device = dev;
                // Declared as StackedColumn because AlarmColumn derives from StackedColumn, which
                // is also why it can share StackedColumn's hover delegate.
                StackedColumn a = _alarmColumns.First(x => x.Device.UniqueId == dev.UniqueId);
                a.Device = dev;
            }
        }

        /// <summary>
        /// Adds a pair of bars for a device unless it is already shown or is a wireless receiver,
        /// then lays out all bars, which also applies the saved order to the new ones. Calls from
        /// other threads are marshalled with Invoke.
        /// </summary>
        public void AddDeviceToChart(KnownDevice device)
        {
            if (InvokeRequired)
            {
                Invoke(new KnownDeviceChange(AddDeviceToChart), new object[] { device });
            }
            else
            {
                lock (_deviceLock)
                {
                    if (!_devicesToShow.Exists(x => x.UniqueId == device.UniqueId) && device.Variant != MountingVariant.WirelessReceiver)
                    {
                        _devicesToShow.Add(device);
                        CreateColumn(device);
                        ArrangeColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the device and both its bars, then lays out the remaining bars in the freed
        /// space. Devices not on the chart are ignored.
        /// </summary>
        public void RemoveDevice(KnownDevice device)
        {
            if (InvokeRequired)
            {
                Invoke(new KnownDeviceChange(RemoveDevice), new object[] { device });
            }
            else
            {


                lock (_deviceLock)
                {
                    if (_devicesToShow.Exists(x => x.UniqueId == device.UniqueId))
                    {
                        KnownDevice dev = _devicesToShow.First(x=>x.UniqueId == device.UniqueId);
                        _devicesToShow.Remove(dev);
                        RemoveColumn(device);
                        ArrangeColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the value bar and alarm bar for a device, wires their mouse events, and adds them
        /// to pnlChart and to the parallel lists in the same order. The 20 px width and the
        /// position are replaced when ArrangeColumns runs; the alarm bar starts at 0.
        /// </summary>
        public void CreateColumn(KnownDevice device)
        {
            
            StackedColumn s = new StackedColumn();
            s.Size = new Size(20, Height);
            s.MaxHeight = pnlChart.Height;
            s.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            s.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            s.OnMousePointerStationary += new StackedColumn.MousePointerStationary(s_OnMousePointerStationary);
            s.MouseMove += new MouseEventHandler(s_MouseMove);
            s.MouseLeave += new EventHandler(s_MouseLeave);
            s.Device = device;
            // A double-click, not a single click, selects the device; press and release drive
            // dragging.
            s.MouseDoubleClick += new MouseEventHandler(s_MouseClick);
            s.MouseDown += new MouseEventHandler(S_MouseDown);
            s.MouseUp += new MouseEventHandler(S_MouseUp);
            s.MeasurementType = _measurement;
            
            AlarmColumn a = new AlarmColumn();
            a.Size = new Size(20, Height);
            a.MaxHeight = pnlChart.Height;
            a.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            a.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            a.OnMousePointerStationary += new StackedColumn.MousePointerStationary(a_OnMousePointerStationary);
            a.MouseMove += new MouseEventHandler(s_MouseMove);
            a.MouseLeave += new EventHandler(s_MouseLeave);
            a.Device = device;
            // Alarm bars get no MouseDown or MouseUp handlers, so they cannot be dragged;
            // OrderColumns moves them along with their value bar.
            a.MouseDoubleClick += new MouseEventHandler(a_MouseClick);
            a.MeasurementType = _measurement;
            a.SetValue(DateTime.Now, 0, 0);
            
            pnlChart.Controls.Add(s);
            pnlChart.Controls.Add(a);

            _columns.Add(s);
            _alarmColumns.Add(a);
        }


        /// <summary>
        /// Drags the pressed bar horizontally only. e.Location is relative to the bar, which moves
        /// with the pointer, so its difference from the grab point stored at MouseDown is how far
        /// the pointer drifted since the last move.
        /// </summary>
        private void s_MouseMove(object sender, MouseEventArgs e)
        {
           
            if (_activeControl == null || _activeControl != sender) return;

            var p = _activeControl.Location;
            p.Offset(e.Location.X - _previousMouseLocation.X, 0);
            _activeControl.Location = p;
        }

        /// <summary>
        /// A drop counts as a move only beyond half a slot. Example: 720 px and 3 bars gives slots
        /// of 180 px, so the bar must have moved more than 90 px.
        /// </summary>
        private bool DidMoveEnough(Point startPos, Point endPos)
        {
            float n = pnlChart.Width / (_columns.Count + 1);
            return (Math.Abs(endPos.X - startPos.X) > n / 2.0f);
        }

        /// <summary>
        /// Ends a drag: a long enough move reorders and saves, and a short one just snaps the bar
        /// back into its slot through ArrangeColumns.
        /// </summary>
        private void S_MouseUp(object sender, MouseEventArgs e)
        {
            if (_activeControl == null) return;

            if (DidMoveEnough(_previousControlLocation, _activeControl.Location))
            {
                MoveColumn((StackedColumn)_activeControl);
            }
            else
            {
                ArrangeColumns();
            }            
            _activeControl = null;
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Starts a drag by remembering the bar, its location and the grab point inside it.
        /// </summary>
        private void S_MouseDown(object sender, MouseEventArgs e)
        {
            _activeControl = sender as Control;
            _previousControlLocation = _activeControl.Location;
            _previousMouseLocation = e.Location;
            Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Bound to MouseDoubleClick on alarm bars: selects the device and clears the alarm bar to
        /// 0.
        /// </summary>
        private void a_MouseClick(object sender, MouseEventArgs e)
        {
            AlarmColumn a = sender as AlarmColumn;
            if (OnDeviceSelected != null)
                OnDeviceSelected(a.Device);

            SetAlarmValue(Int32.Parse(a.Device.UniqueId), DateTime.Now, 0);
        }

        /// <summary>
        /// Bound to MouseDoubleClick on value bars; raises OnDeviceSelected if anything is
        /// subscribed.
        /// </summary>
        private void s_MouseClick(object sender, MouseEventArgs e)
        {
            StackedColumn c = sender as StackedColumn;
            if (OnDeviceSelected != null)
                OnDeviceSelected(c.Device);
        }

        /// <summary>
        /// Records the current left-to-right order as index and device id pairs, both locally and
        /// in ColumnIndices, which LoadColumnOrder reads back in the constructor.
        /// </summary>
        public void SaveColumnOrder()
        {
            try
            {
                List<ColumnIndex> indices = new List<ColumnIndex>();
                for (int i = 0; i < _columns.Count; i++)
                {
                    indices.Add(new ColumnIndex() { Index = i, UniqueId = _columns[i].Device.UniqueId });
                }
                _columnIndices = indices;
                ColumnIndices = indices;
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        private void LoadColumnOrder()
        {
            _columnIndices = ColumnIndices;
        }

        /// <summary>
        /// Drops a device's bars from both lists, then from the panel's children, matched by type
        /// and device id.
        /// </summary>
        private void RemoveColumn(KnownDevice device)
        {
            try
            {
                _columns.RemoveAll(x => x.Device.UniqueId == device.UniqueId);
                _alarmColumns.RemoveAll(x => x.Device.UniqueId == device.UniqueId);

                for (int i = 0; i < pnlChart.Controls.Count; i++)
                {
                    if (pnlChart.Controls[i] is StackedColumn)
                    {
                        StackedColumn s = (StackedColumn)pnlChart.Controls[i];
                        if (s.Device.UniqueId == device.UniqueId)
                        {
                            pnlChart.Controls.Remove(s);
                            s.Dispose();
                        }
                    }

                    if (pnlChart.Controls[i] is AlarmColumn)
                    {
                        AlarmColumn s = (AlarmColumn)pnlChart.Controls[i];
                        if (s.Device.UniqueId == device.UniqueId)
                        {
                            pnlChart.Controls.Remove(s);
                            s.Dispose();
                        }
                    }
                }
                pnlChart.Invalidate();
            }
            catch { }
        }

        /// <summary>
        /// Draws the grid behind the bars. Vertical lines fall at n * i, through each bar's centre.
        /// Horizontal lines come every panel height / 13 px for the default scale. A 2 px border is
        /// drawn on the left and bottom edges only.
        /// </summary>
        public void pnlChart_Paint(object sender, PaintEventArgs e)
        {
            // Vertical Lines
            int x = 0;
            // Same slot width as ArrangeColumns, so vertical lines fall at 180, 360 and 540 for
            // 720 px and 3 bars.
            float n = pnlChart.Width / (_columns.Count + 1);
            Pen p = new Pen(Color.LightGray);
            for (int i = 1; i <= _columns.Count; i++)
            {
                x = (int)(n * i);
                e.Graphics.DrawLine(p, x, 0, x, pnlChart.Height);
            }

            // Horizontal Lines
            n = pnlChart.Height / (float)((_max - _min)/_interval);
            for (float i = 0; i <= pnlChart.Height; i+=n)
            {
                e.Graphics.DrawLine(p, 0, i, pnlChart.Width, i);
            }            
            // Pens are disposed after use because Paint runs on every redraw.
            p.Dispose();


            // Border around Chart
            p = new Pen(Color.DarkGray, 2);
            e.Graphics.DrawLine(p, 1, 1, 1, pnlChart.Height);
            e.Graphics.DrawLine(p, 1, pnlChart.Height-1, pnlChart.Width, pnlChart.Height-1);
            p.Dispose();
        }

        /// <summary>
        /// Keeps bars, alarm bars and labels in proportion to the new panel size, then repaints the
        /// grid.
        /// </summary>
        private void pnlChart_Resize(object sender, EventArgs e)
        {
            ArrangeColumns();
            pnlChart.Invalidate();
        }

        /// <summary>
        /// Sets a value bar and re-anchors it to the bottom after its height changes. For each
        /// device, only one call per 500 ms of wall-clock time is accepted, so calls at 0, 300 and
        /// 600 ms draw the first and third. The timestamp is stored before the bar is looked up; a
        /// missing bar makes First throw, and the error is logged.
        /// </summary>
        public void SetValue(int id, DateTime tm, float value, int rssi)
        {
            try
            {
                if (!_lastUpdate.ContainsKey(id))
                {
                    _lastUpdate.Add(id, DateTime.Now);
                }
                else
                {
                    if ((DateTime.Now - _lastUpdate[id]).TotalMilliseconds < 500)
                    {
                        return;
                    }
                    else
                    {
                        // Remove and Add replace the timestamp with the time of this accepted
                        // call.
                        _lastUpdate.Remove(id);
                        _lastUpdate.Add(id, DateTime.Now);
                    }
                }
                StackedColumn c = _columns.First(x => x.Device.UniqueId == id.ToString());
                c.SetValue(tm, value, rssi);
                c.MaxHeight = pnlChart.Height;
                c.Top = pnlChart.Height - c.Height;
                pnlChart.Invalidate();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Alarm-bar counterpart of SetValue, without the 500 ms limit; a missing bar is silently
        /// ignored.
        /// </summary>
        public void SetAlarmValue(int id, DateTime tm, float value)
        {
            try
            {
                AlarmColumn c = _alarmColumns.First(x => x.Device.UniqueId == id.ToString());
                c.SetValue(tm, value, 0);
                c.MaxHeight = pnlChart.Height;
                c.Top = pnlChart.Height - c.Height;
                pnlChart.Invalidate();
            }
            catch { }
        }

        /// <summary>
        /// Only requests the toggle; the icon changes when Gui_OnRequestMaximizeToggle reports the
        /// new state.
        /// </summary>
        private void btnMaximize_Click(object sender, EventArgs e)
        {
            Gui.RequestMaximizeToggle();
        }

        /// <summary>
        /// One received measurement with its device id and signal strength, as stored in
        /// _measurementHistory.
        /// </summary>
        private class MeasurementHistory
        {
            public int Id { get; set; }
            public MeasurementFromWirelessV2 Measurements { get; set; }
            public int RSSI { get; set; }
        }

        /// <summary>
        /// Per-device average for leqall, built up in WirelessDevices_OnMeasurementReceived.
        /// </summary>
        private class RunningLeq
        {
            public int Id { get; set; }
            public LEQ Leq { get; set; }
            public int RSSI { get; set; }
        }

        /// <summary>
        /// Signature of OnDeviceSelected, raised with the device of a double-clicked bar.
        /// </summary>
        public delegate void DeviceSelected(KnownDevice dev);

        /// <summary>
        /// Used to marshal AddDeviceToChart and RemoveDevice onto the UI thread.
        /// </summary>
        private delegate void KnownDeviceChange(KnownDevice dev);
    }
}

/*
 * Shows live readings from several wireless meters in one chart and keeps running statistics for
 * them. The constructor wires three menus (device picker, statistics panel, interval slider) to
 * the chart and subscribes to two static data feeds. A slider change chooses a Measurement and
 * stores it in _measurement. Both feed handlers read that field to pick which value goes to the
 * statistics panel, and the same choice is pushed to the chart and the panel. Ticking a device
 * adds or removes its series, and clicking a series asks Gui for that device's menu. The control
 * in grid cell (0,3) can be lent out and returned with its size restored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;


namespace ElreTec.View
{
    public partial class LiveMultiple : UserControl
    {
        /// <summary>
        /// Popup content for mddDevices; its selection events add and remove chart series.
        /// </summary>
        private SelectKnownDevices _selectDevices = new SelectKnownDevices();
        /// <summary>
        /// Statistics panel shown under mddPeaks; it receives the peak counters and min/max values
        /// from both feed handlers.
        /// </summary>
        private Peaks _peaks = new Peaks();
        /// <summary>
        /// Slider shown under mddShowInChart; its integer value encodes which measurement is
        /// charted (see _laeqSlider_OnLaeqValueChange).
        /// </summary>
        private LaeqSlider _laeqSlider = new LaeqSlider();

        /// <summary>
        /// Last device clicked in the chart, set just before its device menu is requested.
        /// </summary>
        private ElreTec.Shared.KnownDevice _selectedDevice;

        /// <summary>
        /// Measurement currently charted; laeq1s matches slider value 0 and the chart's initial
        /// SetMeasurement call.
        /// </summary>
        private Measurement _measurement = Measurement.laeq1s;

        /// <summary>
        /// Text shown in lblHelp describing the current measurement; rebuilt on every slider
        /// change.
        /// </summary>
        private string _helpTextColumns = "";
        
        public LiveMultiple()
        {
            // Must run first, because every later line uses controls created by the designer code.
            InitializeComponent();

            _laeqSlider.SetHighResIntervals();
            // Reading Handle forces the chart's window handle to be created now, before the
            // selection and measurement calls below reach the chart; the variable itself is not
            // used.
            var forcedCreationOfHandle = realtimeMultiple1.Handle;
            
            mddDevices.MenuPopup = _selectDevices;
            // Subscribed before SelectAll so that any selection events SelectAll raises already
            // reach the chart.
            _selectDevices.OnDeviceSelected += _selectDevices_OnDeviceSelected;
            _selectDevices.SelectAll();

            mddPeaks.MenuControl = _peaks;
            mddShowInChart.MenuControl = _laeqSlider;

            // Both feeds are static events and may fire on other threads; each handler marshals
            // itself onto the UI thread.
            WirelessDevices.OnMeasurementReceived += WirelessDevices_OnMeasurementReceived;
            Common.OnNewHighResRecord += Common_OnNewHighResRecord;
            
            // Subscribed before SetValue so the handler can apply value 0 (LAeq in seconds) to
            // lblHelp, the statistics panel and the chart.
            _laeqSlider.OnLaeqValueChange += _laeqSlider_OnLaeqValueChange;
            _laeqSlider.SetValue(0,true);
            _laeqSlider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            realtimeMultiple1.OnDeviceSelected += realtimeMultiple1_OnDeviceSelected;
            
            realtimeMultiple1.SetMeasurement(Measurement.laeq1s);
            
            // Both menus share one handler that only repaints the chart, so changing a statistics
            // option or clicking an interval redraws at once.
            mddPeaks.OnMenuDropDownChange += mdd_OnMenuDropDownChange;
            mddShowInChart.OnMenuClick += mdd_OnMenuDropDownChange;
            
            mddPeaks.OpenMenu();
            mddShowInChart.OpenMenu();
            mddPeaks.OpenMenu();
            mddShowInChart.OpenMenu();
        }

        /// <summary>
        /// Handles a batch record whose arrays hold one value per second from StartTime onward.
        /// Invoke re-enters this method on the UI thread with the same arguments and blocks until
        /// it finishes.
        /// </summary>
        private void Common_OnNewHighResRecord(int id, Common.HighResRecordV2 record)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.NewHighRes(Common_OnNewHighResRecord), new object[] 
                    {id, record});
                return;
            }

            // Records from devices that Common does not know are ignored before any lookup by
            // name.
            if (!Common.IsDeviceKnown(id.ToString()))
            {
                return;
            }

            var dev = Common.DeviceFromUniqueId(id.ToString());

            
            // The timestamp advances one second per array element, so element n is dated StartTime
            // plus n seconds.
            var time = record.StartTime;

            //LCpeak

            foreach (var lcPeakValue in record.LCpeakMax)
            {
                // An element not dated today resets the peaks instead of being added. For example,
                // a record starting 23:59:58 yesterday with four values resets twice, then adds
                // the values for 00:00:00 and 00:00:01.
                if (time.Date != DateTime.Now.Date)
                {
                    _peaks.ResetPeaks();
                }
                else
                {
                _peaks.AddLcPeakMeasurement(dev.Name, time.Ticks, lcPeakValue, false, true, false);
                }

                time = time.AddSeconds(1);
            }

            // Restarts the clock so the min/max values get the same per-second timestamps as the
            // peak loop above.
            time = record.StartTime;

            // Only the per-second kinds have arrays in the record; interval averages and peak
            // counts add nothing here and are fed only by WirelessDevices_OnMeasurementReceived.
            switch (_measurement)
            {
                case Measurement.laeq1s:

                    foreach (var laeq1sValue in record.LAeq1s)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, laeq1sValue, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                case Measurement.LCpeak:
                    foreach (var LCpeak in record.LCpeakMax)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, LCpeak, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                case Measurement.slowdBA:
                    foreach (var LAS in record.LAS)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, LAS, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                case Measurement.fastdBA:
                    foreach (var LAF in record.LAFmax)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, LAF, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                case Measurement.leq1min: 
                    break;
                case Measurement.leq10min: 
                    break;
                case Measurement.leq15min: 
                    break;
                case Measurement.leq60min: 
                    break;
                    
                case Measurement.leq30min: break;
                case Measurement.leq8h: break;
                case Measurement.leq24h: break;
                case Measurement.leqall: break;

                case Measurement.lceq1s:
                    foreach (var lceq1sValue in record.LCeq1s)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, lceq1sValue, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                
                case Measurement.lceq1min: break;
                case Measurement.lceq10min: break;
                case Measurement.lceq15min: break;
                case Measurement.lceq60min: break;
                
                case Measurement.slowdBC:
                    foreach (var LCS in record.LCS)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, LCS, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                case Measurement.fastdBC:
                    foreach (var LCF in record.LCFmax)
                    {
                        _peaks.AddMinMaxMeasurement(dev.Name, time.Ticks, LCF, false, true, false);
                        time = time.AddSeconds(1);
                    }
                    break;
                
                case Measurement.peaksAbove105: break;
                case Measurement.peaksAbove110: break;
                case Measurement.peaksAbove115: break;
                case Measurement.peaksAbove120: break;
            }
        }

        /// <summary>
        /// Matches the delegate types of both OnMenuDropDownChange and OnMenuClick; both arguments
        /// are ignored.
        /// </summary>
        private void mdd_OnMenuDropDownChange(object item, object itemData)
        {
            realtimeMultiple1.Invalidate();
        }

        private void realtimeMultiple1_OnDeviceSelected(KnownDevice dev)
        {
            // Cleared before the menu is requested, then the clicked device is stored and handed
            // to Gui.
            Common.GoBackToFloorPlan = false;
            _selectedDevice = dev;
            Gui.RequestDeviceMenu(dev);
        }
        
        /// <summary>
        /// Decodes the slider value: 1 to 99999 is an LAeq interval in minutes, 100000 is LCeq per
        /// second, above 100000 is an LCeq interval with 100000 added, 0 is LAeq per second, and -1
        /// to -6 are special views. Any other value leaves _measurement and the help text
        /// unchanged, but the last four steps still run.
        /// </summary>
        private void _laeqSlider_OnLaeqValueChange(int valueMinutes)
        {
            // Common.MeasurementFromInterval maps the minutes to an LAeq measurement; the branches
            // below only build the help text.
            if (valueMinutes > 0 && valueMinutes < 100000)
            {
                _measurement = Common.MeasurementFromInterval(valueMinutes);
                if (valueMinutes == 1)
                {
                    _helpTextColumns = $"Last minute average (LAeq,1min)";
                }
                else if (valueMinutes < 60)
                {
                    _helpTextColumns = $"Average of the last {valueMinutes.ToString()} minutes (LAeq,{valueMinutes.ToString()}mins)";
                }
                else if (valueMinutes == 60)
                {
                    _helpTextColumns = $"Average of the last hour (LAeq,1hour)";
                }
                else
                {
                    // Integer division truncates: 120 gives "2 hours", and 90 also gives "1
                    // hours".
                    _helpTextColumns = $"Average of the last {(valueMinutes / 60).ToString()} hours (LAeq,{(valueMinutes / 60).ToString()}hours)";
                }
            }

            // This is a fresh if, not an else, so the 100000 case is reached through its else
            // branch.
            if (valueMinutes > 100000)
            {
                _measurement = Common.MeasurementFromInterval(valueMinutes);
                if (valueMinutes == 100001)
                {
                    _helpTextColumns = $"Last minute average (LCeq,1min)";
                }
                else if (valueMinutes < (100000+60))
                {
                    // Example: 100015 gives "Average of the last 15 minutes (LCeq,15mins)".
                    _helpTextColumns = $"Average of the last {(valueMinutes-100000).ToString()} minutes (LCeq,{(valueMinutes-100000).ToString()}mins)";
                }
                else if (valueMinutes == (100000+60))
                {
                    _helpTextColumns = $"Average of the last hour (LCeq,1hour)";
                }
                else
                {
                    // Example: 100120 subtracts 100000 to get 120, and 120 / 60 gives "2 hours".
                    _helpTextColumns = $"Average of the last {((valueMinutes-100000) / 60).ToString()} hours (LCeq,{((valueMinutes-100000) / 60).ToString()}hours)";
                }
            }
            else if (valueMinutes == 100000)
            {
                _measurement = Measurement.lceq1s;
                _helpTextColumns = "LCeq in seconds resolution";
            }

            if (valueMinutes == 0)
            {
                _measurement = Measurement.laeq1s;
                _helpTextColumns = "LAeq in seconds resolution";
            }

            if (valueMinutes == -1)
            {
                _measurement = Measurement.leqall;
                _helpTextColumns = "Average of all measurements received (LAeq,total)";
            }

            if (valueMinutes == -2)
            {
                _measurement = Measurement.LCpeak;
                _helpTextColumns = "Highest peak (LCpeak,max)";
            }

            if (valueMinutes == -3)
            {
                _measurement = Measurement.fastdBA;
                _helpTextColumns = "A-weighted Fast measurement";
            }

            if (valueMinutes == -4)
            {
                _measurement = Measurement.slowdBA;
                _helpTextColumns = "A-weighted Slow measurement";
            }

            if (valueMinutes == -5)
            {
                _measurement = Measurement.fastdBC;
                _helpTextColumns = "C-weighted Fast measurement";
            }

            if (valueMinutes == -6)
            {
                _measurement = Measurement.slowdBC;
                _helpTextColumns = "C-weighted Slow measurement";
            }


            // These four steps run for every slider value. ResetPeaks after SetActiveMeasurement
            // keeps min/max figures from the old measurement out of the new one.
            lblHelp.Text = _helpTextColumns;
            _peaks.SetActiveMeasurement(_measurement);
            _peaks.ResetPeaks();
            realtimeMultiple1.SetMeasurement(_measurement);
        }

        /// <summary>
        /// New measurement from wireless device
        /// </summary>
        /// <param name="id">Unique ID of device sending measurement</param>
        /// <param name="meas">Measurement</param>
        /// <param name="rssi">Rssi</param>
        private void WirelessDevices_OnMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            // Invoke runs this handler again on the UI thread with the same arguments; the
            // off-thread call then returns.
            if (InvokeRequired)
            {
                Invoke(new WirelessDevices.MeasurementReceived(WirelessDevices_OnMeasurementReceived), new object[] 
                    {id,meas,rssi});
                return;
            }

            try
            {
                // Readings stamped before 2012 are dropped before any statistics change.
                if (meas.MeasurementTime.Year < 2012) return;
                
                // Unlike the batch handler, there is no IsDeviceKnown check here. Any exception
                // from the lookup or the statistics calls is caught below and logged, so a bad
                // reading never escapes the event.
                var dev = Common.DeviceFromUniqueId(id.ToString());
                
                // Peak counters are added for every reading, whichever measurement is active.
                _peaks.AddPeakCount(new Common.PeakCounters()
                {
                    Max = meas.LCpeak,
                    Above105 = meas.LCpeakAbove105,
                    Above110 = meas.LCpeakAbove110,
                    Above115 = meas.LCpeakAbove115,
                    Above120 = meas.LCpeakAbove120,
                    Date = meas.MeasurementTime,
                    DeviceName = dev.Name,
                    Device = Common.DeviceFromUniqueId(id.ToString())
                });

                // Adds one value per reading for the active measurement, dated as an OLE
                // Automation date. The 30-minute, 8-hour, 24-hour, total and peak-count cases add
                // nothing.
                switch (_measurement)
                {
                    case Measurement.laeq1s:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAeq1sMax,true);
                        break;
                    case Measurement.lceq1s:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCeq1sMax,true);
                        break;
                    case Measurement.LCpeak:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCpeak,true);
                        break;
                    case Measurement.fastdBA:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAFmax,true);
                        break;
                    case Measurement.slowdBA:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LASmax,true);
                        break;
                    case Measurement.leq1min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAeq1min,true);
                        break;
                    case Measurement.leq10min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAeq10min,true);
                        break;
                    case Measurement.leq15min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAeq15min,true);
                        break;
                    case Measurement.leq60min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LAeq60min,true);
                        break;
                    
                    case Measurement.lceq1min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCeq1min,true);
                        break;
                    case Measurement.lceq10min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCeq10min,true);
                        break;
                    case Measurement.lceq15min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCeq15min,true);
                        break;
                    case Measurement.lceq60min:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCeq60min,true);
                        break;
                    
                    case Measurement.fastdBC:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCFmax,true);
                        break;
                    case Measurement.slowdBC:
                        _peaks.AddMinMaxMeasurement(dev.Name, meas.MeasurementTime.ToOADate(), 
                            meas.LCSmax,true);
                        break;
                    case Measurement.leq30min:
                        break;
                    case Measurement.leq8h:
                        break;
                    case Measurement.leq24h:
                        break;
                    case Measurement.leqall:
                        break;
                    case Measurement.peaksAbove105:
                        break;
                    case Measurement.peaksAbove110:
                        break;
                    case Measurement.peaksAbove115:
                        break;
                    case Measurement.peaksAbove120:
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the reading is discarded.
                DebugLog.Log("WirelessDevices_OnMeasurementReceived: " + e.Message);
            }
        }

        /// <summary>
        /// The picker reports each tick or untick, so selection state lives in the chart as added
        /// or removed series.
        /// </summary>
        private void _selectDevices_OnDeviceSelected(bool selected, KnownDevice device)
        {
            if (selected)
            {
                realtimeMultiple1.AddDeviceToChart(device);
            }
            else
            {
                realtimeMultiple1.RemoveDevice(device);
            }
        }

        private void LiveMultiple_Resize(object sender, EventArgs e)
        {
            // Keeps the chart 30 pixels narrower than the table, matching the chart's 30-pixel
            // left margin set by the designer.
            realtimeMultiple1.Width = noFlickerTableLayout1.Width - 30;
        }

        #region Expand/shrink routines

        /// <summary>
        /// Replaces whatever sits in column 0, row 3 with ctrl and spans it across both columns, as
        /// the designer laid out the chart.
        /// </summary>
        private void ActivateView(UserControl ctrl)
        {
            var ctrlToRemove = noFlickerTableLayout1.GetControlFromPosition(0, 3);
            if (ctrlToRemove != null)
            {
                noFlickerTableLayout1.Controls.Remove(ctrlToRemove);
            }

            noFlickerTableLayout1.Controls.Add(ctrl, 0, 3);
            noFlickerTableLayout1.SetColumnSpan(ctrl, 2);
        }

        private Size _activeSize;

        /// <summary>
        /// Remembers the current size before handing out the control in cell (0,3). The cell must
        /// hold a control, or reading Size throws a NullReferenceException.
        /// </summary>
        public Control GetActiveRealTimeView()
        {
            _activeSize = noFlickerTableLayout1.GetControlFromPosition(0, 3).Size;
            return noFlickerTableLayout1.GetControlFromPosition(0, 3);
        }

        /// <summary>
        /// Restores the size recorded by GetActiveRealTimeView, so that method must be called
        /// first. ctrl must be a UserControl, or the cast throws.
        /// </summary>
        public void ReturnActiveRealTimeView(Control ctrl)
        {
            ctrl.Size = _activeSize;
            ActivateView((UserControl)ctrl);
        }

        /// <summary>
        /// Only forwards the request; Gui decides how the view is maximized or restored.
        /// </summary>
        private void btnMaximize_Click(object sender, EventArgs e)
        {
            Gui.RequestMaximizeToggle();
        }
        #endregion

        /// <summary>
        /// Forwards to the chart, which holds the column order.
        /// </summary>
        public void SaveColumnOrder()
        {
            realtimeMultiple1.SaveColumnOrder();
        }
    }
}

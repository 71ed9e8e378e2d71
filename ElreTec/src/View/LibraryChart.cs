/*
 * Shows stored measurements as a chart inside a user control that combines a RealTimeData chart, a
 * Peaks statistics panel and an LaeqSlider interval control, and keeps their view type and current
 * measurement in step. Menu clicks and slider changes update _currMeasure and the chart, then
 * raise OnLoadMeasurement so the host reloads data. The host sends the data back through Library
 * events, which either add a device's series or remove it. Handlers that may fire on other threads
 * use Invoke to move onto the UI thread before touching controls. Export writes the chart to CSV,
 * PDF or JPG through a save dialog.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ElreTec.Properties;
using System.Drawing;
using TimeZoneConverter;
using static ElreTec.Model.Library;

namespace ElreTec.View
{
    public class LibraryChart : UserControl
    {
        /// <summary>
        /// Raised whenever the view type or averaging interval changes, so the host can fetch
        /// matching measurements; the minutes argument is 60 for hours, 60 for days and the slider
        /// value for chart and pie views.
        /// </summary>
        public delegate void LoadMeasurement(RealTimeData.ViewType typeOfView, int laeqMinutes);
        public event LoadMeasurement OnLoadMeasurement;

        /// <summary>
        /// These delegate types let the public methods re-enter themselves through Control.Invoke
        /// with the same arguments when called off the UI thread.
        /// </summary>
        private delegate void dRemoveAll();
        private delegate void dResetView();
        private delegate void dSetExpectedTimeSpan(DateTime start, DateTime end);
        private delegate void dSetMeasurement(Measurement measurement, RealTimeData.ViewType viewType);

        private System.ComponentModel.IContainer components = null;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private RealTimeData realTimeData1;
        private MenuDropDown mddExport;
        private MenuDropDown mddShowAs;
        private NoFlickerTableLayout noFlickerTableLayout3;
        private MenuDropDown mddShowInChart;
        private MenuDropDown mddPeaks;
        private System.Windows.Forms.Label lblHelper;

        /// <summary>
        /// The slider and peaks panels are created here and later attached as menu bodies of
        /// mddShowInChart and mddPeaks in the constructor.
        /// </summary>
        private MenuSelectDays _menuSelectDays = new MenuSelectDays();
        private Peaks _peaks = new Peaks();
        private LaeqSlider _laeqSlider = new LaeqSlider();
        /// <summary>
        /// Daily window quoted in the helper text for the hours and days views; defaults cover the
        /// whole day, and ResetView restores the same values.
        /// </summary>
        private TimeSpan _startInterval = new TimeSpan(0, 0, 0);
        private TimeSpan _endInterval = new TimeSpan(23, 59, 59);
        private Measurement _currMeasure = Measurement.leq1min;
        /// <summary>
        /// Averaging interval last requested; the hours view sets it to 60, the days and chart
        /// views set it to 0.
        /// </summary>
        private int _laeqMinutes = 1;
        /// <summary>
        /// True while realTimeData1 is detached from its layout cell for the pie view, so switching
        /// back knows to re-add it at column 0, row 1.
        /// </summary>
        private bool _pieActive = false;
        /// <summary>
        /// Library events carry a request id; only events tagged with this id are drawn by this
        /// control, and others are ignored.
        /// </summary>
        private const int _libraryRequestId = 1;

        /// <summary>
        /// Builds the controls, then wires menus, slider and library events, and starts in the
        /// continuous chart view with a one-minute interval and the layout hidden until data
        /// arrives.
        /// </summary>
        public LibraryChart()
        {
            InitializeComponent();

            _laeqSlider.SetHighResIntervals();

            noFlickerTableLayout1.Visible = false;
            realTimeData1.ClearAllSeries();

            var now = DateTime.Now;
            // Major x ticks are set one minute apart, anchored at the current time as an OLE
            // Automation date.
            realTimeData1.SetMajorTicksX(TimeSpan.FromMinutes(1).Ticks, now.ToOADate());

            // The object passed with each item comes back as the item argument of OnMenuClick,
            // where it selects the switch case in mddShowAs_OnMenuClick.
            mddShowAs.AddMenuItem("Hours", 1);
            mddShowAs.AddMenuItem("Days", 2);
            mddShowAs.AddMenuItem("Chart", 3);

            // The CSV item carries 3, which falls to the default branch of mddExport_OnMenuClick
            // and writes a CSV file.
            mddExport.AddMenuItem("Csv", 3);

            mddShowAs.OnMenuDropDownChange += OnMenuDropDownChange;
            mddExport.OnMenuDropDownChange += OnMenuDropDownChange;
            mddShowAs.OnMenuClick += mddShowAs_OnMenuClick;
            mddExport.OnMenuClick += mddExport_OnMenuClick;


            mddPeaks.MenuControl = _peaks;
            mddShowInChart.MenuControl = _laeqSlider;

            // The handler is attached before SetValue(1, true), so any change notification that
            // call raises already updates _currMeasure and raises OnLoadMeasurement.
            _laeqSlider.OnLaeqValueChange += _laeqSlider_OnLaeqValueChange;
            _laeqSlider.SetValue(1, true);

            mddShowAs.SelectMenuItem(3);
            mddPeaks.OpenMenu();
            mddShowInChart.OpenMenu();

            realTimeData1.OnViewChanged += RealTimeData1_OnViewChanged;

            // Both library events go to one handler, which tells adding from removing by whether
            // the device's Measurements list is null.
            Library.OnDeviceMeasurementsAdded += Library_OnDeviceMeasurementsAdded;
            Library.OnDeviceMeasurementsRemoved += Library_OnDeviceMeasurementsAdded;

            mddShowAs.Title = "Show as: Chart";
        }
        /// <summary>
        /// When false, Library_OnDeviceMeasurementsAdded drops every event, so a hidden control
        /// does not redraw.
        /// </summary>
        public bool IsActive { get; set; } = false;

        public void ClearChart()
        {
            realTimeData1.ClearAllSeries();
        }

        /// <summary>
        /// Runs on the UI thread; after the IsActive and request id checks, a device with
        /// measurements is drawn, and a device with a null list has its series and peak count
        /// removed.
        /// </summary>
        private void Library_OnDeviceMeasurementsAdded(int requestId, DeviceMeasurements d)
        {
            if (InvokeRequired)
            {
                Invoke(new DeviceMeasurementsChanged(Library_OnDeviceMeasurementsAdded), requestId, d);
                return;
            }

            if (!IsActive)
                return;

            if (requestId != _libraryRequestId)
                return;

            if (d.Measurements != null)
            {
                DebugLog.Log("adding " + d.Name + " " + d.Measurements.Count);
                AddToChart(d);
            }
            else
            {
                DebugLog.Log("removing " + d.Name);
                realTimeData1.ClearSeriesWithName(d.Name);

                // Hiding the layout when the last series goes makes AreAnySeriesLoaded return
                // false again.
                if (realTimeData1.GetSeriesCount() == 0)
                {
                    DebugLog.Log("hiding " + d.Name);
                    noFlickerTableLayout1.Visible = false;
                }

                _peaks.RemovePeakCount(d.Name);
            }

            return;
        }

        /// <summary>
        /// Logs each index where the x values step backwards; for x values [1, 3, 2] it logs index
        /// 2, with both times converted from OLE Automation dates.
        /// </summary>
        private void InspectValues(string name, Measurement type, double[] xvalues)
        {
            for (int i = 1; i < xvalues.Length; i++)
            {
                if (xvalues[i - 1] > xvalues[i])
                {
                    DebugLog.Log(name + " " + _currMeasure.TypeDescription() + ": Funny stuff at index " + i + " " + DateTime.FromOADate(xvalues[i - 1]) + " - " + DateTime.FromOADate(xvalues[i]));
                }
            }
        }

        /// <summary>
        /// Pulls the device's points for the current measurement type, sorts them, binds them as a
        /// series named after the device, adds the device to the peak statistics and zooms to fit
        /// all data.
        /// </summary>
        public void AddToChart(DeviceMeasurements d)
        {
            var m = d.MeasurementsFromType(_currMeasure);
            if (m.Count > 0)
            {
                m.SortAscending();

                realTimeData1.BindMeasurementsToChart(d.Name, _currMeasure, m.Xvalues, m.Yvalues);
                _peaks.AddDeviceMeasurements(d);

                realTimeData1.ZoomAll();
            }
                       
            // The layout is shown even when the device had no points of the current type, and this
            // visibility is what AreAnySeriesLoaded reports.
            noFlickerTableLayout1.Visible = true;
        }        

        /// <summary>
        /// Call before adding a batch of devices; FinalizeMeasurements must follow, or peak
        /// statistics updates stay suspended.
        /// </summary>
        public void PrepareForMeasurements()
        {
            _peaks.SuspendStatisticsUpdate(true);
        }

        public void FinalizeMeasurements()
        {
            _peaks.SuspendStatisticsUpdate(false);
        }

        /// <summary>
        /// Copies the visible x range to the peaks panel. The bounds are cast to long and used as
        /// DateTime ticks, and NaN bounds keep the previous range. zoomall tells the panel the
        /// whole data set is shown.
        /// </summary>
        private void RealTimeData1_OnViewChanged(double startX, double endX, bool zoomall)
        {
            if (InvokeRequired)
            {
                Invoke(new RealTimeData.ViewChanged(RealTimeData1_OnViewChanged), startX, endX, zoomall);
                return;
            }

            try
            {
                if (!double.IsNaN(startX) && !double.IsNaN(endX))
                {
                    _peaks.Start = new DateTime((long)startX);
                    _peaks.End = new DateTime((long)endX);
                }
                _peaks.SelectAll = zoomall;
                _peaks.SetActiveMeasurement(_currMeasure);
                _peaks.RefreshContent();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Returns the control to its start state: empty hidden chart, cleared peaks, one-minute
        /// slider, full-day window and continuous view with the Show in chart menu open. The second
        /// SetValue argument is false here, while the constructor passes true.
        /// </summary>
        public void ResetView()
        {
            if (InvokeRequired)
            {
                Invoke(new dResetView(ResetView));
                return;
            }

            noFlickerTableLayout1.Visible = false;
            realTimeData1.ClearAllSeries();

            _peaks.ResetPeaks();
            _laeqMinutes = 1;
            _laeqSlider.SetValue(1, false);
            _currMeasure = Measurement.leq1min;
            _startInterval = new TimeSpan(0, 0, 0);
            _endInterval = new TimeSpan(23, 59, 59);
            realTimeData1.CurrentMeasurement = _currMeasure;
            realTimeData1.TypeOfView = RealTimeData.ViewType.Continous;
            mddShowAs.ClearSelection();
            mddShowAs.Title = "Show as: Chart";
            mddShowInChart.OpenMenu();
            mddShowInChart.HeaderVisible = true;
        }

        public bool AreAnySeriesLoaded()
        {
            return noFlickerTableLayout1.Visible;
        }

        /// <summary>
        /// A slider move picks the measurement type for that interval, resets peak statistics for
        /// it, and asks the host to reload data in the current view type.
        /// </summary>
        private void _laeqSlider_OnLaeqValueChange(int valueMinutes)
        {
            _laeqMinutes = valueMinutes;
            _currMeasure = Common.MeasurementFromInterval(valueMinutes);
            _peaks.SetActiveMeasurement(_currMeasure);
            _peaks.ResetPeaks();

            if (OnLoadMeasurement != null) OnLoadMeasurement(realTimeData1.TypeOfView, _laeqMinutes);
        }
        /// <summary>
        /// Forwards directly to the slider's CurrentValue without going through SetValue.
        /// </summary>
        public int LeqSliderValue
        {
            get
            {
                return _laeqSlider.CurrentValue;
            }
            set
            {
                _laeqSlider.CurrentValue = value;
            }
        }

        /// <summary>
        /// The setter updates the chart but not the peaks panel; the slider handler is the path
        /// that also updates peaks.
        /// </summary>
        public Measurement CurrentMeasurement
        {
            get
            {
                return _currMeasure;
            }
            set
            {
                _currMeasure = value;
                realTimeData1.CurrentMeasurement = _currMeasure;
            }
        }

        /// <summary>
        /// Syncs the menus and slider to a view and measurement chosen by the host. The days view
        /// disables export, the hours and days views collapse and hide the Show in chart menu, and
        /// the other views show it again.
        /// </summary>
        public void SetMeasurement(Measurement measurement, RealTimeData.ViewType viewType)
        {
            if (InvokeRequired)
            {
                Invoke(new dSetMeasurement(SetMeasurement), measurement, viewType);
                return;
            }

            realTimeData1.TypeOfView = viewType;
            mddShowAs.ClearSelection();

            switch (viewType)
            {
                case RealTimeData.ViewType.Day:
                    mddShowAs.Title = "Show as: Hours";
                    mddShowInChart.CloseMenu();
                    mddShowInChart.HeaderVisible = false;
                    mddExport.Enabled = true;
                    break;
                case RealTimeData.ViewType.Week:
                    mddShowAs.Title = "Show as: Days";
                    mddShowInChart.CloseMenu();
                    mddShowInChart.HeaderVisible = false;
                    mddExport.Enabled = false;
                    break;
                case RealTimeData.ViewType.Continous:
                    mddShowAs.Title = "Show as: Chart";
                    mddShowInChart.HeaderVisible = true;
                    mddExport.Enabled = true;
                    break;
                case RealTimeData.ViewType.Other:
                    mddShowAs.Title = "Show as: Pie Chart";
                    mddShowInChart.HeaderVisible = true;
                    mddExport.Enabled = true;
                    break;
            }

            // Each measurement maps to a fixed slider position; laeq1s leaves the slider as it is.
            switch (measurement)
            {
                case Measurement.fastdBA:
                    LeqSliderValue = -3;
                    break;
                case Measurement.slowdBA:
                    LeqSliderValue = -4;
                    break;
                case Measurement.LCpeak:
                    LeqSliderValue = -2;
                    break;
                case Measurement.leq1min:
                    LeqSliderValue = 1;
                    break;
                case Measurement.laeq1s:
                    break;
            }
        }         

        /// <summary>
        /// The item argument is the object given to AddMenuItem. Values 1 and 2 pick PDF and JPG,
        /// and any other positive value writes CSV. Save errors are shown in a message box.
        /// </summary>
        private void mddExport_OnMenuClick(object item, object itemData)
        {
            var i = (int)item;
            var s = (string)itemData;

            if (i > 0)
            {
                try
                {
                    var sf = new SaveFileDialog();
                    switch (i)
                    {
                        case 1:
                            sf.Filter = "PDF file (*.pdf)|*.pdf";
                            if (sf.ShowDialog() == DialogResult.OK)
                            {
                                SaveToPdf(sf.FileName);
                            }
                            break;
                        case 2:
                            sf.Filter = "JPG image (*.jpg)|*.jpg";
                            if (sf.ShowDialog() == DialogResult.OK)
                            {
                                realTimeData1.SaveToImage(sf.FileName);
                            }
                            break;
                        default:
                            sf.Filter = "CSV file (*.csv)|*.csv";
                            if (sf.ShowDialog() == DialogResult.OK)
                            {
                                realTimeData1.SaveAllToCsv(sf.FileName);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error saving file");
                }
            }
        }

        /// <summary>
        /// Builds the explanatory text next to the Show as menu. With the default window the days
        /// text reads from 00:00 to 23:59, because hh\:mm drops the seconds.
        /// </summary>
        private void UpdateHelperLabel(RealTimeData.ViewType viewType, Measurement meas)
        {
            string info = "";
            switch (viewType)
            {
                case RealTimeData.ViewType.Day:
                    info = "Shows LAeq, 1 hour for each hour from " + _startInterval.ToString(@"hh\:mm") + " to " + _endInterval.ToString(@"hh\:mm");
                    break;
                case RealTimeData.ViewType.Week:
                    info = "Shows the total LAeq for each day calculated from " + _startInterval.ToString(@"hh\:mm") + " to " + _endInterval.ToString(@"hh\:mm");
                    break;
                case RealTimeData.ViewType.Continous:
                    // If the chart has no x range to read, the exception is swallowed and the
                    // label is left empty.
                    try
                    {
                        var minmax = realTimeData1.CurrentXminAndMax();
                        var start = DateTime.FromOADate(minmax[0]);
                        var end = DateTime.FromOADate(minmax[1]);
                        info = "Shows the all measurements of " + meas.TypeDescription() + " from " + start.ToString("yyyy-MM-dd HH:mm:ss") + " to " + end.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    catch
                    {
                    }
                    break;
                case RealTimeData.ViewType.Other:
                    info = "Shows the distribution of all measurements of " + meas.TypeDescription() + " in green, yellow and red categories";
                    break;                    
            }

            lblHelper.Text = info;
        }

        /// <summary>
        /// Switches the view. Each case sets the measurement type and the chart's view, adjusts the
        /// menus, then raises OnLoadMeasurement so the host supplies matching data. The wait cursor
        /// stays on while the host handles the event.
        /// </summary>
        private void mddShowAs_OnMenuClick(object item, object itemData)
        {
            var i = (int)item;
            var s = (string)itemData;

            this.Cursor = Cursors.WaitCursor;

            switch (i)
            {
                case 1:      //hours
                    // The pie case detaches the chart, so the other views put it back in its
                    // layout cell before drawing.
                    if (_pieActive)
                        noFlickerTableLayout1.Controls.Add(realTimeData1, 0, 1);
                    _pieActive = false;
                    _laeqMinutes = 60;
                    _currMeasure = Measurement.leq60min;
                    realTimeData1.CurrentMeasurement = _currMeasure;
                    realTimeData1.TypeOfView = RealTimeData.ViewType.Day;
                    mddShowInChart.CloseMenu();
                    mddShowInChart.HeaderVisible = false;
                    mddShowAs.Title = "Show as: Hours";
                    mddExport.Enabled = true;
                    if (OnLoadMeasurement != null) OnLoadMeasurement(RealTimeData.ViewType.Day, 60);
                    break;
                case 2:      //daily
                    if (_pieActive)
                        noFlickerTableLayout1.Controls.Add(realTimeData1, 0, 1);
                    _pieActive = false;
                    _laeqMinutes = 0;
                    _currMeasure = Measurement.leq24h;
                    realTimeData1.CurrentMeasurement = _currMeasure;
                    realTimeData1.TypeOfView = RealTimeData.ViewType.Week;
                    mddShowInChart.CloseMenu();
                    mddShowInChart.HeaderVisible = false;
                    mddShowAs.Title = "Show as: Days";
                    mddExport.Enabled = true;
                    // The days view requests a 60-minute interval from the host even though
                    // _laeqMinutes is set to 0 just above.
                    if (OnLoadMeasurement != null) OnLoadMeasurement(RealTimeData.ViewType.Week, 60);
                    break;
                case 3:      //chart
                    if (_pieActive)
                        noFlickerTableLayout1.Controls.Add(realTimeData1, 0, 1);
                    _pieActive = false;
                    _laeqMinutes = 0;
                    _currMeasure = Measurement.laeq1s;
                    realTimeData1.CurrentMeasurement = _currMeasure;
                    realTimeData1.TypeOfView = RealTimeData.ViewType.Continous;
                    mddShowInChart.HeaderVisible = true;
                    mddShowAs.Title = "Show as: Chart";
                    mddExport.Enabled = true;
                    if (OnLoadMeasurement != null) OnLoadMeasurement(RealTimeData.ViewType.Continous, _laeqSlider.CurrentValue);
                    break;
                case 4:           //pie chart
                    // The chart is removed only once, so repeated pie selections do not remove it
                    // twice; ResetView then clears series and restores defaults before the host is
                    // asked for pie data.
                    if (!_pieActive)
                        noFlickerTableLayout1.Controls.Remove(realTimeData1);
                    ResetView();
                    _pieActive = true;

                    if (OnLoadMeasurement != null) OnLoadMeasurement(RealTimeData.ViewType.Other, _laeqSlider.CurrentValue);

                    break;
                // Any other value changes only the chart's view and hides the Show in chart menu;
                // the measurement type is left as it was.
                default:
                    realTimeData1.TypeOfView = RealTimeData.ViewType.Day;
                    mddShowInChart.HeaderVisible = false;
                    mddShowInChart.CloseMenu();
                    break;
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Opening one of the two popup menus closes the other, so at most one of them is expanded
        /// at a time.
        /// </summary>
        private void OnMenuDropDownChange(object item, object itemData)
        {
            var m = item as MenuDropDown;
            var b = (bool)itemData;

            if (m != mddShowAs)
                mddShowAs.CloseMenu();

            if (m != mddExport)
                mddExport.CloseMenu();
        }

        /// <summary>
        /// Lets the host set the peak statistics range before data arrives, ahead of any view
        /// change from the chart.
        /// </summary>
        public void SetExpectedTimeSpan(DateTime start, DateTime end)
        {
            if (InvokeRequired)
            {
                Invoke(new dSetExpectedTimeSpan(SetExpectedTimeSpan), start, end);
                return;
            }

            _peaks.Start = start;
            _peaks.End = end;
        }

        /// <summary>
        /// Unlike RemoveAll, this leaves peak statistics and layout visibility untouched and does
        /// not use Invoke.
        /// </summary>
        public void RemoveSeries(string device)
        {
            realTimeData1.RemoveSeries(device);
        }

        public void RemoveAll()
        {
            if (InvokeRequired)
            {
                Invoke(new dRemoveAll(RemoveAll));
                return;
            }

            noFlickerTableLayout1.Visible = false;
            realTimeData1.ClearAllSeries();
            _peaks.ResetPeaks();
        }
        /// <summary>
        /// Writes the chart bitmap onto one landscape A4 page, scaled to fit 90 percent of the page
        /// with its aspect ratio kept. For 842 by 595 points that gives a box of about 758 by 536.
        /// Errors are swallowed here, so the caller's message box never sees them.
        /// </summary>
        private void SaveToPdf(string path)
        {
            try
            {
                Document document = new Document();
                PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
                document.SetPageSize(PageSize.A4.Rotate());
                document.Open();

                var chartImage = iTextSharp.text.Image.GetInstance(Controller.Reporting.PdfCreator.ImageBytes(realTimeData1.GetImage()));
                var targetRect = new iTextSharp.text.Rectangle(document.PageSize.Width * 0.9f, document.PageSize.Height * 0.9f);
                chartImage.ScaleToFit(targetRect.Width, targetRect.Height);
                document.Add(chartImage);
                document.Close();
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer component container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer layout has four rows: a 40 pixel header with Show as, the helper label and
        /// Export, the chart filling the rest, an auto-sized row with the statistics and Show in
        /// chart menus, and a 5 pixel bottom margin. The pie view removes the chart from its second
        /// row.
        /// </summary>
        private void InitializeComponent()
        {
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.noFlickerTableLayout2 = new NoFlickerTableLayout();
            this.mddShowAs = new MenuDropDown();
            this.mddExport = new MenuDropDown();
            this.lblHelper = new System.Windows.Forms.Label();
            this.realTimeData1 = new RealTimeData();
            this.noFlickerTableLayout3 = new NoFlickerTableLayout();
            this.mddShowInChart = new MenuDropDown();
            this.mddPeaks = new MenuDropDown();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout2.SuspendLayout();
            this.noFlickerTableLayout3.SuspendLayout();
            this.SuspendLayout();
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.noFlickerTableLayout1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.noFlickerTableLayout1.ColumnCount = 1;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout2, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.realTimeData1, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout3, 0, 2);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(3, 3);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 4;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1072, 544);
            this.noFlickerTableLayout1.TabIndex = 0;
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.noFlickerTableLayout2.ColumnCount = 3;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.Controls.Add(this.mddShowAs, 0, 0);
            this.noFlickerTableLayout2.Controls.Add(this.mddExport, 2, 0);
            this.noFlickerTableLayout2.Controls.Add(this.lblHelper, 1, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(30, 0);
            this.noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(1042, 40);
            this.noFlickerTableLayout2.TabIndex = 0;
            // 
            // mddShowAs
            // 
            this.mddShowAs.BackColor = System.Drawing.Color.Transparent;
            this.mddShowAs.BorderWhenExpanded = false;
            this.mddShowAs.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mddShowAs.ButtonFrame = false;
            this.mddShowAs.ButtonImage = Resources.fane_aktiv_154x34;
            this.mddShowAs.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddShowAs.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddShowAs.ButtonWidth = 198;
            this.mddShowAs.HeaderVisible = true;
            this.mddShowAs.HelpText = "";
            this.mddShowAs.HideIcon = Resources.up_black;
            this.mddShowAs.Highlight = false;
            this.mddShowAs.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddShowAs.IsPopup = true;
            this.mddShowAs.Location = new System.Drawing.Point(0, 0);
            this.mddShowAs.Margin = new System.Windows.Forms.Padding(0);
            this.mddShowAs.MaxHeight = 500;
            this.mddShowAs.MenuControl = null;
            this.mddShowAs.MenuPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mddShowAs.MenuPopup = null;
            this.mddShowAs.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.mddShowAs.Name = "mddShowAs";
            this.mddShowAs.ShowIcon = Resources.down_black;
            this.mddShowAs.Size = new System.Drawing.Size(200, 35);
            this.mddShowAs.TabIndex = 2;
            this.mddShowAs.Tag = "";
            this.mddShowAs.Title = "Show as";
            this.mddShowAs.Underline = false;
            // 
            // mddExport
            // 
            this.mddExport.BackColor = System.Drawing.Color.Transparent;
            this.mddExport.BorderWhenExpanded = false;
            this.mddExport.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mddExport.ButtonFrame = false;
            this.mddExport.ButtonImage = Resources.fane_aktiv_154x34;
            this.mddExport.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddExport.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddExport.ButtonWidth = 140;
            this.mddExport.HeaderVisible = true;
            this.mddExport.HelpText = "";
            this.mddExport.HideIcon = Resources.up_black;
            this.mddExport.Highlight = false;
            this.mddExport.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddExport.IsPopup = true;
            this.mddExport.Location = new System.Drawing.Point(869, 0);
            this.mddExport.Margin = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.mddExport.MaxHeight = 500;
            this.mddExport.MenuControl = null;
            this.mddExport.MenuPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mddExport.MenuPopup = null;
            this.mddExport.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.mddExport.Name = "mddExport";
            this.mddExport.ShowIcon = Resources.down_black;
            this.mddExport.Size = new System.Drawing.Size(143, 35);
            this.mddExport.TabIndex = 4;
            this.mddExport.Tag = "";
            this.mddExport.Title = "Export";
            this.mddExport.Underline = false;
            // 
            // lblHelper
            // 
            this.lblHelper.AutoSize = true;
            this.lblHelper.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblHelper.Location = new System.Drawing.Point(210, 10);
            this.lblHelper.Margin = new System.Windows.Forms.Padding(10, 10, 3, 0);
            this.lblHelper.Name = "lblHelper";
            this.lblHelper.Size = new System.Drawing.Size(14, 16);
            this.lblHelper.TabIndex = 5;
            this.lblHelper.Text = "-";
            // 
            // realTimeData1
            // 
            this.realTimeData1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.realTimeData1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.realTimeData1.BackColor = System.Drawing.Color.White;
            this.realTimeData1.BackgroundImage = Resources._1000x464_graf_back;
            this.realTimeData1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.realTimeData1.CurrentMeasurement = Measurement.leq60min;
            this.realTimeData1.Location = new System.Drawing.Point(30, 40);
            this.realTimeData1.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.realTimeData1.MeasEnd = TimeSpan.Parse("23:59:59");
            this.realTimeData1.MeasStart = TimeSpan.Parse("00:00:00");
            this.realTimeData1.Name = "realTimeData1";
            this.realTimeData1.Size = new System.Drawing.Size(1012, 442);
            this.realTimeData1.TabIndex = 0;
            this.realTimeData1.TypeOfView = RealTimeData.ViewType.Continous;
            // 
            // noFlickerTableLayout3
            // 
            this.noFlickerTableLayout3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.noFlickerTableLayout3.AutoSize = true;
            this.noFlickerTableLayout3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.noFlickerTableLayout3.ColumnCount = 2;
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 655F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout3.Controls.Add(this.mddShowInChart, 0, 0);
            this.noFlickerTableLayout3.Controls.Add(this.mddPeaks, 0, 0);
            this.noFlickerTableLayout3.Location = new System.Drawing.Point(30, 497);
            this.noFlickerTableLayout3.Margin = new System.Windows.Forms.Padding(30, 15, 30, 3);
            this.noFlickerTableLayout3.MaximumSize = new System.Drawing.Size(0, 240);
            this.noFlickerTableLayout3.MinimumSize = new System.Drawing.Size(1013, 0);
            this.noFlickerTableLayout3.Name = "noFlickerTableLayout3";
            this.noFlickerTableLayout3.RowCount = 1;
            this.noFlickerTableLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout3.Size = new System.Drawing.Size(1013, 39);
            this.noFlickerTableLayout3.TabIndex = 29;
            // 
            // mddShowInChart
            // 
            this.mddShowInChart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mddShowInChart.BackColor = System.Drawing.Color.Transparent;
            this.mddShowInChart.BorderWhenExpanded = false;
            this.mddShowInChart.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mddShowInChart.ButtonFrame = false;
            this.mddShowInChart.ButtonImage = Resources.Fane_pasiv_154x34;
            this.mddShowInChart.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddShowInChart.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddShowInChart.ButtonWidth = 220;
            this.mddShowInChart.HeaderVisible = true;
            this.mddShowInChart.HelpText = "";
            this.mddShowInChart.HideIcon = Resources.up_black;
            this.mddShowInChart.Highlight = false;
            this.mddShowInChart.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddShowInChart.IsPopup = false;
            this.mddShowInChart.Location = new System.Drawing.Point(400, 3);
            this.mddShowInChart.Margin = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.mddShowInChart.MaxHeight = 550;
            this.mddShowInChart.MenuControl = null;
            this.mddShowInChart.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddShowInChart.MenuPopup = null;
            this.mddShowInChart.MouseOverBackColor = System.Drawing.Color.FromArgb(63, 74, 81);
            this.mddShowInChart.Name = "mddShowInChart";
            this.mddShowInChart.ShowIcon = Resources.down_black;
            this.mddShowInChart.Size = new System.Drawing.Size(653, 33);
            this.mddShowInChart.TabIndex = 2;
            this.mddShowInChart.Title = "Show in chart";
            this.mddShowInChart.Underline = true;
            // 
            // mddPeaks
            // 
            this.mddPeaks.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mddPeaks.BackColor = System.Drawing.Color.Transparent;
            this.mddPeaks.BorderWhenExpanded = false;
            this.mddPeaks.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mddPeaks.ButtonFrame = false;
            this.mddPeaks.ButtonImage = Resources.Fane_pasiv_154x34;
            this.mddPeaks.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddPeaks.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddPeaks.ButtonWidth = 220;
            this.mddPeaks.HeaderVisible = true;
            this.mddPeaks.HelpText = "";
            this.mddPeaks.HideIcon = Resources.up_black;
            this.mddPeaks.Highlight = false;
            this.mddPeaks.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddPeaks.IsPopup = false;
            this.mddPeaks.Location = new System.Drawing.Point(0, 3);
            this.mddPeaks.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.mddPeaks.MaxHeight = 550;
            this.mddPeaks.MenuControl = null;
            this.mddPeaks.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddPeaks.MenuPopup = null;
            this.mddPeaks.MouseOverBackColor = System.Drawing.Color.FromArgb(63, 74, 81);
            this.mddPeaks.Name = "mddPeaks";
            this.mddPeaks.ShowIcon = Resources.down_black;
            this.mddPeaks.Size = new System.Drawing.Size(400, 33);
            this.mddPeaks.TabIndex = 1;
            this.mddPeaks.Title = "Chart statistics";
            this.mddPeaks.Underline = true;
            // 
            // LibraryChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Resources.library_help;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Name = "LibraryChart";
            this.Size = new System.Drawing.Size(1078, 550);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.noFlickerTableLayout2.PerformLayout();
            this.noFlickerTableLayout3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * The time chart of the live single-meter view and of the library. It holds named series of
 * (OLE Automation date, dB) points and draws them with the report painters: Grid for the axes,
 * labels and the yellow/red limit bands, LineSeries for lines and ColumnSeries for columns, so
 * nothing goes through MS Chart. Continous shows every point on a time axis; dragging across the
 * plot zooms to that span, a double click shows everything again, and each change is reported
 * through OnViewChanged in DateTime ticks. Day lays each day's values over one time-of-day axis
 * from MeasStart to MeasEnd, Week shows one energy-average column per day, and Other draws as
 * Continous. The rows the view shows can be saved as CSV and the chart as an image.
 */
using ElreTec.Controller;
using ElreTec.Controller.Reporting;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class RealTimeData : UserControl
    {
        public enum ViewType { Continous, Day, Week, Other }
        public delegate void ViewChanged(double startX, double endX, bool zoomall);
        public event ViewChanged OnViewChanged;

        /// <summary>
        /// One drawn series. Day is the date of a Day-view series, whose X values lie on the
        /// reference date 1 Jan 2000; MinValue for the other views.
        /// </summary>
        private class ChartSeries
        {
            public string Name;
            public Measurement Type;
            public DateTime Day = DateTime.MinValue;
            public List<double> X = new List<double>();
            public List<double> Y = new List<double>();
        }

        private readonly List<ChartSeries> _series = new List<ChartSeries>();
        private readonly List<Tuple<long, float, string>> _alarms = new List<Tuple<long, float, string>>();
        private readonly object _lock = new object();
        private ViewType _typeOfView = ViewType.Continous;
        private float _yellowLimit;
        private float _redLimit;
        private long _majorTicks;
        /// <summary>
        /// Zoomed span in OA dates; NaN while the whole data set is shown.
        /// </summary>
        private double _zoomStart = double.NaN;
        private double _zoomEnd = double.NaN;
        private Bitmap _picture;
        private volatile bool _stale = true;
        private Rectangle _plot;
        private DateTime _shownStart;
        private DateTime _shownEnd;
        private int _dragFrom = -1;
        private int _dragTo = -1;

        public RealTimeData()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public Measurement CurrentMeasurement { get; set; } = Measurement.leq1min;

        public ViewType TypeOfView
        {
            get { return _typeOfView; }
            set { _typeOfView = value; Redraw(); }
        }

        public TimeSpan MeasStart { get; set; } = TimeSpan.Zero;
        public TimeSpan MeasEnd { get; set; } = new TimeSpan(23, 59, 59);

        public void ClearAllSeries()
        {
            lock (_lock)
                _series.Clear();
            _zoomStart = _zoomEnd = double.NaN;
            Redraw();
        }

        public void ClearSeriesWithName(string name)
        {
            lock (_lock)
                _series.RemoveAll(x => x.Name == name);
            Redraw();
        }

        public void RemoveSeries(string name)
        {
            ClearSeriesWithName(name);
        }

        public int GetSeriesCount()
        {
            lock (_lock)
                return _series.Count;
        }

        /// <summary>
        /// Replaces the series of that name. Slots that hold no date (unused capacity) are left out.
        /// </summary>
        public void BindMeasurementsToChart(string seriesName, Measurement m, double[] xOADate, double[] y)
        {
            var s = new ChartSeries { Name = seriesName, Type = m };
            for (int i = 0; i < Math.Min(xOADate.Length, y.Length); i++)
            {
                if (xOADate[i].IsValidOaDate())
                {
                    s.X.Add(xOADate[i]);
                    s.Y.Add(y[i]);
                }
            }
            lock (_lock)
            {
                _series.RemoveAll(x => x.Name == seriesName);
                _series.Add(s);
            }
            Redraw();
        }

        /// <summary>
        /// Appends a live point, starting the series when it is not there yet.
        /// </summary>
        public void AddMeasurementToSingleDevice(string seriesName, Measurement m, DateTime t, float value)
        {
            lock (_lock)
            {
                var s = _series.FirstOrDefault(x => x.Name == seriesName);
                if (s == null)
                {
                    s = new ChartSeries { Name = seriesName, Type = m };
                    _series.Add(s);
                }
                s.X.Add(t.ToOADate());
                s.Y.Add(value);
            }
            Redraw();
        }

        /// <summary>
        /// Shows the whole data set and reports its first and last time (NaN when empty).
        /// </summary>
        public void ZoomAll()
        {
            _zoomStart = _zoomEnd = double.NaN;
            Redraw();
            double first = double.NaN, last = double.NaN;
            lock (_lock)
            {
                var all = _series.SelectMany(s => s.X).ToList();
                if (all.Count > 0)
                {
                    first = DateTime.FromOADate(all.Min()).Ticks;
                    last = DateTime.FromOADate(all.Max()).Ticks;
                }
            }
            OnViewChanged?.Invoke(first, last, true);
        }

        public void ClearAlarms()
        {
            lock (_lock)
                _alarms.Clear();
            Redraw();
        }

        public void AddEmailAlarmTextbox(long ticks, float value, string text)
        {
            lock (_lock)
                _alarms.Add(Tuple.Create(ticks, value, text));
            Redraw();
        }

        public void AddBackgroundLimits(float yellowLow, float redLow)
        {
            _yellowLimit = yellowLow;
            _redLimit = redLow;
            Redraw();
        }

        /// <summary>
        /// A new device: empty chart, no alarm notes, and the bands of its LED levels.
        /// </summary>
        public void DeviceSelected(KnownDevice dev)
        {
            ClearAllSeries();
            ClearAlarms();
            AddBackgroundLimits(dev.LedConfigYellow.LowLevel, dev.LedConfigRed.LowLevel);
        }

        /// <summary>
        /// Step of the vertical grid lines; used while it gives between 2 and 12 lines over the
        /// span shown, else the grid picks its own step.
        /// </summary>
        public void SetMajorTicksX(long intervalTicks, double startOADate)
        {
            _majorTicks = intervalTicks;
            Redraw();
        }

        /// <summary>
        /// The x span now shown, as OA dates: [0] start, [1] end.
        /// </summary>
        public double[] CurrentXminAndMax()
        {
            DateTime start, end;
            XRange(Shown(), out start, out end);
            return new[] { start.ToOADate(), end.ToOADate() };
        }

        /// <summary>
        /// One line per shown point: series name, time (the date alone in the Week view) and value.
        /// </summary>
        public void SaveAllToCsv(string path)
        {
            var type = _typeOfView == ViewType.Week ? Measurement.leq24h : CurrentMeasurement;
            using (var w = new StreamWriter(path))
            {
                w.WriteLine("Name;Time;" + type.TypeDescription());
                foreach (var s in Shown())
                {
                    for (int i = 0; i < s.X.Count; i++)
                    {
                        var t = DateTime.FromOADate(s.X[i]);
                        if (s.Day != DateTime.MinValue)
                            t = s.Day.Date.Add(t.TimeOfDay);
                        w.WriteLine(s.Name + ";" + t.ToString(_typeOfView == ViewType.Week ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                            + ";" + s.Y[i].ToString("F1", CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        public void SaveToImage(string path)
        {
            using (var image = GetImage())
                image.Save(path, ImageFormat.Jpeg);
        }

        public Image GetImage()
        {
            var image = new Bitmap(Math.Max(Width, 200), Math.Max(Height, 100));
            using (var g = Graphics.FromImage(image))
                Draw(g, image.Width, image.Height);
            return image;
        }

        /// <summary>
        /// Copies of the series as the current view shows them: raw points for Continous and
        /// Other, each day's points for Day, one energy average per day for Week.
        /// </summary>
        private List<ChartSeries> Shown()
        {
            var shown = new List<ChartSeries>();
            lock (_lock)
            {
                foreach (var s in _series)
                {
                    if (_typeOfView == ViewType.Day)
                    {
                        foreach (var day in Controller.Library.SplitInDays(s.Name, s.X.ToArray(), s.Y.ToArray()))
                            shown.Add(new ChartSeries { Name = s.Name + " " + day.Date.ToString("yyyy-MM-dd"), Type = s.Type, Day = day.Date, X = day.X, Y = day.Y });
                    }
                    else if (_typeOfView == ViewType.Week)
                    {
                        var week = new ChartSeries { Name = s.Name, Type = Measurement.leq24h };
                        foreach (var day in Controller.Library.GetDaySummary(s.Name, s.Type, s.X.ToArray(), s.Y.ToArray()))
                        {
                            week.X.Add(day.Date.ToOADate());
                            week.Y.Add(day.Average);
                        }
                        shown.Add(week);
                    }
                    else
                        shown.Add(new ChartSeries { Name = s.Name, Type = s.Type, X = new List<double>(s.X), Y = new List<double>(s.Y) });
                }
            }
            return shown;
        }

        private void XRange(List<ChartSeries> shown, out DateTime start, out DateTime end)
        {
            var all = shown.SelectMany(s => s.X).ToList();
            if (_typeOfView == ViewType.Day)
            {
                // SplitInDays puts every day's points on 1 Jan 2000.
                var day = new DateTime(2000, 1, 1);
                start = day.Add(MeasStart);
                end = MeasEnd > MeasStart ? day.Add(MeasEnd) : day.AddDays(1);
            }
            else if (_typeOfView == ViewType.Week)
            {
                start = all.Count > 0 ? DateTime.FromOADate(all.Min()).Date : DateTime.Today;
                end = (all.Count > 0 ? DateTime.FromOADate(all.Max()).Date : DateTime.Today).AddDays(1);
            }
            else if (!double.IsNaN(_zoomStart))
            {
                start = DateTime.FromOADate(_zoomStart);
                end = DateTime.FromOADate(_zoomEnd);
            }
            else if (all.Count > 0)
            {
                start = DateTime.FromOADate(all.Min());
                end = DateTime.FromOADate(all.Max());
            }
            else
            {
                start = DateTime.Today.Add(MeasStart);
                end = DateTime.Today.Add(MeasEnd);
            }
            if (end <= start)
                end = start.AddMinutes(1);
        }

        private void Draw(Graphics g, int width, int height)
        {
            var shown = Shown();
            DateTime start, end;
            XRange(shown, out start, out end);
            var plot = new Rectangle(50, 10, Math.Max(width - 60, 10), Math.Max(height - 45, 10));
            _plot = plot;
            _shownStart = start;
            _shownEnd = end;

            string xTitle = _typeOfView == ViewType.Day ? "Time of day" : _typeOfView == ViewType.Week ? "Date" : "Time";
            var grid = new Grid(start, end, 0, 140, xTitle, Helpers.UnitFromMeasurement(CurrentMeasurement), 0, 0, _yellowLimit, _redLimit);
            long span = (end - start).Ticks;
            if (_typeOfView == ViewType.Week && span <= TimeSpan.FromDays(14).Ticks)
                grid.ForceXaxisInterval(TimeSpan.FromDays(1));
            else if (_typeOfView != ViewType.Week && _majorTicks > 0 && span / _majorTicks >= 2 && span / _majorTicks <= 12)
                grid.ForceXaxisInterval(TimeSpan.FromTicks(_majorTicks));

            g.Clear(Color.White);
            using (var back = grid.Create(width, height, plot))
                g.DrawImage(back, new Rectangle(0, 0, width, height));

            for (int i = 0; i < shown.Count; i++)
            {
                var s = shown[i];
                var m = new MeasurementCollection(Math.Max(s.X.Count, 1)) { Type = s.Type };
                for (int k = 0; k < s.X.Count; k++)
                    m.Add(_typeOfView == ViewType.Week ? s.X[k] + 0.5 : s.X[k], s.Y[k]);
                ChartBase painter = _typeOfView == ViewType.Week
                    ? new ColumnSeries(plot.Width, plot.Height, shown.Count, i, start, end)
                    : (ChartBase)new LineSeries(plot.Width, plot.Height, start, end, i);
                using (var layer = new Bitmap(painter.Generate(s.Name, m, s.X.Count)))
                {
                    layer.MakeTransparent(Color.White);
                    g.SetClip(plot);
                    g.DrawImage(layer, plot);
                    g.ResetClip();
                }
            }

            using (var font = new Font("Arial", 8f))
            {
                if (_typeOfView != ViewType.Day && _typeOfView != ViewType.Week)
                {
                    List<Tuple<long, float, string>> alarms;
                    lock (_lock)
                        alarms = _alarms.ToList();
                    foreach (var a in alarms)
                    {
                        double x = plot.X + (new DateTime(a.Item1).ToOADate() - start.ToOADate()) / (end.ToOADate() - start.ToOADate()) * plot.Width;
                        double y = plot.Bottom - a.Item2 / 140.0 * plot.Height;
                        if (x < plot.X || x > plot.Right)
                            continue;
                        var size = g.MeasureString(a.Item3, font);
                        var box = new RectangleF((float)x - size.Width / 2, (float)y - size.Height - 8, size.Width, size.Height);
                        g.FillRectangle(Brushes.LightYellow, box);
                        g.DrawRectangle(Pens.DarkRed, box.X, box.Y, box.Width, box.Height);
                        g.DrawString(a.Item3, font, Brushes.Black, box.Location);
                        g.FillEllipse(Brushes.DarkRed, (float)x - 3, (float)y - 3, 6, 6);
                    }
                }

                // Legend in the plot's top left corner, as many rows as fit.
                for (int i = 0; i < shown.Count && (i + 2) * 14 < plot.Height; i++)
                {
                    int y = plot.Y + 4 + i * 14;
                    using (var b = new SolidBrush(BaseColors.GetColor(shown[i].Name)))
                        g.FillRectangle(b, plot.X + 6, y + 3, 10, 8);
                    g.DrawString(shown[i].Name, font, Brushes.Black, plot.X + 20, y);
                }
            }
        }

        private void Redraw()
        {
            _stale = true;
            if (!IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Invalidate));
            else
                Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
                return;
            if (_stale || _picture == null || _picture.Size != ClientSize)
            {
                _stale = false;
                _picture?.Dispose();
                _picture = new Bitmap(ClientSize.Width, ClientSize.Height);
                using (var g = Graphics.FromImage(_picture))
                    Draw(g, _picture.Width, _picture.Height);
            }
            e.Graphics.DrawImageUnscaled(_picture, 0, 0);
            if (_dragFrom >= 0)
            {
                using (var b = new SolidBrush(Color.FromArgb(60, Color.SteelBlue)))
                    e.Graphics.FillRectangle(b, Math.Min(_dragFrom, _dragTo), _plot.Y, Math.Abs(_dragTo - _dragFrom), _plot.Height);
            }
        }

        private bool Zoomable
        {
            get { return _typeOfView == ViewType.Continous || _typeOfView == ViewType.Other; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && Zoomable && _plot.Contains(e.Location))
                _dragFrom = _dragTo = e.X;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragFrom < 0)
                return;
            _dragTo = Math.Max(_plot.Left, Math.Min(_plot.Right, e.X));
            Invalidate();
        }

        /// <summary>
        /// A drag of at least 5 pixels zooms to the span it covered.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_dragFrom < 0)
                return;
            int left = Math.Min(_dragFrom, _dragTo);
            int right = Math.Max(_dragFrom, _dragTo);
            _dragFrom = _dragTo = -1;
            Invalidate();
            if (right - left < 5)
                return;
            double s = _shownStart.ToOADate(), span = _shownEnd.ToOADate() - s;
            _zoomStart = s + span * (left - _plot.X) / _plot.Width;
            _zoomEnd = s + span * (right - _plot.X) / _plot.Width;
            Redraw();
            OnViewChanged?.Invoke(DateTime.FromOADate(_zoomStart).Ticks, DateTime.FromOADate(_zoomEnd).Ticks, false);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Zoomable)
                ZoomAll();
        }
    }
}

/*
 * The "Chart statistics" panel: one row per device with the energy average (LAeq), minimum and
 * maximum of the measurement shown, the highest LCpeak and the counts of peaks above 105, 110,
 * 115 and 120 dB. It counts over Start..End, or over everything when SelectAll is set. Values come
 * as whole stored data sets (AddDeviceMeasurements) or as live points and counters; the table is
 * worked out again on RefreshContent and, for live points, once a second.
 */
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    /// <summary>
    /// Writers add data under _lock and set _changed; RefreshContent, called directly or by the
    /// one-second timer, rebuilds _rows from that data. OnPaint reads only _rows, so painting never
    /// touches the device data or the lock.
    /// </summary>
    public class Peaks : UserControl
    {
        /// <summary>
        /// What one device contributed: a stored data set, and live points as (ticks, value).
        /// </summary>
        private class DeviceData
        {
            /// <summary>
            /// Each AddDeviceMeasurements for the device replaces this set rather than merging into
            /// it. The live lists below only grow until the device is removed or ResetPeaks clears
            /// everything.
            /// </summary>
            public DeviceMeasurements Stored;
            public List<Tuple<long, double>> Values = new List<Tuple<long, double>>();
            public List<Tuple<long, double>> LcPeaks = new List<Tuple<long, double>>();
            /// <summary>
            /// An entry counts only when its Date lies in the window. It then adds its four counts
            /// to the totals and offers its Max as one more candidate for the Peak column.
            /// </summary>
            public List<Common.PeakCounters> Counters = new List<Common.PeakCounters>();
        }

        /// <summary>
        /// OnPaint gives the first column the leftover width and each other column 40 pixels, so
        /// every row array built in RefreshContent must keep this order and count.
        /// </summary>
        private static readonly string[] _headers = { "Device", "LAeq", "Min", "Max", "Peak", ">105", ">110", ">115", ">120" };
        /// <summary>
        /// Keyed by device name. Device creates entries on first use, so any Add for an unknown
        /// name starts a new row, and rows are drawn in name order.
        /// </summary>
        private readonly Dictionary<string, DeviceData> _devices = new Dictionary<string, DeviceData>();
        private readonly object _lock = new object();
        /// <summary>
        /// Replaced as a whole list rather than edited in place, so OnPaint reads either the old
        /// table or the new one.
        /// </summary>
        private List<string[]> _rows = new List<string[]>();
        private Measurement _active = Measurement.leq1min;
        private DateTime _start = DateTime.MinValue;
        private DateTime _end = DateTime.MaxValue;
        /// <summary>
        /// While this is true, which is the default, Start and End are ignored by In.
        /// </summary>
        private bool _selectAll = true;
        private bool _suspended;
        /// <summary>
        /// The timer recomputes only when this is set, so a quiet device costs nothing per tick.
        /// </summary>
        private bool _changed;
        private readonly Timer _timer = new Timer { Interval = 1000 };

        public Peaks()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Size = new Size(390, 120);
            Dock = DockStyle.Top;
            // A WinForms timer ticks on the UI thread, so a burst of live points leads to at most
            // one recomputation per second.
            _timer.Tick += (s, e) => { if (_changed) RefreshContent(); };
            _timer.Start();
        }

        /// <summary>
        /// These setters, like SetActiveMeasurement, do not recompute; the table changes on the
        /// next RefreshContent.
        /// </summary>
        public DateTime Start { set { _start = value; } }
        public DateTime End { set { _end = value; } }
        public bool SelectAll { set { _selectAll = value; } }

        public void SetActiveMeasurement(Measurement m)
        {
            _active = m;
        }

        /// <summary>
        /// While suspended, RefreshContent returns before clearing _changed, so pending changes
        /// survive until resuming, which recomputes once.
        /// </summary>
        public void SuspendStatisticsUpdate(bool suspend)
        {
            _suspended = suspend;
            if (!suspend)
                RefreshContent();
        }

        public void ResetPeaks()
        {
            lock (_lock)
                _devices.Clear();
            RefreshContent();
        }

        public void RemovePeakCount(string deviceName)
        {
            lock (_lock)
                _devices.Remove(deviceName);
            RefreshContent();
        }

        public void AddDeviceMeasurements(DeviceMeasurements d)
        {
            lock (_lock)
                Device(d.Name).Stored = d;
            _changed = true;
        }

        public void AddLcPeakMeasurement(string device, long ticks, float value, bool singleDevice, bool refresh, bool unused)
        {
            lock (_lock)
                Device(device).LcPeaks.Add(Tuple.Create(ticks, (double)value));
            // With refresh false the point is stored but not scheduled; an earlier pending true is
            // kept by the |=.
            _changed |= refresh;
        }

        public void AddMinMaxMeasurement(string device, long ticks, float value, bool singleDevice, bool refresh, bool unused)
        {
            lock (_lock)
                Device(device).Values.Add(Tuple.Create(ticks, (double)value));
            _changed |= refresh;
        }

        /// <summary>
        /// The same with the time as an OLE Automation date.
        /// </summary>
        public void AddMinMaxMeasurement(string device, double oaDate, float value, bool refresh)
        {
            AddMinMaxMeasurement(device, DateTime.FromOADate(oaDate).Ticks, value, false, refresh, false);
        }

        public void AddPeakCount(Common.PeakCounters counters)
        {
            lock (_lock)
                Device(counters.DeviceName).Counters.Add(counters);
            _changed = true;
        }

        /// <summary>
        /// Callers must hold _lock, since this may add to the dictionary.
        /// </summary>
        private DeviceData Device(string name)
        {
            if (!_devices.TryGetValue(name, out DeviceData d))
                _devices[name] = d = new DeviceData();
            return d;
        }

        /// <summary>
        /// Works the table out again from what the devices gave, within the window.
        /// </summary>
        public void RefreshContent()
        {
            if (_suspended)
                return;
            // Cleared before the work, so a point added during the computation sets the flag again
            // and is picked up on the next tick.
            _changed = false;
            var rows = new List<string[]>();
            lock (_lock)
            {
                foreach (var pair in _devices.OrderBy(x => x.Key))
                {
                    var d = pair.Value;
                    var values = Window(d.Values).ToList();
                    var peaks = Window(d.LcPeaks).ToList();
                    var counts = new double[4];
                    foreach (var c in d.Counters.Where(c => In(c.Date.Ticks)))
                    {
                        // The Peak column therefore takes the largest of live LCpeak points,
                        // counter maxima and stored LCpeak values.
                        peaks.Add(c.Max);
                        counts[0] += c.Above105;
                        counts[1] += c.Above110;
                        counts[2] += c.Above115;
                        counts[3] += c.Above120;
                    }
                    // Stored values are added on top of the live points, so a device with both
                    // contributes both to each column.
                    if (d.Stored != null && d.Stored.Measurements != null)
                    {
                        values.AddRange(Stored(d.Stored, _active));
                        peaks.AddRange(Stored(d.Stored, Measurement.LCpeak));
                        var types = new[] { Measurement.peaksAbove105, Measurement.peaksAbove110, Measurement.peaksAbove115, Measurement.peaksAbove120 };
                        for (int i = 0; i < 4; i++)
                            counts[i] += Stored(d.Stored, types[i]).Sum();
                    }
                    // LAeq is an energy average, 10·log10(mean(10^(v/10))). For example, 60 and 70
                    // dB give (1e6 + 1e7) / 2 = 5.5e6, which is 67.4 dB rather than 65.
                    rows.Add(new[]
                    {
                        pair.Key,
                        values.Count > 0 ? Format(10 * Math.Log10(values.Average(v => Math.Pow(10, v / 10)))) : "-",
                        values.Count > 0 ? Format(values.Min()) : "-",
                        values.Count > 0 ? Format(values.Max()) : "-",
                        peaks.Count > 0 ? Format(peaks.Max()) : "-",
                        counts[0].ToString(CultureInfo.InvariantCulture),
                        counts[1].ToString(CultureInfo.InvariantCulture),
                        counts[2].ToString(CultureInfo.InvariantCulture),
                        counts[3].ToString(CultureInfo.InvariantCulture)
                    });
                }
            }
            _rows = rows;
            // Before the handle exists the rows are kept and drawn on the first paint; calls from
            // other threads go through BeginInvoke.
            if (!IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Invalidate));
            else
                Invalidate();
        }

        private bool In(long ticks)
        {
            // Both ends of the window are inclusive.
            return _selectAll || (ticks >= _start.Ticks && ticks <= _end.Ticks);
        }

        private IEnumerable<double> Window(List<Tuple<long, double>> points)
        {
            return points.Where(p => In(p.Item1)).Select(p => p.Item2);
        }

        private IEnumerable<double> Stored(DeviceMeasurements d, Measurement type)
        {
            // Only the first collection of the requested type is read.
            var c = d.Measurements.FirstOrDefault(x => x.Type == type);
            if (c == null)
                yield break;
            for (int i = 0; i < c.Count && i < c.Xvalues.Length; i++)
            {
                // Slots whose X is not positive are skipped. The iterator is lazy, and it runs
                // inside RefreshContent's lock when AddRange or Sum enumerates it.
                if (c.Xvalues[i] > 0 && In(DateTime.FromOADate(c.Xvalues[i]).Ticks))
                    yield return c.Yvalues[i];
            }
        }

        private static string Format(double v)
        {
            return v.ToString("0.0", CultureInfo.InvariantCulture);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            // The eight value columns take 320 pixels. At Width 390 the device column gets 70; at
            // 500 it gets 180. It never gets less than 70.
            int first = Math.Max(70, Width - 8 * 40);
            using (var font = new Font("Arial", 8f))
            using (var bold = new Font("Arial", 8f, FontStyle.Bold))
            {
                var rows = new List<string[]> { _headers };
                rows.AddRange(_rows);
                // Rows are 18 pixels high and stop once their top passes Height. At the default
                // 120 this gives r = 0 to 6, which is the header and six devices.
                for (int r = 0; r < rows.Count && r * 18 < Height; r++)
                {
                    int x = 0;
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        int w = c == 0 ? first : 40;
                        // Subtracting 4 pixels leaves a gap between columns. Names are
                        // left-aligned, numbers right-aligned, and overlong text ends in an
                        // ellipsis.
                        TextRenderer.DrawText(g, rows[r][c], r == 0 ? bold : font, new Rectangle(x, r * 18, w - 4, 18), Color.Black,
                            (c == 0 ? TextFormatFlags.Left : TextFormatFlags.Right) | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        x += w;
                    }
                    if (r == 0)
                        g.DrawLine(Pens.Gray, 0, 17, Width, 17);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed only on explicit disposal, when managed objects may still be
            // touched.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}

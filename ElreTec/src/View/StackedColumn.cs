/*
 * One bar of the live bar view (RealtimeMultiple): the level of one meter on a 0..130 dB scale,
 * drawn with GDI+ in the colour its LED levels give (green, yellow from the yellow low level, red
 * from the red low level), with the value on top and the meter's name at the foot. The bar sets
 * its own height from the value; its parent stands it on the panel's bottom edge. Until a first
 * value comes, or when none has come for two minutes, the bar stands grey (full height before the
 * first value) and its hover says so. While cached data comes in the bar is hatched. A pointer
 * that rests on the bar raises OnMousePointerStationary, which the view turns into a callout.
 * AlarmColumn is the bar behind it that marks the level an alarm e-mail went out for.
 */
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class StackedColumn : Control
    {
        public delegate void MousePointerStationary(StackedColumn sender, float valueDB, int y, bool waitingForData);
        public event MousePointerStationary OnMousePointerStationary;

        /// <summary>
        /// The level at the top of MaxHeight.
        /// </summary>
        protected const float ScaleMaxDB = 130;
        private static readonly TimeSpan _staleAfter = TimeSpan.FromMinutes(2);
        private static readonly TimeSpan _cacheShownFor = TimeSpan.FromSeconds(10);

        private int _maxHeight = 100;
        private float _value;
        private int _rssi;
        private DateTime _lastMeasurementTime = DateTime.MinValue;
        private DateTime _lastReceived = DateTime.MinValue;
        private DateTime _cacheReceived = DateTime.MinValue;
        private int _mouseY;
        private readonly Timer _hover = new Timer { Interval = 400 };

        public StackedColumn()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Font = new Font("Arial", 8f);
            _hover.Tick += (s, e) =>
            {
                _hover.Stop();
                OnMousePointerStationary?.Invoke(this, _value, _mouseY, IsWaitingForData);
            };
        }

        public KnownDevice Device { get; set; }
        public Measurement MeasurementType { get; set; }
        public float CurrentValue { get { return _value; } }
        public DateTime LastMeasurementTime { get { return _lastMeasurementTime; } }
        public int RSSI { get { return _rssi; } }

        /// <summary>
        /// Pixels that stand for 0..130 dB; the bar's height follows.
        /// </summary>
        public int MaxHeight
        {
            set
            {
                _maxHeight = Math.Max(1, value);
                Height = BarHeight();
            }
        }

        /// <summary>
        /// No value, or none for a while: the bar only tells when data last came.
        /// </summary>
        protected virtual bool IsWaitingForData
        {
            get { return DateTime.Now - _lastReceived > _staleAfter; }
        }

        public void SetValue(DateTime t, float dB, int rssi)
        {
            _value = dB;
            _rssi = rssi;
            _lastMeasurementTime = t;
            _lastReceived = DateTime.Now;
            Height = BarHeight();
            Invalidate();
        }

        /// <summary>
        /// Marks the bar while the meter sends its stored readings.
        /// </summary>
        public void SetGettingCache()
        {
            _cacheReceived = DateTime.Now;
            Invalidate();
        }

        private int BarHeight()
        {
            if (_lastReceived == DateTime.MinValue)
                return _maxHeight;
            return (int)(Math.Max(0, Math.Min(ScaleMaxDB, _value)) / ScaleMaxDB * _maxHeight);
        }

        protected virtual Color BarColor()
        {
            if (IsWaitingForData || Device == null)
                return Color.Silver;
            if (_value >= Device.LedConfigRed.LowLevel)
                return Color.FromArgb(220, 60, 50);
            if (_value >= Device.LedConfigYellow.LowLevel)
                return Color.FromArgb(240, 200, 40);
            return Color.FromArgb(90, 180, 80);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var r = ClientRectangle;
            using (var fill = new SolidBrush(BarColor()))
                g.FillRectangle(fill, r);
            if (DateTime.Now - _cacheReceived < _cacheShownFor)
            {
                using (var hatch = new HatchBrush(HatchStyle.WideUpwardDiagonal, Color.FromArgb(120, Color.Black), Color.Transparent))
                    g.FillRectangle(hatch, r);
                TextRenderer.DrawText(g, "cache", Font, new Rectangle(0, r.Height / 2 - 8, r.Width, 16), Color.Black, TextFormatFlags.HorizontalCenter);
            }
            if (!IsWaitingForData)
                TextRenderer.DrawText(g, _value.ToString("0.0", CultureInfo.InvariantCulture), Font, new Rectangle(0, 2, r.Width, 16), Color.Black, TextFormatFlags.HorizontalCenter);
            if (Device != null)
                TextRenderer.DrawText(g, Device.Name, Font, new Rectangle(0, r.Height - 18, r.Width, 16), Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouseY = e.Y;
            _hover.Stop();
            _hover.Start();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover.Stop();
            base.OnMouseLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _hover.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The bar behind a meter's bar: it stands at the level an alarm e-mail was sent for, so the
    /// part above the live level shows red until a double click sets it back to 0.
    /// </summary>
    public class AlarmColumn : StackedColumn
    {
        protected override bool IsWaitingForData
        {
            get { return false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (CurrentValue <= 0)
                return;
            using (var fill = new SolidBrush(Color.FromArgb(160, 220, 60, 50)))
                e.Graphics.FillRectangle(fill, ClientRectangle);
            using (var pen = new Pen(Color.DarkRed, 2))
                e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
            TextRenderer.DrawText(e.Graphics, "Alarm " + CurrentValue.ToString("0.0", CultureInfo.InvariantCulture), Font,
                new Rectangle(0, 2, Width, 16), Color.White, TextFormatFlags.HorizontalCenter);
        }
    }
}

/*
 * The "Show in chart" slider: picks the measurement a chart shows, as the value code that
 * Common.MeasurementFromInterval reads (LAeq minutes 1..99999, 0 = LAeq,1s, 100000 = LCeq,1s,
 * 100000 + n = LCeq over n minutes, -2 LCpeak, -3 LAF, -4 LAS). The high-resolution steps include
 * the per-second levels; the low-resolution ones, for meters that keep minute intervals only, do
 * not. Moving the slider raises OnLaeqValueChange once it rests; SetValue can raise it at once.
 */
using ElreTec.Model;
using ElreTec.Shared;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class LaeqSlider : UserControl
    {
        public delegate void LaeqValueChange(int valueMinutes);
        public event LaeqValueChange OnLaeqValueChange;

        private static readonly int[] _highRes = { -3, -4, -2, 0, 1, 10, 15, 60, 100000, 100001, 100010, 100015, 100060 };
        private static readonly int[] _lowRes = { -3, -4, -2, 1, 10, 15, 60, 100001, 100010, 100015, 100060 };
        private int[] _values = _highRes;
        private int _value = 1;
        private bool _setting;
        private readonly TrackBar _track = new TrackBar();
        private readonly Timer _rest = new Timer { Interval = 400 };

        public LaeqSlider()
        {
            BackColor = Color.White;
            Size = new Size(640, 70);
            Dock = DockStyle.Top;
            _track.Dock = DockStyle.Top;
            _track.TickStyle = TickStyle.BottomRight;
            _track.LargeChange = 1;
            _track.ValueChanged += (s, e) =>
            {
                if (_setting)
                    return;
                _value = _values[_track.Value];
                _rest.Stop();
                _rest.Start();
            };
            _rest.Tick += (s, e) =>
            {
                _rest.Stop();
                OnLaeqValueChange?.Invoke(_value);
            };
            Controls.Add(_track);
            SetSteps(_highRes);
        }

        public void SetHighResIntervals()
        {
            SetSteps(_highRes);
        }

        public void SetLowResIntervals()
        {
            SetSteps(_lowRes);
        }

        /// <summary>
        /// Moves the slider to the value; raiseEvent tells the listeners at once.
        /// </summary>
        public void SetValue(int value, bool raiseEvent)
        {
            CurrentValue = value;
            if (raiseEvent)
                OnLaeqValueChange?.Invoke(_value);
        }

        /// <summary>
        /// Setting it moves the slider without raising the event.
        /// </summary>
        public int CurrentValue
        {
            get { return _value; }
            set
            {
                _value = value;
                int i = Array.IndexOf(_values, value);
                if (i >= 0)
                {
                    _setting = true;
                    _track.Value = i;
                    _setting = false;
                }
            }
        }

        private void SetSteps(int[] values)
        {
            _values = values;
            _setting = true;
            _track.Maximum = values.Length - 1;
            _setting = false;
            CurrentValue = _value;
            Invalidate();
        }

        /// <summary>
        /// The name of each step under its tick mark.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int inset = 14;
            float step = (float)(Width - 2 * inset) / Math.Max(_values.Length - 1, 1);
            using (var font = new Font("Arial", 7f))
            {
                for (int i = 0; i < _values.Length; i++)
                {
                    var text = Common.MeasurementFromInterval(_values[i]).TypeDescription();
                    var size = e.Graphics.MeasureString(text, font);
                    float x = Math.Max(0, Math.Min(Width - size.Width, inset + i * step - size.Width / 2));
                    e.Graphics.DrawString(text, font, Brushes.Black, x, _track.Bottom + (i % 2) * 12);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _rest.Dispose();
            base.Dispose(disposing);
        }
    }
}

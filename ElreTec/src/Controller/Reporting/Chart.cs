/*
 * Column-chart painter for the report's per-device charts. Name the x slots first (AddXvalueText),
 * then CreateChart draws the background image, the dB grid with its labels, the slot names, the
 * axis titles and the chart title; AddColumn then fills one gradient column per slot, and the
 * legends add the colour bands. The plot area is (50, 10, W-150, H-60), the same rectangle
 * LineChart.OverlayData draws onto, and the bitmap is 600 dpi like the other painters' layers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElreTec.Controller.Reporting
{
    public class Chart
    {
        private readonly Dictionary<int, string> _xTexts = new Dictionary<int, string>();
        private Bitmap _image;
        private Rectangle _plot;

        public Axis AxisX { get; } = new Axis { AxisType = Axis.AxisTypes.Xtext, Maximum = 1 };
        public Axis AxisY { get; } = new Axis { AxisType = Axis.AxisTypes.Ynumber, Maximum = 140 };

        public Image ChartImage
        {
            get { return _image; }
        }

        /// <summary>
        /// Label of x slot 1..AxisX.Maximum-1; must come before CreateChart.
        /// </summary>
        public void AddXvalueText(int slot, string text)
        {
            _xTexts[slot] = text;
        }

        public void CreateChart(int width, int height, int yInterval, string title, Image backImage)
        {
            _image = new Bitmap(width, height);
            _image.SetResolution(600, 600);
            _plot = new Rectangle(50, 10, width - 150, height - 60);
            using (var g = Graphics.FromImage(_image))
            using (var labels = new Font("Arial", ReportingHelpers.FontWorldSize(8), GraphicsUnit.World))
            using (var titles = new Font("Arial", ReportingHelpers.FontWorldSize(9), FontStyle.Bold, GraphicsUnit.World))
            {
                g.Clear(Color.White);
                if (backImage != null)
                    g.DrawImage(backImage, _plot);
                for (double v = 0; v <= AxisY.Maximum; v += yInterval)
                {
                    float y = Y(v);
                    g.DrawLine(Pens.LightGray, _plot.Left, y, _plot.Right, y);
                    ReportingHelpers.AddText(g, new PointF(_plot.Left - 5, y), v.ToString(), labels, Color.Black, StringAlignment.Far);
                }
                g.DrawRectangle(Pens.Gray, _plot);
                // Slot names wrap within their slot.
                float slotWidth = (float)(_plot.Width / AxisX.Maximum);
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                    foreach (var text in _xTexts)
                        g.DrawString(text.Value, labels, Brushes.Black, new RectangleF(X(text.Key) - slotWidth / 2, _plot.Bottom + 4, slotWidth, 30), format);
                ReportingHelpers.AddText(g, new PointF(_plot.Right, _plot.Bottom + 35), AxisX.Title ?? "", titles, Color.Black, StringAlignment.Far);
                ReportingHelpers.AddText(g, new PointF(10, _plot.Height / 2), AxisY.Title ?? "", titles, Color.Black, StringAlignment.Center, ReportingHelpers.Rotation.Rot270);
                if (!string.IsNullOrEmpty(title))
                    ReportingHelpers.AddText(g, new PointF(_plot.Left + _plot.Width / 2, _plot.Top + 12), title, titles, Color.Black, StringAlignment.Center);
            }
        }

        /// <summary>
        /// One column centred on the slot, filled across with Gradient1, Base and Gradient2; the
        /// value is written above it when showValue is set, followed by unit.
        /// </summary>
        public void AddColumn(int slot, double value, string name, Gradients.Gradient fill, bool showValue, string unit)
        {
            float width = (float)(_plot.Width / AxisX.Maximum * 0.6);
            var r = new RectangleF(X(slot) - width / 2, Y(value), width, _plot.Bottom - Y(value));
            if (r.Height <= 0)
                return;
            using (var g = Graphics.FromImage(_image))
            using (var brush = new LinearGradientBrush(r, fill.Base, fill.Base, 0f))
            using (var font = new Font("Arial", ReportingHelpers.FontWorldSize(8), FontStyle.Bold, GraphicsUnit.World))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                brush.InterpolationColors = new ColorBlend
                {
                    Positions = new[] { 0f, 0.42857143f, 1f },
                    Colors = new[] { fill.Gradient1, fill.Base, fill.Gradient2 }
                };
                g.FillRectangle(brush, r);
                if (showValue)
                    ReportingHelpers.AddText(g, new PointF(r.X + r.Width / 2, r.Y - 10), value.ToString("0.0") + unit, font, Color.Black, StringAlignment.Center);
            }
        }

        /// <summary>
        /// Replaces the picture by a blank one that says there is no valid data.
        /// </summary>
        public void SetNoValidDataImage()
        {
            int width = _image?.Width ?? 800, height = _image?.Height ?? 500;
            _image = new Bitmap(width, height);
            _image.SetResolution(600, 600);
            using (var g = Graphics.FromImage(_image))
            using (var font = new Font("Arial", ReportingHelpers.FontWorldSize(12), FontStyle.Bold, GraphicsUnit.World))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, width - 1, height - 1);
                ReportingHelpers.AddText(g, new PointF(width / 2, height / 2), "No valid data", font, Color.Gray, StringAlignment.Center);
            }
        }

        /// <summary>
        /// The five Lden bands CreateDeviceColumnChart colours by.
        /// </summary>
        public void AddLdenLegend(int x, int y)
        {
            AddLegend(x, y, new List<Tuple<string, Gradients.Gradient>>
            {
                Tuple.Create("<= 58", Gradients.GradientFromName("LdenGreen")),
                Tuple.Create("59-63", Gradients.GradientFromName("LdenYellow")),
                Tuple.Create("64-68", Gradients.GradientFromName("LdenOrange")),
                Tuple.Create("69-73", Gradients.GradientFromName("LdenRed")),
                Tuple.Create("> 73", Gradients.GradientFromName("LdenPurple"))
            });
        }

        public void AddDosimeterLegend(int x, int y, double green, double yellow, double red)
        {
            AddLegend(x, y, new List<Tuple<string, Gradients.Gradient>>
            {
                Tuple.Create(green + "-" + yellow, Gradients.GradientFromName("LdenGreen")),
                Tuple.Create("<= " + red, Gradients.GradientFromName("LdenYellow")),
                Tuple.Create("> " + red, Gradients.GradientFromName("LdenRed"))
            });
        }

        private void AddLegend(int x, int y, List<Tuple<string, Gradients.Gradient>> bands)
        {
            using (var g = Graphics.FromImage(_image))
                ReportingHelpers.AddNoiseLimits(g, x, y, 0, 0, bands);
        }

        private float X(double slot)
        {
            return (float)(_plot.Left + slot * _plot.Width / AxisX.Maximum);
        }

        private float Y(double value)
        {
            return (float)(_plot.Bottom - Math.Min(value, AxisY.Maximum) / AxisY.Maximum * _plot.Height);
        }

        public class Axis
        {
            public enum AxisTypes { Xtime, Xnumber, Xtext, Ynumber };

            public AxisTypes AxisType { get; set; }
            public string Title { get; set; }
            public double Maximum { get; set; }
        }
    }
}

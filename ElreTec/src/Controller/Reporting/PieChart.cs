/*
 * Draws a pie chart that splits readings at two limits: below the lower limit (green), from lower
 * up to upper (yellow), and at or above upper (red). It draws onto the base class's `_image`,
 * sized by `_width` and `_height`, over a radial gray-to-white background. Slices are laid end to
 * end clockwise from 0°, and each wide enough slice gets a centred percentage label. The same
 * bitmap is returned, so a second call draws over the first result.
 */
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace ElreTec.Controller.Reporting
{
    public class PieChart : ChartBase
    {        
        /// <summary>
        /// `_lower` is the inclusive start of the middle band; `_upper` is its exclusive end and
        /// the inclusive start of the high band.
        /// </summary>
        private float _lower;
        private float _upper;

        public PieChart(int width, int height, float lower, float upper) : base(width, height)
        {            
            _lower = lower;
            _upper = upper;
        }

        /// <summary>
        /// Builds a gradient from dark gray at the centre to white at the ellipse edge. CenterPoint
        /// is set relative to the size only, without the rectangle's offset, which matches the
        /// origin-based rectangle passed in Generate.
        /// </summary>
        private PathGradientBrush CreateRadialBrush(Rectangle rect)
        {
            var path = new GraphicsPath();
            
            path.AddPie(rect, 0, 360);
            PathGradientBrush pthGrBrush = new PathGradientBrush(path);
            pthGrBrush.CenterPoint = new PointF(rect.Width / 2f, rect.Height / 2f);            
            pthGrBrush.CenterColor = Color.DarkGray;
            pthGrBrush.SurroundColors = new[] { Color.White };
            pthGrBrush.FocusScales = new PointF(0, 0);
            path.Dispose();
            return pthGrBrush;           
        }

        public override Image Generate(string name, MeasurementCollection m, int expectedCount)
        {
            //count values
            List<double> low = m.Yvalues.Where(x => x < _lower).ToList();
            // A reading equal to `_upper` counts as high, and one equal to `_lower` counts as
            // middle, so each reading lands in exactly one list.
            List<double> mid = m.Yvalues.Where(x => x >= _lower && x < _upper).ToList();
            List<double> high = m.Yvalues.Where(x => x >= _upper).ToList();

            // The passed `expectedCount` is replaced by the number of classified readings (at least 1),
            // so the three shares add up to 1 whenever there are readings.
            expectedCount = Math.Max(1, low.Count + mid.Count + high.Count);

            //percentages
            float p1 = (float)low.Count / expectedCount;
            // Example: 2 low, 5 middle and 3 high give 0.2, 0.5 and 0.3. `p0` is whatever is left,
            // which is 0 apart from float rounding, and the clamps keep every share within 0 to 1.
            float p2 = (float)mid.Count / expectedCount;
            float p3 = (float)high.Count / expectedCount;
            float p0 = 1 - p3 - p2 - p1;
            
            p1 = Math.Max(0f, Math.Min(1f, p1));
            p2 = Math.Max(0f, Math.Min(1f, p2));
            p3 = Math.Max(0f, Math.Min(1f, p3));
            p0 = Math.Max(0f, Math.Min(1f, p0));
            
            _image.MakeTransparent(Color.White);            
 
            Graphics g = Graphics.FromImage(_image);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            //define brushes
            Brush whiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            Brush greenBrush = new SolidBrush(Color.FromArgb(114, 172, 72));
            Brush yellowBrush = new SolidBrush(Color.FromArgb(254, 217, 102));
            Brush redBrush = new SolidBrush(Color.FromArgb(182, 5, 5));
            Brush grayBrush = new SolidBrush(Color.FromArgb(186, 221, 225));

            //define rectangles            
            float pattern = 0.15f;
            // The pie is inset by 15% on each side. For a 200×200 image this gives x=30, y=30 and
            // 140×140, which leaves room for the title above it.
            Rectangle rectPie = new Rectangle((int)(_width * (pattern)), (int)(_height * (pattern)), (int)(_width * (1 - 2 * pattern)), (int)(_height * (1 - 2 * pattern)));
            Rectangle rectWhite = new Rectangle(0, 0, _width, _height);

            //draw clean paper
            g.FillRectangle(whiteBrush, rectWhite);
            // The background ellipse fills the whole bitmap behind the smaller pie.
            using (var radialBrush = CreateRadialBrush(rectWhite))
            {
                g.FillPie(radialBrush, rectWhite, 0, 360);
            }

            //draw slices
            float angle1 = 360 * p1;
            // GDI+ measures angles clockwise from the positive x axis. With shares 0.2, 0.5 and
            // 0.3, green covers 0–72°, yellow 72–252° and red 252–360°.
            float angle2 = 360 * p2;
            float angle3 = 360 * p3;
            float angle4 = 360 * p0;
            
            g.FillPie(greenBrush, rectPie, 0, angle1);
            g.FillPie(yellowBrush, rectPie, angle1, angle2);
            g.FillPie(redBrush, rectPie, angle1 + angle2, angle3);
            // The gray remainder slice is drawn only when rounding leaves a positive share.
            if (p0 > 0)
            {
              g.FillPie(grayBrush, rectPie, angle1 + angle2 + angle3, angle4);
            }

           
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // The title is centred 10 pixels below the top and is skipped for an empty name.
            if (name != "")
            {
                using (var titleFont = new Font("Arial", ReportingHelpers.FontWorldSize(9)))
                {
                    ReportingHelpers.AddText(g, new PointF(_width / 2, 10), name, titleFont, Color.Black, StringAlignment.Center, ReportingHelpers.Rotation.Rot0);
                }
            }

            //add texts
            AddPieText(g, string.Format("{0:0}%", p1 * 100), rectPie, 0, angle1);
            // Labels are rounded to whole percent. AddPieText skips slices of 15° or less, which
            // is about 4% or less.
            AddPieText(g, string.Format("{0:0}%", p2 * 100), rectPie, angle1, angle2);
            AddPieText(g, string.Format("{0:0}%", p3 * 100), rectPie, angle1 + angle2, angle3);
            AddPieText(g, string.Format("{0:0}%", p0 * 100), rectPie, angle1 + angle2 + angle3, angle4);
            

            whiteBrush.Dispose();
            greenBrush.Dispose();
            yellowBrush.Dispose();
            redBrush.Dispose();
            grayBrush.Dispose();            

            g.Dispose();

            return _image;
        }

        void AddPieText(Graphics g, string text, Rectangle rect, float startAngle, float angleSweep)
        {
            // Labels sit on a circle at half the pie's radius, at the slice's middle angle. With a
            // 140-wide pie the radius is 35; a 0–72° slice puts the label at 36°, about (28, 21)
            // from the centre (100, 100).
            int radius = rect.Width / 2 / 2;
            if (angleSweep > 15)
            {
                var coord = CoordinateFromAngle(startAngle + angleSweep / 2, radius);
                coord.X += rect.X + rect.Width / 2;
                coord.Y += rect.Y + rect.Height / 2;
                using (var labelFont = new Font("Arial", ReportingHelpers.FontWorldSize(8)))
                {
                    ReportingHelpers.AddText(g, coord, text, labelFont, Color.White, StringAlignment.Center, ReportingHelpers.Rotation.Rot0);
                }
            }
        }

        /// <summary>
        /// Degrees are converted to radians. In GDI+ y grows downward, so positive sines go down,
        /// which matches the clockwise pie angles.
        /// </summary>
        PointF CoordinateFromAngle(float angle, float radius)
        {

            PointF res = new PointF()
            {
                X = (float)Math.Cos(angle * Math.PI / 180) * radius,
                Y = (float)Math.Sin(angle * Math.PI / 180) * radius
            };

            return res;
        }
    }

}

/*
 * Draws the background grid for time-based charts onto a fresh bitmap. The constructor turns the
 * time span into an x axis in OLE Automation days, with a tick interval picked to give about six
 * ticks. Create then draws, in order: optional limit bands, grid lines, y labels, x labels and
 * titles. The same left and right padding are used in both the vertical grid lines and the x
 * labels, so they line up with columns drawn with that padding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ElreTec.Controller.Reporting
{
    public class Grid
    {
        Axis _axisX = new Axis(Axis.AxisTypes.Xnumber, "STUE", 0, 10, 1);
        Axis _axisY = new Axis(Axis.AxisTypes.Ynumber, "SPL(dB)", 0, 140, 10);
        int _leftPadding;
        int _rightPadding;
        /// <summary>
        /// Limit values in the y axis unit. When both are zero, no background bands are drawn.
        /// </summary>
        float _lower;
        float _upper;

        /// <summary>
        /// The y axis always uses 10-unit steps. The x interval comes from GetInterval unless
        /// ForceXaxisInterval later replaces it.
        /// </summary>
        public Grid(DateTime start, DateTime end, double yMin, double yMax, string xTitle, string yTitle, int leftPadding = 0, int rightPadding = 0, float lower = 0, float upper = 0)
        {
            _axisX = new Axis(Axis.AxisTypes.Xtime, xTitle, start.ToOADate(), end.ToOADate(), GetInterval(end - start));
            _axisY = new Axis(Axis.AxisTypes.Ynumber, yTitle, yMin, yMax, 10);
            _leftPadding = leftPadding;
            _rightPadding = rightPadding;
            _lower = lower;
            _upper = upper;
        }

        /// <summary>
        /// Sets the x step in days; one hour becomes about 0.0417.
        /// </summary>
        public void ForceXaxisInterval(TimeSpan interval)
        {
            _axisX.Interval = interval.TotalDays;
        }

        /// <summary>
        /// Returns a new bitmap on each call. Grid lines and labels are placed relative to the grid
        /// rectangle, not to the bitmap's edges.
        /// </summary>
        public Image Create(int width, int height, Rectangle grid)
        {
            Bitmap image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
            image.SetResolution(600, 600);
            image.MakeTransparent(Color.White);
            Graphics g = Graphics.FromImage(image);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, width, height));
            int paddingV = 40;
            int gridY = grid.Y;
            int gridH = grid.Height;
            int gridX = grid.X;
            int gridW = grid.Width;
            int gridHeight = gridH;
            // The axis bounds must be set before the background limits, which read the y axis
            // height from them.
            _axisX.Bounds = new Rectangle(gridX, gridY + gridHeight, gridW, 1);
            _axisY.Bounds = new Rectangle(gridX, gridY, 1, gridHeight);
            Font fontLabels = new Font("Arial", ReportingHelpers.FontWorldSize(6), GraphicsUnit.World);
            Font fontTitles = new Font("Arial", ReportingHelpers.FontWorldSize(8), GraphicsUnit.World);
            Rectangle gridRect = new Rectangle(gridX, gridY, gridW, gridHeight);
            // Drawn before the grid lines so the lines stay visible on top of the bands.
            CreateBackgroundLimits(g, gridRect, _axisY, _lower, _upper);
            AddGrid(g, gridRect, _axisX, _axisY, _leftPadding, _rightPadding);//New position additional padding 
            AddYaxisLabels(g, fontLabels, Color.Black, new Point(gridX - paddingV / 4, gridY), gridHeight, _axisY);
            // The label width excludes both paddings, matching the time scale used by AddGrid.
            AddXaxisLabels(g, fontLabels, Color.Black, new Point(gridX + _leftPadding, gridY + gridHeight + paddingV / 4), gridW - (_leftPadding + _rightPadding), _axisX);
            AddYaxisTitle(g, fontTitles, Color.Black, new Point(paddingV / 4, gridH / 2), gridH, _axisY);
            // The x title is right-aligned at the grid's right edge, 25 pixels below its bottom.
            ReportingHelpers.AddText(g, new PointF(gridX + gridW, gridY + gridHeight + 25), _axisX.Title, fontTitles, Color.Black, StringAlignment.Far);
            fontLabels.Dispose();
            fontTitles.Dispose();
            g.Dispose();

            return image;
        }

        /// <summary>
        /// Fills up to three translucent bands: green from 0 to lower, yellow from lower to upper,
        /// and red from upper to the axis maximum. For example, with height 400, max 140, lower 70
        /// and upper 105, these are y 200–400, 100–200 and 0–100. A band with no positive height,
        /// such as when upper is below lower, is skipped.
        /// </summary>
        private void CreateBackgroundLimits(Graphics g, Rectangle gridRect, Axis yaxis, float lower, float upper)
        {
            if (lower == 0 && upper == 0)
                return;
            int alpha = 204; // MAX = 255, MIN = 1
            Tuple<double, double> ycoef = GetYcoefficients(yaxis.Bounds.Height, yaxis.Maximum);
            double yZero = (ycoef.Item1 * 0 + ycoef.Item2);
            double yLower = (ycoef.Item1 * lower + ycoef.Item2);//Limit values represents limeted from above
            double yUpper = (ycoef.Item1 * upper + ycoef.Item2);
            double yMax = (ycoef.Item1 * yaxis.Maximum + ycoef.Item2);
            double yHeight = yZero - yLower;
            if (yHeight > 0)
            {
                RectangleF r = new RectangleF(gridRect.Left, (float)(gridRect.Top + yLower), gridRect.Width, (float)yHeight);
                // An angle of 90 runs the gradient from top to bottom of each band.
                using (var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.FromArgb(alpha, 121, 199, 100), Color.FromArgb(alpha, 200, 234, 187), 90))
                {
                    g.FillRectangle(lgb, r);
                }
            }
            yHeight = yLower - yUpper;
            if (yHeight > 0)
            {
                RectangleF r = new RectangleF(gridRect.Left, (float)(gridRect.Top + yUpper), gridRect.Width, (float)yHeight);
                using (var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.FromArgb(alpha, 237, 210, 67), Color.FromArgb(alpha, 254, 250, 183), 90))
                {
                    g.FillRectangle(lgb, r);
                }
            }
            yHeight = yUpper - yMax;
            if (yHeight > 0)
            {
                RectangleF r = new RectangleF(gridRect.Left, (float)(gridRect.Top + yMax), gridRect.Width, (float)yHeight);
                using (var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.FromArgb(alpha, 255, 151, 153), Color.FromArgb(alpha, 255, 113, 115), 90))
                {
                    g.FillRectangle(lgb, r);
                }
            }
        }

        private Tuple<double, double> GetYcoefficients(double height, double maxY)
        {
            // The same linear map as ColumnSeries uses: 0 at the bottom and maxY at y 0.
            double xy = height / (0 - maxY);
            double yab = height - xy * 0;
            return new Tuple<double, double>(xy, yab);
        }

        /// <summary>
        /// Picks the listed step closest to one sixth of the span. For a 2-day span, the target is
        /// 0.333 days, giving 8 hours. For 10 minutes, the target is about 1.67 minutes, giving 2
        /// minutes. When two steps are equally close, the later one in the list wins.
        /// </summary>
        private double GetInterval(TimeSpan totalChartSpan)
        {
            double interval = 1;
            List<double> intervals = new List<double>() { 0.0006944444444444445,//1:00min => 1min
                                                        0.0013888888888888889,//2:00min => 2min
                                                        0.003472222222222222, //5:00min => 5min
                                                        0.006944444444444444, //10:00min => 10min
                                                        0.010416666666666666,//15:00min => 15min
                                                        0.020833333333333332,//30:00min
                                                        0.041666666666666664,//1:00h => 1h
                                                        0.08333333333333333,//2:00h => 2h
                                                        0.16666666666666666, //4:00h => 4h
                                                        0.3333333333333333, //8:00h => 8h
                                                        0.5,               //12:00h => 12h
                                                        1, //1d          => 1d  
                                                        2, //2d       => 2d   
                                                        3, //3d     => 3d     
                                                        4, //4d => 4d          
                                                        5, //5d	  => 5d          
                                                        6, //6d	  => 6d          
                                                        7, //7d	  => 7d          
                                                        30  //30d	  => 30d          
            };

            double actual = totalChartSpan.TotalDays / 6;//In order to get 6 intervals (1min not included)
            interval = intervals.Aggregate((x, y) => Math.Abs(x - actual) < Math.Abs(y - actual) ? x : y);
            return interval;
        }

        private void AddGrid(Graphics g, Rectangle rect, Axis axisX, Axis axisY, int leftPadding, int rightPadding)
        {
            // Uses the same width-minus-padding scale as the x labels, then shifts each line by
            // the left padding.
            Tuple<double, double> xy = GetXcoefficients(rect.Width - leftPadding - rightPadding, DateTime.FromOADate(axisX.Minimum), DateTime.FromOADate(axisX.Maximum));//start & end
            Pen p = new Pen(Color.LightGray);
            //Vertical lines
            for (double i = axisX.Minimum; i <= axisX.Maximum; i += axisX.Interval)
            {
                double xcoefleft = xy.Item1 * i + xy.Item2;
                xcoefleft = xcoefleft + rect.Left+_leftPadding;
                g.DrawLine(p, (float)xcoefleft, rect.Top, (float)xcoefleft, rect.Top + rect.Height);
            }

            // One horizontal band per y step; for 0 to 140 in steps of 10 that is 14 bands. A
            // 400-pixel height gives about 28.6 pixels each.
            int intervals = (int)((axisY.Maximum - axisY.Minimum) / axisY.Interval);
            var hForInterval = (double)rect.Height / intervals;
            for (double h = rect.Top; h <= (rect.Top + rect.Height); h += hForInterval)
                g.DrawLine(p, rect.Left, (int)h, rect.Left + rect.Width, (int)h);
            g.DrawRectangle(p, rect);//In order to have borders on bottom and top

            p.Dispose();
            p = new Pen(Color.DarkGray, 1);
            // The left and bottom axis lines are drawn last, in dark gray, so they cover the light
            // gray grid.
            g.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Top + rect.Height);
            g.DrawLine(p, rect.Left, rect.Top + rect.Height, rect.Left + rect.Width, rect.Top + rect.Height);
            p.Dispose();
        }

        private void AddYaxisLabels(Graphics g, Font font, Color color, Point origin, int height, Axis axis)
        {
            int x = origin.X;
            int y = origin.Y;

            // Pixels per y step. Labels run from Maximum at the top downward in steps of Interval.
            double yCoef = height / ((axis.Maximum - axis.Minimum) / (float)axis.Interval);//Interval as in spatial y dorection
            double ycurr = axis.Maximum;
            double last = 0;
            for (double i = y; i <= y + height; i += yCoef)
            {
                // A label is skipped when it would start above the bottom of the last one drawn,
                // but ycurr still advances so later labels keep their values.
                if (last < i)//If last text is not overlapping
                {
                    string text = "";
                    text = ycurr.ToString();
                    ReportingHelpers.AddText(g, new PointF(x, (float)i), text, font, color, StringAlignment.Far);
                    last = i + ReportingHelpers.TextHeight(g, text, font);
                }
                ycurr -= axis.Interval;
            }
        }

        private Tuple<double, double> GetXcoefficients(int width, DateTime startTime, DateTime endTime)
        {
            double xy = width / (endTime.ToOADate() - startTime.ToOADate());
            double yab = 0 - xy * startTime.ToOADate();
            return new Tuple<double, double>(xy, yab);
        }

        private void AddXaxisLabels(Graphics g, Font font, Color color, Point origin, int width, Axis axis)
        {
            Tuple<double, double> xy = GetXcoefficients(width, DateTime.FromOADate(axis.Minimum), DateTime.FromOADate(axis.Maximum));
            float y = origin.Y;
            double xcurr = axis.Minimum;
            double last = 0;
            for (double i = axis.Minimum; i <= axis.Maximum; i += axis.Interval)
            {
                double x = xy.Item1 * i + xy.Item2;
                x = x + origin.X;
                // A label is dropped when it would start before the end of the previous one, using
                // text width.
                if (last < x)//If last text is not overlapping, spacing whould change if overlapped
                {
                    string text = "";
                    if (axis.AxisType == Axis.AxisTypes.Xnumber)
                    {
                        text = xcurr.ToString();
                        ReportingHelpers.AddText(g, new PointF((float)x, origin.Y), text, font, color, StringAlignment.Center);
                    }
                    else if (axis.AxisType == Axis.AxisTypes.Xtime)
                    {
                        DateTime dtime = DateTime.FromOADate(xcurr);
                        TimeSpan totalevaluatedTime = DateTime.FromOADate(axis.Maximum) - DateTime.FromOADate(axis.Minimum);
                        // Steps of a day or more show day-month only. Spans over a day show
                        // day-month and time on two lines, 2 pixels lower. Spans over 2 minutes
                        // show hours:minutes. Shorter spans add seconds.
                        if (_axisX.Interval >= 1)
                            text = string.Format("{0:00}-{1:00}", dtime.Day, dtime.Month);
                        else if (totalevaluatedTime.TotalDays > 1)
                        {
                            y = origin.Y + 2;
                            text = string.Format("{0:00}-{1:00}\n{2:00}:{3:00}", dtime.Day, dtime.Month, dtime.Hour, dtime.Minute);
                        }
                        else if (totalevaluatedTime.TotalMinutes > 2)
                            text = string.Format("{0:00}:{1:00}", dtime.Hour, dtime.Minute);
                        else
                            text = string.Format("{0:00}:{1:00}:{2:00}", dtime.Hour, dtime.Minute, dtime.Second);

                        ReportingHelpers.AddText(g, new PointF((float)x, (float)(y)), text, font, color, StringAlignment.Center);
                    }
                    last = x + ReportingHelpers.TextWidth(g, text, font);
                }
                xcurr += axis.Interval;
            }
        }

        private void AddYaxisTitle(Graphics g, Font font, Color color, Point origin, int height, Axis axis)
        {
            ReportingHelpers.AddText(g, origin, axis.Title, font, color, StringAlignment.Center, ReportingHelpers.Rotation.Rot270);
        }

        /// <summary>
        /// For time axes, Minimum, Maximum and Interval are OLE Automation day values. Bounds is
        /// set in Create before anything reads it.
        /// </summary>
        internal class Axis
        {
            public Axis(AxisTypes type, string title, double min, double max, double interval)
            {
                AxisType = type;
                Title = title;
                Minimum = min;
                Maximum = max;
                Interval = interval;
            }

            public enum AxisTypes { Xtime, Xnumber, Xtext, Ynumber };

            public AxisTypes AxisType { set; get; }

            public string Title { set; get; }

            public double Minimum { set; get; }

            public double Maximum { set; get; }

            public double Interval { set; get; }

            public Rectangle Bounds { set; get; }
        }
    }
}

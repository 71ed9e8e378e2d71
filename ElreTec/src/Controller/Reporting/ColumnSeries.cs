/*
 * Draws one device's columns as a transparent layer the size of the grid rectangle. Time maps
 * linearly to x across the width left after both paddings, and dB maps to y from 0 at the bottom
 * to 140 at the top. Each time slot's width is split between all devices, and this series' index
 * picks its place within the slot. The bar colour comes from the device name.
 */
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Drawing;
using ElreTec.Shared;
namespace ElreTec.Controller.Reporting
{
    /// <summary>
    /// Needs end after start: the x scale divides by the span, so equal times give a zero divisor.
    /// </summary>
    public class ColumnSeries : ChartBase
    {
        int _totalSeries;
        int _indexInSeriesCollection;
        int _leftPadding;
        int _rightPadding;
        /// <summary>
        /// One pixel before each column and one after the last within every time slot.
        /// </summary>
        const double _spacing = 1; //Spacing between columns
        bool _showValue;
        /// <summary>
        /// Top of the y scale in dB; values above it are drawn above the image's top edge.
        /// </summary>
        const double _maxY = 140;

        public ColumnSeries(int width, int height, int totalSeries, int indexInSeriesCollection, 
            DateTime start, DateTime end, int leftPadding = 0, int rightPadding = 0, bool showValue = false)
            : base(width, height)
        {
            _totalSeries = totalSeries;
            _indexInSeriesCollection = indexInSeriesCollection;
            _leftPadding = leftPadding;
            _rightPadding = rightPadding;
            _startTime = start;
            _endTime = end;
            _showValue = showValue;
        }

        public override Image Generate(string name, MeasurementCollection m, int expectedCount)
        {
            // The bitmap is then filled white. The caller makes white transparent again on its
            // copy, so only the columns show.
            _image.MakeTransparent(Color.White);
            Graphics g = Graphics.FromImage(_image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using (var brush = new SolidBrush(Color.White))
            {
                g.FillRectangle(brush, 0, 0, _width, _height);
            }
            List<Point> chartPoints = new List<Point>();
            Tuple<double, double> xy = GetXcoefficients();
            Tuple<double, double> xySecond = GetYcoefficients();
            double[] xvalues = new double[] { };
            double[] yvalues = new double[] { };
            // Hourly values are first passed through Helpers.SelectHoursOnly; every other type is
            // plotted as given.
            switch (m.Type)
            {
                case Measurement.leq60min:
                    Helpers.SelectHoursOnly(m.Xvalues, m.Yvalues, ref xvalues, ref yvalues);
                    break;
                default:
                    xvalues = m.Xvalues;
                    yvalues = m.Yvalues;
                    break;
            }
            var font = new Font("Arial", ReportingHelpers.FontWorldSize(8), GraphicsUnit.World);

            var PrecalResult = OffsetFromCenterPointAndWidth(_indexInSeriesCollection, _totalSeries, _startTime, _endTime, m.Type);

            // get color from devicenames
            Color DeviceColor = ElreTec.Shared.BaseColors.GetColor(name);

            using (SolidBrush brush = new SolidBrush(DeviceColor))
            {
                for (int i = 0; i < xvalues.Length; i++)
                {
                    // Maps the time to pixels, shifts by the left padding, then adds this series'
                    // offset inside its slot. For example, with 700 pixels over one day, a value 6
                    // hours after start lands 175 pixels in, plus padding and offset.
                    double x = _leftPadding + xy.Item1*xvalues[i] + xy.Item2 + PrecalResult.Item1;
                    // With a 400-pixel height, the scale is -400/140, so 70 dB gives y 200 and a
                    // bar 200 pixels tall reaching the bottom edge.
                    double y = xySecond.Item1 * yvalues[i] + xySecond.Item2;
                    g.FillRectangle(brush, (float)x, (float)y, (float)PrecalResult.Item2, (float)(_height - y));
                    // The optional label shows the value with one decimal, centred in the bar.
                    if (_showValue)
                        ReportingHelpers.AddText(g, new PointF((float)(x + PrecalResult.Item2 / 2.0), (float)(y + (_height - y) / 2.0)), string.Format("{0:0.0}", yvalues[i]), font, Color.Black, StringAlignment.Center, ReportingHelpers.Rotation.Rot0);
                }
            }
            font.Dispose();
            g.Dispose();
            return _image;
        }

        /// <summary>
        /// Splits one slot into totalSeriesCount columns after removing the 1-pixel gaps. For
        /// example, a 30-pixel slot with 3 series gives (30 - 4) / 3 ≈ 8.67. Results below 1 are
        /// raised to 1, so columns can then overflow their slot.
        /// </summary>
        public static double GetColumnWidth(int chartWidth, int totalSeriesCount, DateTime start, DateTime end, Measurement type)
        {
            double singleColumnWidth = (double)chartWidth / Helpers.ExpectedMeasurementsCount(start, end, type);//Equal width part of full width
            double actualWidthPerColumn = (singleColumnWidth - (totalSeriesCount + 1) * _spacing) / totalSeriesCount;//Remove spacing in beetween and final spacing at the end
            if (actualWidthPerColumn < 1)
                actualWidthPerColumn = 1;
            return actualWidthPerColumn;
        }

        /// <summary>
        /// Returns the x offset from the slot's time point and the column width. The group starts
        /// half a slot to the left, so slot times fall at group centres. For a 30-pixel slot and 3
        /// series, index 0 starts at -14, index 1 at about -4.33, and index 2 at about 5.33, ending
        /// 1 pixel before +15.
        /// </summary>
        private Tuple<double, double> OffsetFromCenterPointAndWidth(int index, int totalSeriesCount, DateTime start, DateTime end, Measurement type)
        {
            double singleColumnWidth = (double)(_width - _leftPadding - _rightPadding) / Helpers.ExpectedMeasurementsCount(start, end, type);//Equal width part of full width
            double actualWidthPerColumn = GetColumnWidth(_width - _leftPadding - _rightPadding, totalSeriesCount, start, end, type);
            double offsetFromCenter = -singleColumnWidth / 2.0 + _spacing + index * (actualWidthPerColumn + _spacing);
            return new Tuple<double, double>(offsetFromCenter, actualWidthPerColumn);
        }

        private Tuple<double, double> GetXcoefficients()
        {
            // Pixels per day of OLE Automation date, over the width left after both paddings; the
            // intercept puts the start time at 0.
            double xy = (_width - _leftPadding - _rightPadding) / (_endTime.ToOADate() - _startTime.ToOADate());
            double yab = 0 - xy * _startTime.ToOADate();
            return new Tuple<double, double>(xy, yab);
        }

        private Tuple<double, double> GetYcoefficients()
        {
            // A negative slope makes higher values smaller y, with 0 dB at the image's bottom
            // edge.
            double xy = _height / (0 - _maxY);
            double yab = _height - xy * 0;
            return new Tuple<double, double>(xy, yab);
        }
    }
}

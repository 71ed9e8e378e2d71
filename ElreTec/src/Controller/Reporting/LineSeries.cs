/*
 * Plots one measurement collection as a polyline on a white bitmap sized to a chart's plot area.
 * OLE Automation dates map linearly to x, and 0–140 dB maps linearly to y with 140 at the top.
 * Both Generate overloads clear the bitmap, drop readings with a NaN or infinite coordinate, and
 * draw only when at least two points remain. One overload takes the pen colour from the series
 * name; the other takes a colour, a width and an optional fill.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using BaseColors = ElreTec.Shared.BaseColors;
using MeasurementCollection = ElreTec.Shared.Measurements.MeasurementCollection;

namespace ElreTec.Controller.Reporting
{
	public class LineSeries : ChartBase
	{
		private const double _maxY = 140.0;
		private int _colorIndex;


		public LineSeries(int width, int height, DateTime start, DateTime end, int colorIndex)
			: base(width, height)
		{
			_startTime = start;
			_endTime = end;
			_colorIndex = colorIndex;
		}

		/// <summary>
		/// Returns the index given to the constructor; nothing here changes it.
		/// </summary>
		public int ColorIndex { get { return _colorIndex; } }

		public override Image Generate(string name, MeasurementCollection m, int expectedCount)
		{
			_image.MakeTransparent(Color.White);
			using (var g = Graphics.FromImage(_image))
			{
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

				using (Brush b = new SolidBrush(Color.White))
					g.FillRectangle(b, 0, 0, _width, _height);
				var xy = new List<Point>();
				Tuple<double, double> c = GetXcoefficients();
				Tuple<double, double> d = GetYcoefficients();

				// Null or empty input returns the bitmap already filled white.
				if (m == null || m.Count == 0)
					return _image;

				int count = m.Count;
				for (int i = 0; i < count; ++i)
				{
					var x = m.Xvalues[i]; //time or natural numbers
					var y = m.Yvalues[i]; //dB(SPL)
					// Skipped readings leave no gap: the line joins the valid points on either side
					// directly.
					if (!Double.IsNaN(x) && !Double.IsInfinity(x) && !Double.IsNaN(y) && !Double.IsInfinity(y))
					{
						var newX = c.Item1 * x + c.Item2;
						var newY = d.Item1 * y + d.Item2;
						xy.Add(new Point((int)newX, (int)newY));
					}
				}

				if (xy.Count > 1)
				{
					using (Pen p = new Pen(BaseColors.GetColor(name)))
					{
						g.DrawLines(p, xy.ToArray());
					}
				}

				return _image;
			}
		}

		public Image Generate(string name, MeasurementCollection m, int expectedCount, Color color, float width, Color fill)
		{
			_image.MakeTransparent(Color.White);

			using (var g = Graphics.FromImage(_image))
			{
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

				using (Brush b = new SolidBrush(Color.White))
					g.FillRectangle(b, 0, 0, _width, _height);

				var xy = new List<Point>();
				Tuple<double, double> c = GetXcoefficients();
				Tuple<double, double> d = GetYcoefficients();

				if (m == null || m.Count == 0)
					return _image;

				int count = m.Count;
				for (int i = 0; i < count; ++i)
				{
					var x = m.Xvalues[i]; //time or natural numbers
					var y = m.Yvalues[i]; //dB(SPL)
					if (!Double.IsNaN(x) && !Double.IsInfinity(x) && !Double.IsNaN(y) && !Double.IsInfinity(y))
					{
						var newX = c.Item1 * x + c.Item2;
						var newY = d.Item1 * y + d.Item2;
						xy.Add(new Point((int)newX, (int)newY));
					}
				}

				if (xy.Count > 1)
				{
					using (Pen p = new Pen(color))
					{
						p.Width = width;
						// Color.Empty means draw a line. Any other fill closes the points into a
						// polygon, joining the last point back to the first.
						if (fill == Color.Empty)
							g.DrawLines(p, xy.ToArray());
						else
						{
							using (var brush = new SolidBrush(fill))
								g.FillPolygon(brush, xy.ToArray());
						}


					}
				}

				return _image;
			}
		}

		private Tuple<double, double> GetXcoefficients()
		{
			// For example, width 800 over a one-day span gives a slope of 800, so a reading six
			// hours after start lands at x 200.
			double slope = _width / (_endTime.ToOADate() - _startTime.ToOADate());
			double i = 0.0 - slope * _startTime.ToOADate();
			return new Tuple<double, double>(slope, i);
		}

		private Tuple<double, double> GetYcoefficients()
		{
			// There are two coordinate systems in play here. One in which the graph is drawn: (0, 0) is at the upper left. The other is a normal coordinate
			// system where (0, 0) is at the bottom left. Normally we use the latter system, but in this case, we draw the graph in the former. Therefore we
			// start out with a negative slope (decreasing y with increasing x).
			// The vertical intercept is the height, as a value of 0 lies at the bottom of the image.
			double slope = _height / (0 - _maxY);
			// With height 400, 70 dB maps to 400 - 200 = 200, 140 dB to the top row and 0 dB to
			// the bottom row. Values above 140 fall above the image.
			double i = _height - slope * 0.0;
			return new Tuple<double, double>(slope, i);
		}
	}
}

/*
 * Renders decibel-over-time charts onto one reusable bitmap, which every method draws on and
 * returns. Each path builds a 0–140 dB Grid between the start and end times and draws
 * it at full size. It then has a LineSeries plot the readings into a bitmap the size of the plot
 * rectangle, makes that bitmap's white transparent and pastes it at the rectangle's corner. Create
 * starts a chart, OverlayData paints a curve on top of it and UnderlayData slips a curve beneath
 * it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Helpers = ElreTec.Controller.Helpers;
using DeviceMeasurements = ElreTec.Shared.Measurements.DeviceMeasurements;
using Measurement = ElreTec.Shared.Measurements.Measurement;
using MeasurementCollection = ElreTec.Shared.Measurements.MeasurementCollection;

namespace ElreTec.Controller.Reporting
{
	public class LineChart
	{
		/// <summary>
		/// The shared canvas: Create and the base-less OverlayData draw on it, and the first
		/// UnderlayData overload replaces it.
		/// </summary>
		private Bitmap _image = null;
		private float _lower;
		private float _upper;

		/// <summary>
		/// Sets up a 600 DPI canvas and keeps lower and upper, which every grid drawn later
		/// receives as its last two arguments.
		/// </summary>
		public LineChart(int width, int height, float lower, float upper)
		{
			this._image = new Bitmap(width, height, PixelFormat.Format16bppRgb555);
			this._image.SetResolution(600, 600);
			this._image.MakeTransparent(Color.White);

			this._lower = lower;
			this._upper = upper;
		}

		public Bitmap Create(List<Shared.Devices.KnownLibraryDevice> devices,
							 List<DeviceMeasurements> measurements,
							 Measurement type, System.DateTime start,
							 System.DateTime end)
		{
			Graphics g = Graphics.FromImage(_image);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			ReportingHelpers.Clear(g, Color.White);

			var bmpLegend = ReportingHelpers.CreateLegends(devices);

			int space = 10;
			// The legend sits to the right, so the plot gets what is left after the legend and a
			// 10 pixel gap. For example, a 2000 pixel image with a 300 pixel legend leaves 1690,
			// and the plot rectangle is 1640 wide after the 50 pixel left margin.
			int mainWidth = _image.Width - bmpLegend.Width - space;
			int mainHeight = _image.Height;

			// The 0–140 range must match the 140 dB ceiling that LineSeries scales to, or the
			// lines would not sit on the grid.
			var grid = new Grid(start, end,
								 0, 140,
								 "Time", "dB(SPL)",
								 0, 0,
								 _lower, _upper);

			int offset = 10;
			Rectangle rect = new Rectangle(50, offset,
									mainWidth - 50,
									mainHeight - offset - 20);

			using (var gridImage = grid.Create(_image.Width, _image.Height, rect))
				g.DrawImage(gridImage, 0, 0);

			var colorIndex = 0;
			foreach (var m in measurements)
			{
				// Get the measurements.
				MeasurementCollection measures = m.MeasurementsFromType(type);
				measures.Truncate();

				// Each device gets its own series bitmap, so the grid and earlier devices show
				// through once its white is transparent.
				LineSeries line = new LineSeries(rect.Width, rect.Height, start, end, colorIndex);
				colorIndex = line.ColorIndex;
				var img = new Bitmap(line.Generate(m.Name, measures, Helpers.ExpectedMeasurementsCount(start, end, type)));
				img.MakeTransparent(Color.White);

				g.DrawImage(img, rect.X, rect.Y);
				img.Dispose();
			}

			// The legend's bottom edge sits 2 pixels above the vertical middle of the image.
			g.DrawImage(bmpLegend, mainWidth + space, _image.Height/2 - bmpLegend.Height - 2);
			bmpLegend.Dispose();
			g.Dispose();

			return _image;
		}

		/// <summary>
		/// Draws a single series with no legend, so the plot runs to the right edge. colorIndex
		/// comes back as the series reports it.
		/// </summary>
		public Bitmap Create(string name,
							 string yaxisTitle,
							 MeasurementCollection m,
							 System.DateTime start,
							 System.DateTime end,
							 ref int colorIndex)
		{
			Graphics g = Graphics.FromImage(_image);
			ReportingHelpers.Clear(g, Color.White);

			int width = _image.Width;
			int height = _image.Height;

			var grid = new Grid(start, end, 0, 140, "Time", yaxisTitle, 0, 0, _lower, _upper);

			int offset = 10;
			Rectangle rect = new Rectangle(50, offset,
									width - 50,
									height - offset - 20);

			using (var gridImage = grid.Create(_image.Width, _image.Height, rect))
				g.DrawImage(gridImage, 0, 0);

			LineSeries line = new LineSeries(rect.Width, rect.Height, start, end, colorIndex);
			var img = new Bitmap(line.Generate(name, m, Helpers.ExpectedMeasurementsCount(start, end, m.Type)));
			colorIndex = line.ColorIndex;
			img.MakeTransparent(Color.White);
			g.DrawImage(img, rect.X, rect.Y);
			img.Dispose();
			g.Dispose();

			return _image;
		}

		/// <summary>
		/// Draws a styled curve over baseImage in place. The plot area is 100 pixels narrower and
		/// 30 pixels shorter than the usual margins give: for example, a 1000 by 600 image gives an
		/// 850 by 540 area.
		/// </summary>
		public Bitmap OverlayData(Bitmap baseImage, string name,
								  MeasurementCollection m,
								  System.DateTime start,
								  System.DateTime end,
								  Color color,
								  float width,
								  Color fill)
		{
			if ( baseImage == null )
				throw new System.ArgumentNullException( "baseImage" );
				
			var g = Graphics.FromImage( baseImage );
			int colorIndex = 0;
			int fullWidth = baseImage.Width;
			int fullHeight = baseImage.Height;
			int heightLimit = -100;
			int widthLimit = -30;
			// Tighten the drawing area up against the graph.
			var rect = new Rectangle(50, 10, fullWidth - 50 + heightLimit, fullHeight - 30 + widthLimit);
			
			// Generate the data line.
			LineSeries line = new LineSeries(rect.Width, rect.Height, start, end, colorIndex);
			var img = new Bitmap(line.Generate(name, m, Helpers.ExpectedMeasurementsCount(start, end, m.Type), color, width, fill));
			// Writes the curve as a timestamped PNG in the temp folder, and any failure to save is
			// swallowed so drawing still goes ahead.
			try
			{
				var tn = System.Text.RegularExpressions.Regex.Replace("overlay", @"[^\w\-\. ]", "_"); // keep  word chars, '-', '.', space
				
				var tq=System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("imageDose_bmp_{0}_{1:yyyyMMdd_HHmmss}.png", tn, System.DateTime.Now));				
				img.Save(tq, System.Drawing.Imaging.ImageFormat.Png);
			}
			catch
			{
			}
			colorIndex = line.ColorIndex;
			// Make the line graph transparent so that pixels we don't draw show thru.
			img.MakeTransparent(Color.White);
			g.DrawImage( img, rect.X, rect.Y );
			img.Dispose();
			g.Dispose();
			return baseImage;
		}
		
		public Bitmap OverlayData(string name, MeasurementCollection m,
								  System.DateTime start,
								  System.DateTime end,
								  Color color,
								  float width,
								  Color fill)
		{
			return OverlayData(_image, name, m, start, end, color, width, fill);
		}
		
		/// <summary>
		/// The curve goes on a fresh bitmap first, and the current canvas, with its white made
		/// transparent, is drawn over it. The fresh bitmap then becomes the canvas.
		/// </summary>
		public Bitmap UnderlayData(string name, MeasurementCollection m,
								   System.DateTime start,
								   System.DateTime end,
								   Color color, float width, Color fill)
		{
			// first remove the white background from the base image.
			_image.MakeTransparent(Color.White);
			
			// then create a second image
			Bitmap secondImage = new Bitmap(_image.Width, _image.Height);

			// make this new image transparent as well.
			secondImage.MakeTransparent(Color.White);

			Graphics g = Graphics.FromImage(secondImage);
			ReportingHelpers.Clear(g, Color.White);
			int colorIndex = 0;
			int width1 = _image.Width;
			int height1 = _image.Height;
			Rectangle rect = new Rectangle(50, 10,
									width1 - 50,
									height1 - 30);
			LineSeries line = new LineSeries(rect.Width, rect.Height, start, end, colorIndex);
			var img = new Bitmap(line.Generate(name, m, Helpers.ExpectedMeasurementsCount(start, end, m.Type), color, width, fill));
			colorIndex = line.ColorIndex;
			img.MakeTransparent(Color.White);
			g.DrawImage(img, rect.X, rect.Y);
			g.DrawImage(_image, 0, 0);
			img.Dispose();
			g.Dispose();
			// then we make _image now = to the secondImage
			_image = secondImage;

			return _image;
		}

		/// <summary>
		/// Draws the curve onto baseImage and then paints the shared canvas over it. baseImage is
		/// changed in place and returned.
		/// </summary>
		public Bitmap UnderlayData( Bitmap baseImage, string name, MeasurementCollection m, System.DateTime start, System.DateTime end, Color color, float width, Color fill )
		{
			if ( baseImage == null )
				throw new System.ArgumentNullException( "baseImage" );

			var g = Graphics.FromImage( baseImage );
			int colorIndex = 0;
			int width1 = baseImage.Width;
			int height1 = baseImage.Height;
			Rectangle rect = new Rectangle(50, 10, width1 - 50, height1 - 30);
			LineSeries line = new LineSeries(rect.Width, rect.Height, start, end, colorIndex);
			var img = new Bitmap(line.Generate(name, m, Helpers.ExpectedMeasurementsCount(start, end, m.Type), color, width, fill));
			colorIndex = line.ColorIndex;
			img.MakeTransparent(Color.White);
			g.DrawImage(img, rect.X, rect.Y);
			_image.MakeTransparent(Color.White);
			g.DrawImage(_image, 0, 0);
			img.Dispose();
			g.Dispose();
			return baseImage;
		}
	}
}

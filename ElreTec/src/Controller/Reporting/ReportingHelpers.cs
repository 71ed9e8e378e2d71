/*
 * Static helpers for report drawing and data. The text helpers measure strings and place them
 * around an anchor point, optionally rotated by 270°. Other helpers build a device legend bitmap,
 * draw a row of gradient markers with labels, estimate how many readings a time range should hold,
 * reduce each device to one average per day, and cut a time series into chunks that run from one
 * cut time to the next. Timestamps throughout are OLE Automation date doubles, read with
 * DateTime.FromOADate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using static ElreTec.Controller.Reporting.Gradients;
using static ElreTec.Model.Library;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller.Reporting
{
    class ReportingHelpers
    {
                
        public enum Rotation { Rot270, Rot0}

        /// <summary>
        /// Multiplies by 1.5, so 8 gives 12.
        /// </summary>
        public static float FontWorldSize(float pixelSize)
        {            
            return pixelSize * 1.5f; 
        }

        /// <summary>
        /// MeasureString's float size is truncated, so 41.9 becomes 41; TextHeight does the same.
        /// </summary>
        public static int TextWidth(Graphics g, string text, Font font)
        {
            SizeF size = g.MeasureString(text, font);
            return (int)size.Width;
        }
        
        public static int TextHeight(Graphics g, string text, Font font)
        {
            SizeF size = g.MeasureString(text, font);
            return (int)size.Height;
        }

        //draw
        public static int AddText(Graphics g, PointF point, string text, Font font, Color color, StringAlignment alignment, Rotation rot = Rotation.Rot0)
        {
            // The point is an anchor. With Rot0, Center centres the measured box on it, Far puts
            // the box's right edge there and Near its left edge, and all three centre the box
            // vertically on the point. The return value is the truncated text width, which lets
            // callers advance along a row.
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = alignment;
            stringFormat.LineAlignment = alignment;            
            SizeF size = g.MeasureString(text, font);
            SizeF pageSize = g.VisibleClipBounds.Size;
            Brush brush = new SolidBrush(color);

            // Rot270 moves the origin to the bottom-left of the visible area and turns it 270°, so
            // the coordinates passed in are in that rotated frame. In the Center case X and Y are
            // swapped when building the box.
            if (rot == Rotation.Rot270) 
            {
                g.TranslateTransform(0, pageSize.Height);
                g.RotateTransform(270);
                if (alignment == StringAlignment.Center)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.Y + size.Width / 2, point.X, size.Width, size.Height), stringFormat);
                }
                else if (alignment == StringAlignment.Far)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.X - size.Width, point.Y - size.Height / 2, size.Width, size.Height), stringFormat);
                }
                else if (alignment == StringAlignment.Near)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.X, point.Y - size.Height / 2, size.Width, size.Height), stringFormat);
                }
                // ResetTransform clears every transform on `g`, including any the caller had set
                // before this call.
                g.ResetTransform();
            }
            else if (rot == Rotation.Rot0)
            {
                if (alignment == StringAlignment.Center)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height), stringFormat);
                }
                else if (alignment == StringAlignment.Far)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.X - size.Width, point.Y - size.Height / 2, size.Width, size.Height), stringFormat);
                }
                else if (alignment == StringAlignment.Near)
                {
                    g.DrawString(text, font, brush, new RectangleF(point.X, point.Y - size.Height / 2, size.Width, size.Height), stringFormat);
                }
            }
            brush.Dispose();
            stringFormat.Dispose();
            
            return (int)size.Width;
        }
        
        /// <summary>
        /// Fills only the current visible clip bounds, not necessarily the whole bitmap.
        /// </summary>
        public static void Clear(Graphics g, Color color)
        {
            Brush bWhite = new SolidBrush(color);
            g.FillRectangle(bWhite, g.VisibleClipBounds);
            bWhite.Dispose();
        }
        
        public static Bitmap CreateLegends(List<KnownLibraryDevice> devices)
        {            
            // Works in two passes. A 100×100 scratch bitmap measures the name with the most
            // characters to size the legend, then a bitmap of that size is drawn. An empty device
            // list makes First throw. Each colour swatch is `height` (10) across and `width` (5)
            // tall.
            int height = 10;
            int width = 5;
            int halfSpace = 5;
            List<KnownLibraryDevice> de = new List<KnownLibraryDevice>(devices);

            Bitmap bitmap = new Bitmap(100, 100);
            bitmap.SetResolution(600, 600);
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            de = de.OrderByDescending(x => x.Name.Length).ToList();
                        
            Font font = new Font("Arial", ReportingHelpers.FontWorldSize(8), FontStyle.Bold, GraphicsUnit.World);
            // Example: a 60-pixel name plus the 10-pixel swatch and two 5-pixel gaps gives a
            // legend 80 wide.
            int legendWidth = ReportingHelpers.TextWidth(g, de.First().Name, font) + height + 2 * halfSpace;
            int legendHeight = ReportingHelpers.TextHeight(g, de.First().Name, font);
            int bestHeight = legendHeight + halfSpace;
            // Each row is the text height plus 5. A 14-high text with 3 devices gives 3 × 19 = 57.
            int totalHeight = bestHeight * devices.Count;

            g.Dispose();
            bitmap.Dispose();

            //second phase            
            bitmap = new Bitmap(legendWidth, totalHeight, PixelFormat.Format16bppRgb555);
            bitmap.SetResolution(600, 600);
            bitmap.MakeTransparent(Color.White);
            g = Graphics.FromImage(bitmap);
            ReportingHelpers.Clear(g, Color.White);
            int pos = 0;
            // Rows follow the caller's device order, not the length-sorted copy. Each swatch
            // colour comes from BaseColors.GetColor for the device name, and the swatch is centred
            // vertically on its row's text line.
            foreach (KnownLibraryDevice d in devices)
            {
                Rectangle rect = new Rectangle(0, pos + legendHeight / 2 - width / 2, height, width);
                //draw
                using (Brush b = new SolidBrush(BaseColors.GetColor(d.Name)))
                {
                    g.FillRectangle(b, rect);
                }
                ReportingHelpers.AddText(g, new PointF(height + halfSpace, pos + legendHeight / 2), d.Name, font, Color.Black, StringAlignment.Near, Rotation.Rot0);
                pos += bestHeight;
            }
            font.Dispose();
            g.Dispose();
            
            return bitmap;
        }
       
        /// <summary>
        /// Draws one square marker per gradient, left to right, each with its label centred beneath
        /// it. Every column is as wide as the widest label. The marker size is the height of "T",
        /// and the markers are centred vertically on `y`.
        /// </summary>
        public static void AddNoiseLimits(Graphics g, int x, int y, int width, int height, List<Tuple<string, Gradient>> gradients)
        {
            Font font = new Font("Arial", ReportingHelpers.FontWorldSize(8), GraphicsUnit.World);
            int markerSize = TextHeight(g, "T", font);
            int markerY = y - markerSize / 2;
            //width
            int widthMax = gradients.Max(z => TextWidth(g, z.Item1, font));
            // Shifting by half a column puts the first marker's centre in the middle of its
            // column.
            x += widthMax / 2;
            foreach (var pair in gradients)
            {
                //marker                                
                RectangleF markerRect = new RectangleF(x - markerSize / 2, markerY, markerSize, markerSize);
                // The fill runs horizontally (angle 0): Gradient1 at the left edge, Base three
                // sevenths across and Gradient2 at the right. The two red colours given to the
                // constructor are replaced by the blend.
                LinearGradientBrush markerBrush = new LinearGradientBrush(markerRect, Color.Red, Color.Red, 0, false);
                ColorBlend blend = new ColorBlend();
                blend.Positions = new[] { 0.0f, 0.42857143f, 1.0f }; //30 / 70 / 30
                blend.Colors = new[] { pair.Item2.Gradient1, pair.Item2.Base, pair.Item2.Gradient2 };
                markerBrush.InterpolationColors = blend;
                g.FillRectangle(markerBrush, markerRect);
                markerBrush.Dispose();

                // The label's left edge is set so that the Near-aligned text is centred under the
                // marker, one pixel below it.
                int text_x = x - TextWidth(g, pair.Item1, font) / 2;

                ReportingHelpers.AddText(g, new Point(text_x, y + markerSize + 1), pair.Item1, font, Color.Black, StringAlignment.Near, Rotation.Rot0);
                x += widthMax;
            }
            font.Dispose();
        }

        /// <summary>
        /// Gives the number of readings a time range should hold, based on the interval from
        /// GetIntervalInSeconds. A zero interval is replaced by 1 to avoid dividing by zero. The +1
        /// counts both ends of the range: for example, a span of 120 minutes and an interval of 60
        /// seconds gives 121.
        /// </summary>
        public static int ExpectedMeasurementsCount(DateTime startDate, DateTime endDate, MeasurementCollection m)
        {
            int interval = ReportingHelpers.GetIntervalInSeconds(m);
            if (interval == 0)
            {
                interval = 1;
            }
            TimeSpan span = endDate - startDate;
            int expectedCount = (int)Math.Round(span.TotalSeconds / interval) + 1;
            return expectedCount;
        }

        /// <summary>
        /// Returns the most common gap between consecutive timestamps, truncated to whole seconds.
        /// It looks at no more than 100 gaps and at most n−2 of them. With fewer than three values
        /// no gaps are read and 1 is returned. Because the comparison is strict, the gap value seen
        /// first wins a tie; for example, gaps of 60, 60, 61 and 60 give 60.
        /// </summary>
        private static int GetIntervalInSeconds(MeasurementCollection m)
        {
            var deltas_list = new List<int>();
            for (int i = 0; i < Math.Min(100, m.Xvalues.Length - 2); i++)
            {
                deltas_list.Add((int)(DateTime.FromOADate(m.Xvalues[i + 1]) - DateTime.FromOADate(m.Xvalues[i])).TotalSeconds);
            }
            var deltas_dist = deltas_list.Distinct();
            int max = 0;
            int value = 1;
            foreach (var d in deltas_dist)
            {
                int count = deltas_list.Count(x => x == d);
                if (max < count)
                {
                    max = count;
                    value = d;
                }
            }
            return value;
        }

        /// <summary>
        /// For each device, takes the collection of the requested type, truncates it and asks
        /// Library.GetDaySummary for per-day figures. It returns new DeviceMeasurements with the
        /// same Id and Name, each holding one leq24h point per day (the day's date as an OA date,
        /// and the day's average).
        /// </summary>
        public static List<DeviceMeasurements> GetDaysAverage(List<DeviceMeasurements> measurements, Measurement type)
        {
            var result = new List<DeviceMeasurements>();

            foreach (DeviceMeasurements mc in measurements)
            {
                var mColl = mc.MeasurementsFromType(type);
                mColl.Truncate();
                var days = Library.GetDaySummary(mc.Name, type, mColl.Xvalues, mColl.Yvalues);
                var leq24h = new MeasurementCollection(100000);
                leq24h.Type = Measurement.leq24h;
                foreach (DaySummary day in days)
                {
                    leq24h.Add(day.Date.ToOADate(), day.Average);
                }
                var mColl2 = new DeviceMeasurements();
                mColl2.Id = mc.Id;
                mColl2.Name = mc.Name; 
                mColl2.AddMeasurementCollection(leq24h);
                result.Add(mColl2);
            }
            return result;
        }
       
        private enum CollectState { GetFirstDay, GetSecondDay };
        /// <summary>
        /// Cuts parallel arrays into chunks that run from the first reading after the cut time on
        /// one date to the last reading at or before the cut time on the next date. GetFirstDay
        /// means the chunk's start date is still being collected, and GetSecondDay means the
        /// following date before the cut. Each closed chunk is truncated and sorted ascending
        /// before it is added. Empty input returns an empty list.
        /// </summary>
        public static List<MeasurementCollection> SplitInDays(double[] x, double[] y, TimeSpan cut)
        {                                    
            CollectState state = CollectState.GetFirstDay;
            List<MeasurementCollection> res = new List<MeasurementCollection>();
            MeasurementCollection tempM = new MeasurementCollection(100000);
            
            if (x.Length == 0) { return res; }
            
            DateTime d = DateTime.FromOADate(x[0]);                       
            // A first reading at or before the cut belongs to the tail of a chunk that began the
            // day before, so collection starts in GetSecondDay.
            if (d.TimeOfDay > cut)
            {
                state = CollectState.GetFirstDay;
            }
            else 
            {
                state = CollectState.GetSecondDay;    
            }
            DateTime currentDate = d.Date;                  
            for (int i = 0; i < x.Length; i++)
            {
                DateTime di = DateTime.FromOADate(x[i]);
                //case (di > cutTime and state == getsecondday)
                if (state == CollectState.GetSecondDay && di.TimeOfDay > cut)
                {
                    // Passing the cut on the second date closes the chunk. For example, with a cut
                    // of 06:00 and readings from 07:00 on day 1 to 05:59 on day 2, a reading at
                    // 06:30 on day 2 closes that chunk and starts the next one. A reading exactly
                    // at the cut time still counts as before it.
                    if (tempM != null)
                    {
                        tempM.Truncate();
                        tempM.SortAscending();
                    }
                    res.Add(tempM);
                    tempM = new MeasurementCollection(100000);
                    state = CollectState.GetFirstDay;
                }
                //case (new day)
                else if (currentDate.Date != di.Date)
                {
                    //new day
                    if (di.Date == currentDate.Date.AddDays(1))
                    {
                        // Moving to the very next date keeps the same chunk open, and from then on
                        // readings past the cut will close it.
                        currentDate = di.Date;
                        state = CollectState.GetSecondDay;
                    }
                    else //measurements start later, or fell off
                    {
                        // A jump of more than one date, or to an earlier date, closes the current
                        // chunk. `currentDate` only moves forward.
                        if (tempM != null)
                        {
                            tempM.Truncate();
                            tempM.SortAscending();
                        }
                        res.Add(tempM);
                        tempM = new MeasurementCollection(100000);
                        state = CollectState.GetFirstDay;
                        if (di.Date > currentDate.Date.AddDays(1))
                        {
                            currentDate = di.Date;
                        }
                    }
                }
                // The reading that triggered a close opens the new chunk, so no reading is dropped
                // at a boundary.
                tempM.Add(di.ToOADate(), y[i]);
            }
            // The chunk still open at the end holds the last day.
            tempM.Truncate();
            tempM.SortAscending();
            res.Add(tempM);
            return res;
        }
    }
}

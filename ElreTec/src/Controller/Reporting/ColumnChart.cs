/*
 * Builds the report's column charts. Create composes one bitmap from a Grid background, one
 * ColumnSeries layer per device drawn transparently over the same grid rectangle, a border, and a
 * device legend on the right. The grid and every series get the same column padding, so columns
 * line up with the time ticks. The three static methods instead drive Chart: they name one x slot
 * per device, call CreateChart, then add one gradient column per device coloured by the value's
 * band. They fall back to the no-data image when nothing is drawn or any step throws.
 */
using System;
using System.Collections.Generic;
using ElreTec.Shared.Measurements;
using System.Drawing;
using ElreTec.Shared;
using System.Linq;
using ElreTec.Shared.Devices;

namespace ElreTec.Controller.Reporting
{
    /// <summary>
    /// Holds one bitmap for its whole life, so every call to Create draws onto the same object.
    /// </summary>
    public class ColumnChart
    {
        private readonly Bitmap _image;

        public ColumnChart(int width, int height)
        {
            _image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
            _image.SetResolution(600, 600);
            _image.MakeTransparent(Color.White);
        }

        /// <summary>
        /// Needs end after start. Every entry in measurements must have a Name that matches a
        /// device in devices, because the column position comes from that device's index and First
        /// throws when no name matches.
        /// </summary>
        public Bitmap Create(List<KnownLibraryDevice> devices, List<DeviceMeasurements> measurements, Measurement type, DateTime start, DateTime end, bool showValues = false)
        {
            Graphics g = Graphics.FromImage(_image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            ReportingHelpers.Clear(g, Color.White);
            Bitmap legend = ReportingHelpers.CreateLegends(devices);
            //create grid coordinates
            int legendSpacing = 10;
            // The grid gets whatever width the legend and its 10-pixel gap leave. For example, a
            // 1000-pixel image with a 150-pixel legend gives gridw 840.
            int gridw = _image.Width - legend.Width - legendSpacing;
            int gridh = _image.Height;
            // Leaves 50 pixels on the left for the y labels and title, 10 on top, and 50 at the
            // bottom for the x labels. Continuing the example, the plot is 790 wide starting at x
            // 50.
            Rectangle gridRect = new Rectangle(50, 10, gridw - 50, gridh - 50);
            // Half the width of one time slot's group of device columns. If GetColumnWidth returns
            // 9.5 for 3 devices, columnWidth is (int)(9.5 * 3 / 2.0) = 14. The same value pads
            // both Grid and ColumnSeries, so the first group, which is centred on its time, stays
            // inside the plot.
            int columnWidth = (int)(ColumnSeries.GetColumnWidth(gridRect.Width, devices.Count, start, end, type) * devices.Count / 2.0);
            //add double padding from right and left - to compensate first and last field in cas of 1 min
            int rightPadding = columnWidth;
            // The y range is fixed at 0 to 140 dB. This matches the _maxY of ColumnSeries, so bar
            // heights and grid labels agree.
            Grid grid = new Grid(start, end, 0, 140, "Time", "dB(SPL)", columnWidth, rightPadding);
            // Daily and hourly values get one tick per day or per hour, overriding the spacing
            // Grid picks from the span.
            if (type == Measurement.leq24h)
                grid.ForceXaxisInterval(new TimeSpan(1, 0, 0, 0));
            else if (type == Measurement.leq60min)
                grid.ForceXaxisInterval(new TimeSpan(1, 0, 0));
            // A daily chart over less than a full day draws neither grid nor columns, leaving only
            // the border and legend.
            if (type != Measurement.leq24h || (end - start) >= new TimeSpan(23, 59, 59))
            {
                using (var gridImage = grid.Create(_image.Width, _image.Height, gridRect))
                    g.DrawImage(gridImage, 0, 0);
                foreach (var dev in measurements)
                {
                    var m = dev.MeasurementsFromType(type);
                    m.Truncate();
                    // Each series image has the grid rectangle's size and knows its slot among all
                    // devices, so the devices' columns sit side by side within each time slot.
                    ColumnSeries cs = new ColumnSeries(gridRect.Width, gridRect.Height, devices.Count,
                        devices.IndexOf(devices.First(x => x.Name == dev.Name)), start, end, columnWidth, rightPadding, showValues);
                    // Copies the series bitmap before making white transparent, so only the
                    // coloured columns cover the grid when drawn at the grid's corner.
                    Bitmap bs = new Bitmap(cs.Generate(dev.Name, m, Helpers.ExpectedMeasurementsCount(start,end,type)));
                    bs.MakeTransparent(Color.White);
                    g.DrawImage(bs, gridRect.X, gridRect.Y);
                    bs.Dispose();
                }
            }

            g.DrawRectangle(Pens.Gray, gridRect);
            // Places the legend right of the grid, with its bottom edge 2 pixels above the image's
            // vertical middle.
            g.DrawImage(legend, gridw + legendSpacing, _image.Height / 2 - legend.Height - 2);
            legend.Dispose();
            g.Dispose();
            // Returns the field itself, not a copy, so a later Create call changes an image
            // already handed out.
            return _image;
        }

        /// <summary>
        /// One column per device, whose height is the device's total LAeq over start to end. It is
        /// green below limit1, yellow from limit1 up to limit2, and red at or above limit2. For
        /// example, with limits 55 and 65, a value of 60 is yellow.
        /// </summary>
        public static Image CreateAverageChart(Size size, string title, string yTitle, string xTitle, float limit1, float limit2, List<KnownLibraryDevice> devices, List<DeviceMeasurements> measurements, Measurement baseType, DateTime start, DateTime end, Image backImage)
        {
            Chart chart = new Chart();
            try
            {
                chart.AxisX.AxisType = Chart.Axis.AxisTypes.Xtext;
                chart.AxisX.Title = xTitle;
                chart.AxisY.Title = yTitle;
                // Slots 1 to Count hold the devices; the extra slot keeps the last column off the
                // right edge.
                chart.AxisX.Maximum = devices.Count + 1;
                int deviceIndex = 1;
                foreach (var device in devices)
                {
                    chart.AddXvalueText(deviceIndex, device.Name);
                    deviceIndex++;
                }
                // Slot names must be added before CreateChart; columns can only be added after it.
                chart.CreateChart(size.Width, size.Height, 10, title, backImage);
                deviceIndex = 1;
                bool seriesAdded = false;
                foreach (var device in devices)
                {
                    // A device with no collection for this type and period is skipped.
                    MeasurementCollection measurementsPerDevice = MeasurementsLoader.GetMeasurements(measurements, device, baseType, start, end);
                    if (measurementsPerDevice != null)
                    {
                        Gradients.Gradient g = Gradients.GradientFromName("Green");
                        var leq = new LEQ();
                        // Feeds every Y value of the device into LEQ.TotalLAeq to get one level
                        // for the whole period.
                        var value = leq.TotalLAeq(measurementsPerDevice.Yvalues.ToList());
                        if (value >= limit2)
                            g = Gradients.GradientFromName("Red");
                        else if (value >= limit1)
                            g = Gradients.GradientFromName("Yellow");
                        // Values of 10 or less are not drawn. If no device passes this check, the
                        // chart shows the no-valid-data image instead.
                        if (value > 10)
                        {
                            chart.AddColumn(deviceIndex, value, device.Name, g, true, "");
                            seriesAdded = true;
                        }
                    }
                    deviceIndex++;
                }
                if (!seriesAdded)
                    chart.SetNoValidDataImage();
            }
            catch 
            {
                // Any failure while building replaces the chart with the no-valid-data image
                // rather than passing the error to the caller.
                chart.SetNoValidDataImage();
            }
            return chart.ChartImage;
        }

        /// <summary>
        /// Columns keyed by device name, in the dictionary's enumeration order. Each is coloured by
        /// fixed noise bands, and the Lden legend is added when at least one column is drawn.
        /// </summary>
        public static Image CreateDeviceColumnChart(Size size, string title, string yTitle, string xTitle, Dictionary<string, double> devicesMeasurements, Image backImage)
        {
            Chart chart = new Chart();
            // Band edges are inclusive upper bounds: 58 or less is LdenGreen, up to 63 is
            // LdenYellow, up to 68 is LdenOrange, up to 73 is LdenRed, and above is LdenPurple.
            // For example, 65 gives LdenOrange.
            double greenLimit = 58;
            double yellowLimit = 63;
            double warningLimit = 68;
            double dangerLimit = 73;
            try
            {
                chart.AxisX.AxisType = Chart.Axis.AxisTypes.Xtext;
                chart.AxisX.Title = xTitle;
                chart.AxisY.Title = yTitle;
                chart.AxisX.Maximum = devicesMeasurements.Count + 1;
                int deviceIndex = 1;
                foreach (var devices in devicesMeasurements)
                {
                    chart.AddXvalueText(deviceIndex, devices.Key);
                    deviceIndex++;
                }
                chart.CreateChart(size.Width, size.Height, 10, title, backImage);
                deviceIndex = 1;
                bool seriesAdded = false;
                foreach (var deviceMeasurements in devicesMeasurements)
                {
                    Gradients.Gradient g = Gradients.GradientFromName("Green");
                    var value = deviceMeasurements.Value;

                    if (value <= greenLimit)
                        g = Gradients.GradientFromName("LdenGreen");
                    else if (value <= yellowLimit)
                        g = Gradients.GradientFromName("LdenYellow");
                    else if (value <= warningLimit)
                        g = Gradients.GradientFromName("LdenOrange");
                    else if (value <= dangerLimit)
                        g = Gradients.GradientFromName("LdenRed");
                    else
                        g = Gradients.GradientFromName("LdenPurple");

                    // As in the average chart, a column is drawn only above 10, but its slot is
                    // still used.
                    if (value > 10)
                    {
                        chart.AddColumn(deviceIndex, value, deviceMeasurements.Key, g,true,"");
                        seriesAdded = true;
                    }
                    deviceIndex++;
                }
                if (!seriesAdded)
                    chart.SetNoValidDataImage();
                else
                    chart.AddLdenLegend(500,20);
            }
            catch
            {
                chart.SetNoValidDataImage();
            }
            return chart.ChartImage;
        }

        /// <summary>
        /// Same layout as the other overload, but with three bands from the given limits. The
        /// dosimeter legend receives all three limits.
        /// </summary>
        public static Image CreateDeviceColumnChart(Size size, string title, string yTitle, string xTitle, Dictionary<string, double> devicesMeasurements, Image backImage, double greenLimit, double yellowLimit, double redLimit)
        {
            Chart chart = new Chart();
            
            try
            {
                chart.AxisX.AxisType = Chart.Axis.AxisTypes.Xtext;
                chart.AxisX.Title = xTitle;
                chart.AxisY.Title = yTitle;
                chart.AxisX.Maximum = devicesMeasurements.Count + 1;
                int deviceIndex = 1;
                foreach (var devices in devicesMeasurements)
                {
                    chart.AddXvalueText(deviceIndex, devices.Key);
                    deviceIndex++;
                }
                chart.CreateChart(size.Width, size.Height, 10, title, backImage);
                deviceIndex = 1;
                bool seriesAdded = false;
                foreach (var deviceMeasurements in devicesMeasurements)
                {
                    Gradients.Gradient g = Gradients.GradientFromName("Green");
                    var value = deviceMeasurements.Value;

                    // Only yellowLimit and redLimit pick the colour: at or below yellowLimit is
                    // green, up to redLimit is yellow, and above is red. With 80 and 85, a value
                    // of 82 is LdenYellow; greenLimit reaches only the legend.
                    if (value <= yellowLimit)
                        g = Gradients.GradientFromName("LdenGreen");
                    else if (value <= redLimit)
                        g = Gradients.GradientFromName("LdenYellow");
                    else
                        g = Gradients.GradientFromName("LdenRed");
                    

                    if (value > 10)
                    {
                        chart.AddColumn(deviceIndex, value, deviceMeasurements.Key, g, true, "");
                        seriesAdded = true;
                    }
                    deviceIndex++;
                }
                // The legend is drawn only when some column exists; otherwise the no-data image
                // replaces the chart.
                if (!seriesAdded)
                    chart.SetNoValidDataImage();
                else
                    chart.AddDosimeterLegend(500, 20, greenLimit, yellowLimit, redLimit);
            }
            catch
            {
                chart.SetNoValidDataImage();
            }
            return chart.ChartImage;
        }
    }
}

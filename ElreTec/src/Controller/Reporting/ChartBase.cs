/*
 * Base for chart layers that each draw into their own bitmap. The constructor allocates a
 * width-by-height image at 600 dpi and keeps the size. A subclass fills that image in Generate
 * from one measurement collection and returns it.
 */
using System;
using System.Drawing;
using ElreTec.Shared.Measurements;
using System.Threading;

namespace ElreTec.Controller.Reporting
{
    public abstract class ChartBase
    {
        protected Bitmap _image;
        protected int _width;
        protected int _height;
        protected AutoResetEvent _waitData = new AutoResetEvent(false);
        protected DeviceMeasurements _measurements;
        protected DateTime _startTime = DateTime.MinValue;
        protected DateTime _endTime = DateTime.MinValue;
        protected const int piechartRequestId = 3;

        public ChartBase(int width, int height)
        {
            _image = new Bitmap(width, height);
            _image.SetResolution(600, 600);
            _width = width;
            _height = height;
        }

        public abstract Image Generate(string name, MeasurementCollection m, int expectedCount);
    }
}

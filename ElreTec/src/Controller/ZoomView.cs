/*
 * Holds a zoom rectangle as left, top, width and height doubles, all set to zero by the
 * constructor; the properties read and write the backing fields directly, with no checks.
 */
using System.Data.SQLite;
using System.Windows.Forms.DataVisualization.Charting;

namespace ElreTec.Controller
{
    public class ZoomView
    {
        double _left, _top, _width, _height;

        public ZoomView()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = 0;
            this.Height = 0;
        }

        public double Left { get => _left; set => _left = value; }
        public double Top { get => _top; set => _top = value; }
        public double Width { get => _width; set => _width = value; }
        public double Height { get => _height; set => _height = value; }
    }
}

/*
 * Builds a boxed table of statistics for one measurement series with iTextSharp. It holds a
 * centred title, then the minimum, maximum and average values with units, then counts of peak
 * values above 105, 110, 115 and 120 together with their maximum. Create stacks these three parts
 * in a two-column outer table and wraps each inner table in a padded cell; those cells' borders,
 * with the title's top border, close the box. Fonts are loaded once per instance and shared by
 * every cell.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using System;
using System.Linq;

namespace ElreTec.Controller.Reporting
{
    public class StatisticsTable
    {
        private Font _font;
        private Font _fontTitle;

        /// <summary>
        /// Loads Arial from the system fonts folder with the Cp1252 encoding and without embedding,
        /// at 8 points for body text and 10 for the title.
        /// </summary>
        public StatisticsTable()
        {
            string fontsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts);
            BaseFont bf = BaseFont.CreateFont(fontsFolder + "\\arial.ttf", "Cp1252", false);
            _font = new Font(bf, 8f);
            _fontTitle = new Font(bf, 10f);
        }

        /// <summary>
        /// Wraps a nested table in a cell with 5-point padding on every side. BorderWidth is set
        /// before the side widths because it sets all four at once, and the later side values then
        /// override it.
        /// </summary>
        private PdfPCell CellWithVSpace(PdfPTable table, int borderLeft,
            int borderRight, int borderTop, int borderBottom , int colspan = 1)
        {
            var vsmall = 5;

            var cell = new PdfPCell(table)
            {
                Colspan = colspan,
                BorderWidth = 0,
                PaddingTop = vsmall,
                PaddingBottom = vsmall,
                PaddingRight = vsmall,
                PaddingLeft = vsmall,
                BorderWidthLeft = borderLeft,
                BorderWidthRight = borderRight,
                BorderWidthTop = borderTop,
                BorderWidthBottom = borderBottom
            };
            return cell;
        }

        public PdfPTable Create(string name, MeasurementCollection measurements, MeasurementCollection lcPeak, DateTime start, DateTime end)
        {
            // The outer table has two columns, so each inner cell with colspan 2 spans the full
            // width; the middle cell has side borders only, and the last one adds the bottom
            // border, closing the box that the title's top border starts.
            PdfPTable table = new PdfPTable(2);

            table.AddCell(CellTitle(name));
            table.AddCell(CellWithVSpace(CellMinMaxAvg(measurements,start,end),1,1,0,0,2));
            table.AddCell(CellWithVSpace(CellPeaks(lcPeak),1,1,0,1,2));

            return table;
        }

        private PdfPCell CellTitle(string name)
        {
            var cell = new PdfPCell(new Phrase(name, _fontTitle))
            {
                Colspan = 2,
                BorderWidth = 0,
                HorizontalAlignment = Element.ALIGN_CENTER,
                BorderWidthTop = 1,
                BorderWidthLeft = 1,
                BorderWidthRight = 1
            };
            return cell;
        }

        /// <summary>
        /// Shows the min, the max and an average computed by LEQ.TotalLAeq rather than an
        /// arithmetic mean; an empty series prints 0.0 for all three. Values print with one
        /// decimal, so 63.27 becomes 63.3.
        /// </summary>
        private PdfPTable CellMinMaxAvg(MeasurementCollection measurements, DateTime start, DateTime end)
        {
            var max = 0d;
            var min = 0d;
            var avg = 0d;
            if (measurements.Yvalues.Length > 0)
            {
                max = measurements.Yvalues.Max();
                min = measurements.Yvalues.Min();
                avg = new LEQ().TotalLAeq(measurements.Yvalues.ToList());
            }
            var maxCell = new PdfPCell(new Phrase(measurements.Type.TypeDescription() + ", max: ", _font))
            {
                Colspan = 2,
                BorderWidth = 0,
            };
            var maxDataCell = new PdfPCell(new Phrase(String.Format("{0:0.0}", max), _font))
            {
                BorderWidth = 1,
            };
            var maxUnityCell = new PdfPCell(new Phrase(Helpers.UnitFromMeasurement(measurements.Type), _font))
            {
                BorderWidth = 0,
            };
            var minCell = new PdfPCell(new Phrase(measurements.Type.TypeDescription() + ", min: ", _font))
            {
                Colspan = 2,
                BorderWidth = 0,
            };
            var minDataCell = new PdfPCell(new Phrase(String.Format("{0:0.0}", min), _font))
            {
                BorderWidth = 1,
            };
            var minUnityCell = new PdfPCell(new Phrase(Helpers.UnitFromMeasurement(measurements.Type), _font))
            {
                BorderWidth = 0,
            };
            var avgCell = new PdfPCell(new Phrase(measurements.Type.TypeDescription() + ", avg: ", _font))
            {
                Colspan = 2,
                BorderWidth = 0,
            };
            var avgDataCell = new PdfPCell(new Phrase(String.Format("{0:0.0}", avg), _font))
            {
                BorderWidth = 1,
            };
            var avgUnityCell = new PdfPCell(new Phrase(Helpers.UnitFromMeasurement(measurements.Type), _font))
            {
                BorderWidth = 0,
            };

            // Each row fills seven columns: a label spanning two, then value, unit and three empty
            // fillers, so every row ends exactly. Rows are added in the order min, max, avg.
            PdfPTable table = new PdfPTable(7);

            var fontSize = 2;
            table.AddCell(minCell);
            table.AddCell(minDataCell);
            table.AddCell(minUnityCell);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));

            table.AddCell(maxCell);
            table.AddCell(maxDataCell);
            table.AddCell(maxUnityCell);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));

            table.AddCell(avgCell);
            table.AddCell(avgDataCell);
            table.AddCell(avgUnityCell);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(EmptyCell(fontSize));

            return table;
        }

        /// <summary>
        /// A borderless filler cell with no text; the argument is passed to the Phrase constructor.
        /// </summary>
        private PdfPCell EmptyCell(int size)
        {
            var cell = new PdfPCell(new Phrase(size))
            {
                BorderWidth = 0
            };
            return cell;
        }

        /// <summary>
        /// Counts peak values strictly above each threshold, so the counts are cumulative: values
        /// 104, 108 and 117 give 2, 1, 1 and 0 with a max of 117.0. An empty series shows zeros.
        /// </summary>
        private PdfPTable CellPeaks(MeasurementCollection lcPeak)
        {
            var peaksTitle = new PdfPCell(new Phrase("Peak count:", _font))
            {
                Colspan = 2,
                Rowspan = 2,
                VerticalAlignment = Element.ALIGN_MIDDLE,
                BorderWidth = 0
            };
            var cond1Text = new PdfPCell(new Phrase(">105", _font))
            {
                BorderWidth = 0
            };
            var cond2Text = new PdfPCell(new Phrase(">110", _font))
            {
                BorderWidth = 0
            };
            var cond3Text = new PdfPCell(new Phrase(">115", _font))
            {
                BorderWidth = 0
            };
            var cond4Text = new PdfPCell(new Phrase(">120", _font))
            {
                BorderWidth = 0
            };
            var maxText = new PdfPCell(new Phrase("Max", _font))
            {
                HorizontalAlignment = Element.ALIGN_RIGHT,
                BorderWidth = 0
            };

            var cond1 = 0;
            var cond2 = 0;
            var cond3 = 0;
            var cond4 = 0;
            var maxValue = 0d;

            if(lcPeak.Yvalues.Length > 0)
            {
                cond1 = lcPeak.Yvalues.Count(x => x > 105);
                cond2 = lcPeak.Yvalues.Count(x => x > 110);
                cond3 = lcPeak.Yvalues.Count(x => x > 115);
                cond4 = lcPeak.Yvalues.Count(x => x > 120);
                maxValue = lcPeak.Yvalues.Max();
            }

            // These count cells keep the default border, so the numbers appear boxed, unlike the
            // borderless labels above them.
            var cond1Peaks = new PdfPCell(new Phrase(cond1.ToString(), _font));
            var cond2Peaks = new PdfPCell(new Phrase(cond2.ToString(), _font));
            var cond3Peaks = new PdfPCell(new Phrase(cond3.ToString(), _font));
            var cond4Peaks = new PdfPCell(new Phrase(cond4.ToString(), _font));

            var maxCell = new PdfPCell(new Phrase(string.Format("{0:0.0}", maxValue), _font))
            {
                Colspan = 2,
                HorizontalAlignment = Element.ALIGN_RIGHT,
            };

            var fontSize = 2;
            // Eleven columns, where the 0.1-wide ones are narrow gaps between threshold columns.
            // The title spans two columns and both rows, so row two starts at column three; its
            // max cell spans the last two columns, which puts the value under the Max label.
            PdfPTable table = new PdfPTable(new float[] {1,1,1,0.1f,1,0.1f,1,0.1f,1,1,1});
            table.AddCell(peaksTitle);
            table.AddCell(cond1Text);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond2Text);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond3Text);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond4Text);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(maxText);

            table.AddCell(cond1Peaks);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond2Peaks);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond3Peaks);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(cond4Peaks);
            table.AddCell(EmptyCell(fontSize));
            table.AddCell(maxCell);

            return table;
        }
    }
}

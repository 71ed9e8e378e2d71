/*
 * A statistics panel the live single-meter view makes beside its chart but never shows; the
 * "Chart statistics" menu shows Peaks instead. Nothing calls into it.
 */
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ChartStatistics : UserControl
    {
    }
}

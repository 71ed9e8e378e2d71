/*
 * Mono draws no line of a label's text that does not fit the label whole, where Windows draws it
 * clipped. The designed editors of the connectivity and time tabs put their 12-point labels in
 * 30-pixel table rows with 14 pixels of margin, which leaves the labels too low on Mono and
 * blank. Fit takes from the margins of such labels what their text needs in the row.
 */
using System;
using System.Windows.Forms;

namespace ElreTec.View
{
    internal static class LabelFit
    {
        public static void Fit(Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is Label label && root is TableLayoutPanel table)
                {
                    int row = table.GetRow(label);
                    if (row >= 0 && row < table.RowStyles.Count && table.RowStyles[row].SizeType == SizeType.Absolute)
                    {
                        int spare = (int)table.RowStyles[row].Height - label.PreferredHeight;
                        if (spare < label.Margin.Vertical)
                            label.Margin = new Padding(label.Margin.Left, Math.Max(0, spare / 2), label.Margin.Right, Math.Max(0, spare - spare / 2));
                    }
                }
                Fit(child);
            }
        }
    }
}

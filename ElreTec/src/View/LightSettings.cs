/*
 * The Light-Day and Light-Night tabs of the light models. Each is the noise-level view with one
 * half shown: LightSettingsSimple the day thresholds (rows 4 and 5 of its table), NightSettings
 * the night window and night thresholds (rows 7 and 8). Reading, Configure, the known-device
 * store and the raw-config getters are the noise-level view's, so Configure writes the hidden half
 * back as it was last read from the meter.
 */
using System.Windows.Forms;

namespace ElreTec.View
{
    public class LightSettingsSimple : DefineNoiseLevels
    {
        public event Sidemenu.MenuClicked OnMenuClicked;

        public LightSettingsSimple()
        {
            ShowHalf(this, "Day Light", 7, 8);
        }

        /// <summary>
        /// Hides the controls of the given rows, folds those rows away and sets the page title.
        /// </summary>
        internal static void ShowHalf(DefineNoiseLevels view, string title, params int[] hiddenRows)
        {
            var table = (TableLayoutPanel)view.Controls[0];
            foreach (int row in hiddenRows)
            {
                table.RowStyles[row].Height = 0;
                foreach (Control c in table.Controls)
                    if (table.GetRow(c) == row)
                        c.Visible = false;
            }
            table.GetControlFromPosition(1, 1).Text = title;
        }
    }

    public class NightSettings : DefineNoiseLevels
    {
        public event Sidemenu.MenuClicked OnMenuClicked;

        public NightSettings()
        {
            LightSettingsSimple.ShowHalf(this, "Night Light", 4, 5);
        }
    }
}

/*
 * The Export tab: saves the settings the page shows as config.bin, the file a meter takes from a
 * USB stick and the preset format QuickPredefined reads. Its button asks the main window for
 * FileSaveConfig; the window lets the user pick the folder (Export), and SaveConfig writes, in
 * this order, the day lights, the log settings, the display byte, the analog output, the night
 * window and the night lights, each from the page's raw-config getters. The page has no log or
 * analog tab, so those two sections are the meter's own as last read (before any read: the
 * office default log and a 0-10 V output of LAeq,1s and LAeq,15min over 0-100 dB).
 */
using ElreTec.Controller;
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using System.IO;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ExportToUsb : UserControl
    {
        private static Common.LogConfig _log = Common.FenlarioDefaultLog;
        private static AnalogConfig _analog = new AnalogConfig { Out1 = Measurement.laeq1s, Out2 = Measurement.leq15min, outputType = OutputType.U0_10V, minimumDB = 0, maximumDB = 100 };
        private readonly ConfigButton _export = new ConfigButton { Title = "Export setup to USB", Size = new System.Drawing.Size(210, 40) };

        public event Sidemenu.MenuClicked OnMenuClicked;

        static ExportToUsb()
        {
            LevelMeter.OnLogConfiguration += log => _log = log;
            AnalogOutput.OnConfigChange += analog => _analog = analog;
        }

        public ExportToUsb()
        {
            SettingsPage.Build(this, "Export", "Save these settings as config.bin on a USB stick; the meter takes them from its USB port.", _export);
            _export.Click += (s, e) => OnMenuClicked?.Invoke(Sidemenu.MenuItems.FileSaveConfig, null);
        }

        /// <summary>
        /// Asks for the folder and saves config.bin there.
        /// </summary>
        public static void Export(DefineSettings settings, IWin32Window owner)
        {
            using (var folder = new FolderBrowserDialog())
            {
                if (folder.ShowDialog(owner) == DialogResult.OK)
                {
                    string path = SaveConfig(folder.SelectedPath, settings);
                    ProgressIndicator.DescribeAction("Successfully saved configuration to: " + path);
                    ProgressIndicator.HandleProgress(100);
                }
            }
        }

        public static string SaveConfig(string folder, DefineSettings settings)
        {
            string path = Path.Combine(folder, "config.bin");
            using (var bw = new BinaryWriter(File.Open(path, FileMode.Create)))
            {
                bw.Write(settings.GetLedConfigRaw());
                bw.Write(Helpers.SerializeMessage(_log));
                bw.Write(settings.GetDisplayConfigRaw());
                bw.Write(Helpers.SerializeMessage(_analog));
                bw.Write(settings.GetNightIntervalRawConfig());
                bw.Write(settings.GetLedConfigRaw2());
            }
            return path;
        }
    }
}

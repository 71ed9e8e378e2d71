/*
 * The location tab of the settings page. No tab button shows it, so it holds only what the page
 * hands it: the wireless socket and the selected devices, and a RefreshSettings with nothing to
 * read.
 */
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Shared;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class DefineLocation : UserControl
    {
        public WirelessSocket WirelessSocket { get; set; }

        public List<KnownDevice> SelectedDevices { get; set; }

        public void RefreshSettings()
        {
        }
    }
}

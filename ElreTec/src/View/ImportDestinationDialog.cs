/*
 * Asks which device imported meter logs belong to: a known or library device, listed as Name_Id
 * the way the importers read a destination, or a name typed in. Device is the text chosen.
 */
using ElreTec.Model;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ImportDestinationDialog : SEdialog
    {
        private readonly ComboBox _device = new ComboBox { Width = 420 };

        public ImportDestinationDialog()
        {
            Title = "Import Data From USB";
            Message = "Import into which device? Choose one, or type a new one in that form.";
            ClientSize = new System.Drawing.Size(460, 230);
            Body.Controls.Add(_device);
            var names = Common.KnownDevices.Select(d => d.Name + "_" + Common.CompactId(d.UniqueId))
                .Concat(Library.LibraryDevices.Select(d => d.Name + "_" + Common.CompactId(d.UniqueId)));
            _device.Items.AddRange(names.Distinct().ToArray());
        }

        public string Device
        {
            get { return _device.Text.Trim(); }
        }
    }
}

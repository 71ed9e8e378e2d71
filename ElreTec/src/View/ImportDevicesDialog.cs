/*
 * Lets the user choose which meters to export to a device list file, or which meters of a device
 * list file to import. All entries start ticked.
 */
using ElreTec.Controller;
using ElreTec.Model;
using ElreTec.Shared;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ImportDevicesDialog : SEdialog
    {
        private readonly CheckedListBox _list = new CheckedListBox { Width = 420, Height = 200, CheckOnClick = true };
        private List<KnownDevice> _devices = new List<KnownDevice>();

        public ImportDevicesDialog()
        {
            Title = "Import device list";
            Message = "Choose the devices to import.";
            ClientSize = new System.Drawing.Size(460, 380);
            Body.Controls.Add(_list);
        }

        public void SetExportDialog()
        {
            Title = "Export device list";
            Message = "Choose the devices to export.";
        }

        public void LoadAllDevices()
        {
            Fill(new List<KnownDevice>(Common.KnownDevices));
        }

        /// <summary>
        /// Reads a list written by Common.SaveDeviceList.
        /// </summary>
        public void LoadDeviceList(string path)
        {
            Fill(Helpers.DeserializeFromFile(path) as List<KnownDevice> ?? new List<KnownDevice>());
        }

        private void Fill(List<KnownDevice> devices)
        {
            _devices = devices;
            _list.Items.Clear();
            foreach (var d in devices)
                _list.Items.Add(d.Name + " (" + d.UniqueId + ")", true);
        }

        public List<KnownDevice> GetSelectedDevices()
        {
            var result = new List<KnownDevice>();
            foreach (int i in _list.CheckedIndices)
                result.Add(_devices[i]);
            return result;
        }
    }
}

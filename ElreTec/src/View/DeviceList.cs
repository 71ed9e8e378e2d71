/*
 * Keeps a vertical list of buttons, one per attached device, and reports which device the user
 * picked. AddDevice and RemoveDevice keep _attachedDevices and the panel's buttons in step. Each
 * button carries its KnownDevice in Tag, so lookups go by UniqueId. Every selection goes through
 * SelectDevice to move the highlight and then raises OnDeviceClicked. A selection can come from a
 * click, from the first device arriving, or from the removal of another device.
 */
using Newtonsoft.Json;
using ElreTec.Model;
using ElreTec.Shared;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ElreTec.View
{
    public partial class DeviceList : UserControl
    {
        public delegate void DeviceClicked(KnownDevice selected);
        public event DeviceClicked OnDeviceClicked;
        /// <summary>
        /// Devices in the order they were added; index 0 is the one selected again after a removal.
        /// </summary>
        readonly List<KnownDevice> _attachedDevices = new List<KnownDevice>();
        public DeviceList()
        {
            InitializeComponent();
        }

        private bool DeviceExist(string name, string id)
        {
            bool exist = false;

            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if (control is MenuButton)
                {
                    MenuButton b = control as MenuButton;
                    if (b.ButtonText == name && (string)b.Tag == id)
                        exist = true;
                }
            }

            return exist;
        }
        

        /// <summary>
        /// Scans the panel for the button whose Tag holds a device with the same UniqueId, and
        /// returns null when none does. Every MenuButton in the panel must carry a KnownDevice in
        /// Tag, or the cast throws.
        /// </summary>
        private MenuButton FindDeviceButton(KnownDevice d)
        {
            MenuButton ret = null;
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if (control is MenuButton)
                {
                    KnownDevice dev = (KnownDevice)control.Tag;
                    if (dev.UniqueId == d.UniqueId)
                        ret = control as MenuButton;
                }
            }
            return ret;
        }


        /// <summary>
        /// A new UniqueId gets a button as wide as the panel minus 8 pixels, beside its 7-pixel
        /// left margin. The first device added is highlighted and reported at once, so the caller
        /// has a selection without a click.
        /// </summary>
        public void AddDevice(KnownDevice d)
        {

            if (!_attachedDevices.Exists(x => x.UniqueId == d.UniqueId))
            {
                _attachedDevices.Add(d);
                MenuButton Mbtn = new MenuButton
                {
                    Width = flowLayoutPanel1.Width - 8,
                    ButtonText = d.Name,
                    Tag = d
                };

                Mbtn.OnClicked += m_OnClicked;
                Mbtn.ForeColor = Color.White;
                Mbtn.Margin = new Padding(7, 0, 0, 0);
                flowLayoutPanel1.Controls.Add(Mbtn);
                // Buttons start unhighlighted; only SelectDevice sets the active image.
                Mbtn.BackgroundImage = null;

                if (_attachedDevices.Count == 1)
                {
                    SelectDevice(Mbtn);
                    if (OnDeviceClicked != null)
                        OnDeviceClicked((KnownDevice)Mbtn.Tag);
                }                
            }
            else
            {
                // A known UniqueId adds no button. Its existing button takes the new name, and the
                // new record is reported through OnDeviceClicked. The button is highlighted only
                // when it belongs to the sole device.
                MenuButton Mbtn;
                Mbtn = FindDeviceButton(d);
                _attachedDevices[_attachedDevices.FindIndex(x => x.UniqueId == d.UniqueId)] = d;
                if (Mbtn != null)
                {
                    Mbtn.ButtonText = d.Name;
                    Mbtn.Tag = d;

                    if (_attachedDevices.Count == 1)
                        SelectDevice(Mbtn);

                    if (OnDeviceClicked != null)
                        OnDeviceClicked(d);
                }
            }
        }

        /// <summary>
        /// Removes every button whose device has this UniqueId, drops the record, then selects the
        /// first remaining device as if its button were clicked. Any exception ends the method
        /// silently, including First finding no record with this id. Buttons removed before the
        /// exception stay removed.
        /// </summary>
        public void RemoveDevice(string id)
        {
            try
            {
                // Buttons are collected first because removing from Controls while enumerating it
                // would break the foreach.
                List<Control> devicesRemove = new List<Control>();
                    
                foreach (Control control in flowLayoutPanel1.Controls)
                {
                    if (((KnownDevice)control.Tag).UniqueId == id)
                    {
                        devicesRemove.Add(control);
                    }
                }
                    
                foreach (Control control in devicesRemove)
                {
                    flowLayoutPanel1.Controls.Remove(control);
                    if (control is MenuButton)
                        ((MenuButton)control).OnClicked -= m_OnClicked;
                    control.Dispose();
                }

                KnownDevice remove = _attachedDevices.First(x => x.UniqueId == id);
                if (remove != null)
                    _attachedDevices.Remove(remove);

                if (_attachedDevices.Count > 0)
                {
                    KnownDevice dev = _attachedDevices[0];
                    MenuButton btn = FindDeviceButton(dev);
                    m_OnClicked(btn, null);
                }
            }
            catch
            {

            }
        }    

        /// <summary>
        /// Shared click handler for every button; RemoveDevice also calls it directly with a null
        /// EventArgs.
        /// </summary>
        private void m_OnClicked(object sender, EventArgs e)
        {
            MenuButton Mbtn = sender as MenuButton;
            SelectDevice(Mbtn);
            if (OnDeviceClicked != null)
                OnDeviceClicked((KnownDevice)Mbtn.Tag);
        }

        /// <summary>
        /// Clears the background of every button and then sets the active image on mbtn, so exactly
        /// one button is highlighted.
        /// </summary>
        private void SelectDevice(MenuButton mbtn)
        {
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if (control is MenuButton)
                {
                    control.BackgroundImage = null;
                }
            }
            mbtn.BackgroundImage = Properties.Resources._20x20_bag_menu_aktiv;
        }
    }
}

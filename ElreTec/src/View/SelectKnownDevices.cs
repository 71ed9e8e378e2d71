/*
 * Lists the wireless entries of Common.KnownDevices as checkboxes and reports every change of tick
 * through OnDeviceSelected. The constructor fills the panel once, and a 2-second timer then calls
 * AddNewDevices again. Each call adds a ticked box for each new wireless device and drops the
 * boxes whose device has left the known list, reporting those as deselected. Common's added and
 * removed events are moved onto the UI thread: an add refreshes the Tag of a box already shown,
 * and a remove unticks the box, reports it and forgets it. SelectDevices, SelectAll and the two
 * buttons set ticks in bulk, and each change passes through chk_CheckedChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreTec.View
{
    using System.Drawing;
    using System.Windows.Forms;

    using ElreTec.DebugTools;
    using ElreTec.Model;
    using ElreTec.Shared;
    using ElreTec.Shared.Structures;

    /// <summary>
    /// A popup for selecting known wireless devices
    /// </summary>
    public partial class SelectKnownDevices : ElreTec.Interfaces.PopupMenu
    {
        /// <summary>
        /// A delegate for letting people know the value has changed
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="device"></param>
        public delegate void DeviceSelected(bool selected, ElreTec.Shared.KnownDevice device);

        /// <summary>
        /// Fired when the user selects a device
        /// </summary>
        public event DeviceSelected OnDeviceSelected;

        /// <summary>
        /// A list of devices currently drawn to the control
        /// </summary>
        List<CheckBox> _devices = new List<CheckBox>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectKnownDevices"/> class.
        /// </summary>
        public SelectKnownDevices()
        {
            InitializeComponent();
            SetupDropdown();
            // During construction no listener can be attached yet, so the first reports of ticked
            // boxes made by CreateDev reach no one.
            AddNewDevices();

            Common.OnKnownDeviceAdded += Common_OnKnownDeviceAdded;
            Common.OnKnownDeviceRemoved += Common_OnKnownDeviceRemoved;
        }

        /// <summary>
        /// A delegate to allow for updates to happen from another thread
        /// </summary>
        /// <param name="devices"></param>
        delegate void dSelectDevices(List<KnownDevice> devices);

        /// <summary>
        /// Selects the devices listed
        /// </summary>
        /// <param name="devices"></param>
        public void SelectDevices(List<KnownDevice> devices)
        {
            // force updates into different thread
            if (this.InvokeRequired)
            {
                // When called from another thread, the call is re-run on the UI thread through a
                // blocking Invoke, because the checkboxes may only be changed there.
                this.Invoke(new dSelectDevices(SelectDevices), new object[] { devices });
                return;
            }
            
            foreach(var chk in _devices)
            {
                // A box ends up ticked only when its device's UniqueId appears in devices, and all
                // other boxes are unticked; an empty list unticks every box.
                if (devices.Exists(x => x.UniqueId == ((KnownDevice)chk.Tag).UniqueId))
                {
                    chk.Checked = true;
                }
                else
                {
                    chk.Checked = false;
                }
            }
        }

        private void Common_OnKnownDeviceRemoved(KnownDevice newDev)
        {
            // force updates into different thread
            if (this.InvokeRequired)
            {
                // The event may arrive on another thread, so the handler re-runs itself on the UI
                // thread before touching any box.
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceRemoved), new object[] { newDev });
                return;
            }

            if (_devices.Exists(x => ((KnownDevice)x.Tag).UniqueId == newDev.UniqueId))
            {
                var dev = _devices.Find(x => ((KnownDevice)x.Tag).UniqueId == newDev.UniqueId);

                // The explicit report below makes sure listeners hear false even when the box was
                // already unticked and no CheckedChanged fired.
                dev.Checked = false;

                if (OnDeviceSelected != null)
                {
                    OnDeviceSelected(dev.Checked, (KnownDevice)dev.Tag);
                }

                // The box is removed from _devices only; it stays drawn until AddNewDevices
                // redraws the panel.
                _devices.Remove(dev);
            }
        }
        
        /// <summary>
        /// Selects all the devices on the page
        /// </summary>
        public void SelectAll()
        {
            // Turn all off, if they are on it will not go through the OnChecked
            foreach (var dev in _devices) dev.Checked = false;

            // turn all on and they will go through the OnChecked and get reported
            foreach (var dev in _devices) dev.Checked = true;
        }

        private void Common_OnKnownDeviceAdded(KnownDevice newDev)
        {
            // force updates into different thread
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceAdded), new object[] { newDev });
                return;
            }

            if(_devices.Exists(x => ((KnownDevice)x.Tag).UniqueId == newDev.UniqueId))
            {
                var dev = _devices.Find(x => ((KnownDevice)x.Tag).UniqueId == newDev.UniqueId);

                // An existing box keeps its tick and text and only swaps in the newer record; a
                // device not yet shown waits for the timer's AddNewDevices to build its box.
                dev.Tag = newDev;               
            }
        }
        
        /// <summary>
        /// Adds new devices to the control
        /// </summary>
        private void AddNewDevices()
        {
            try
            {
                foreach(var newDev in Common.KnownDevices)
                {
                    // Devices whose WirelessDeviceType is None never get a box, and a device that
                    // already has a box is skipped by matching UniqueId.
                    if(!_devices.Exists(x => ((KnownDevice)x.Tag).UniqueId == newDev.UniqueId) && newDev.WirelessDeviceType != WirelessType.None)
                    {
                        _devices.Add(CreateDev(newDev));
                    }
                }

                // Boxes whose device is no longer known are reported as deselected, whatever their
                // tick state, before RemoveAll below drops them.
                foreach(var dev in _devices)
                {
                    if(!Common.KnownDevices.Exists(y => y.UniqueId == ((KnownDevice)dev.Tag).UniqueId))
                    {
                        if(OnDeviceSelected != null)
                        {
                            OnDeviceSelected(false, (KnownDevice)dev.Tag);
                        }
                    }
                }
                _devices.RemoveAll(x => !Common.KnownDevices.Exists(y => y.UniqueId == ((KnownDevice)x.Tag).UniqueId));

                // The panel is rebuilt only when this control is unfocused and the drawn boxes
                // differ from _devices; boxes no longer listed are disposed with their fonts.
                if (!Focused && !flowLayoutPanel1.Controls.Cast<Control>().SequenceEqual(_devices))
                {
                    var dropped = flowLayoutPanel1.Controls.OfType<CheckBox>().Except(_devices).ToList();
                    flowLayoutPanel1.Controls.Clear();
                    flowLayoutPanel1.Controls.AddRange(_devices.ToArray());
                    foreach (var old in dropped)
                    {
                        var oldFont = old.Font;
                        old.Dispose();
                        oldFont.Dispose();
                    }
                }
                

            }
            catch(Exception ex)
            {
                // Any failure during the refresh is logged, and the next timer tick tries again.
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Creates a device to draw
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        private CheckBox CreateDev(KnownDevice dev)
        {
            CheckBox chk = new CheckBox();

            try
            {

                // The label carries the id, so a device named Meter with UniqueId 12 shows as
                // "Meter (id:12)".
                string name = dev.Name + " (id:" + dev.UniqueId + ")";

                chk.Text = name;
                chk.Tag = dev;
                chk.AutoSize = false;
                chk.Margin = new Padding(0, 5, 0, 5);
                // With integer division, half the 401-pixel panel less 10 gives boxes 190 pixels
                // wide, two to each row.
                chk.Width = (flowLayoutPanel1.Width / 2) - 10;
                chk.Font = new Font("Verdana", 8);
                
                // New devices start ticked; the handler is attached afterwards, so the tick is
                // reported once by the explicit call below.
                chk.Checked = true;

                chk.CheckedChanged += chk_CheckedChanged;

                if (OnDeviceSelected != null)
                {
                    OnDeviceSelected(chk.Checked, (KnownDevice)chk.Tag);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("exception adding device: " + ex.Message);
            }

            return chk;
        }

        /// <summary>
        /// Fired when the user checks a box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if(OnDeviceSelected != null)
            {
                // Every change is reported, whether it comes from a click or from code such as
                // SelectAll, SelectDevices or the select-all and select-none buttons.
                OnDeviceSelected(chk.Checked, (KnownDevice)chk.Tag);
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkSelectNone_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ChangeAllCheckboxes(bool check)
        {
            // Only boxes held by the panel change, so a box dropped from _devices but still drawn
            // changes too, while a box not yet drawn does not.
            foreach (var c in flowLayoutPanel1.Controls)
            {
                if (c is CheckBox) ((CheckBox)c).Checked = check;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 2000 ms, as set on timer1, and picks up devices added to or removed from
            // Common.KnownDevices.
            AddNewDevices();
        }
        
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            ChangeAllCheckboxes(true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            ChangeAllCheckboxes(false);
        }
    }
}

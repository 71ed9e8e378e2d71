/*
 * Shows the library's stored device records as a grid of checkboxes, sorted by name, and reports
 * which ones the user picks. The constructor builds the boxes once from Library.LibraryDevices and
 * subscribes to Library.OnLibraryDevicesChanged, whose handler reloads the library and redraws
 * every box. When it redraws, it restores ticks from _selectedDevices by matching UniqueId. Each
 * tick or untick raises OnDeviceSelected and adds the record to _selectedDevices or removes it,
 * and the load button hands that list to OnDevicesSelected. _currentAvailable holds the last list
 * seen, so an unforced update skips the redraw when the record count has not changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreTec.View
{
    using System.IO;
    using System.Windows.Forms;

    using ElreTec.DebugTools;
    using ElreTec.Model;
    using ElreTec.Shared.Devices;

    /// <summary>
    /// A popup for selecting library devices
    /// </summary>
    public partial class SelectDevices : ElreTec.Interfaces.PopupMenu
    {
        /// <summary>
        /// A delegate for letting people know the value has changed
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="dev"></param>
        public delegate void DeviceSelected(bool selected, KnownLibraryDevice dev);

        /// <summary>
        /// A delegate to allow for updates to happen from another thread
        /// </summary>
        /// <param name="force"></param>
        delegate void OnUpdate(bool force);

        /// <summary>
        /// Fired when the user selects a device
        /// </summary>
        public event DeviceSelected OnDeviceSelected;

        /// <summary>
        /// A delegate for letting people know the value has changed
        /// </summary>
        /// <param name="devices"></param>
        public delegate void DevicesSelected(List<KnownLibraryDevice> devices);

        /// <summary>
        /// Fired when the user has made their selection
        /// </summary>
        public event DevicesSelected OnDevicesSelected;

        /// <summary>
        /// A list of devices currently drawn to the control
        /// </summary>
        List<CheckBox> _devices = new List<CheckBox>();

        /// <summary>
        /// The devices currently shown as selected
        /// </summary>
        List<KnownLibraryDevice> _selectedDevices = new List<KnownLibraryDevice>();

        /// <summary>
        /// The current known devices
        /// </summary>
        List<KnownLibraryDevice> _currentAvailable = new List<KnownLibraryDevice>();
        

        /// <summary>
        /// Subfolders under Common.DataDir; IsDevicesDeleted counts the child directories of each
        /// one as stored device records.
        /// </summary>
        string[] _subdirs = new string[]
        {
            "USB",
            "Internal",
            "PC",
            "Wireless"
        };

        /// <summary>
        /// UpdateDeviceList holds this lock for the whole reload and rebuild, so two updates cannot
        /// interleave their changes to _devices and the panel.
        /// </summary>
        object _deviceLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectDevices"/> class.
        /// </summary>
        public SelectDevices()
        {
            InitializeComponent();
            SetupDropdown();
            
            
            // Every later library change goes through Library_OnLibraryDevicesChanged and causes a
            // full, forced rebuild.
            Library.OnLibraryDevicesChanged += Library_OnLibraryDevicesChanged;

            // The first fill creates every box unticked, because _selectedDevices is still empty.
            AddNewDevices();
        }

        private void Library_OnLibraryDevicesChanged()
        {
            // The update is always forced, so the boxes are rebuilt even when the record count
            // stays the same.
            UpdateDeviceList(true);
        }

        private void AddNewDevices()
        {
            try
            {
                // If fewer record folders exist on disk than boxes are held, the held boxes are
                // dropped before boxes are built from the current library list.
                if (IsDevicesDeleted()) _devices.Clear();

                var list = Library.LibraryDevices;
                
                // Boxes are appended, one for each record in the list, and are not matched against
                // the boxes already held.
                foreach(var dev in list) _devices.Add(CreateDev(dev, false));

                // The panel is redrawn only when this control does not have focus and the panel's
                // box count differs from _devices.
                if (!Focused && flowLayoutPanel1.Controls.Count != _devices.Count)
                {
                    _devices = _devices.OrderBy(x => x.Text).ToList();
                    flowLayoutPanel1.Controls.Clear();
                    flowLayoutPanel1.Controls.AddRange(_devices.ToArray());
                }

                _currentAvailable = list;
            }
            catch (Exception ex)
            {
                DebugLog.Log("exception loading devices: " + ex.Message);
            }
        }

        /// <summary>
        /// Forces the device list to update
        /// </summary>
        public void UpdateDeviceList(bool force)
        {
            // force updates into different thread
            if (this.InvokeRequired)
            {
                // When called from a thread other than the one that created the control, the call
                // is re-run on the UI thread through a blocking Invoke, because the panel's
                // controls may only be touched there.
                this.Invoke(new OnUpdate(UpdateDeviceList), new object[] { force });
                return;
            }
            
            lock (_deviceLock)
            {
                // The library is reloaded first, so the count comparison below sees the current
                // records.
                Library.LoadLibraryDevices();
                var list = Library.LibraryDevices;
                
                // An unforced call redraws only when the record count changed: 5 boxes shown and 6
                // records loaded gives a redraw, while 5 and 5 does not.
                if (force || list.Count() != _currentAvailable.Count())
                {
                    foreach (var old in _devices) old.Dispose();
                    _devices.Clear();
                    foreach (var dev in list)
                    {
                        // Matching by UniqueId keeps a box ticked even when the reloaded record is
                        // a different object from the one held in _selectedDevices.
                        _devices.Add(CreateDev(dev, _selectedDevices.Exists(x => x.UniqueId == dev.UniqueId)));
                    }

                    _devices = _devices.OrderBy(x => x.Text).ToList();
                    flowLayoutPanel1.Controls.Clear();
                    flowLayoutPanel1.Controls.AddRange(_devices.ToArray());
                }

                // The list is stored even when nothing was redrawn, so the next unforced call
                // compares against this load.
                _currentAvailable = list;
            }
        }

        /// <summary>
        /// The ticked devices; setting it ticks these (matched by UniqueId) and no others.
        /// </summary>
        public List<KnownLibraryDevice> SelectedDevices
        {
            get { return _selectedDevices; }
            set { _selectedDevices = value; UpdateDeviceList(true); }
        }

        private bool IsDevicesDeleted()
        {
            List<string> devicesInDir = new List<string>();

            foreach (var subdir in _subdirs)
            {
                var dir = Common.DataDir + subdir;

                if (Directory.Exists(dir))
                {
                    var dirs = Directory.GetDirectories(dir);
                    devicesInDir.AddRange(dirs.ToList());
                }
            }

            // If 3 folders are found while 4 boxes are held, the result is true and is treated as
            // a removal.
            return devicesInDir.Count < _devices.Count;
        }

        /// <summary>
        /// Creates a device to draw
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        private CheckBox CreateDev(KnownLibraryDevice dev, bool selected)
        {
            CheckBox chk = new CheckBox();
            
            try
            {

                string name = dev.Name;

                // Checked is set before the CheckedChanged handler is attached, so building a
                // ticked box raises no OnDeviceSelected and does not add the record to
                // _selectedDevices again.
                chk.Checked = selected;
                chk.Text = name;
                chk.Tag = dev;
                chk.AutoSize = false;
                chk.Margin = new Padding(0, 5, 0, 5);
                // The width is half the panel less 10 pixels, so two boxes fit on each row: the
                // 586-pixel panel gives boxes 283 pixels wide.
                chk.Width = (flowLayoutPanel1.Width / 2) - 10;

                chk.CheckedChanged += chk_CheckedChanged;
                

            }
            catch (Exception ex)
            {
                // The failure is logged, and the partly set-up box is still returned and added by
                // the caller.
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
            CheckBox thischeck = sender as CheckBox;

            // Only a box that is currently in the panel is acted on; a sender that is not in the
            // panel changes nothing.
            foreach (var c in flowLayoutPanel1.Controls)
            {
                if (c is CheckBox)
                {

                    CheckBox chk = c as CheckBox;
                    if (chk == thischeck)
                    {
                        if(OnDeviceSelected != null)
                        {
                            OnDeviceSelected(thischeck.Checked, (KnownLibraryDevice)thischeck.Tag);
                        }

                        if (thischeck.Checked)
                        {
                            _selectedDevices.Add((KnownLibraryDevice)thischeck.Tag);
                        }
                        else
                        {
                            // Matched by UniqueId: after a reload the box holds a new record object.
                            _selectedDevices.RemoveAll(x => x.UniqueId == ((KnownLibraryDevice)thischeck.Tag).UniqueId);
                        }

                        
                    }
                }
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
            foreach (var c in flowLayoutPanel1.Controls)
            {
                if (c is CheckBox) ((CheckBox)c).Checked = check;
            }
        }

        private void SelectDevices_Load(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if(OnDevicesSelected != null)
            {
                // The list itself is passed, not a copy, so later ticks change what the receiver
                // holds.
                OnDevicesSelected(_selectedDevices);
            }
        }
    }
}

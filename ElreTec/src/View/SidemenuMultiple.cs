/*
 * Builds a side menu of three collapsible drop-downs (measurements, setup, devices) plus two
 * buttons, and turns their clicks into OnMenuClicked or OnDeviceSelected events for the host. The
 * device drop-down is rebuilt from Common.KnownDevices whenever the known-device or library events
 * fire. Handlers for those shared static events may run off the UI thread, so each one re-invokes
 * itself through Invoke before touching controls. Expanding or collapsing one drop-down can close
 * the other two, and a click in one clears the selection in the others.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.Shared;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    public partial class SidemenuMultiple : UserControl
    {
        /// <summary>
        /// Raised with the chosen menu item and an optional payload; device clicks raise it with
        /// Sidemenu.MenuItems.Dummy and null.
        /// </summary>
        public event Sidemenu.MenuClicked OnMenuClicked;
        /// <summary>
        /// Raised with the KnownDevice chosen in the device list or requested through
        /// Gui.OnRequestDeviceMenu.
        /// </summary>
        public event DeviceSelected OnDeviceSelected;
        /// <summary>
        /// Help callout that is only ever hidden here, when the layout background is clicked.
        /// </summary>
        private Callout _help = new Callout();
        /// <summary>
        /// Broker client used by the disconnect button; it is only assigned through CloudProvider.
        /// </summary>
        private Controller.Mqtt.Se3Mqtt _mqtt;
        public SidemenuMultiple()
        {
            InitializeComponent();
            this.mddMeasurement.ForeColor = Color.White;
            this.mddSetup.ForeColor = Color.White;
            this.mddDevices.ForeColor = Color.White;

            // Upper drop down menu
            this.mddMeasurement.AddMenuItem("Live measurement", Sidemenu.MenuItems.FileLive);
            this.mddMeasurement.AddMenuItem("Import Data From USB", Sidemenu.MenuItems.FileImport);
            this.mddMeasurement.AddMenuItem("Library", Sidemenu.MenuItems.FileOpenLib);
            this.mddMeasurement.AddMenuItem("Show measurements in folder", Sidemenu.MenuItems.ShowInFolder);
            this.mddMeasurement.AddMenuItem("Choose Destination folder", Sidemenu.MenuItems.SelectDestinationFolder);
            this.mddMeasurement.OnMenuClick += OnMeasurementItemClick;
            this.mddMeasurement.OnMenuDropDownChange += mddMeasurement_OnMenuDropDownChange;

            // Lower drop down menu.
            this.mddSetup.AddMenuItem("Device info", Sidemenu.MenuItems.DeviceInfo);
            // Device info starts disabled and nothing in this control enables it again.
            mddSetup.MenuItemEnabled(Sidemenu.MenuItems.DeviceInfo, false);
            this.mddSetup.AddMenuItem("My devices", Sidemenu.MenuItems.MyDevices);
            this.mddSetup.AddMenuItem("Floor Plan", Sidemenu.MenuItems.FloorPlan);
            this.mddSetup.AddMenuItem("Wireless", Sidemenu.MenuItems.WirelessConfig);
            this.mddSetup.AddMenuItem("Reporting", Sidemenu.MenuItems.Reporting);
            this.mddSetup.AddMenuItem("About AlnoTor 3",Sidemenu.MenuItems.FileAbout);            
            this.mddSetup.AddMenuItem("AlnoTor3 manual", Sidemenu.MenuItems.UserManual3);
            this.mddSetup.AddMenuItem("AlnoTor4 manual", Sidemenu.MenuItems.UserManual4);
            this.mddSetup.AddMenuItem("Local broker", Sidemenu.MenuItems.SiteId);
            this.mddSetup.OnMenuClick += OnAdvancedItemClick;
            this.mddSetup.OnMenuDropDownChange += mddSetup_OnMenuDropDownChange;

            // The device drop-down gets no fixed items; PopulateDeviceList fills it with
            // KnownDevice objects as item data.
            this.mddDevices.OnMenuClick += mddDevices_OnMenuClick;
            this.mddDevices.OnMenuDropDownChange += mddDevices_OnMenuDropDownChange;

            // Handle wireless device connect/disconnect
            Model.WirelessDevices.ReceiverConnectionChange += this.WirelessDevices_ReceiverConnectionChange;

            // These are static events, so the handlers may be called from worker threads.
            Common.OnKnownDeviceAdded += Common_OnKnownDeviceAdded;
            Common.OnKnownDeviceRemoved += Common_OnKnownDeviceRemoved;
            Common.OnKnownDeviceUpdated += Common_OnKnownDeviceUpdated;
            Library.OnLibraryDevicesChanged += Library_OnLibraryDevicesChanged;
            Gui.OnRequestDeviceMenu += Gui_OnRequestDeviceMenu;

            // Fills the device list at once so it is correct before any device event arrives.
            PopulateDeviceList();
        }

        private void Library_OnLibraryDevicesChanged()
        {
            // Re-enters this method on the UI thread through a blocking Invoke, so only the else
            // branch touches controls.
            if(InvokeRequired)
            {
                this.Invoke(new Library.LibraryDevicesChanged(Library_OnLibraryDevicesChanged));
            }else
            {
                PopulateDeviceList();
                // Local broker stays clickable only while the noise web service reports no login.
                mddSetup.MenuItemEnabled(Sidemenu.MenuItems.SiteId, !Common.NoiseWebService.IsLoggedIn());
            }
        }

        /// <summary>
        /// Set this before the disconnect button is used, since btnCloud_Click calls Disconnect on
        /// it.
        /// </summary>
        public Controller.Mqtt.Se3Mqtt CloudProvider
        {
            get { return _mqtt; }
            set { _mqtt = value; }
        }

        private void Gui_OnRequestDeviceMenu(KnownDevice device)
        {
            if(InvokeRequired)
            {
                this.Invoke(new Gui.dRequestDeviceMenu(Gui_OnRequestDeviceMenu), device);
            }else
            {
                // Clears the list highlight and, unlike a click in the list, raises no Dummy menu
                // event first.
                mddDevices.ClearSelection();
                if (OnDeviceSelected != null)
                {
                    OnDeviceSelected(device);
                }
            }
        }

        private void mddSetup_OnMenuDropDownChange(object item, object itemData)
        {
            // The drop-down passes its state as a boxed bool; when it is false the other two
            // drop-downs are closed.
            bool isExpand = (bool)itemData;
            if(!isExpand)
            {
                mddMeasurement.CloseMenu();
                mddDevices.CloseMenu();
            }
        }

        /// <summary>
        /// Closes setup and devices, then opens measurements and selects index 0, which is Live
        /// measurement because it was added first.
        /// </summary>
        public void SelectDefault()
        {
            this.mddDevices.CloseMenu();
            this.mddSetup.CloseMenu();

            mddMeasurement.OpenMenu();
            mddMeasurement.SelectMenuItem(0);
        }

        /// <summary>
        /// Added, removed and updated devices all rebuild the whole list instead of editing single
        /// entries.
        /// </summary>
        private void Common_OnKnownDeviceUpdated(KnownDevice newDev)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceUpdated), newDev);
            }else
            {
                PopulateDeviceList();
            }
        }

        private void Common_OnKnownDeviceRemoved(KnownDevice newDev)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceRemoved), newDev);
            }
            else
            {
                PopulateDeviceList();
            }
        }

        private void Common_OnKnownDeviceAdded(KnownDevice newDev)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceAdded), newDev);
            }
            else
            {
                PopulateDeviceList();
            }
        }

        private void mddDevices_OnMenuDropDownChange(object item, object itemData)
        {
            bool isExpand = (bool)itemData;
            if (!isExpand)
            {
                mddMeasurement.CloseMenu();
                mddSetup.CloseMenu();
            }
        }

        private void mddDevices_OnMenuClick(object item, object itemData)
        {
            mddDevices.ClearSelection();
            // The host hears about the menu change before the device, so it can leave its current
            // page before showing the device.
            OnMenuClicked?.Invoke(Sidemenu.MenuItems.Dummy, null);
            OnDeviceSelected?.Invoke((KnownDevice)item);
        }

        private void PopulateDeviceList()
        {
            // Takes a copy of the collection before clearing the menu, so the loop works on a
            // fixed list.
            List<KnownDevice> devices = Model.Common.KnownDevices.ToList();
            mddDevices.RemoveAllMenuItems();

            foreach (KnownDevice device in devices)
            {
                // Skips wireless receivers and devices with WirelessType.None. For example, a
                // USB-only meter with type None is left out, while a non-receiver device on 868
                // MHz is listed.
                if(device.Variant != Shared.Structures.MountingVariant.WirelessReceiver && device.WirelessDeviceType!= Shared.Structures.WirelessType.None)
                    mddDevices.AddMenuItem(device.Name, device);
            }
        }

        private void mddMeasurement_OnMenuDropDownChange(object item, object itemData)
        {
            bool isExpand = (bool)itemData;
            if (!isExpand)
            {
                mddSetup.CloseMenu();
                mddDevices.CloseMenu();
            }
        }

        /// <summary>
        /// The list holds the wireless types the receiver offers.
        /// </summary>
        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<Shared.Structures.WirelessType> type)
        {
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), isConnected, type);
                }
                else
                {
                    // Only a connect changes the button: Device Settings is enabled when 868 MHz
                    // is among the types. On disconnect its state stays as it was.
                    if (isConnected == true)
                    {
                        btnDefineSettings.Enabled = type.Contains(Shared.Structures.WirelessType.f868MHz);
                    }
                }
            }catch (Exception ex)
            {
                // Any error, including one from Invoke, is logged by message only and not passed
                // on.
                DebugLog.Log(ex.Message);
            }
        }

        private void OnAdvancedItemClick(object item, object data)
        {
            mddMeasurement.ClearSelection();
            mddMeasurement.CloseMenu();
            mddDevices.ClearSelection();
            mddDevices.CloseMenu();

            // The manual items do not use their menu payload; a fixed manual address replaces it
            // before the event is raised.
            if ((Sidemenu.MenuItems)item == Sidemenu.MenuItems.UserManual3)
            {
                data = "https://www.vendor.example/manual/Meter3_manual.pdf";
            }
            if ((Sidemenu.MenuItems)item == Sidemenu.MenuItems.UserManual4)
            {
                data = "https://www.vendor.example/manual/Meter4_manual.pdf";
            }

            // The cast assumes each setup item's data is a Sidemenu.MenuItems value, as added in
            // the constructor.
            if(OnMenuClicked != null)
            {
                OnMenuClicked((Sidemenu.MenuItems)item, data);
            }
        }

        private void OnMeasurementItemClick(object item, object data)
        {
            // Measurement clicks clear the other selections but, unlike setup clicks, close no
            // drop-downs.
            mddSetup.ClearSelection();
            mddDevices.ClearSelection();
            if(this.OnMenuClicked != null)
            {
                OnMenuClicked((Sidemenu.MenuItems)item, data);
            }
        }

        private void btnDefineSettings_Click(object sender, EventArgs e)
        {
            mddSetup.ClearSelection();
            mddMeasurement.ClearSelection();
            mddDevices.ClearSelection();

            if (OnMenuClicked != null)
            {
                // Sends the devices that are not receivers, have a WirelessId above zero and are
                // not on USB. A device with WirelessId 0 or one plugged in over USB is left out.
                List<KnownDevice> selected = Common.KnownDevices.Where(x => x.Variant != Shared.Structures.MountingVariant.WirelessReceiver && x.WirelessId > 0 && (x.ConnectedOnUsb == false)).ToList();
                OnMenuClicked(Sidemenu.MenuItems.DefineSettings, selected);
            }
        }

        private void btnQuickSetup_Click(object sender, EventArgs e)
        {
            mddSetup.ClearSelection();
            mddMeasurement.ClearSelection();
            mddDevices.ClearSelection();
            if (OnMenuClicked != null)
            {
                // Uses the same filter as Device Settings and differs only in the menu item sent.
                List<KnownDevice> selected = Common.KnownDevices.Where(x => x.Variant != Shared.Structures.MountingVariant.WirelessReceiver && x.WirelessId > 0 && (x.ConnectedOnUsb == false)).ToList();
                OnMenuClicked(Sidemenu.MenuItems.QuickPredefined, selected);
            }
        }



        private void noFlickerTableLayout1_MouseClick(object sender, MouseEventArgs e)
        {            
            // Any mouse click on the layout background hides the help callout.
            _help.Hide();
        }

        public delegate void DeviceSelected(KnownDevice device);

        /// <summary>
        /// Passes the item's numeric value to all three drop-downs as an index.
        /// </summary>
        public void JumpTo(Sidemenu.MenuItems item)
        {
            mddSetup.SelectMenuItem((int)item);
            mddDevices.SelectMenuItem((int)item);
            mddMeasurement.SelectMenuItem((int)item);
        }

        private void btnCloud_Click(object sender, EventArgs e)
        {
            SEdialog dialog = new SEdialog();
            dialog.Title = "Disconnect from the local broker?";
            dialog.Message = "Would you like to disconnect from the local broker?";
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                // Disconnects only when the dialog returns OK; any other result leaves the
                // connection open.
                _mqtt.Disconnect();
            }
        }
    }
}

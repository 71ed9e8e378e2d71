/*
 * Runs the device-settings page, which shows a row of tab buttons. Each button's Tag holds one
 * reusable child view, and the chosen view is swapped into the last row of the outer table. The
 * device selection comes from three places: the SelectedDevices setter, the multi-select drop-down
 * and the app-wide user-selected-device event. Each of them passes the devices to the child views
 * and calls PreferredSkin. PreferredSkin sets which tabs are visible from the mounting variant, or
 * from a mixed selection, and clicks a default tab when the active view no longer fits. The
 * raw-config getters choose the child that builds the bytes from the variant last reported for a
 * single connected device.
 */
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    /// <summary>
    /// Control for DefineSettings
    /// </summary>
    public partial class DefineSettings : UserControl
    {
        /// <summary>
        /// Each child view is created once with this control and then reused. Switching tabs moves
        /// the same instance in and out of row 5 of noFlickerTableLayout1, so a view keeps its
        /// state while it is not shown.
        /// </summary>
        private readonly DefineConnectivity _connectivity = new DefineConnectivity();
        private readonly LightSettingsSimple _light = new LightSettingsSimple();
        private readonly NightSettings _night = new NightSettings();
        private readonly DisplayConfig _display = new DisplayConfig();
        private readonly DefineAlarms _alarms = new DefineAlarms();
        private readonly ExportToUsb _exportToUsb = new ExportToUsb();
        private readonly DefineNoiseLevels _noise = new DefineNoiseLevels();
        private readonly DefineDosimeter _dosimeter = new DefineDosimeter();
        private readonly LightSettingsFenlario _lightFenlario = new LightSettingsFenlario();
        private readonly DefineModbus _modbus = new DefineModbus();
        private readonly DefineLocation _location = new DefineLocation();
        private readonly DefineTime _time = new DefineTime();
        /// <summary>
        /// Popup content of the mddSelectDevices drop-down; its OnDeviceSelected event feeds
        /// SelectDevices_OnDeviceSelected.
        /// </summary>
        private readonly SelectKnownDevices _selectDevices = new SelectKnownDevices();

        /// <summary>
        /// View currently placed in row 5. PreferredSkin compares against it to decide whether a
        /// tab must be clicked, and UpdateButtons reassigns it whenever a button with a UserControl
        /// Tag is activated.
        /// </summary>
        private UserControl _activeCtrl;
        private FriendlyWarningPopup _friendlyWarningPopup;
        private string _name = "";
        /// <summary>
        /// Variant last reported by LevelMeter.OnMountingVariant, reset to Unknown on disconnect.
        /// It chooses which child builds the raw LED and night configs, and RefreshSettings applies
        /// it again. Before any event it holds the enum's default value.
        /// </summary>
        private MountingVariant _singleDeviceVariant;
        /// <summary>
        /// Devices being edited through the drop-down. SelectDevices_OnDeviceSelected changes this
        /// list in place and then hands it to the child views.
        /// </summary>
        private List<ElreTec.Shared.KnownDevice> _selectedDevices = new List<ElreTec.Shared.KnownDevice>();
        private ElreTec.Controller.UsbSockets.MeterSocket _metersocket;
        private ElreTec.Controller.WirelessProtocol.WirelessSocket _wirelessSocket;
        private ElreTec.Controller.UsbSockets.FileSocket _fileSocket;

        /// <summary>
        /// Name of device.
        /// </summary>
        public string DeviceName { get { return _name; } set { _name = value; lblName.Text = _name; } }

        /// <summary>
        /// Gets and sets the radio socket used for sending radio transmission.
        /// </summary>
        public ElreTec.Controller.WirelessProtocol.WirelessSocket WirelessSocket
        {
            get { return _wirelessSocket; }
            set
            {
                // Only these six children receive the wireless socket; the connectivity, Modbus,
                // time, dosimeter and export views are not given it here.
                _wirelessSocket = value;
                _display.WirelessSocket = _wirelessSocket;
                _light.WirelessSocket = _wirelessSocket;
                _night.WirelessSocket = _wirelessSocket;
                _noise.WirelessSocket = _wirelessSocket;
                _alarms.WirelessSocket = _wirelessSocket;
                _location.WirelessSocket = _wirelessSocket;
            }
        }

        /// <summary>
        /// Gets and sets fileSocket
        /// </summary>
        public ElreTec.Controller.UsbSockets.FileSocket FileSocket
        {
            get { return _fileSocket; }
            // The socket is passed to the connectivity, Modbus and time views before it is stored;
            // no other child receives the file socket.
            set { _connectivity.fileSocket(value); _modbus.fileSocket(value); _time.fileSocket(value); _fileSocket = value; }
        }

        /// <summary>
        /// Currently selected device(s).
        /// </summary>
        public List<KnownDevice> SelectedDevices
        {
            get => _selectedDevices;
            set
            {
                // The six child views and the drop-down popup are updated before the skin is
                // chosen.
                _selectedDevices = value;
                _light.SelectedDevices = _selectedDevices;
                _night.SelectedDevices = _selectedDevices;
                _noise.SelectedDevices = _selectedDevices;
                _display.SelectedDevices = _selectedDevices;
                _alarms.SelectedDevices = _selectedDevices;
                _location.SelectedDevices = _selectedDevices;
                _selectDevices.SelectDevices(_selectedDevices);

                // An empty list updates the children and the popup but leaves the tabs and the
                // drop-down as they were. Example: two AlnoTor300 devices and one AlnoTor320
                // give a count of 2 against 3, so the mixed skin is used. The day and night light
                // tabs are then hidden, and an active light or night view is replaced by the noise
                // view.
                if (_selectedDevices.Count >= 1)
                {
                    // Check what variant is selected (if mixed devices; use default SE300)
                    if (_selectedDevices.Count(x => x.Variant == MountingVariant.AlnoTor300) == _selectedDevices.Count)
                    {
                        PreferredSkin(MountingVariant.AlnoTor300, false);
                    }
                    else
                    {
                        PreferredSkin(MountingVariant.AlnoTor300, true);
                    }

                    // More than one device shows the drop-down and its separator in rows 2 and 3;
                    // exactly one device removes them.
                    if (_selectedDevices.Count > 1)
                    {
                        noFlickerTableLayout1.Controls.Add(mddSelectDevices, 0, 2);
                        noFlickerTableLayout1.Controls.Add(pnlSep2, 0, 3);
                    }
                    else
                    {
                        noFlickerTableLayout1.Controls.Remove(mddSelectDevices);
                        noFlickerTableLayout1.Controls.Remove(pnlSep2);
                    }
                }
            }
        }

        /// <summary>
        /// Menu has been selected.
        /// </summary>
        public event Sidemenu.MenuClicked OnMenuClicked;

        /// <summary>
        /// Constructs new instance of <see cref="DefineSettings"/>.
        /// </summary>
        public DefineSettings()
        {
            InitializeComponent();
            // The view row takes the spare height (Mono gives it to the auto-size rows instead).
            noFlickerTableLayout1.RowStyles[5] = new RowStyle(SizeType.Percent, 100F);

            // InitializeComponent puts the drop-down and separator in rows 2 and 3 and leaves row
            // 5 empty. The light view is therefore placed there first, and the drop-down is
            // removed until several devices or a wireless receiver call for it.
            noFlickerTableLayout1.Controls.Add(_light, 0, 5);

            noFlickerTableLayout1.Controls.Remove(mddSelectDevices);
            noFlickerTableLayout1.Controls.Remove(pnlSep2);
            _activeCtrl = _light;
            // The designer gives these buttons string Tags. Replacing them with the child views is
            // what lets UpdateButtons show a view for each tab.
            btnLight.Tag = _light;
            btnDisplay.Tag = _display;
            btnAlarm.Tag = _alarms;
            btnNight.Tag = _night;
            btnExport.Tag = _exportToUsb;
            btnNoise.Tag = _noise;
            btnDosimeter.Tag = _dosimeter;
            btnWifi.Tag = _connectivity;
            btnModbus.Tag = _modbus;
            btnTime.Tag = _time;

            // Remove padding around controls to fit into window.
            _light.Margin = new Padding(0, 0, 0, 0);
            _display.Margin = new Padding(0, 0, 0, 0);
            _alarms.Margin = new Padding(0, 0, 0, 0);
            _night.Margin = new Padding(0, 0, 0, 0);
            _location.Margin = new Padding(0, 0, 0, 0);

            // Only the night and light views are docked to fill their cell; the other views keep
            // their own size.
            _night.Dock = DockStyle.Fill;
            _light.Dock = DockStyle.Fill;

            // These handlers are attached to events on types rather than instances, and those
            // events may be raised from other threads. Each handler therefore checks
            // InvokeRequired before it touches any control.
            LevelMeter.OnNameOnlyConfiguration += LevelMeter_OnNameOnlyConfiguration;

            // Menu requests from these four children are passed on unchanged to the parent through
            // OnMenuClicked.
            _night.OnMenuClicked += Sub_OnMenuClicked;
            _light.OnMenuClicked += Sub_OnMenuClicked;
            _display.OnMenuClicked += Sub_OnMenuClicked;
            _exportToUsb.OnMenuClicked += Sub_OnMenuClicked;

            mddSelectDevices.MenuPopup = _selectDevices;
            _selectDevices.OnDeviceSelected += SelectDevices_OnDeviceSelected;
            // SelectAll runs after OnDeviceSelected is attached, so any selection events it raises
            // already reach SelectDevices_OnDeviceSelected.
            _selectDevices.SelectAll();

            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            ElreTec.Model.Common.OnUserSelectedDevice += Common_OnUserSelectedDevice;
            WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;
            LevelMeter.OnMountingVariant += LevelMeter_OnMountingVariant;
            ProgressIndicator.OnWriteFinished += ProgressIndicator_OnWriteFinished;
        }

        /// <summary>
        /// Mounting variant is <paramref name="variant"/>.
        /// </summary>
        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            // Invoke blocks the raising thread until the UI thread has run this handler again with
            // the same variant.
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dMountingVariant(LevelMeter_OnMountingVariant), variant);
            }
            else
            {
                // The skin is applied again only when the variant changes, so repeated reports of
                // the same variant don't reset the visible tab. The field is stored afterwards
                // either way.
                if (_singleDeviceVariant != variant)
                {
                    PreferredSkin(variant, false);
                }
                _singleDeviceVariant = variant;
            }
        }

        /// <summary>
        /// The device either connected (<paramref name="isConnected"/> is <see cref="true"/>) or
        /// disconnected (<paramref name="isConnected"/> is <see cref="false"/>).
        /// </summary>
        /// <param name="isConnected"></param>
        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
            }
            else
            {
                if (isConnected)
                {
                    // Hide device drop down, we have user selected a single device.
                    ShowDevicesDropDown(false);
                }

                if (!isConnected)
                {
                    // Resetting to Unknown makes the next real variant report differ from the
                    // stored one, so PreferredSkin runs again on reconnect. If the variant was not
                    // already Unknown, the noise view is selected here.
                    LevelMeter_OnMountingVariant(MountingVariant.Unknown);
                    // After a disconnect the export view is not left in row 5; the light tab is
                    // activated instead.
                    if (_activeCtrl == _exportToUsb)
                    {
                        _activeCtrl = _light;
                        Btn_Click(btnLight, null);
                    }
                }
            }
        }

        #region Drop down menu select devices

        /// <summary>
        /// User has selected devices that we are going to edit settings for.
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="device"></param>
        private void SelectDevices_OnDeviceSelected(bool selected, KnownDevice device)
        {
            if (InvokeRequired)
            {
                Invoke(new SelectKnownDevices.DeviceSelected(SelectDevices_OnDeviceSelected), selected, device);
            }
            else
            {
                // While a level meter is connected, drop-down selections are ignored completely,
                // and the list and the child views stay unchanged.
                if (LevelMeter.IsConnected)
                {
                    // User changes if selecting another device.
                    return;
                }

                // An empty list is replaced by a fresh instance before it is edited.
                if (_selectedDevices.Count() == 0)
                {
                    _selectedDevices = new List<KnownDevice>();
                }

                // Only two cases change the list, matched by UniqueId: a deselected device that is
                // present is removed, and a selected device that is absent is appended. Selecting
                // a device already present, or deselecting one that is absent, leaves the list as
                // it is, so no duplicates are added.
                if (_selectedDevices.Exists(x => x != null && x.UniqueId == device.UniqueId) && !selected)
                {
                    KnownDevice dev = _selectedDevices.First(z => z.UniqueId == device.UniqueId);
                    _selectedDevices.Remove(dev);
                }
                else if (!_selectedDevices.Exists(x => x != null && x.UniqueId == device.UniqueId) & selected)
                {
                    _selectedDevices.Add(device);
                }

                // Null entries never match AlnoTor300, so a list that holds a null is always
                // treated as mixed. Removing the last device leaves the skin unchanged, though the
                // children still receive the empty list.
                if (_selectedDevices.Count >= 1)
                {
                    // Check what variant is selected (if mixed devices; use default SE300)
                    if (_selectedDevices.Count(x => x != null && x.Variant == MountingVariant.AlnoTor300) == _selectedDevices.Count)
                    {
                        PreferredSkin(MountingVariant.AlnoTor300, false);
                    }
                    else
                    {
                        PreferredSkin(MountingVariant.AlnoTor300, true);
                    }
                }

                // The children are given the list again after every change, including changes that
                // left it unchanged.
                _light.SelectedDevices = _selectedDevices;
                _night.SelectedDevices = _selectedDevices;
                _display.SelectedDevices = _selectedDevices;
                _noise.SelectedDevices = _selectedDevices;
                _alarms.SelectedDevices = _selectedDevices;
                _location.SelectedDevices = _selectedDevices;
            }
        }

        /// <summary>
        /// Show selected device drop down menu.
        /// </summary>
        /// <param name="show"></param>
        public void ShowDevicesDropDown(bool show)
        {
            // Rows 2 and 3 of the outer table hold the drop-down and its separator. Their row
            // styles size to content, so removing the controls collapses those rows.
            if (show)
            {
                noFlickerTableLayout1.Controls.Add(mddSelectDevices, 0, 2);
                noFlickerTableLayout1.Controls.Add(pnlSep2, 0, 3);
            }
            else
            {
                noFlickerTableLayout1.Controls.Remove(mddSelectDevices);
                noFlickerTableLayout1.Controls.Remove(pnlSep2);
            }
        }

        /// <summary>
        /// Wireless receiver connection changed.
        /// </summary>
        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {
            // Any exception, including one thrown by Invoke, is logged by its message only and not
            // rethrown.
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), isConnected, type);
                }
                else
                {
                    // If a single device is connected, no need to switch between between devices.
                    if (!LevelMeter.IsConnected)
                    {
                        ShowDevicesDropDown(isConnected);
                    }
                }
            }
            catch (Exception e)
            {
                DebugTools.DebugLog.Log(e.Message);
            }
        }

        /// <summary>
        /// New device selected.
        /// </summary>
        /// <param name="newDev">Deselect device if null</param>
        private void Common_OnUserSelectedDevice(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new ElreTec.Model.Common.KnownDeviceEvent(Common_OnUserSelectedDevice), newDev);
            }
            else
            {
                // A null device changes nothing. Each child gets its own one-element list, while
                // _selectedDevices and _name keep their previous values. DeviceName therefore
                // returns the earlier name even though lblName shows the new one.
                if (newDev != null)
                {
                    lblName.Text = newDev.Name;

                    // Assign KnownDevice to child controls.
                    _light.SelectedDevices = new List<KnownDevice> { newDev };
                    _night.SelectedDevices = new List<KnownDevice> { newDev };
                    _display.SelectedDevices = new List<KnownDevice> { newDev };
                    _noise.SelectedDevices = new List<KnownDevice> { newDev };
                    _alarms.SelectedDevices = new List<KnownDevice> { newDev };
                    _location.SelectedDevices = new List<KnownDevice> { newDev };

                    // The device's own variant is applied as a single-device skin, replacing any
                    // mixed skin set by the drop-down.
                    PreferredSkin(newDev.Variant, false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Send menu item selected to parent.
        /// </summary>
        /// <param name="menu"></param>
        private void Sub_OnMenuClicked(Sidemenu.MenuItems menu, dynamic data)
        {
            // The dynamic data is passed through without inspection; nothing is raised when no
            // parent has subscribed.
            OnMenuClicked?.Invoke(menu, data);
        }

        /// <summary>
        /// Transmit data.
        /// </summary>
        /// <param name="socket"></param>
        public void Metersocket(ElreTec.Controller.UsbSockets.MeterSocket socket)
        {
            // The meter socket reaches these eight children only; the alarm, location, Modbus and
            // export views are not given it.
            _metersocket = socket;
            _light.MeterSocket(_metersocket);
            _night.MeterSocket(_metersocket);
            _display.MeterSocket(_metersocket);
            _noise.MeterSocket(_metersocket);
            _dosimeter.MeterSocket(_metersocket);
            _lightFenlario.MeterSocket(_metersocket);
            _connectivity.meterSocket(_metersocket);
            _time.meterSocket(_metersocket);
        }

        /// <summary>
        /// Friendly warning pop up.
        /// </summary>
        /// <param name="popup"></param>
        public void FriendlyWarningPopup(FriendlyWarningPopup popup)
        {
            _friendlyWarningPopup = popup;
        }

        /// <summary>
        /// Update controls with device name.
        /// </summary>
        /// <param name="description"></param>
        private void LevelMeter_OnNameOnlyConfiguration(string description)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dStringCallback(LevelMeter_OnNameOnlyConfiguration), description);
            }
            else
            {
                // Both the backing field and the label are updated, so DeviceName also returns the
                // name from a name-only configuration.
                _name = description;
                lblName.Text = _name;
                // The Alarm tab edits the meter's known device, made known as its name was read.
                _alarms.SelectedDevices = new List<KnownDevice> { LevelMeter.UsbDevice };
            }
        }

        /// <summary>
        /// Fix navbar depending on selected variant.
        /// </summary>
        /// <param name="variant"></param>
        public void PreferredSkin(MountingVariant variant, bool mixedVariants)
        {
            // In the mixed branch the variant argument is not read. Only the noise, dosimeter,
            // light, night and alarm tabs change; the others keep their current visibility and the
            // noise tab keeps its current Tag.
            if (mixedVariants)
            {
                btnNoise.Visible = true;
                btnDosimeter.Visible = false;
                btnLight.Visible = false;
                btnNight.Visible = false;
                btnAlarm.Visible = true;

                // Light and night tabs are hidden in the mixed skin, so an active light or night
                // view is replaced by the noise view.
                if (_activeCtrl == _light || _activeCtrl == _night)
                {
                    _activeCtrl = _noise;
                    Btn_Click(btnNoise, null);
                }
            }
            else
            {
                // Every single-device call first points the noise tab back at the noise view and
                // sets a base tab set. Alarm, display, noise and time are shown, and light, night
                // and dosimeter are hidden. Connectivity and Modbus are shown only while a level
                // meter is connected. The cases below then adjust this base per variant.
                btnNoise.Tag = _noise;
                btnModbus.Visible = false;
                btnDosimeter.Visible = false;
                btnAlarm.Visible = true;
                btnNight.Visible = false;
                btnLight.Visible = false;
                btnDisplay.Visible = true;
                btnNoise.Visible = true;
                btnWifi.Visible = LevelMeter.IsConnected;
                btnModbus.Visible = btnWifi.Visible;
                btnTime.Visible = true;

                switch (variant)
                {
                    // For this variant the noise tab is pointed at the Fenlario light view, and
                    // the alarm and display tabs are hidden.
                    case MountingVariant.Fenlario:
                    {
                        btnNoise.Tag = _lightFenlario;
                        btnAlarm.Visible = false;
                        btnDisplay.Visible = false;

                        // Each case clicks its default tab only when a different view is active,
                        // so applying the same skin again does not reload the current view.
                        if (_activeCtrl != _lightFenlario)
                        {
                            _activeCtrl = _lightFenlario;
                            Btn_Click(btnNoise, null);
                        }

                        break;
                    }
                    // These models replace the noise tab with the day and night light tabs and
                    // default to the day light view.
                    case MountingVariant.AlnoTor300:
                    case MountingVariant.AlnoTor400_0:
                    case MountingVariant.AlnoTor400:
                    {
                        btnNoise.Visible = false;
                        btnNight.Visible = true;
                        btnLight.Visible = true;
                        if (_activeCtrl != _light)
                        {
                            _activeCtrl = _light;
                            Btn_Click(btnLight, null);
                        }
                        break;
                    }
                    case MountingVariant.AlnoTor310:
                    {
                        btnLight.Visible = true;
                        btnNight.Visible = true;
                        btnNoise.Visible = false;
                        if (_activeCtrl != _light)
                        {
                            _activeCtrl = _light;
                            Btn_Click(btnLight, null);
                        }
                        break;
                    }
                    // Unknown keeps the base tab set and defaults to the noise view; this is the
                    // skin a disconnect produces.
                    case MountingVariant.Unknown:
                    case MountingVariant.AlnoTor320:
                    {
                        if (_activeCtrl != _noise)
                        {
                            _activeCtrl = _noise;
                            Btn_Click(btnNoise, null);
                        }
                        break;
                    }
                    case MountingVariant.AlnoTor420_0:
                    case MountingVariant.AlnoTor420:
                    {
                        if (_activeCtrl != _noise)
                        {
                            _activeCtrl = _noise;
                            Btn_Click(btnNoise, null);
                        }
                        break;
                    }
                    // Only these four variants show the dosimeter tab.
                    case MountingVariant.AlnoTor410_0:
                    case MountingVariant.AlnoTor460_0:
                    case MountingVariant.AlnoTor410:
                    case MountingVariant.AlnoTor460:
                    {
                        if (_activeCtrl != _noise)
                        {
                            _activeCtrl = _noise;
                            Btn_Click(btnNoise, null);
                        }
                        btnDosimeter.Visible = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clicked GUI menu.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            // Code that selects a tab calls this with null event arguments; only the sender is
            // used.
            UpdateButtons(sender as Button);
        }

        /// <summary>
        /// Update menu items GUI.
        /// </summary>
        /// <param name="sender"></param>
        private void UpdateButtons(Button sender)
        {
            // Every tab is reset to the passive image and white text, and then only the sender is
            // marked active with black text. The export tab uses the wider image pair and every
            // other tab uses the narrower one.
            btnNoise.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnNoise.ForeColor = Color.White;
            btnDosimeter.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnDosimeter.ForeColor = Color.White;
            btnLight.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnLight.ForeColor = Color.White;
            btnNight.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnNight.ForeColor = Color.White;
            btnDisplay.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnDisplay.ForeColor = Color.White;
            btnAlarm.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnAlarm.ForeColor = Color.White;
            btnExport.Image = global::ElreTec.Properties.Resources.Fane_pasiv_210x34_pix;
            btnExport.ForeColor = Color.White;
            btnWifi.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnWifi.ForeColor = Color.White;
            btnModbus.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnModbus.ForeColor = Color.White;
            btnTime.Image = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            btnTime.ForeColor = Color.White;

            if (sender.Name == "btnExport")
            {
                sender.Image = global::ElreTec.Properties.Resources.fane_aktiv_210x34_pix;
            }
            else
            {
                sender.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            }

            sender.ForeColor = Color.Black;

            // If UserControls can be found in Tag, show them in GUI.
            if (sender.Tag != null)
            {
                // A Tag that is not a UserControl leaves the view in row 5 unchanged, while the
                // button still looks active.
                UserControl ctrl = sender.Tag as UserControl;
                if (ctrl != null)
                {
                    _activeCtrl = ctrl;
                    ActivateView(_activeCtrl);
                }
            }
        }

        #region Prepare Binary configuration

        /// <summary>
        /// Get LED settings binary configuration to import into device.
        /// </summary>
        /// <returns></returns>
        public byte[] GetLedConfigRaw()
        {
            // The value read first is the fallback for any variant without a case; AlnoTor450_0,
            // for example, gets the day light config. The choice follows _singleDeviceVariant, not
            // the selected devices. With several devices selected and none connected, it uses the
            // last reported variant, which is Unknown after a disconnect and so gives the noise
            // config.
            byte[] result = _light.GetRawConfig();
            switch (_singleDeviceVariant)
            {
                case MountingVariant.Fenlario:
                {
                    result = _lightFenlario.GetRawConfig();
                    break;
                }
                case MountingVariant.AlnoTor300:
                case MountingVariant.AlnoTor310:
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor450:
                {
                    result = _light.GetRawConfig();
                    break;
                }
                case MountingVariant.Unknown:
                case MountingVariant.AlnoTor320:
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor460:
                case MountingVariant.AlnoTor470:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:
                {
                    result = _noise.GetRawConfig();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Get night view LED settings binary configuration to import into device.
        /// </summary>
        /// <returns></returns>
        public byte[] GetLedConfigRaw2()
        {
            // Unlisted variants fall back to the night view. The noise models take the noise
            // view's night lights, as in the other getters.
            byte[] result = _night.GetRawConfig2();
            switch (_singleDeviceVariant)
            {
                case MountingVariant.Fenlario:
                {
                    result = _lightFenlario.GetRawConfig2();
                    break;
                }
                case MountingVariant.AlnoTor300:
                case MountingVariant.AlnoTor310:
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor450_0:
                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor450:
                {
                    result = _night.GetRawConfig2();
                    break;
                }
                case MountingVariant.Unknown:
                case MountingVariant.AlnoTor320:
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor460:
                case MountingVariant.AlnoTor470:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:
                {
                    result = _noise.GetRawConfig2();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Get night view LED config
        /// </summary>
        /// <returns></returns>
        public byte[] GetNightIntervalRawConfig()
        {
            // Fenlario uses its own light view, the light models use the night view, and Unknown
            // and the noise models use the noise view. Any unlisted variant falls back to the
            // night view.
            byte[] result = _night.GetNightInterval();
            switch (_singleDeviceVariant)
            {
                case MountingVariant.Fenlario:
                {
                    result = _lightFenlario.GetNightInterval();
                    break;
                }
                case MountingVariant.AlnoTor300:
                case MountingVariant.AlnoTor310:
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor450_0:
                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor450:
                {
                    result = _night.GetNightInterval();
                    break;
                }
                case MountingVariant.Unknown:
                case MountingVariant.AlnoTor320:
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor460:
                case MountingVariant.AlnoTor470:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:
                {
                    result = _noise.GetNightInterval();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Get LCD settings binary configuration to import into device.
        /// </summary>
        public byte[] GetDisplayConfigRaw()
        {
            // The display config ignores the variant and always comes from the display view.
            return _display.GetRawConfig();
        }
        #endregion

        /// <summary>
        /// Update selected menu item.
        /// </summary>
        /// <param name="ctrl"></param>
        private void ActivateView(UserControl ctrl)
        {
            // Row 5 holds exactly one view, so whatever is in it is removed before the new view is
            // added. The view's settings are refreshed every time it is shown, even if it was
            // already active.
            Control _c = noFlickerTableLayout1.GetControlFromPosition(0, 5);
            noFlickerTableLayout1.Controls.Remove(_c);
            noFlickerTableLayout1.Controls.Add(ctrl, 0, 5);
            RefreshControlsData(ctrl);
        }

        /// <summary>
        /// Update selected control with data.
        /// </summary>
        /// <param name="ctrl"></param>
        private void RefreshControlsData(UserControl ctrl)
        {
            // Views are matched by their type. The alarm and export views have no case here, so
            // they are shown without a refresh.
            if (ctrl is LightSettingsSimple ss)
            {
                ss.RefreshSettings();
            }
            else if (ctrl is DisplayConfig dc)
            {
                dc.RefreshSettings();
            }
            else if (ctrl is NightSettings ns)
            {
                ns.RefreshSettings();
            }
            else if (ctrl is DefineNoiseLevels dnl)
            {
                dnl.RefreshSettings();
            }
            else if (ctrl is DefineDosimeter dd)
            {
                dd.RefreshSettings();
            }
            else if (ctrl is LightSettingsFenlario lss)
            {
                lss.RefreshSettings();
            }
            else if (ctrl is DefineConnectivity dlan)
            {
                dlan.RefreshSettings();
            }
            else if (ctrl is DefineModbus mb)
            {
                mb.RefreshSettings();
            }
            else if (ctrl is DefineLocation loc)
            {
                loc.RefreshSettings();
            }
            else if (ctrl is DefineTime time)
            {
                time.RefreshSettings();
            }
        }

        /// <summary>
        /// Refresh controls/re-initialize controls.
        /// </summary>
        public void RefreshSettings()
        {
            // The stored variant is applied again only while a level meter is connected. The
            // active view is not clicked again when it already fits, so this mainly updates tab
            // visibility such as connectivity and Modbus.
            if (LevelMeter.IsConnected)
            {
                PreferredSkin(_singleDeviceVariant, false);
            }
        }

        private void ProgressIndicator_OnWriteFinished(bool successful)
        {
            if (InvokeRequired)
            {
                Invoke(new ProgressIndicator.OperationFinished(ProgressIndicator_OnWriteFinished), successful);
            }
        }
    }
}

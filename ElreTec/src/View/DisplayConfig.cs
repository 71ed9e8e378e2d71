/*
 * Edits the one-byte display setting of the selected meters and writes it over USB or the wireless
 * receiver. The low seven bits hold the index of the chosen cmbDB1 entry and bit 0x80 holds the
 * lock flag. For example, Clock at index 2 with the lock checked gives 0x82, and 0x82 read back
 * gives index 2 and a checked box. Static LevelMeter and WirelessDevices events supply connection
 * state, the mounting variant and read-back values, and each handler re-enters itself on the UI
 * thread through Invoke. Writes and reads run on background threads.
 */
using Newtonsoft.Json;
using ElreTec.Controller.UsbSockets;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ElreTec.View
{
    public partial class DisplayConfig : UserControl
    {
        /// <summary>
        /// Set through MeterSocket; used for every USB read and write.
        /// </summary>
        private Controller.UsbSockets.MeterSocket _socket;
        private Controller.WirelessProtocol.WirelessSocket _wirelessSocket;
        /// <summary>
        /// Both flags are set by the connection events; the Configure button is enabled when either
        /// is true.
        /// </summary>
        private bool _wirelessAvailable;
        private bool _usbAvailable;
        public Controller.WirelessProtocol.WirelessSocket WirelessSocket
        {
            get
            {
                return _wirelessSocket;
            }
            set
            {
                _wirelessSocket = value;
            }
        }
        List<KnownDevice> _selectedDevices = new List<KnownDevice>();
        /// <summary>
        /// Assigning the list updates the controls. If the devices hold different bytes, the form
        /// falls back to index 0 and unlocked; otherwise it shows the first device's byte. An empty
        /// list counts as equal and leaves the controls unchanged. Configure stays enabled unless
        /// USB is disconnected and a selected device uses Mqtt.
        /// </summary>
        public List<KnownDevice> SelectedDevices
        {
            get
            {
                return _selectedDevices;
            }
            set
            {
                _selectedDevices = value;
                try
                {
                    if (!SettingsEqual(_selectedDevices))
                    {
                        chkLock.Checked = false;
                        cmbDB1.SelectedIndex = 0;
                    }
                    else
                    {
                        if (_selectedDevices.Count > 0)
                        {
                            // A stored index past the current entry list throws here, and the
                            // catch below logs it.
                            cmbDB1.SelectedIndex = _selectedDevices[0].DisplayConfig & 0x7F;
                            chkLock.Checked = (_selectedDevices[0].DisplayConfig & 0x80) > 0;
                        }
                    }

                    configButton1.Enabled = (LevelMeter.IsConnected) || (!_selectedDevices.Exists(x => x.WirelessDeviceType == WirelessType.Mqtt));

                }
                catch (Exception exc)
                {
                    DebugLog.Log(exc.Message);
                }
                
            }
        }
        public event Sidemenu.MenuClicked OnMenuClicked;
        /// <summary>
        /// Subscribes to static events, so this control hears every meter and receiver change;
        /// enabling the button here overrides the designer's disabled state.
        /// </summary>
        public DisplayConfig()
        {
            InitializeComponent();
            LevelMeter.OnDisplayConfiguration += LevelMeter_OnDisplayConfiguration;
            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            LevelMeter.OnFirmwareVersion += LevelMeter_OnFirmwareVersion;
            LevelMeter.OnMountingVariant += LevelMeter_OnMountingVariant;
            WirelessDevices.OnDisplayConfigReceived += WirelessDevices_DisplayConfigReceived;
            WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;
            configButton1.Enabled = true;
        }

        /// <summary>
        /// Replaces the selection with the record looked up by LevelMeter.Id, not by the id
        /// argument. The list is changed in place, so the list object handed to SelectedDevices
        /// changes too. A lookup that throws leaves the list unchanged.
        /// </summary>
        private void LevelMeter_OnFirmwareVersion(string version, string id, string longId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.dFirmwareVersion(LevelMeter_OnFirmwareVersion), version, id, longId);
                return;
            }
            try
            {
                KnownDevice d = Common.DeviceFromUniqueId(LevelMeter.Id);
                _selectedDevices.Clear();
                _selectedDevices.Add(d);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Rebuilds the entry list for the meter's variant. It always starts with the four base
        /// entries. Most listed variants then get three more, AlnoTor410 and AlnoTor460 get five,
        /// and any other variant keeps only the base four. Entry order matters because the list
        /// index is what gets encoded into the byte.
        /// </summary>
        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dMountingVariant(LevelMeter_OnMountingVariant), variant);
                return;
            }
            int selected = cmbDB1.SelectedIndex;
            cmbDB1.Items.Clear();
            cmbDB1.Items.AddRange((new object[] {"LAeq,1s","Alarm level","Clock","Off"}));
            switch(variant)
            {
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor450_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:

                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor450:
                case MountingVariant.AlnoTor470:
                    cmbDB1.Items.AddRange((new object[] { "IP", "LAF", "Light"}));
                    break;
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor460:
                    cmbDB1.Items.AddRange((new object[] { "IP", "LAF", "Light", "Dosi", "TASL" }));
                    break;
            }
            // The entry picked before stays picked; one the new list lacks falls back to the first.
            cmbDB1.SelectedIndex = selected >= 0 && selected < cmbDB1.Items.Count ? selected : 0;
        }

        /// <summary>
        /// True when all non-null devices share one DisplayConfig value, including when there are
        /// none. A null list throws inside, is caught, and counts as not equal.
        /// </summary>
        bool SettingsEqual(List<KnownDevice> devices)
        {
            bool ret = false;

            try
            {
                List<byte> DisplayConfig = devices.Where(x => x != null).Select(x => x.DisplayConfig).ToList();
                if (DisplayConfig.Distinct().Count() > 1)
                    ret = false;
                else
                    ret = true;
            }
            catch
            {

            }

            return ret;
        }
        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), isConnected, type);
                    return;
                }
                // Wireless writes are allowed only when the receiver is connected and reports the
                // f868MHz type.
                _wirelessAvailable = isConnected && type.Contains(WirelessType.f868MHz);
                configButton1.Enabled = (_usbAvailable | _wirelessAvailable);
            }
            catch(Exception exc)
            {
                DebugLog.Log(exc.Message);
            }
        }

  

        /// <summary>
        /// Accepts a byte only for the first selected device's wireless id. The handler it calls
        /// does its own marshalling, so this may run on any thread.
        /// </summary>
        private void WirelessDevices_DisplayConfigReceived(int id, byte config)
        {
            if (_selectedDevices != null && _selectedDevices.Count > 0 && id == _selectedDevices[0].WirelessId)
            {
                LevelMeter_OnDisplayConfiguration(config);
            }
        }

     
        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
                return;
            }
            _usbAvailable = isConnected;
            configButton1.Enabled = (_usbAvailable | _wirelessAvailable);
        }

        /// <summary>
        /// Decodes a read-back byte into the controls; an index past the current entries throws and
        /// is ignored.
        /// </summary>
        private void LevelMeter_OnDisplayConfiguration(byte option)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dDisplayConfiguration(LevelMeter_OnDisplayConfiguration), option);
                return;
            }
            try
            {
                cmbDB1.SelectedIndex = (option & 0x7f);
                chkLock.Checked = ((option & 0x80) > 0);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Encodes the current controls into a one-element array with the same layout that
        /// button1_Click sends.
        /// </summary>
        public byte[] GetRawConfig()
        {
            byte[] settings = new byte[1];

            byte opt = 0;
            if (chkLock.Checked)
                opt = 0x80;
            settings[0] = (byte) (opt | cmbDB1.SelectedIndex);
            
            return settings;
        }

        public void MeterSocket(MeterSocket socket)
        {
            _socket = socket;
        }
        /// <summary>
        /// Builds the byte on the UI thread before starting a worker, so the worker never reads
        /// controls. USB is used whenever LevelMeter reports a connection, and wireless only
        /// otherwise.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

             byte selected = (byte)cmbDB1.SelectedIndex;
             byte opt = 0;
             if (chkLock.Checked)
                 opt = 0x80;
             selected |= opt;
             if (LevelMeter.IsConnected)
             {
                 // USB path: one write through _socket. The stored record is updated only when
                 // exactly one device is selected and the meter is a known device (an unknown
                 // meter is looked up as null).
                 Thread thready = new Thread(() =>
                 {
                    try
                    {
                        ProgressIndicator.DescribeAction("Writing display settings to device...");
                        ProgressIndicator.HandleProgress(50);
                        _socket.WriteDisplayConfig(selected);
                        if (_selectedDevices != null && _selectedDevices.Count == 1 && _selectedDevices[0] != null)
                        {
                            KnownDevice device = _selectedDevices[0];
                            device.DisplayConfig = selected;
                            Common.UpdateKnownDevice(device);
                        }


                        ProgressIndicator.HandleProgress(100);
                    }
                    catch
                    {
                        // Any failure becomes this single message, including _socket not yet
                        // supplied through MeterSocket.
                        ProgressIndicator.HandleError("Failed writing display settings to device");
                    }

                 });
                 thready.Start();
             }
             else if (_wirelessAvailable)
             {
                 // Wireless path: each selected device is addressed by its channel, net and id and
                 // written in turn. Its stored record is updated after the send returns. A failed
                 // device shows an error and pauses one second before the next device is tried.
                 Thread thready = new Thread(() =>
                 {
                    bool errorOccured = false;
                    int count = 1;
                    foreach (KnownDevice d in _selectedDevices.ToList())
                    {
                        try
                        {
                            errorOccured = false;
                            ProgressIndicator.DescribeAction("(" + count.ToString() + " of " + _selectedDevices.Count.ToString() + ") Writing settings to " + d.Name);
                            count++;
                            _wirelessSocket.SetDisplayConfig((byte) d.WirelessChannel, (byte) d.WirelessNet, (byte)d.WirelessId, selected);
                            d.DisplayConfig = selected;
                            Common.UpdateKnownDevice(d);
                        }
                        catch
                        {
                            ProgressIndicator.HandleError("Error setting display configuration on " + d.Name);
                            Thread.Sleep(1000);
                            errorOccured = true;
                        }
                    }
                    
                    if (!errorOccured)
                        ProgressIndicator.HandleProgress(100);
                 });
                 thready.Start();
             }
        }
        
        /// <summary>
        /// Forwards to the FileSaveConfig menu item through OnMenuClicked; nothing happens when no
        /// one subscribes.
        /// </summary>
        private void btnFactorySetting_Click(object sender, EventArgs e)
        {
            if (OnMenuClicked != null)
            {
                OnMenuClicked(Sidemenu.MenuItems.FileSaveConfig, null);
            }
            
        }

        /// <summary>
        /// Asks the meter for its current byte. The answer arrives later through the
        /// display-configuration events, which update the controls. Progress therefore reaches 100
        /// once the request is sent, not when the reply comes.
        /// </summary>
        public void RefreshSettings()
        {
            if (LevelMeter.IsConnected)
            {
                  Thread thready = new Thread(() =>
                   {
                        try
                        {
                            CommandProgress.DescribeAction("Reading settings from device..");
                            CommandProgress.HandleProgress(0);
                            _socket.RequestDisplayConfig();
                            CommandProgress.HandleProgress(100);
                        }
                        catch
                        {
                            CommandProgress.HandleError("Error reading display configuration.");
                        }
                   });

                  thready.Start();
            }
            else if (_wirelessAvailable)
            {
                // A wireless read is done only when exactly one device is selected.
                if (_selectedDevices != null && _selectedDevices.Count == 1)
                {
                    Thread thready = new Thread(() =>
                    {
                        try
                        {
                            CommandProgress.DescribeAction("Reading settings from device..");
                            CommandProgress.HandleProgress(0);
                            uint[] longId = _selectedDevices[0].LongIdFromString();
                            // The request needs a three-part long id; a record without one is
                            // reported to the user and the read is abandoned.
                            if (longId.Length != 3)
                            {
                                CommandProgress.HandleError("Missing configuration...");
                                ProgressIndicator.HandleError("The device configuration is incomplete. Please remove the device from the software in Setup -> My Devices, and connect it again with USB cable to reconfigure.");
                                return;
                            }
                            _wirelessSocket.RequestDisplayConfig((byte)_selectedDevices[0].WirelessChannel, (byte)_selectedDevices[0].WirelessNet,(byte) _selectedDevices[0].WirelessId, longId);
                            
                            CommandProgress.HandleProgress(100);
                        }
                        catch
                        {
                            // If the request throws, the device's stored DisplayConfig is shown
                            // instead. It passes the id check in
                            // WirelessDevices_DisplayConfigReceived because it comes from the same
                            // first device.
                            CommandProgress.HandleProgress(100);
                            WirelessDevices_DisplayConfigReceived(_selectedDevices[0].WirelessId, _selectedDevices[0].DisplayConfig);
                        }
                    });
                    thready.Start();
                }
            }
        }
    }
}

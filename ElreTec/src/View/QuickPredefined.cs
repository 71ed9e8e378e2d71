/*
 * Lists the preset folders stored under the program's Presets directory as radio buttons and
 * writes the checked preset to meters. On load the list is filled from disk. A background thread
 * then copies any new remote preset folders into that directory and rebuilds the list on the UI
 * thread. Each folder's config.bin is parsed by PredefinedData, and the checked button's tag
 * becomes _selected. The configure button writes _selected over the USB socket when a meter is
 * attached, and otherwise to every device in _selectedDevices through the wireless socket, while
 * connection events keep the button and the device drop-down in step.
 */
using ElreTec.Controller.UsbSockets;
using ElreTec.Controller.WirelessProtocol;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ElreTec.Model;
using static ElreTec.Model.Common;
using static ElreTec.Model.LevelMeter;
using ElreTec.Controller;
using ElreTec.Shared;
using ElreTec.Shared.Structures;

namespace ElreTec.View
{
    public partial class QuickPredefined : UserControl
    {
        /// <summary>
        /// Devices the wireless write loops over. It is kept in step with the drop-down's
        /// checkboxes by _selectDevices_OnDeviceSelected, and the setter replaces it wholesale.
        /// </summary>
        List<KnownDevice> _selectedDevices = new List<KnownDevice>();
        public List<KnownDevice> SelectedDevices
        {
            get => _selectedDevices;
            set => _selectedDevices = value;
        }
       
        string _name = "";
        /// <summary>
        /// Setting this also puts the name into the header label, replacing the prompt text the
        /// designer puts there.
        /// </summary>
        public string DeviceName
        {
            get => _name;
            set { _name = value; lblName.Text = _name; }
        }

        /// <summary>
        /// Used only on the wireless path of WriteSettings, so it must be assigned before a write
        /// runs with no USB meter attached.
        /// </summary>
        private WirelessSocket _wirelessSocket;
        public WirelessSocket WirelessSocket
        {
            get => _wirelessSocket;
            set => _wirelessSocket = value;
        }

       
        /// <summary>
        /// Cached connection flags; the configure button is enabled whenever either one is true.
        /// </summary>
        bool _wirelessAvailable;
        bool _usbAvailable;
        /// <summary>
        /// Popup list behind the device drop-down; its selection events feed _selectedDevices.
        /// </summary>
        SelectKnownDevices _selectDevices = new SelectKnownDevices();

        public QuickPredefined()
        {
            InitializeComponent();
            // The drop-down starts hidden. It is re-added to row 2 only when a receiver event
            // arrives while no USB meter is connected.
            noFlickerTableLayout1.Controls.Remove(mddSelectDevices);

            // Both events are static; each handler checks InvokeRequired and re-invokes itself on
            // the UI thread before touching controls.
            ElreTec.Model.LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            ElreTec.Model.WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;

            // Seed the flags from the current state, because the handlers only see later changes.
            _usbAvailable = ElreTec.Model.LevelMeter.IsConnected;
            _wirelessAvailable = ElreTec.Model.WirelessDevices.F868MhzConnected;
            configButton1.Enabled = _usbAvailable | _wirelessAvailable;
            mddSelectDevices.MenuPopup = _selectDevices;
            _selectDevices.OnDeviceSelected += _selectDevices_OnDeviceSelected;
            // Subscribing before SelectAll lets any selection events it raises reach the handler.
            _selectDevices.SelectAll();
        }

        public void ShowDevicesDropDown(bool show)
        {
            // Row 2 matches the designer's position for the drop-down, between the name label and
            // the upper divider.
            if (show)
                noFlickerTableLayout1.Controls.Add(mddSelectDevices,0,2);
            else
                noFlickerTableLayout1.Controls.Remove(mddSelectDevices);
        }

        /// <summary>
        /// Keeps _selectedDevices free of duplicates by UniqueId. A deselect removes the stored
        /// entry with that id, which may be a different object than device. A select adds device
        /// only if no entry has that id, and repeated events in the same state change nothing.
        /// </summary>
        private void _selectDevices_OnDeviceSelected(bool selected, KnownDevice device)
        {
            if (_selectedDevices.Exists(x => x.UniqueId == device.UniqueId) && !selected)
            {
                KnownDevice remove = _selectedDevices.First(z => z.UniqueId == device.UniqueId);
                _selectedDevices.Remove(remove);
            }
            else
            {
                if (!_selectedDevices.Exists(x => x.UniqueId == device.UniqueId) && selected)
                    _selectedDevices.Add(device);
            }
        }

        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-enters this handler on the UI thread with the same arguments, where the
                    // else branch runs.
                    this.Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), new object[] { isConnected, type });
                }
                else
                {
                    // Wireless counts as available only when the receiver is connected and the
                    // reported types include WirelessType.f868MHz.
                    _wirelessAvailable = isConnected && type.Contains(WirelessType.f868MHz);
                    configButton1.Enabled = _usbAvailable | _wirelessAvailable;
                    // While a USB meter is attached the drop-down stays hidden, because
                    // WriteSettings then ignores the selected wireless devices.
                    if (!ElreTec.Model.LevelMeter.IsConnected)
                    {
                        ShowDevicesDropDown(isConnected);
                    }
                }
            }
            catch (Exception exc)
            {
                ElreTec.DebugTools.DebugLog.Log(exc.Message);
            }
        }
        /// <summary>
        /// USB meter attach or detach. Attaching hides the device drop-down; detaching leaves it as
        /// it is until the next receiver event.
        /// </summary>
        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dConnectionChange(this.LevelMeter_OnConnectionChange), new object[] { isConnected });
            }
            else
            {
                _usbAvailable = isConnected;
                configButton1.Enabled = _usbAvailable | _wirelessAvailable;
                if (isConnected)
                {
                    ShowDevicesDropDown(false);
                }
            }
        }

        Sockets _socket;
        /// <summary>
        /// Supplies the USB socket that WriteSettings uses when a meter is connected; it must be
        /// set before that path runs.
        /// </summary>
        public void UsbSocket(Sockets usbsockets)
        {
            _socket = usbsockets;
        }

        string PresetsPath()
        {
            // The result always ends with a backslash, so callers append folder names directly.
            return CommonProgramDir + @"Presets\";
        }

        /// <summary>
        /// Resolves both paths with GetFullPath and requires the candidate to start with the root
        /// plus a trailing separator and to be longer than it. This rejects names that resolve
        /// outside the root, the root itself, and siblings such as Presets2. Example: root
        /// C:\P\Presets\ joined with ..\x resolves to C:\P\x, which fails.
        /// </summary>
        private bool IsWithinPresetsPath(string path)
        {
            string root = System.IO.Path.GetFullPath(PresetsPath());
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        /// <summary>
        /// Syncs remote presets in the background. Each remote folder missing locally is created
        /// and its config.bin downloaded, while folders that already exist locally are never
        /// refreshed. Any failure ends the sync quietly.
        /// </summary>
        void LoadPresets()
        {
            try
            {
                if (!Directory.Exists(PresetsPath()))
                {
                    Directory.CreateDirectory(PresetsPath());
                }

                Thread t = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        RemoteServer rs = new RemoteServer();
                        // .Result blocks this worker thread until the listing completes; a failure
                        // surfaces as an exception caught below.
                        List<RemoteServer.FileInfo> list = rs.ListFolder("/Presets").Result;
                        foreach (var file in list)
                        {
                            if (file.IsFolder)
                            {
                                string local = PresetsPath() + file.Name;
                                // Remote names are joined to the local root, so a name that
                                // resolves outside it is skipped.
                                if (!IsWithinPresetsPath(local))
                                    continue;
                                if (!Directory.Exists(local))
                                {
                                    var config = rs.Download(file.Path, "config.bin");
                                    Directory.CreateDirectory(local);
                                    File.WriteAllBytes(local + "//config.bin", config);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    // Runs whether or not the sync succeeded, so the "Loading..." label is always
                    // replaced by a rebuilt list.
                    try
                    {
                        this.Invoke(new MethodInvoker(() => { this.AddPresetsToList(); }));
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }));
                // A background thread does not keep the process alive on exit.
                t.IsBackground = true;
                t.Start();
            }
            catch (Exception exc)
            {
                DebugTools.DebugLog.Log("QuickPredefs: " + exc.Message);
            }
        }
        /// <summary>
        /// Rebuilds the list from local folders, one radio button per folder, tagged with its
        /// parsed config.bin. A folder whose file is missing or fails to parse shows an error box
        /// and gets no button. Returns true if at least one preset loaded.
        /// </summary>
        bool AddPresetsToList()
        {
            flowLayoutPanel1.Controls.Clear();
            bool result = false;
            try
            {
               
                if (!Directory.Exists(PresetsPath()))
                {
                    Directory.CreateDirectory(PresetsPath());
                }

                string[] dirs = Directory.GetDirectories(PresetsPath());
                if (dirs != null)
                {
                    foreach (string dir in dirs)
                    {
                        try
                        {
                            RadioButton c = new RadioButton();
                            // GetFileNameWithoutExtension drops everything after the last dot, so
                            // a folder named a.b is shown as a.
                            c.Text = System.IO.Path.GetFileNameWithoutExtension(dir);
                            c.AutoSize = false;
                            c.Height = 30;
                            c.Width = 200;
                            c.Font = new Font("Verdana", 10, FontStyle.Regular);
                            c.CheckedChanged += C_CheckedChanged;
                            PredefinedData pd = new PredefinedData();
                            pd.InitFromBytes(File.ReadAllBytes(dir + "\\config.bin"));
                            pd.FilePath = dir;
                            c.Tag = pd;
                            flowLayoutPanel1.Controls.Add(c);
                            // The tooltip summarises the red LED: threshold rounded to whole dB,
                            // measurement type, and delay converted from milliseconds, e.g. 5000
                            // shows as 5 sec.
                            toolTip1.SetToolTip(c, $"Red ear above {Math.Round(pd.PreLedConfigRed.LowLevel)} dB " +
                                $"{pd.PreLedConfigRed.NoiseMeasurement.TypeDescription()} for " +
                                $"{pd.PreLedConfigRed.DelayBeforeActivation / 1000.0F} sec."
                             );
                            result = true;
                        }
                        catch (Exception exc1)
                        {
                            MessageBox.Show(exc1.Message);
                        }
                    }
                }
                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

            return result;
        }

        PredefinedData _selected;
        /// <summary>
        /// One preset parsed from config.bin's fixed sequential layout; FilePath records the folder
        /// it came from.
        /// </summary>
        public class PredefinedData
        {
            public string FilePath { get; set; }
            /// <summary>
            /// The marshalled size of T decides how many bytes each field consumes.
            /// </summary>
            int SizeOf<T>()
            {
                return Marshal.SizeOf(typeof(T));
            }
            public LedConfig PreLedConfigGreen { get; set; }
            public LedConfig PreLedConfigYellow { get; set; }
            public LedConfig PreLedConfigRed { get; set; }

            public LogConfig PreLogConfig { get; set; }

            public byte PreDisplayConfig { get; set; }

            public AnalogConfig PreAnalogConfig { get; set; }

            public NightConfig PreNightInterval { get; set; }

            public LedConfig PreLedConfig2Green { get; set; }
            public LedConfig PreLedConfig2Yellow { get; set; }
            public LedConfig PreLedConfig2Red { get; set; }

            /// <summary>
            /// Reads fields back to back: three LedConfig blocks (green, yellow, red), a LogConfig,
            /// one display byte, an AnalogConfig, a NightConfigTarget-sized block, then three more
            /// LedConfig blocks. Each offset is the running sum of the earlier sizes. Skip and Take
            /// return a shorter array when raw runs out, but raw[offset] throws if the file ends
            /// before the display byte.
            /// </summary>
            public void InitFromBytes(byte[] raw)
            {
                int offset = 0;
                int size = SizeOf<LedConfig>();
                this.PreLedConfigGreen = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LedConfig>();
                PreLedConfigYellow = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LedConfig>();
                PreLedConfigRed = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LogConfig>();
                PreLogConfig = ElreTec.Model.LevelMeter.LogConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                // The display setting is a single byte, so it is read by index rather than sliced.
                size = 1;
                PreDisplayConfig = ElreTec.Model.LevelMeter.DisplayConfigInitFromBytes(raw[offset]);
                offset += size;

                size = SizeOf<AnalogConfig>();
                PreAnalogConfig = ElreTec.Model.AnalogOutput.AnalogInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                // The size of the night block comes from NightConfigTarget, not from NightConfig,
                // which is the property's type.
                size = SizeOf<NightConfigTarget>();
                PreNightInterval = ElreTec.Model.LevelMeter.NightConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LedConfig>();
                PreLedConfig2Green = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LedConfig>();
                PreLedConfig2Yellow = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
                offset += size;

                size = SizeOf<LedConfig>();
                PreLedConfig2Red = ElreTec.Model.LevelMeter.LedConfigInitFromBytes(raw.Skip(offset).Take(size).ToArray());
            }
        }

        /// <summary>
        /// Only the button that becomes checked updates _selected; the unchecked event from the
        /// previously checked button is ignored.
        /// </summary>
        private void C_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton c = (sender as RadioButton);
                if (c.Checked)
                    _selected = c.Tag as PredefinedData;
            }
            catch
            {
                // A sender that is not a RadioButton ends up here and clears the selection.
                _selected = null;
            }
        }

        /// <summary>
        /// Does nothing until a preset has been checked.
        /// </summary>
        private void configButton1_Click(object sender, EventArgs e)
        {
            if (_selected != null)
                WriteSettings(_selected);
        }

        private void WriteSettings(PredefinedData p)
        {
            // USB takes priority: while a meter is attached, no wireless device is written.
            if (ElreTec.Model.LevelMeter.IsConnected)
            {
                Thread t = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        ProgressIndicator.DescribeAction("Writing settings to device..");
                        _socket.SocketMeter.WriteLedConfig(LED.Green, p.PreLedConfigGreen);
                        _socket.SocketMeter.WriteLedConfig(LED.Yellow, p.PreLedConfigYellow);
                        _socket.SocketMeter.WriteLedConfig(LED.Red, p.PreLedConfigRed);
                        // Progress reports 50 after the three LedConfig writes and 100 after the
                        // rest. Any exception reports an error and skips the remaining writes.
                        ProgressIndicator.HandleProgress(50);


                        _socket.SocketMeter.WriteLedConfig2(LED.Green, p.PreLedConfig2Green);
                        _socket.SocketMeter.WriteLedConfig2(LED.Yellow, p.PreLedConfig2Yellow);
                        _socket.SocketMeter.WriteLedConfig2(LED.Red, p.PreLedConfig2Red);

                        // The night window and its enable flags are passed as separate arguments
                        // rather than as the struct.
                        _socket.SocketMeter.WriteNightConfig(p.PreNightInterval.Start, p.PreNightInterval.End,
                            p.PreNightInterval.TopEnabled, p.PreNightInterval.BottomEnabled);

                        _socket.SocketMeter.WriteLogConfig(p.PreLogConfig);
                        // Reached only after every write succeeded, since an exception jumps
                        // straight to the catch.
                        _socket.RefreshModel();

                        ProgressIndicator.HandleProgress(100);
                    }
                    catch
                    {
                        ProgressIndicator.HandleError("Error setting configuration on device");
                    }
                }));
                t.Start();
            }
            else
            if (_wirelessAvailable)
            {
                // Devices are written one after another, and each device's progress starts again
                // at 10 and climbs to 90.
                Thread tw = new Thread(new ThreadStart(() =>
                {
                    bool hasErrors = false;
                    int currentDevice = 1;
                    
                    foreach (KnownDevice kd in _selectedDevices)
                    {
                        try
                        {
                            // The counter gives the 1-based position, e.g. "(2 of 3)" for the
                            // second of three devices.
                            ProgressIndicator.DescribeAction("(" + currentDevice.ToString() + " of " + _selectedDevices.Count.ToString() + ") Writing settings to " + kd.Name);
                            currentDevice++;

                            ProgressIndicator.HandleProgress(10);
                            // Every call addresses the device by channel, net and id, each cast to
                            // byte.
                            _wirelessSocket.SetLedConfig((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Green, p.PreLedConfigGreen);

                            ProgressIndicator.HandleProgress(20);
                            _wirelessSocket.SetLedConfig((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Yellow, p.PreLedConfigYellow);

                            ProgressIndicator.HandleProgress(30);
                            _wirelessSocket.SetLedConfig((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Red, p.PreLedConfigRed);

                            ProgressIndicator.HandleProgress(40);
                            _wirelessSocket.SetLedConfig2((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Green, p.PreLedConfig2Green);

                            ProgressIndicator.HandleProgress(70);
                            _wirelessSocket.SetLedConfig2((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Yellow, p.PreLedConfig2Yellow);

                            ProgressIndicator.HandleProgress(80);
                            _wirelessSocket.SetLedConfig2((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, LED.Red, p.PreLedConfig2Red);

                            ProgressIndicator.HandleProgress(90);
                            _wirelessSocket.SetNightConfig((byte)kd.WirelessChannel, (byte)kd.WirelessNet, (byte)kd.WirelessId, p.PreNightInterval);

                            // The local copies are updated only after every wireless write for
                            // this device succeeded, and are then stored through
                            // UpdateKnownDevice.
                            kd.LedConfigGreen = p.PreLedConfigGreen;
                            kd.LedConfigYellow = p.PreLedConfigYellow;
                            kd.LedConfigRed = p.PreLedConfigRed;

                            kd.LedConfigGreenNight = p.PreLedConfig2Green;
                            kd.LedConfigYellowNight = p.PreLedConfig2Yellow;
                            kd.LedConfigRedNight = p.PreLedConfig2Red;
                            kd.NightConfig = p.PreNightInterval;

                            UpdateKnownDevice(kd);
                        }
                        catch
                        {
                            // A failed device reports an error, and the loop carries on with the
                            // next one.
                            ProgressIndicator.HandleError("Error setting configuration on device");
                            hasErrors = true;
                        }

                    }

                    if(!hasErrors)
                        ProgressIndicator.HandleProgress(100);
                }));
                tw.Start();
            }
        }

      

        /// <summary>
        /// Shows local presets at once. If none load, a "Loading..." label stands in until the
        /// background sync rebuilds the list.
        /// </summary>
        private void QuickPredefined_Load(object sender, EventArgs e)
        {
            if(!AddPresetsToList())
            {
                Label l = new Label();
                l.AutoSize = true;
                l.Text = "Loading...";
                flowLayoutPanel1.Controls.Add(l);
            }
            LoadPresets();
        }
    }
}

/*
 * Turns a chosen office preset into green, yellow and red light thresholds, writes them to the
 * connected meter, checks the meter's stored thresholds against them and exports them as a binary
 * file. SetType copies a preset's lower and upper limit into two sets of three LED configs, one
 * measured on laeq1s and one on leq15min, which share the same boundaries. The configure button
 * writes both sets, a disabled night interval and the default log config on a worker thread.
 * RefreshSettings asks the meter for its settings; the LED config event handlers store the replies
 * in the _device fields, and DetermineOfficeType compares them with the preset to show the button
 * as Activated or Configure. The export writes the same fields into config.bin in a fixed section
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using System.Windows.Forms;
using ElreTec.Controller.UsbSockets;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.Shared.Structures;
using System.IO;

namespace ElreTec.View
{
    public partial class FenlarioQuickSetup : UserControl
    {
        /// <summary>
        /// Unknown has no entry in _officeLimits and no case in SetType, so passing it changes
        /// neither the levels nor the labels.
        /// </summary>
        public enum QuickSetupType { Noisy, Normal, Quiet, Unknown }
        /// <summary>
        /// One preset's boundaries in dB(A): Lower is where green ends and yellow starts, and Upper
        /// is where yellow ends and red starts.
        /// </summary>
        public class OfficeTypeLimits 
        {
            public float Lower { get; set; }
            public float Upper { get; set; }
            public QuickSetupType OfficeType { get; set; }
            public OfficeTypeLimits(QuickSetupType type, float lower, float upper) 
            {
                OfficeType = type;
                Lower = lower;
                Upper = upper;
            }
        }
        /// <summary>
        /// Presets looked up by SetType with First, so each type must appear at most once. Only the
        /// first match is used. For example, Quiet gives green 0 to 50, yellow 50 to 60 and red 60
        /// to 120.
        /// </summary>
        List<OfficeTypeLimits> _officeLimits = new List<OfficeTypeLimits>()
        {
            {new OfficeTypeLimits(QuickSetupType.Noisy,60,70)},
            {new OfficeTypeLimits(QuickSetupType.Normal,55,65)},
            {new OfficeTypeLimits(QuickSetupType.Quiet,50,60)}
        };
        
        /// <summary>
        /// meterSocket object 
        /// </summary>
        private MeterSocket _socket;

        /// <summary>
        /// Default LED settings
        /// </summary>
        private LedConfig _greenConfig;
        /// <summary>
        /// Each colour has one config for the laeq1s measurement and one bar config for leq15min.
        /// SetType keeps the boundaries of both sets equal.
        /// </summary>
        private LedConfig _yellowConfig;
        private LedConfig _redConfig;
        private LedConfig _greenBarConfig;
        private LedConfig _yellowBarConfig;
        private LedConfig _redBarConfig;

        /// <summary>
        /// Device default LED settings
        /// </summary>
        private LedConfig _deviceGreen;
        /// <summary>
        /// Filled by the LED config event handlers with what the meter reports, and compared with
        /// the preset configs in DetermineOfficeType. Until a reply arrives, each keeps its default
        /// value.
        /// </summary>
        private LedConfig _deviceYellow;
        private LedConfig _deviceRed;
        private LedConfig _deviceGreenBar;
        private LedConfig _deviceYellowBar;
        private LedConfig _deviceRedBar;
        
        /// <summary>
        /// Default night interval config for Fenlario device
        /// </summary>
        private NightConfig _nightConfig = new NightConfig();

        /// <summary>
        /// Constructor
        /// </summary>
        public FenlarioQuickSetup()
        {
            // The defaults must be set before any handler can fire, because a handler may call
            // DetermineOfficeType, which reads these configs.
            InitializeComponent();
            SetupDefaultConfigs();
            // The connection handler enables or disables the configure button. The two LED
            // handlers fill the _device fields that DetermineOfficeType compares.
            LevelMeter.OnConnectionChange += new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
            LevelMeter.OnLedConfiguration += LevelMeter_OnLedConfiguration;
            LevelMeter.OnLedConfiguration2 += LevelMeter_OnLedConfiguration2;
        }

        /// <summary>
        /// Setting up the Led constaints for default office
        /// </summary>
        private void SetupDefaultConfigs()
        {
            //Green
            _greenConfig.DelayBeforeActivation = 0;
            _greenConfig.Flashing = 0;
            // Green ends at 55 and yellow spans 55 to 65, the same boundaries as the Normal
            // preset. Before SetType runs, the levels therefore match the designer's Normal Office
            // labels.
            _greenConfig.HighLevel = 55;
            _greenConfig.Intensity = 255;
            _greenConfig.LowLevel = 0;
            _greenConfig.NightDisable = 0;
            _greenConfig.NoiseMeasurement = Shared.Measurements.Measurement.laeq1s;
            _greenConfig.uiDelayAfterActivation = 1000;
            _greenConfig.UseAmbientLight = 0;

            //Yellow
            _yellowConfig.DelayBeforeActivation = 0;
            _yellowConfig.Flashing = 0;
            _yellowConfig.HighLevel = 65;
            _yellowConfig.Intensity = 255;
            _yellowConfig.LowLevel = 55;
            _yellowConfig.NightDisable = 0;
            _yellowConfig.NoiseMeasurement = Shared.Measurements.Measurement.laeq1s;
            _yellowConfig.uiDelayAfterActivation = 1000;
            _yellowConfig.UseAmbientLight = 0;

            //Red
            _redConfig.DelayBeforeActivation = 0;
            _redConfig.Flashing = 0;
            // 120 is the top of the red range. SetType only moves the red LowLevel, so red always
            // reaches up to 120.
            _redConfig.HighLevel = 120;
            _redConfig.Intensity = 255;
            _redConfig.LowLevel = 65;
            _redConfig.NightDisable = 0;
            _redConfig.NoiseMeasurement = Shared.Measurements.Measurement.laeq1s;
            _redConfig.uiDelayAfterActivation = 1000;
            _redConfig.UseAmbientLight = 0;

            //green bar
            _greenBarConfig.DelayBeforeActivation = 0;
            _greenBarConfig.Flashing = 0;
            _greenBarConfig.HighLevel = 55;
            _greenBarConfig.Intensity = 255;
            _greenBarConfig.LowLevel = 0;
            _greenBarConfig.NightDisable = 0;
            // The bar set uses the same levels as the lamp set and differs only in measuring
            // leq15min instead of laeq1s.
            _greenBarConfig.NoiseMeasurement = Shared.Measurements.Measurement.leq15min;
            _greenBarConfig.uiDelayAfterActivation = 1000;
            _greenBarConfig.UseAmbientLight = 0;

            //Yellow
            _yellowBarConfig.DelayBeforeActivation = 0;
            _yellowBarConfig.Flashing = 0;
            _yellowBarConfig.HighLevel = 65;
            _yellowBarConfig.Intensity = 255;
            _yellowBarConfig.LowLevel = 55;
            _yellowBarConfig.NightDisable = 0;
            _yellowBarConfig.NoiseMeasurement = Shared.Measurements.Measurement.leq15min;
            _yellowBarConfig.uiDelayAfterActivation = 1000;
            _yellowBarConfig.UseAmbientLight = 0;

            //Red
            _redBarConfig.DelayBeforeActivation = 0;
            _redBarConfig.Flashing = 0;
            _redBarConfig.HighLevel = 120;
            _redBarConfig.Intensity = 255;
            _redBarConfig.LowLevel = 65;
            _redBarConfig.NightDisable = 0;
            _redBarConfig.NoiseMeasurement = Shared.Measurements.Measurement.leq15min;
            _redBarConfig.uiDelayAfterActivation = 1000;
            _redBarConfig.UseAmbientLight = 0;

            //setting 'blank'(disable)
            _nightConfig.TopEnabled = false;
            _nightConfig.BottomEnabled = false;
            // Only hour, minute and second are used later, so the date has no effect. Start at
            // 22:00 and end at 08:00 describe an interval that crosses midnight, and both flags
            // are off, so the interval is written as disabled.
            _nightConfig.Start = new DateTime(2012, 01, 01, 22, 00, 00);
            _nightConfig.End = new DateTime(2012, 01, 01, 08, 00, 00);
        }

        /// <summary>
        /// LED config received event handler for meter socket
        /// </summary>
        /// <param name="led">led object</param>
        /// <param name="ledConfig">ledconfig object</param>
        private void LevelMeter_OnLedConfiguration2(Model.Common.LED led, LedConfig ledConfig)
        {
            // Replies for the lamp set, handled by this handler, go to _deviceGreen, _deviceYellow
            // and _deviceRed. Any other LED value is ignored and leaves the stored replies
            // unchanged.
            switch (led)
            {
                case Model.Common.LED.Green:
                    _deviceGreen = ledConfig;
                    break;
                case Model.Common.LED.Yellow:
                    _deviceYellow = ledConfig;
                    break;
                case Model.Common.LED.Red:
                    _deviceRed = ledConfig;
                    break;
            }
        }

        /// <summary>
        /// LED config received event handler for bar
        /// </summary>
        /// <param name="led">led object</param>
        /// <param name="ledConfig">ledconfig object</param>
        private void LevelMeter_OnLedConfiguration(Model.Common.LED led, LedConfig ledConfig)
        {
            // Replies handled here go to the bar fields, which DetermineOfficeType compares with
            // the leq15min configs.
            switch (led)
            {
                case Model.Common.LED.Green:
                    _deviceGreenBar = ledConfig;
                    break;
                case Model.Common.LED.Yellow:
                    _deviceYellowBar = ledConfig;
                    break;
                case Model.Common.LED.Red:
                    _deviceRedBar = ledConfig;
                    break;
            }
        }

        /// <summary>
        /// Setting up the meterSocket object (normally called 
        /// by the wrapper
        /// </summary>
        /// <param name="socket">MeterSocket object</param>
        public void meterSocket(MeterSocket socket)
        {
            // Must be set before the configure button or RefreshSettings is used. If it is null,
            // the first socket call throws inside their try blocks, and they only report an error.
            _socket = socket;
        }

        /// <summary>
        /// Event handler for connection state
        /// </summary>
        /// <param name="isConnected">true:connected, false:disconnected</param>
        void LevelMeter_OnConnectionChange(bool isConnected)
        {
            // The event may be raised on a non-UI thread, so the handler calls itself again on the
            // control's thread before it touches the button.
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), new object[] { isConnected });
                return;
            }
            // The button can be clicked only while a meter is connected. The designer starts it
            // disabled.
            configButton1.Enabled = isConnected;
        }

        /// <summary>
        /// Set the type of office
        /// </summary>
        /// <param name="type">office type: noisy, normal, quiet</param>
        public void SetType(QuickSetupType type)
        {
            //Ensure correct greenbar values based on General greenConfig
            try
            {
                //Lav
                _greenConfig.HighLevel = _officeLimits.First(x => x.OfficeType == type).Lower;
                // Each colour's LowLevel is set to the HighLevel of the colour below it, so the
                // ranges meet without gaps. With Noisy, for example, green ends at 60, yellow
                // covers 60 to 70 and red starts at 70.
                _yellowConfig.LowLevel = _greenConfig.HighLevel;

                //Høj
                _yellowConfig.HighLevel = _officeLimits.First(x => x.OfficeType == type).Upper;
                _redConfig.LowLevel = _yellowConfig.HighLevel;

                // The bar set gets the same two boundaries, so both sets must match the meter for
                // DetermineOfficeType to report Activated.
                _greenBarConfig.HighLevel = _greenConfig.HighLevel;
                _yellowBarConfig.LowLevel = _greenConfig.HighLevel;

                _yellowBarConfig.HighLevel = _yellowConfig.HighLevel;
                _redBarConfig.LowLevel = _yellowConfig.HighLevel;

                //Update Labels
                lblLower.Text = _yellowConfig.LowLevel.ToString();
                // The labels show the two boundaries: Noisy shows 60 and 70.
                lblUpper.Text = _yellowConfig.HighLevel.ToString();
            }
            catch { }

            // Runs even when the lookup above failed. For Unknown, no case matches and the titles
            // keep their previous text.
            switch (type)
            {
                case QuickSetupType.Noisy:
                    lblTitle.Text = "Noisy Office:";
                    lblOffice.Text = "Noisy Office";
                    break;
                case QuickSetupType.Normal:
                    lblTitle.Text = "Normal Office:";
                    lblOffice.Text = "Normal Office";
                    break;
                case QuickSetupType.Quiet:
                    lblTitle.Text = "Quiet Office:";
                    lblOffice.Text = "Quiet Office";
                    break;
            }
        }

        /// <summary>
        /// config button clicked, write configuration to device
        /// </summary>
        void configButton1_Click(object sender, EventArgs e)
        {
            // An Activated title means the meter already holds this preset, so clicking again
            // sends nothing.
            if (configButton1.Title == "Activated")
                return;

            // The socket writes run on a worker thread to keep the UI responsive. Any control
            // change is therefore marshalled back through Invoke.
            var thr = new Thread(() =>
            {
                try
                {
                    ProgressIndicator.DescribeAction("Writing settings to device..");

                    // The lamp set is written first, then progress reaches 50, then the bar set,
                    // the night interval and the log config. The log config is the same one that
                    // DefaultLogConfig serializes for the export.
                    _socket.WriteLedConfig(Model.Common.LED.Green, _greenConfig);
                    _socket.WriteLedConfig(Model.Common.LED.Yellow, _yellowConfig);
                    _socket.WriteLedConfig(Model.Common.LED.Red, _redConfig);

                    ProgressIndicator.HandleProgress(50);

                    _socket.WriteLedConfig2(Model.Common.LED.Green, _greenBarConfig);
                    _socket.WriteLedConfig2(Model.Common.LED.Yellow, _yellowBarConfig);
                    _socket.WriteLedConfig2(Model.Common.LED.Red, _redBarConfig);

                    //set night config to disabled
                    _socket.WriteNightConfig(_nightConfig.Start, _nightConfig.End, _nightConfig.TopEnabled, _nightConfig.BottomEnabled);

                    _socket.WriteLogConfig(Model.Common.FenlarioDefaultLog);

                    // The button is shown as Activated once every write has returned without an
                    // exception. It does not wait for the meter to confirm the values.
                    Invoke(new GuiSyncBool(CheckBoxThisOffice), true);
                    // The yellow LED config is requested again, so the meter's reply reaches the
                    // _deviceYellow handler.
                    _socket.RequestLedConfig(Model.Common.LED.Yellow);
                    ProgressIndicator.HandleProgress(100);
                }
                catch
                {
                    // Any failing write ends here. The button goes back to Configure so the user
                    // can try again.
                    ProgressIndicator.HandleError("Error setting light configuration");
                    Invoke(new GuiSyncBool(CheckBoxThisOffice), false);
                }
            });
            thr.Start();
        }

        /// <summary>
        /// color one button
        /// </summary>
        void CheckBoxThisOffice(bool check) {
            // Both branches enable the button. Only the title and image tell Activated and
            // Configure apart, and configButton1_Click reads the title.
            if (check)
            {
                configButton1.Title = "Activated";
                configButton1.Enabled = true;
                configButton1.ButtonImage = Resources._192x40_configurer_aktiv;
            }
            else
            {
                configButton1.Title = "Configure";
                configButton1.Enabled = true;
                configButton1.ButtonImage = Resources._192x40_configuration_pasiv;
            }

        }

        /// <summary>
        /// Update the view with new settings
        /// </summary>
        public void RefreshSettings()
        {
            // Does nothing without a connection. The button state then stays as it was.
            if (!LevelMeter.IsConnected)
                return;

            var thr = new Thread(() =>
            {
                try
                {
                    CommandProgress.DescribeAction("Reading settings from device..");
                    CommandProgress.HandleProgress(0);

                    // The pauses space out the requests. Replies come back through the LED config
                    // event handlers, not through these calls.
                    _socket.RequestLedConfig(Model.Common.LED.Green);
                    Thread.Sleep(100);
                    _socket.RequestLedConfig(Model.Common.LED.Yellow);
                    _socket.RequestLedConfig(Model.Common.LED.Red);

                    CommandProgress.HandleProgress(50);

                    Thread.Sleep(100);
                    _socket.RequestLedConfig2(Model.Common.LED.Green);
                    _socket.RequestLedConfig2(Model.Common.LED.Yellow);
                    _socket.RequestLedConfig2(Model.Common.LED.Red);
                    Thread.Sleep(50);
                    _socket.RequestNightConfig();
                    CommandProgress.HandleProgress(100);
                    // Compares whatever replies the handlers have stored by this point. A reply
                    // that arrives later is not part of this check.
                    DetermineOfficeType();
                }
                catch
                {
                    CommandProgress.HandleError("Error reading light configuration");
                }
            });
            thr.Start();
        }

        private delegate void GuiSync();
        private delegate void GuiSyncBool(bool t);
        /// <summary>
        /// Update so one button means the current selection
        /// </summary>
        private void DetermineOfficeType()
        {
            // Called from the RefreshSettings worker thread, so it runs itself again on the UI
            // thread before it changes the button.
            if (InvokeRequired)
            {
                Invoke(new GuiSync(DetermineOfficeType));
                return;
            }
            // True only when all twelve low and high levels are equal to the meter's values. One
            // differing boundary, or a reply that has not arrived, gives Configure.
            var check = (_greenConfig.LowLevel == _deviceGreen.LowLevel &&
                _greenConfig.HighLevel == _deviceGreen.HighLevel &&
                _yellowConfig.LowLevel == _deviceYellow.LowLevel &&
                _yellowConfig.HighLevel == _deviceYellow.HighLevel &&
                _redConfig.LowLevel == _deviceRed.LowLevel &&
                _redConfig.HighLevel == _deviceRed.HighLevel &&
                _greenBarConfig.LowLevel == _deviceGreenBar.LowLevel &&
                _greenBarConfig.HighLevel == _deviceGreenBar.HighLevel &&
                _yellowBarConfig.LowLevel == _deviceYellowBar.LowLevel &&
                _yellowBarConfig.HighLevel == _deviceYellowBar.HighLevel &&
                _redBarConfig.LowLevel == _deviceRedBar.LowLevel &&
                _redBarConfig.HighLevel == _deviceRedBar.HighLevel);
            CheckBoxThisOffice(check);
        }

        #region Save config to device
        /// <summary>
        /// Save config to USB device
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string path;
            // When the user cancels, nothing is shown, because SaveConfiguration returns false.
            if (SaveConfiguration(out path))
            {
                ProgressIndicator.DescribeAction("Successfully saved configuration to: " + path);
                ProgressIndicator.HandleProgress(100);
            }
        }

        /// <summary>
        /// Show save configuration popup
        /// </summary>
        /// <param name="destPath"></param>
        /// <returns></returns>
        private bool SaveConfiguration(out string destPath)
        {
            var success = false;

            // The dialog opens at the root of the first removable drive if there is one. Otherwise
            // it opens at the user's Documents folder.
            var removableDevices = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable);
            string startInPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (removableDevices.Count() > 0)
                startInPath = removableDevices.ElementAt(0).RootDirectory.FullName;

            var folderDialog = new FolderBrowserDialog();
            folderDialog.SelectedPath = startInPath;

            // Set before the dialog so that destPath has a value on every return path, including a
            // cancel.
            destPath = "";
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is always named config.bin in the chosen folder. FileMode.Create
                    // replaces any existing file with that name.
                    destPath = folderDialog.SelectedPath + "\\config.bin";

                    byte[] dataToSave = new byte[200];
                    byte[] cfg = GetRawConfig();
                    byte[] log = DefaultLogConfig();
                    byte[] display = DefaultDisplayConfig();
                    byte[] analog = DefaultAnalogConfig();
                    byte[] nighttime = GetNightInterval();
                    byte[] cfg2 = GetRawConfig2();

                    using (BinaryWriter bw = new BinaryWriter(File.Open(destPath, FileMode.Create)))
                    {
                        // The section order is fixed: lamp LEDs, log, display, analog, night interval,
                        // bar LEDs. Whatever reads the file depends on these offsets.
                        bw.Write(cfg);          //Led 1
                        bw.Write(log);          //Logger config
                        bw.Write(display);      //Display 1&2
                        bw.Write(analog);       //Analog 1
                        bw.Write(nighttime);    //Nighttime from-to
                        bw.Write(cfg2);         //Led configuration 2
                    }

                    success = true;
                }
                catch (Exception exc)
                {
                    // Any failure in serializing or writing shows its message, and the method
                    // returns false.
                    MessageBox.Show(exc.Message, "Failed to save all settings...");
                }
            }
            return success;
        }

        /// <summary>
        /// Extract LedConfig Settings
        /// </summary>
        /// <returns></returns>
        public byte[] GetRawConfig()
        {
            // Green, yellow and red are serialized and joined in that order. If each takes n
            // bytes, yellow starts at offset n and red at 2n.
            byte[] green = Controller.Helpers.SerializeMessage(_greenConfig);
            byte[] yellow = Controller.Helpers.SerializeMessage(_yellowConfig);
            byte[] red = Controller.Helpers.SerializeMessage(_redConfig);

            byte[] allRaw = new byte[green.Length + yellow.Length + red.Length];
            Array.Copy(green, allRaw, green.Length);
            Array.Copy(yellow, 0, allRaw, green.Length, yellow.Length);
            Array.Copy(red, 0, allRaw, green.Length + yellow.Length, red.Length);

            return allRaw;
        }

        /// <summary>
        /// Extract NightInterval Settings
        /// </summary>
        /// <returns></returns>
        public byte[] GetNightInterval()
        {
            byte[] allRaw = new byte[6];

            //Show / Hide Setting
            allRaw[0] = (byte)_nightConfig.Start.Hour;
            // Hours are 0 to 23, which fits in the low five bits, so bit 7 (top) and bit 6
            // (bottom) can share byte 0. For example, 22:00 with only TopEnabled gives 0x16 | 0x80
            // = 0x96.
            if (_nightConfig.TopEnabled)
                allRaw[0] |= 0x80;

            if (_nightConfig.BottomEnabled)
                allRaw[0] |= 0x40;

            // Bytes 1 to 5 hold start minute and second, then end hour, minute and second. The
            // defaults give 0x16,0,0,8,0,0.
            allRaw[1] = (byte)_nightConfig.Start.Minute;
            allRaw[2] = (byte)_nightConfig.Start.Second;
            allRaw[3] = (byte)_nightConfig.End.Hour;
            allRaw[4] = (byte)_nightConfig.End.Minute;
            allRaw[5] = (byte)_nightConfig.End.Second;    

            return allRaw;
        }
     
        /// <summary>
        /// Extract LedConfig Settings 2
        /// </summary>
        /// <returns></returns>
        public byte[] GetRawConfig2()
        {
            // Same layout as GetRawConfig, but with the leq15min bar configs. These bytes are
            // written as the last section of the file.
            byte[] green = Controller.Helpers.SerializeMessage(_greenBarConfig);
            byte[] yellow = Controller.Helpers.SerializeMessage(_yellowBarConfig);
            byte[] red = Controller.Helpers.SerializeMessage(_redBarConfig);

            byte[] allRaw = new byte[green.Length + yellow.Length + red.Length];
            Array.Copy(green, allRaw, green.Length);
            Array.Copy(yellow, 0, allRaw, green.Length, yellow.Length);
            Array.Copy(red, 0, allRaw, green.Length + yellow.Length, red.Length);

            return allRaw;
        }

        /// <summary>
        /// Add default Analog config
        /// </summary>
        /// <returns></returns>
        private byte[] DefaultAnalogConfig()
        {
            AnalogConfig config = new AnalogConfig();
            // The two outputs carry the same two measurements as the lamp and bar sets, over 0 to
            // 100 on a 0 to 10 V output.
            config.Out1 = Shared.Measurements.Measurement.laeq1s;
            config.Out2 = Shared.Measurements.Measurement.leq15min;
            config.outputType = OutputType.U0_10V;
            config.minimumDB = 0;
            config.maximumDB = 100;

            byte[] b = Controller.Helpers.SerializeMessage(config);

            return b;
        }

        /// <summary>
        /// Add default Display config
        /// </summary>
        /// <returns></returns>
        private byte[] DefaultDisplayConfig()
        {
            // A single byte made of two zero parts, so the display section is always 0x00.
            byte[] retVal = new byte[1];
            byte firstDisplay = 0;
            byte twoShevenDegree = 0;
            
            retVal[0] = (byte)(twoShevenDegree | firstDisplay);
            return retVal;
        }

        /// <summary>
        /// Add default Log config
        /// </summary>
        /// <returns></returns>
        private byte[] DefaultLogConfig()
        {
            byte[] retVal;
            // Serializes the same log config that the configure button writes to the meter, so the
            // exported file and the meter get the same log setup.
            return retVal = Controller.Helpers.SerializeMessage(Model.Common.FenlarioDefaultLog); ;
        }
    
        #endregion //end of save config to USB device
    }
}

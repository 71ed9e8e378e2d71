/*
 * Keeps the noise-level panel in step with attached meters and writes the user's choices back to
 * them. Day settings live in limitSlider1 and the plain-named combo boxes and delays, night
 * settings in limitSlider2 and the controls ending in 2, and both sets are mirrored in six LED
 * config fields, one per colour and period. Values reach the controls three ways: assigning
 * SelectedDevices, meter events that answer read requests, and known-device updates, each
 * marshalled onto the UI thread first. Clicking Configure copies the controls into the six fields
 * and then, on a background thread, writes them through the USB socket or, if none, the wireless
 * socket to every selected device. The GetRaw and GetNightInterval methods return the same values
 * as byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using ElreTec.Controller;

using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using ElreTec.Controller.UsbSockets;
using WirelessType = ElreTec.Shared.Structures.WirelessType;
using Structures = ElreTec.Shared.Structures;

namespace ElreTec.View
{
    public partial class DefineNoiseLevels : UserControl
    {
        /// <summary>
        /// Day configs for the three lamps. They are filled from meter events and from the controls
        /// in configButton1_Click and GetRawConfig, and the same instances are later copied onto
        /// KnownDevice records, so whatever was last written here is what gets sent and stored.
        /// </summary>
        Structures.LedConfig _green;
        Structures.LedConfig _yellow;
        Structures.LedConfig _red;

        /// <summary>
        /// Night counterparts of the day configs, filled by LevelMeter_OnLedConfiguration2 and from
        /// limitSlider2 and the controls ending in 2.
        /// </summary>
        Structures.LedConfig _greenNight;
        Structures.LedConfig _yellowNight;
        Structures.LedConfig _redNight;

        /// <summary>
        /// Devices the panel configures. The wireless write loops over all of them, while the USB
        /// write only stores settings back when exactly one is selected.
        /// </summary>
        private List<KnownDevice> _selectedDevices = new List<KnownDevice>();
        public List<KnownDevice> SelectedDevices
        {
            get
            {
                return _selectedDevices;
            }
            // The setter does nothing unless a USB meter or an 868 MHz receiver is connected, so
            // an assignment made while nothing is attached is dropped and the old list stays.
            set
            {
                try
                {
                    if (LevelMeter.IsConnected || WirelessDevices.F868MhzConnected)
                    {
                        _selectedDevices = value;

                        // A null or empty list is stored but leaves the controls and the Configure
                        // button untouched.
                        if (_selectedDevices != null && _selectedDevices.Count > 0)
                        {
                            // Configure is allowed over USB, or over radio only when none of the
                            // selected devices is of the Mqtt wireless type; one Mqtt device in
                            // the list disables it.
                            configButton1.Enabled = LevelMeter.IsConnected ||
                                !_selectedDevices.Exists(x => x.WirelessDeviceType == WirelessType.Mqtt);

                            // When the selected devices disagree on any setting there is no single
                            // value to show, so every control falls back to fixed defaults instead
                            // of showing the first device's values.
                            if (!SettingsEqual(_selectedDevices))
                            {
                                cmbFlashing.SelectedIndex = 0;
                                cmbFlashing2.SelectedIndex = 0;

                                // Index 2 is the third item added in the constructor, the laeq1s
                                // description.
                                cmbMeasurement.SelectedIndex = 2;
                                cmbMeasurement2.SelectedIndex = 2;

                                numDelayBefore.Value = 2;
                                numDelayBefore2.Value = 2;

                                numDelayAfter.Value = 2;
                                numDelayAfter2.Value = 2;

                                // Only the time of day matters here, because the pickers use the
                                // HH:mm format; this sets the night window to 08:00 through 16:00.
                                dtpStart.Value = new DateTime(2016, 1, 1, 8, 0, 0);
                                dtpEnd.Value = new DateTime(2016, 1, 1, 16, 0, 0);

                                limitSlider1.SetLimits(20, 80, 85);
                                limitSlider2.SetLimits(20, 80, 85);

                                chkNight.Checked = true;
                            }
                            else
                            {
                                // All devices hold the same settings, so the first one stands for
                                // the whole selection.
                                UpdateGuiWithDevice(_selectedDevices[0]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Tracks the USB meter connection as last reported by LevelMeter_OnConnectionChange;
        /// combined with _wirelessAvailable to enable the Configure button.
        /// </summary>
        private bool _usbAvailable;
        /// <summary>
        /// Set from outside through MeterSocket(); the USB read and write threads call it directly,
        /// so it must be assigned before RefreshSettings or a USB Configure runs.
        /// </summary>
        private MeterSocket _socket;
        /// <summary>
        /// Used only by the wireless branch of configButton1_Click and must be set before that
        /// branch runs.
        /// </summary>
        private WirelessSocket _wirelessSocket;
        public WirelessSocket WirelessSocket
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
        /// <summary>
        /// True only while a receiver is connected and reports the f868MHz type among its types.
        /// </summary>
        private bool _wirelessAvailable;

        public DefineNoiseLevels()
        {
            InitializeComponent();

            // Both sliders start from the same default green, yellow and red levels until a device
            // or meter supplies real ones.
            limitSlider1.SetLimits(20f, 80f, 85f);
            limitSlider2.SetLimits(20f, 80f, 85f);

            // The order of these four items matters: index 2 is used as the default in several
            // places, and UpdateGuiWithDevice finds a device's measurement by matching these
            // description strings.
            cmbMeasurement.Items.Add(Measurement.fastdBA.TypeDescription());
            cmbMeasurement.Items.Add(Measurement.slowdBA.TypeDescription());
            cmbMeasurement.Items.Add(Measurement.laeq1s.TypeDescription());
            cmbMeasurement.Items.Add(Measurement.LCpeak.TypeDescription());
            cmbMeasurement.SelectedIndex = 2;

            cmbMeasurement2.Items.Add(Measurement.fastdBA.TypeDescription());
            cmbMeasurement2.Items.Add(Measurement.slowdBA.TypeDescription());
            cmbMeasurement2.Items.Add(Measurement.laeq1s.TypeDescription());
            cmbMeasurement2.Items.Add(Measurement.LCpeak.TypeDescription());
            cmbMeasurement2.SelectedIndex = 2;

            // The default night window crosses midnight, 22:00 to 07:00 the next day; only the
            // times are shown by the pickers.
            dtpStart.Value = new DateTime(2000, 1, 1, 22, 0, 0);
            dtpEnd.Value = new DateTime(2000, 1, 2, 7, 0, 0);

            // All subscriptions are to static events, so they outlive nothing by themselves and
            // each handler may be raised from a non-UI thread, which is why every handler checks
            // InvokeRequired.
            WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;
            Common.OnKnownDeviceUpdated += Common_OnKnownDeviceUpdated;

            LevelMeter.OnLedConfiguration += LevelMeter_OnLedConfiguration;
            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            LevelMeter.OnLedConfiguration2 += LevelMeter_OnLedConfiguration2;
            LevelMeter.OnNightConfiguration += LevelMeter_OnNightConfiguration;
            LevelMeter.OnFirmwareVersion += LevelMeter_OnFirmwareVersion;
        }

        /// <summary>
        /// After the meter reports its firmware, the selection is replaced by the single known
        /// device matching LevelMeter.Id; the id arguments are not used. Because the list is
        /// cleared in place, any caller holding the same list object sees the change too.
        /// </summary>
        private void LevelMeter_OnFirmwareVersion(string version, string id, string longId)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.dFirmwareVersion(LevelMeter_OnFirmwareVersion), version, id, longId);
                return;
            }
            try
            {
                var device = Common.DeviceFromUniqueId(LevelMeter.Id);
                if (_selectedDevices != null)
                {
                    _selectedDevices.Clear();
                    _selectedDevices.Add(device);
                }
            }
            catch
            { }
        }

        public void MeterSocket(MeterSocket socket)
        {
            _socket = socket;
        }

        /// <summary>
        /// Loads one KnownDevice into every control, day and night. Delays arrive in milliseconds
        /// and are shown in seconds with a floor of one second, so 500 ms becomes 0.5 and is raised
        /// to 1, while 2500 ms shows as 2.5.
        /// </summary>
        private void UpdateGuiWithDevice(KnownDevice dev)
        {
            // A Flashing value of zero or less selects index 1 ("Lit"); any positive value selects
            // index 0 ("Flashing"). The same rule is applied in reverse when writing.
            cmbFlashing.SelectedIndex = dev.LedConfigRed.Flashing <= 0 ? 1 : 0;
            cmbFlashing2.SelectedIndex = dev.LedConfigRedNight.Flashing <= 0 ? 1 : 0;

            float val;

            // Matching is by the measurement's description string; if no item matches, the
            // previous selection stays.
            for (int n = 0; n < cmbMeasurement.Items.Count; n++)
            {
                if ((string)cmbMeasurement.Items[n] == dev.LedConfigRed.NoiseMeasurement.TypeDescription())
                {
                    cmbMeasurement.SelectedIndex = n;
                    break;
                }
            }
            for (int n = 0; n < cmbMeasurement2.Items.Count; n++)
            {
                if ((string)cmbMeasurement2.Items[n] == dev.LedConfigRedNight.NoiseMeasurement.TypeDescription())
                {
                    cmbMeasurement2.SelectedIndex = n;
                    break;
                }
            }
            val = dev.LedConfigRed.DelayBeforeActivation / 1000.0f;
            if (val < 1) val = 1;
            numDelayBefore.Value = (decimal)val;

            val = dev.LedConfigRedNight.DelayBeforeActivation / 1000.0f;
            if (val < 1) val = 1;
            numDelayBefore2.Value = (decimal)val;

            val = dev.LedConfigRed.uiDelayAfterActivation / 1000.0f;
            if (val < 1) val = 1;
            numDelayAfter.Value = (decimal)val;

            val = dev.LedConfigRedNight.uiDelayAfterActivation / 1000.0f;
            if (val < 1) val = 1;
            numDelayAfter2.Value = (decimal)val;

            dtpStart.Value = dev.NightConfig.Start;
            dtpEnd.Value = dev.NightConfig.End;

            // Each slider takes the low level of green, yellow and red in that order, read from
            // the matching day or night config.
            limitSlider1.SetLimits(dev.LedConfigGreen.LowLevel, dev.LedConfigYellow.LowLevel, dev.LedConfigRed.LowLevel);
            limitSlider2.SetLimits(dev.LedConfigGreenNight.LowLevel, dev.LedConfigYellowNight.LowLevel, dev.LedConfigRedNight.LowLevel);

            // Only TopEnabled is read; configButton1_Click writes the same value to both enabled
            // flags.
            chkNight.Checked = dev.NightConfig.TopEnabled;
        }

        /// <summary>
        /// Records USB availability and recomputes the button state; either USB or the 868 MHz
        /// receiver is enough to enable Configure.
        /// </summary>
        void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
                return;
            }
            _usbAvailable = isConnected;
            configButton1.Enabled = _usbAvailable | _wirelessAvailable;
        }

        /// <summary>
        /// Day LED configs arrive one colour per event. Green and yellow are only stored; the
        /// controls are refreshed when red arrives, using whatever green and yellow were stored
        /// last, so the requests are issued green, yellow, red to have red come last.
        /// </summary>
        void LevelMeter_OnLedConfiguration(Common.LED led, Structures.LedConfig ledConfig)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dLedConfiguration(LevelMeter_OnLedConfiguration), led, ledConfig);
                return;
            }
            switch (led)
            {
                case Common.LED.Green: _green = ledConfig; break;
                case Common.LED.Yellow: _yellow = ledConfig; break;
                case Common.LED.Red:
                {
                    _red = ledConfig;
                    limitSlider1.SetLimits(_green.LowLevel, _yellow.LowLevel, _red.LowLevel);

                    // No one-second floor here, unlike UpdateGuiWithDevice: 500 ms shows as 0.5.
                    numDelayAfter.Value = (decimal)(_red.uiDelayAfterActivation/1000.0f);
                    numDelayBefore.Value = (decimal)(_red.DelayBeforeActivation/1000.0f);

                    for (int n = 0; n < cmbMeasurement.Items.Count; n++)
                    {
                        if ((string) cmbMeasurement.Items[n] == _red.NoiseMeasurement.TypeDescription())
                        {
                            cmbMeasurement.SelectedIndex = n;
                            break;
                        }
                    }
                    // Maps Flashing 1 to index 0 ("Flashing") and 0 to index 1 ("Lit").
                    cmbFlashing.SelectedIndex = 1 - _red.Flashing;
                }
                    break;
            }
        }

        /// <summary>
        /// Night version of LevelMeter_OnLedConfiguration, filling the night fields and
        /// limitSlider2 when the red night config arrives.
        /// </summary>
        void LevelMeter_OnLedConfiguration2(Common.LED led, Structures.LedConfig ledConfig)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dLedConfiguration(LevelMeter_OnLedConfiguration2), led, ledConfig);
                return;
            }
            switch (led)
            {
                case Common.LED.Green: _greenNight = ledConfig; break;
                case Common.LED.Yellow: _yellowNight = ledConfig; break;
                case Common.LED.Red:
                    {
                        _redNight = ledConfig;
                        limitSlider2.SetLimits(_greenNight.LowLevel, _yellowNight.LowLevel, _redNight.LowLevel);

                        numDelayAfter2.Value = (decimal)(_redNight.uiDelayAfterActivation / 1000.0f);
                        numDelayBefore2.Value = (decimal)(_redNight.DelayBeforeActivation / 1000.0f);

                        for (int n = 0; n < cmbMeasurement2.Items.Count; n++)
                        {
                            if ((string)cmbMeasurement2.Items[n] == _redNight.NoiseMeasurement.TypeDescription())
                            {
                                cmbMeasurement2.SelectedIndex = n; 
                                break;
                            }
                        }
                        cmbFlashing2.SelectedIndex = 1 - _redNight.Flashing;
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the meter's night window and shows enabled1 in the checkbox; enabled2 is not
        /// used.
        /// </summary>
        void LevelMeter_OnNightConfiguration(DateTime dtstart, DateTime dtEnd, bool enabled1, bool enabled2)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dNightConfiguration(LevelMeter_OnNightConfiguration), dtstart, dtEnd, enabled1, enabled2);
                return;
            }
            try
            {
                dtpStart.Value = dtstart;
                dtpEnd.Value = dtEnd;
                if (enabled1)
                {
                    chkNight.Checked = true;
                }
                else
                {
                    chkNight.Checked = false;
                }

                // Called directly so the night controls are enabled or disabled to match the value
                // just set, whatever the checkbox itself raises.
                chkNight_CheckedChanged(this, null);
            }
            catch
            {
                // If either picker rejects the received time, both fall back to fixed times of
                // 08:00 and 23:00.
                dtpStart.Value = new DateTime(2012, 1, 1, 8, 0, 0);
                dtpEnd.Value = new DateTime(2012, 1, 1, 23, 0, 0);
            }
        }


        /// <summary>
        /// Refreshes the controls when a stored device changes, but only if that device is among
        /// the current selection, matched by UniqueId.
        /// </summary>
        private void Common_OnKnownDeviceUpdated(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceUpdated), newDev);
                return;
            }
            try
            {
                if (_selectedDevices != null)
                {
                    for (int n = 0; n < _selectedDevices.Count; n++)
                    {
                        if (_selectedDevices[n].UniqueId == newDev.UniqueId)
                        {
                            UpdateGuiWithDevice(newDev);
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Unlike the other handlers, the Invoke call sits inside the try, so an error in either
        /// the marshalling or the UI update is logged rather than raised.
        /// </summary>
        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange),
                        isConnected, type);
                }
                else
                {
                    // Wireless writes need a connected receiver that lists f868MHz; other receiver
                    // types leave wireless unavailable.
                    _wirelessAvailable = isConnected && type.Contains(WirelessType.f868MHz);
                    configButton1.Enabled = _usbAvailable | _wirelessAvailable;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when every device has equal settings for each of the six LED configs
        /// and the night config. The LED configs are compared with their own equality, the night
        /// configs through NightConfigComparer. Any exception is logged and reported as not equal.
        /// </summary>
        private bool SettingsEqual(List<KnownDevice> devices)
        {
            bool retval = false;

            try
            {
                var green = devices.Select(x => x.LedConfigGreen).ToList();
                var yellow = devices.Select(x => x.LedConfigYellow).ToList();
                var red = devices.Select(x => x.LedConfigRed).ToList();

                var greenNight = devices.Select(x => x.LedConfigGreenNight).ToList();
                var yellowNight = devices.Select(x => x.LedConfigYellowNight).ToList();
                var redNight = devices.Select(x => x.LedConfigRedNight).ToList();
                var nightCfg = devices.Select(x => x.NightConfig).ToList();
                var comparer = new NightConfigComparer();

                if (green.Distinct().Count() > 1 ||
                    yellow.Distinct().Count() > 1 ||
                    red.Distinct().Count() > 1 ||
                    greenNight.Distinct().Count() > 1 ||
                    yellowNight.Distinct().Count() > 1 ||
                    redNight.Distinct().Count() > 1 ||
                    nightCfg.Distinct(comparer).Count() > 1
                    )
                {
                    retval = false;
                }
                else
                {
                    retval = true;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Reads every control on the UI thread before any thread starts, so the background work
        /// uses captured values and the six fields rather than touching controls.
        /// </summary>
        private void configButton1_Click(object sender, EventArgs e)
        {
            var dtStart = dtpStart.Value;
            var dtEnd = dtpEnd.Value;
            var bNightConfig = chkNight.Checked;
            // The checkbox value goes to both enabled flags of the night config.
            var nightConfig = new Structures.NightConfig()
            {
                BottomEnabled = bNightConfig,
                TopEnabled = bNightConfig,
                Start = dtStart,
                End = dtEnd,
            };

            // Slider levels are rounded to whole numbers before sending, for example 79.6 becomes
            // 80. GetRawConfig does not round.
            _green.LowLevel = (float)Math.Round(limitSlider1.GetValue(Common.LED.Green));
            _yellow.LowLevel = (float)Math.Round(limitSlider1.GetValue(Common.LED.Yellow));
            _red.LowLevel = (float)Math.Round(limitSlider1.GetValue(Common.LED.Red));

            // Every lamp, day and night, gets the same fixed high level.
            _green.HighLevel = 130f;
            _yellow.HighLevel = 130f;
            _red.HighLevel = 130f;

            _green.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>();
            _yellow.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>();
            _red.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>(); ;

            // Only red carries flashing and delay settings; green and yellow keep whatever these
            // fields already held.
            if (cmbFlashing.SelectedIndex == 0) _red.Flashing = 1; else _red.Flashing = 0;
            // Seconds become whole milliseconds, for example 2.5 becomes 2500.
            _red.DelayBeforeActivation = (uint)(1000.0m * numDelayBefore.Value);
            _red.uiDelayAfterActivation = (uint)(1000.0m * numDelayAfter.Value);

            if (cmbFlashing2.SelectedIndex == 0) _redNight.Flashing = 1; else _redNight.Flashing = 0;
            _redNight.DelayBeforeActivation = (uint)(1000.0m * numDelayBefore2.Value);
            _redNight.uiDelayAfterActivation = (uint)(1000.0m * numDelayAfter2.Value);

            _greenNight.LowLevel = (float)Math.Round(limitSlider2.GetValue(Common.LED.Green));
            _yellowNight.LowLevel = (float)Math.Round(limitSlider2.GetValue(Common.LED.Yellow));
            _redNight.LowLevel = (float)Math.Round(limitSlider2.GetValue(Common.LED.Red));

            _greenNight.HighLevel = 130f;
            _yellowNight.HighLevel = 130f;
            _redNight.HighLevel = 130f;

            _greenNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>();
            _yellowNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>();
            _redNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>(); ;

            // A USB meter takes priority: the wireless branch runs only when no USB meter is
            // connected.
            if (LevelMeter.IsConnected)
            {
                var configThread = new Thread(()=>
                {
                    try
                    {
                        ProgressIndicator.DescribeAction("Writing settings to device..");

                        // Writes day configs, then night configs, then the night window, each
                        // followed by a progress step, so the bar climbs 5 to 40 during the
                        // writes.
                        _socket.WriteLedConfig(Common.LED.Green, _green);
                        DebugLog.Log("Green: " + _green.LowLevel);
                        ProgressIndicator.HandleProgress(5);
                        _socket.WriteLedConfig(Common.LED.Yellow, _yellow);
                        DebugLog.Log("Yellow: " + _yellow.LowLevel);
                        ProgressIndicator.HandleProgress(10);
                        _socket.WriteLedConfig(Common.LED.Red, _red);
                        DebugLog.Log("Red: " + _red.LowLevel);
                        ProgressIndicator.HandleProgress(15);

                        _socket.WriteLedConfig2(Common.LED.Green, _greenNight);
                        DebugLog.Log("Red Night: " + _greenNight.LowLevel);
                        ProgressIndicator.HandleProgress(20);
                        _socket.WriteLedConfig2(Common.LED.Yellow, _yellowNight);
                        DebugLog.Log("Red Night: " + _yellowNight.LowLevel);
                        ProgressIndicator.HandleProgress(25);
                        _socket.WriteLedConfig2(Common.LED.Red, _redNight);
                        DebugLog.Log("Red Night: " + _redNight.LowLevel);
                        ProgressIndicator.HandleProgress(30);

                        _socket.WriteNightConfig(dtStart, dtEnd, bNightConfig, bNightConfig);
                        DebugLog.Log("Night config: " + bNightConfig.ToString());
                        ProgressIndicator.HandleProgress(40);
                        // Reading everything back makes the meter raise the LED and night
                        // configuration events, which refresh the controls from what the device
                        // actually stored.
                        _socket.RequestLedConfig(Common.LED.Green);
                        DebugLog.Log("Request Green");
                        ProgressIndicator.HandleProgress(50);
                        _socket.RequestLedConfig(Common.LED.Yellow);
                        DebugLog.Log("Request Yellow");
                        ProgressIndicator.HandleProgress(60);
                        _socket.RequestLedConfig(Common.LED.Red);
                        DebugLog.Log("Request Red");
                        ProgressIndicator.HandleProgress(70);

                        _socket.RequestLedConfig2(Common.LED.Green);
                        DebugLog.Log("Request Green Night");
                        ProgressIndicator.HandleProgress(80);
                        _socket.RequestLedConfig2(Common.LED.Yellow);
                        DebugLog.Log("Request Yellow Night");
                        ProgressIndicator.HandleProgress(90);
                        _socket.RequestLedConfig2(Common.LED.Red);
                        DebugLog.Log("Request Red Night");
                        ProgressIndicator.HandleProgress(95);

                        _socket.RequestNightConfig();
                        DebugLog.Log("Request Night config");

                        // Only a single selection is saved back as a known device, since the USB
                        // link writes to one meter; a meter that is not a known device is
                        // looked up as null and not saved.
                        if (_selectedDevices != null)
                        {
                            if (_selectedDevices.Count == 1 && _selectedDevices[0] != null)
                            {
                                var dev = _selectedDevices[0];
                                dev.LedConfigGreen = _green;
                                dev.LedConfigYellow = _yellow;
                                dev.LedConfigRed = _red;
                                dev.LedConfigGreenNight = _greenNight;
                                dev.LedConfigYellowNight = _yellowNight;
                                dev.LedConfigRedNight = _redNight;
                                dev.NightConfig = nightConfig;

                                Common.UpdateKnownDevice(dev);
                            }
                        }

                        ProgressIndicator.HandleProgress(100);
                    }
                    catch
                    {
                        // Any failure in the sequence reports one error and stops; later writes in
                        // the sequence are not attempted.
                        ProgressIndicator.HandleError("Error setting light configuration\r\n" +
                                                    "Please wait a couple of seconds and try again...");
                    }
                });
                configThread.Start();
            }
            else if (_wirelessAvailable && _selectedDevices != null)
            {
                // Each selected device gets the same seven writes addressed by its channel, net
                // and id, each narrowed to a byte.
                var configThread = new Thread(() =>
                {
                    int n = 1;
                    bool errorOnce = false;
                    foreach (var device in _selectedDevices.ToList())
                    {
                        try
                        {
                            errorOnce = false;

                            // Shows position in the batch, for example "(2 of 3) Writing settings
                            // to" followed by the device name.
                            ProgressIndicator.DescribeAction("(" + n.ToString() + " of " +
                                _selectedDevices.Count.ToString() + ") Writing settings to " + device.Name);
                            n++;

                            ProgressIndicator.HandleProgress(10);
                            _wirelessSocket.SetLedConfig((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Green, _green);
                            ProgressIndicator.HandleProgress(20);
                            _wirelessSocket.SetLedConfig((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Yellow, _yellow);
                            ProgressIndicator.HandleProgress(30);
                            _wirelessSocket.SetLedConfig((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Red, _red);
                            ProgressIndicator.HandleProgress(40);
                            _wirelessSocket.SetLedConfig2((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Green, _greenNight);
                            ProgressIndicator.HandleProgress(50);
                            _wirelessSocket.SetLedConfig2((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Yellow, _yellowNight);
                            ProgressIndicator.HandleProgress(70);
                            _wirelessSocket.SetLedConfig2((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, Common.LED.Red, _redNight);

                            ProgressIndicator.HandleProgress(90);
                            _wirelessSocket.SetNightConfig((byte)device.WirelessChannel, (byte)device.WirelessNet,
                                (byte)device.WirelessId, nightConfig);

                            // The device record is updated only after all its writes succeeded, so
                            // a device that failed keeps its old stored settings.
                            device.LedConfigGreen = _green;
                            device.LedConfigYellow = _yellow;
                            device.LedConfigRed = _red;
                            device.LedConfigGreenNight = _greenNight;
                            device.LedConfigYellowNight = _yellowNight;
                            device.LedConfigRedNight = _redNight;
                            device.NightConfig = nightConfig;
                            Common.UpdateKnownDevice(device);
                        }
                        catch
                        {
                            // A failure on one device is reported, followed by a one-second pause,
                            // and the loop moves on to the next device.
                            ProgressIndicator.HandleError("Error setting light configuration on " + device.Name);
                            Thread.Sleep(1000);
                            errorOnce = true;
                        }
                    }
                    // errorOnce is reset at the start of each device, so after the loop it
                    // reflects the last device only; 100% is reported when that one succeeded.
                    if (!errorOnce)
                    {
                        ProgressIndicator.HandleProgress(100);
                    }
                });
                configThread.Start();
            }
        }

        /// <summary>
        /// Night controls are usable only while the night period is enabled; the stored values stay
        /// as they are when disabled.
        /// </summary>
        private void chkNight_CheckedChanged(object sender, EventArgs e)
        {
            dtpStart.Enabled = chkNight.Checked;
            dtpEnd.Enabled = chkNight.Checked;

            limitSlider2.Enabled = chkNight.Checked;
            cmbMeasurement2.Enabled = chkNight.Checked;
            cmbFlashing2.Enabled = chkNight.Checked;
            numDelayAfter2.Enabled = chkNight.Checked;
            numDelayBefore2.Enabled = chkNight.Checked;
        }


        /// <summary>
        /// Asks the USB meter for all day and night LED configs and the night window; the answers
        /// come back through the LevelMeter events, not from these calls. Nothing happens when no
        /// USB meter is connected.
        /// </summary>
        public void RefreshSettings()
        {
            if (LevelMeter.IsConnected)
            {
                var configThread = new Thread(()=>
                {
                    try
                    {
                        CommandProgress.DescribeAction("Reading settings from device..");
                        CommandProgress.HandleProgress(0);
                        _socket.RequestLedConfig(Common.LED.Green); // read settings for day green & yellow & red
                        _socket.RequestLedConfig(Common.LED.Yellow);
                        _socket.RequestLedConfig(Common.LED.Red);
                        _socket.RequestLedConfig2(Common.LED.Green); // read settings for night green & yellow & red
                        _socket.RequestLedConfig2(Common.LED.Yellow);
                        _socket.RequestLedConfig2(Common.LED.Red);
                        _socket.RequestNightConfig(); // read night times
                        CommandProgress.HandleProgress(100);
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading light configuration");
                    }
                });
                configThread.Start();
            }
        }

        /// <summary>
        /// Copies the day controls into the day fields, unrounded, and returns green, yellow and
        /// red serialized back to back. If each message were L bytes, yellow would start at offset
        /// L and red at 2L.
        /// </summary>
        public byte[] GetRawConfig()
        {

            _green.LowLevel = limitSlider1.GetValue(Common.LED.Green);
            _yellow.LowLevel = limitSlider1.GetValue(Common.LED.Yellow);
            _red.LowLevel = limitSlider1.GetValue(Common.LED.Red);

            _green.HighLevel = 130f;
            _yellow.HighLevel = 130f;
            _red.HighLevel = 130f;

            _green.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>();
            _yellow.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>();
            _red.NoiseMeasurement = ((string)cmbMeasurement.SelectedItem).GetValueFromDescription<Measurement>(); ;

            // Index 0 is "Flashing", stored as 1; any other selection stores 0.
            if (cmbFlashing.SelectedIndex == 0)
            {
                _red.Flashing = 1;
            }
            else
            {
                _red.Flashing = 0;
            }
            _red.DelayBeforeActivation = (uint)(1000.0m * numDelayBefore.Value);
            _red.uiDelayAfterActivation = (uint)(1000.0m * numDelayAfter.Value);

            var msg_led_config_green = _green.SerializeMessage();
            var msg_led_config_yellow = _yellow.SerializeMessage();
            var msg_led_config_red = _red.SerializeMessage();

            var rawConfig = new byte[msg_led_config_green.Length + msg_led_config_yellow.Length + msg_led_config_red.Length];
            Array.Copy(msg_led_config_green, rawConfig, msg_led_config_green.Length);
            Array.Copy(msg_led_config_yellow, 0, rawConfig, msg_led_config_green.Length, msg_led_config_yellow.Length);
            Array.Copy(msg_led_config_red, 0, rawConfig, msg_led_config_green.Length + msg_led_config_yellow.Length, msg_led_config_red.Length);

            return rawConfig;
        }

        /// <summary>
        /// Same as GetRawConfig but for the night fields and controls; the night window is not part
        /// of the returned bytes.
        /// </summary>
        public byte[] GetRawConfig2()
        {
            _greenNight.LowLevel = limitSlider2.GetValue(Common.LED.Green);
            _yellowNight.LowLevel = limitSlider2.GetValue(Common.LED.Yellow);
            _redNight.LowLevel = limitSlider2.GetValue(Common.LED.Red);

            _greenNight.HighLevel = 130f;
            _yellowNight.HighLevel = 130f;
            _redNight.HighLevel = 130f;

            _greenNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>();
            _yellowNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>();
            _redNight.NoiseMeasurement = ((string)cmbMeasurement2.SelectedItem).GetValueFromDescription<Measurement>(); ;

            if (cmbFlashing2.SelectedIndex == 0)
            {
                _redNight.Flashing = 1;
            }
            else
            {
                _redNight.Flashing = 0;
            }
            _redNight.DelayBeforeActivation = (uint)(1000.0m * numDelayBefore2.Value);
            _redNight.uiDelayAfterActivation = (uint)(1000.0m * numDelayAfter2.Value);

            var dtStart = dtpStart.Value;
            var dtEnd = dtpEnd.Value;
            bool bNightConfig = chkNight.Checked;
            var msg_led_config_greenNight = _greenNight.SerializeMessage();
            var msg_led_config_yellowNight = _yellowNight.SerializeMessage();
            var msg_led_config_redNight = _redNight.SerializeMessage();

            var rawConfig = new byte[msg_led_config_greenNight.Length + msg_led_config_yellowNight.Length + msg_led_config_redNight.Length];
            Array.Copy(msg_led_config_greenNight, rawConfig, msg_led_config_greenNight.Length);
            Array.Copy(msg_led_config_yellowNight, 0, rawConfig, msg_led_config_greenNight.Length, msg_led_config_yellowNight.Length);
            Array.Copy(msg_led_config_redNight, 0, rawConfig, msg_led_config_greenNight.Length + msg_led_config_yellowNight.Length, msg_led_config_redNight.Length);

            return rawConfig;
        }

        /// <summary>
        /// Packs the night window into six bytes: start hour, minute, second, then end hour,
        /// minute, second.
        /// </summary>
        public byte[] GetNightInterval()
        {
            var rawConfig = new byte[6];

            if (chkNight.Checked)
            {
                // Hours stay below 64, so the top two bits of byte 0 carry the enabled flags
                // (top 0x80, bottom 0x40), both set as the USB write sets them; an enabled start
                // of 22:00 gives 0xC0 | 22 = 214.
                rawConfig[0] = (byte)(0xC0 | dtpStart.Value.Hour);
            }
            else
            {
                rawConfig[0] = (byte)dtpStart.Value.Hour;
            }
            rawConfig[1] = (byte)dtpStart.Value.Minute;
            rawConfig[2] = (byte)dtpStart.Value.Second;
            rawConfig[3] = (byte)dtpEnd.Value.Hour;
            rawConfig[4] = (byte)dtpEnd.Value.Minute;
            rawConfig[5] = (byte)dtpEnd.Value.Second;

            return rawConfig;
        }
    }
}

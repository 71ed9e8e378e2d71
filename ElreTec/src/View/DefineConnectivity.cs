/*
 * Hosts two settings panels: one moves a meter's network and data-destination settings between the
 * screen and a USB-attached meter, and the other edits the alert e-mail sender. On refresh, a
 * background thread asks the file socket for the device's connection and enterprise files, and the
 * completion callbacks marshal to the UI thread to decode them into the two editor controls. On
 * Configure, the input is checked, the two editors' settings are merged into one config, and both
 * files are built on the UI thread. A worker thread then writes the files one after another, using
 * a shared auto-reset event that the completion callback signals, and finally sets the meter's
 * clock. Both sockets must be handed in before either path runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;

using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Controller;
using ElreTec.Controller.UsbSockets;
using ElreTec.DebugTools;
using ElreTec.Model.CloudV2;

namespace ElreTec.View
{
    /// <summary>
    /// Settings panel whose Configure button is only enabled while a meter is connected; the file
    /// and meter sockets come from outside through fileSocket and meterSocket.
    /// </summary>
    public partial class DefineConnectivity : UserControl
    {
        FileSocket _filesocket;
        MeterSocket _metersocket;

        private IContainer components;
        private ConfigButton configButton1;
        private Panel panel3;
        private Label label1;
        private Panel panel2;
        private PictureBox pictureBox1;
        private Panel panel4;
        private ConnectivityConfig _connectConfig;
        private Label label8;
        private CloudConfig _cloudConfig;

        /// <summary>
        /// Created unsignalled; the writer thread resets it before each write and blocks on it, and
        /// Complete sets it when the device confirms, so only one write is awaited at a time.
        /// </summary>
        AutoResetEvent _waitWrite = new AutoResetEvent(false);

        int _pendingReads;
        volatile bool _readFailed;

        private void ReadDone(bool ok)
        {
            if (!ok) _readFailed = true;
            if (Interlocked.Decrement(ref _pendingReads) == 0)
                ProgressIndicator.NotifyReadFinished(!_readFailed);
        }

        public DefineConnectivity()
        {
            InitializeComponent();
            LabelFit.Fit(this);
            // Both are static events that may fire off the UI thread, so the handlers below
            // re-enter themselves through Invoke before touching controls.
            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            Model.Library.OnRemoteSitesChanged += Library_OnRemoteSitesChanged;
        }

        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                Invoke(new Model.LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
            }
            else
            {
                // Tracks the meter link so a write can only be started while a device is attached;
                // the designer starts the button disabled.
                configButton1.Enabled = isConnected;
            }
        }

        private void Library_OnRemoteSitesChanged()
        {
            if (this.InvokeRequired)
            {
                Invoke(new System.Action(() => { Library_OnRemoteSitesChanged(); }));
            }
            else
            {
                try
                {
                    // A failure while rebuilding the site list is only logged, so a bad remote
                    // update never escapes the event handler.
                    _cloudConfig.RefreshSiteIdControl();
                }
                catch (Exception e)
                {
                    DebugLog.Log(e.Message);
                }
            }
        }
        
        public void fileSocket(FileSocket socket)
        {
            _filesocket = socket;
        }
        
        public void meterSocket(MeterSocket socket)
        {
            _metersocket = socket;
        }

        /// <summary>
        /// The editors are always cleared and reset to the login-dependent default destination;
        /// device values are read over them only when a meter is connected.
        /// </summary>
        public void RefreshSettings()
        {
            if (LevelMeter.IsConnected)
            {
                _connectConfig.ClearFields();
                _cloudConfig.ClearFields();
                _cloudConfig.RefreshSiteIdControl();
                _cloudConfig.SetDefaultDestination(NoiseWebService.IsLoggedIn());
                // Reads run off the UI thread so the form stays responsive; their results come
                // back through ReadComplete and ReadEnterpriseBinComplete, which marshal onto the
                // UI thread themselves.
                _pendingReads = 2;
                _readFailed = false;
                Thread doubleReaderThread = new Thread(() =>
                {
                    //load connectivity configuration
                    try
                    {
                        CommandProgress.DescribeAction("Reading settings from device..");
                        CommandProgress.HandleProgress(0);
                        // If the socket was never set, the resulting exception is caught below and
                        // shown as a read error instead of ending the thread.
                        _filesocket.ReaderAsync("1:/connect.bin", Progress, ReadComplete);
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading connectivity settings");
                        ReadDone(false);
                    }

                    //load connectivity enterprise setting
                    try
                    {
                        CommandProgress.DescribeAction("Reading WPA2 Enterprise settings from device..");
                        CommandProgress.HandleProgress(0);
                        // Issued right after the first request without waiting for its callback,
                        // so the two callbacks may arrive in either order.
                        _filesocket.ReaderAsync("1:/enterprise.bin", Progress, ReadEnterpriseBinComplete);
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading WPA2 Enterprise settings");
                        ReadDone(false);
                    }
                });

                doubleReaderThread.Start();
            }
            else
            {
                _connectConfig.ClearFields();
                _cloudConfig.ClearFields();
                _cloudConfig.RefreshSiteIdControl();
                _cloudConfig.SetDefaultDestination(NoiseWebService.IsLoggedIn());
            }
        }

        delegate void OnReadComplete(bool isSuccess, byte[] data);
        /// <summary>
        /// Runs on the UI thread; on success it decodes the file and merges the decoded values into
        /// the connectivity editor's current config.
        /// </summary>
        void ReadComplete(bool isSuccess, byte[] data)
        {
            if (this.InvokeRequired)
            {
                Invoke(new OnReadComplete(ReadComplete), isSuccess, data);
            }
            else
            {
                try
                {
                    if (isSuccess == true)
                    {
                        // A malformed buffer throws here or in the merge, and the catch below logs
                        // it and shows a decode error.
                        ConnectivityConfigTarget cfg = new ConnectivityConfigTarget(data);
                        Model.Common.ConnectivityConfig cfgx = _connectConfig.Config;//gets all settings from Control object 
                        cfg.UpdateConnectivityConfig(cfgx);

                        // show MQTT broker URL or cloud broker URL?
                        if (cfgx.Url.StartsWith(MqttCloudHostWs.Url))
                        {
                            // The device stores the websocket host of the cloud broker, but the
                            // editor shows the plain cloud host with its port and credentials;
                            // GetMergedConfig maps it back on write, so a stored value starting
                            // with the websocket URL round-trips unchanged.
                            cfgx.Url = MqttCloudHost.Url;
                            cfgx.Port = MqttCloudHost.Port;
                            cfgx.User = MqttCloudHost.User;
                            cfgx.Pass = MqttCloudHost.Pass;
                        }

                        _connectConfig.Config = cfgx;
                        // The same object goes to both editors so the broker section reflects what
                        // was read from the device.
                        _cloudConfig.Config = cfgx;
                        _cloudConfig.RefreshSiteIdControl();

                        CommandProgress.HandleProgress(100);
                        ReadDone(true);
                    }
                    else
                    {
                        CommandProgress.HandleError("No connectivity settings on the device");
                        ReadDone(false);
                    }
                }
                catch (Exception e)
                {
                    DebugLog.Log(e.Message);
                    CommandProgress.HandleError("Error decoding connectivity settings");
                    ReadDone(false);
                }
            }
        }

        delegate void OnReadEnterpriseBinComplete(bool isSuccess, byte[] data);
        /// <summary>
        /// A failed read is ignored without a message, unlike ReadComplete, so a device without an
        /// enterprise file leaves the cleared fields in place.
        /// </summary>
        void ReadEnterpriseBinComplete(bool isSuccess, byte[] data)
        {
            if (this.InvokeRequired)
            {
                Invoke(new OnReadEnterpriseBinComplete(ReadEnterpriseBinComplete), isSuccess, data);
            }
            else
            {
                try
                {
                    if (isSuccess == true)
                    {
                        ConnectivityEnterpriseTarget cfg = new ConnectivityEnterpriseTarget(data);
                        Model.Common.ConnectivityConfig cfgx = _connectConfig.Config;//gets all Enterprise settings from Control object 
                        // Only the enterprise fields are merged into the connectivity editor; the
                        // broker editor is not updated from this file.
                        cfg.UpdateConnectivityConfig(cfgx);
                        _connectConfig.Config = cfgx;

                        CommandProgress.HandleProgress(100);
                    }
                    ReadDone(true);
                }
                catch (Exception e)
                {
                    DebugLog.Log(e.Message);
                    CommandProgress.HandleError("Error decoding WPA2 Enterprise settings");
                    ReadDone(false);
                }
            }
        }

        // Ask _connectConfig view for the networking configuration,
        // and _cloudConfig for the broker configuration.
        private Model.Common.ConnectivityConfig GetMergedConfig()
        {
            Model.Common.ConnectivityConfig cfgx = _connectConfig.Config;
            Model.Common.ConnectivityConfig cfgy = _cloudConfig.Config;
            // Network fields come from the connectivity editor, and every broker field is then
            // overwritten from the cloud editor, so the cloud editor wins for these six values.
            cfgx.SiteId = cfgy.SiteId;
            cfgx.Url = cfgy.Url;
            cfgx.User = cfgy.User;
            cfgx.Pass = cfgy.Pass;
            cfgx.Port = cfgy.Port;
            cfgx.UpdatePeriod = cfgy.UpdatePeriod;
            // Inverse of the mapping in ReadComplete: any URL starting with the plain cloud host
            // is replaced by the websocket host's URL, port, user and password before
            // serialization.
            if (cfgx.Url.StartsWith(MqttCloudHost.Url))
            {
                cfgx.Url = MqttCloudHostWs.Url;
                cfgx.Port = MqttCloudHostWs.Port;
                cfgx.User = MqttCloudHostWs.User;
                cfgx.Pass = MqttCloudHostWs.Pass;
            }

            // add posix timezone
            if (String.IsNullOrEmpty(cfgx.PosixTimeZone))
            {
                // A time zone already present in the config is kept; only a null or empty one is
                // filled from the PC's local zone.
                cfgx.PosixTimeZone = Common.GetLocalPosixTimeZone();
            }

            return cfgx;
        }

        private void configButton1_Click(object sender, System.EventArgs e)
        {


            //validation
            string Identity = _connectConfig.Config.EnterpriseIdentity.ToString();
            string Enterprise_username = _connectConfig.Config.EnterpriseUsername.ToString();
            // The stored Wi-Fi password is kept encrypted in the config, so its length is checked
            // on the decrypted text.
            string Enterprise_Pass = Crypto.Decrypt(_connectConfig.Config.Password);
            string SSID = _connectConfig.Config.SSID.ToString();
            switch (_connectConfig.Config.Technology)
            {
                case ConnectivityTechnology.WPA2PSK:
                    // The accepted SSID length is 1 to 31 characters; for example, 32 characters
                    // is rejected.
                    if (SSID.Length == 0 || SSID.Length >= 32)
                    {
                        MessageBox.Show("WPA2 PSK requires SSID of less than 31 characters");
                        return;
                    }
                    // The accepted password length is 8 to 63 characters, and the same rule
                    // applies to both WPA2 modes.
                    if (Enterprise_Pass.Length < 8 || Enterprise_Pass.Length >= 64)
                    {
                        MessageBox.Show("WPA2 PSK requires Wifi password between 8 and 64 characters");
                        return;
                    }
                    break;
                case ConnectivityTechnology.WPA2Enterprise:
                    if (SSID.Length == 0 || SSID.Length >= 32)
                    {
                        MessageBox.Show("WPA2 Enterprise requires SSID of less than 31 characters");
                        return;
                    }
                    if (Enterprise_Pass.Length < 8 || Enterprise_Pass.Length >= 64)
                    {
                        MessageBox.Show("WPA2 Enterprise requires Wifi password between 8 and 64 characters");
                        return;
                    }

                    // Identity and username must each be 1 to 127 characters; LAN and other
                    // technologies skip all of these checks.
                    if (Identity.Length == 0 || Identity.Length >= 128)
                    {
                        MessageBox.Show("WPA2 Enterprise requires identity. Max 127 characters");
                        return;
                    }
                    if (Enterprise_username.Length == 0 || Enterprise_username.Length >= 128)
                    {
                        MessageBox.Show("WPA2 Enterprise requires username. Max 127 characters");
                        return;
                    }
                    break;
            }

            // Read on the UI thread and captured by the worker, which must not query the controls
            // itself.
            ConnectivityBrokerSetup brokerChoice = _cloudConfig.BrokerChoice;

            switch (brokerChoice)
            {
                case ConnectivityBrokerSetup.NoBroker:
                    MessageBox.Show("No data destination has been set up.");
                    return;
                case ConnectivityBrokerSetup.LocalBroker:
                    // Both broker modes require a site ID; for the cloud broker, an empty one
                    // means no site was picked from the logged-in user's list.
                    if (_cloudConfig.Config.SiteId == "")
                    {
                        MessageBox.Show("No site ID entered");
                        return;
                    }
                    break;
                case ConnectivityBrokerSetup.CloudBroker:
                    if (_cloudConfig.Config.SiteId == "")
                    {
                        MessageBox.Show("You need to log in as the site-owner. After logging in, a list of the user's sites will be available.");
                        return;
                    }
                    break;
            }

            // The merge and both serializable targets are built here, before the thread starts, so
            // the worker only handles prepared data and never reads the editors.
            Model.Common.ConnectivityConfig cfg = GetMergedConfig();

            //prepare ConnectivityConfig Target for serialization
            ConnectivityConfigTarget cfgC = new ConnectivityConfigTarget(cfg);

            // prepare ConnectivityEnterpriseTarget for serialization
            ConnectivityEnterpriseTarget cfgE = new ConnectivityEnterpriseTarget(cfg);
            ConnectivityTechnology technology = cfg.Technology;

            Thread doubleWriterThread = new Thread(() =>
            {
                try
                {
                    //first serialize connect.bin
                    ProgressIndicator.DescribeAction("Writing LAN/WLAN configuration to the device...");
                    ProgressIndicator.HandleProgress(10);

                    // ── Onboard via NoiseWeb only when Cloud broker is explicitly chosen ──
                    // The cloud password must not land on device flash under "No data destination"
                    // or Local Broker modes — onboarding is a Cloud-mode-only concern.
                    if (brokerChoice == ConnectivityBrokerSetup.CloudBroker
                     && NoiseWebService.IsLoggedIn())
                    {
                        ProgressIndicator.DescribeAction("Provisioning device credentials...");
                        // Requests broker credentials for this meter's serial; only the outcomes
                        // handled below change what gets written.
                        var mintResult = NoiseWebService.MintMqttCredentialBySerial(LevelMeter.Id);

                        switch (mintResult.Outcome)
                        {
                            case MqttCredentialOutcome.Minted:
                                // Override Url/Port/User/Pass with server-issued values
                                cfgC.SetMqttCredential(
                                    mintResult.Url,
                                    mintResult.Username,
                                    mintResult.Secret,
                                    mintResult.Port);
                                break;

                            case MqttCredentialOutcome.Forbidden:
                                // Hard fail — stop before writing connect.bin.
                                ProgressIndicator.HandleError(
                                    "You don't have permission to onboard devices for this organisation.");
                                // Returning here skips both writes and the clock update, so
                                // nothing reaches the device.
                                return;

                            default:
                                // Fall back to the default credentials.
                                break;
                        }
                    }

                    Thread.Sleep(100);

                    _waitWrite.Reset();
                    _filesocket.WriteAsync("1:/connect.bin", cfgC.GetBytes(), Progress, Complete);

                    // Waits up to 25 seconds for Complete to signal; on a timeout the enterprise
                    // file is not attempted.
                    bool writeOk = _waitWrite.WaitOne(25000);
                    if (!writeOk)
                    {
                        ProgressIndicator.HandleError("Failed to write connection info on device");
                    }
                    else if (technology == ConnectivityTechnology.WPA2Enterprise)
                    {
                        ProgressIndicator.DescribeAction("Writing WPA2 Enterprise configuration to the device...");
                        ProgressIndicator.HandleProgress(10);

                        _waitWrite.Reset();
                        _filesocket.WriteAsync("1:/enterprise.bin", cfgE.GetBytes(), Progress, Complete);

                        writeOk = _waitWrite.WaitOne(25000);
                        if (!writeOk)
                        {
                            ProgressIndicator.HandleError("Failed to write enterprise.bin to device");
                        }
                    }

                    // Runs even after a write timeout, setting the meter clock to the PC's local
                    // time.
                    _metersocket.SetTime(DateTime.Now);
                    if (writeOk)
                    {
                        ProgressIndicator.HandleProgress(100);
                    }
                    ProgressIndicator.NotifyWriteFinished(writeOk);
                }
                catch (Exception e1)
                {
                    DebugLog.Log(e1.Message);
                    ProgressIndicator.HandleError("Failed transferring LAN/WLAN configuration to device");
                }

            });
            doubleWriterThread.Start();
        }

        /// <summary>
        /// Progress callback shared by reads and writes; the float is truncated, so 42.9 percent
        /// shows as 42.
        /// </summary>
        void Progress(float percent)
        {
            ProgressIndicator.HandleProgress((Int32)percent);
        }

        /// <summary>
        /// Only success signals the wait handle; a failure reports an error and leaves the worker
        /// waiting until its timeout expires.
        /// </summary>
        void Complete(bool result)
        {
            if (result == true) {
                _waitWrite.Set();
            } else {
                ProgressIndicator.HandleError("Failed transferring LAN/WLAN configuration to device");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and defaults for the panel; the starting config object seeds the connectivity
        /// editor before any device read replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            Model.Common.ConnectivityConfig connectivityConfig1 = new Model.Common.ConnectivityConfig();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefineConnectivity));
            this.panel3 = new Panel();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.panel4 = new Panel();
            this.label8 = new Label();
            this._connectConfig = new ConnectivityConfig();
            this._cloudConfig = new CloudConfig();
            this.configButton1 = new ConfigButton();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(58, 69, 76);
            this.panel3.Location = new Point(29, 444);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1010, 3);
            this.panel3.TabIndex = 51;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(76, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(159, 25);
            this.label1.TabIndex = 50;
            this.label1.Text = "Connectivity";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(58, 69, 76);
            this.panel2.Location = new Point(30, 56);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1010, 1);
            this.panel2.TabIndex = 49;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.Alarm_40x40;
            this.pictureBox1.Location = new Point(30, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(40, 40);
            this.pictureBox1.TabIndex = 48;
            this.pictureBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.FromArgb(58, 69, 76);
            this.panel4.Location = new Point(30, 6);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1010, 3);
            this.panel4.TabIndex = 47;
            // 
            // label8
            // 
            this.label8.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(30, 446);
            this.label8.Name = "label8";
            this.label8.Size = new Size(435, 42);
            this.label8.TabIndex = 58;
            this.label8.Text = "Note: WIFI settings can only be transferred to your device when it is directly connected to your PC via a USB cable. ";
            // 
            // _connectConfig
            // 
            this._connectConfig.AutoScroll = true;
            this._connectConfig.AutoSize = true;
            this._connectConfig.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            connectivityConfig1.APN = "";
            connectivityConfig1.EnterpriseIdentity = "";
            connectivityConfig1.EnterpriseUsername = "";
            connectivityConfig1.Gw = new byte[] { 192, 168, 0, 1 };
            connectivityConfig1.HostName = "";
            connectivityConfig1.InternetSetup = ConnectivityInternetSetup.None;
            connectivityConfig1.Ip = new byte[] { 192, 168, 0, 2 };
            connectivityConfig1.MAC = null;
            connectivityConfig1.Modbus_HostIp = new byte[4];
            connectivityConfig1.Modbus_IsClient = false;
            connectivityConfig1.Modbus_Offset_Dosi = 0;
            connectivityConfig1.Modbus_Offset_Fast = 0;
            connectivityConfig1.Modbus_Offset_Slow = 0;
            connectivityConfig1.Modbus_Port = 0;
            connectivityConfig1.Modbus_UnitId = 0;
            connectivityConfig1.Modbus_Use = false;
            connectivityConfig1.Pass = "";
            connectivityConfig1.Password = new byte[0];
            connectivityConfig1.Port = 8883;
            connectivityConfig1.SiteId = "ENKODER";
            connectivityConfig1.SSID = "";
            connectivityConfig1.Sub = new byte[] { 255, 255, 255, 0 };
            connectivityConfig1.Technology = ConnectivityTechnology.LAN;
            connectivityConfig1.UpdatePeriod = 1;
            connectivityConfig1.Url = "192.168.68.120";
            connectivityConfig1.User = "";
            this._connectConfig.Config = connectivityConfig1;
            this._connectConfig.Location = new Point(30, 60);
            this._connectConfig.Name = "_connectConfig";
            this._connectConfig.Size = new Size(1009, 222);
            this._connectConfig.TabIndex = 52;
            // 
            // _cloudConfig
            // 
            this._cloudConfig.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._cloudConfig.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._cloudConfig.Location = new Point(30, 288);
            this._cloudConfig.Margin = new Padding(6);
            this._cloudConfig.Name = "_cloudConfig";
            this._cloudConfig.Size = new Size(1009, 150);
            this._cloudConfig.TabIndex = 61;
            // 
            // configButton1
            // 
            this.configButton1.ButtonImage = ((Image)(resources.GetObject("configButton1.ButtonImage")));
            this.configButton1.Enabled = false;
            this.configButton1.ForeColor = Color.PaleGreen;
            this.configButton1.Location = new Point(847, 448);
            this.configButton1.Margin = new Padding(0);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new Size(192, 40);
            this.configButton1.TabIndex = 46;
            this.configButton1.Title = "Configure";
            this.configButton1.Click += new EventHandler(this.configButton1_Click);
            // 
            // DefineConnectivity
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label8);
            this.Controls.Add(this._cloudConfig);
            this.Controls.Add(this._connectConfig);
            this.Controls.Add(this.configButton1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel4);
            this.Name = "DefineConnectivity";
            this.Size = new Size(1069, 512);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Lets the user edit, save, discard or test the e-mail sender settings; nothing here talks to
    /// the meter.
    /// </summary>
    public class DefineEmailConfiguration : UserControl
    {
        private IContainer components;
        private Button configButton1;
        private Panel panel2;
        private Panel panel1;
        private Label label1;
        private EmailConfiguration emailConfiguration1;
        private Button btnTest;
        private Button btnDiscard;
        private TextBox txtRecipient;
        private Label label2;

        public DefineEmailConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pulls the stored sender settings into the editor, overwriting anything typed; Discard
        /// relies on this to undo edits.
        /// </summary>
        public void LoadSettings()
        {
            emailConfiguration1.SetContent(Common.GetEmailConfig());
        }

        /// <summary>
        /// Saves the editor's current content; the progress indicator jumps from 50 to 100 percent
        /// because the save is a single synchronous call.
        /// </summary>
        private void configButton1_Click(object sender, System.EventArgs e)
        {
            try
            {
                ProgressIndicator.DescribeAction("Saving email sender configuration...");
                ProgressIndicator.HandleProgress(50);

                Common.SaveCustomEmailConfig(emailConfiguration1.GetContent());

                ProgressIndicator.HandleProgress(100);
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is what the user sees.
                ProgressIndicator.HandleError(ex.ToString());
            }
        }

        private void btnDiscard_Click(object sender, System.EventArgs e)
        {
            LoadSettings();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Uses the editor's current content even if it is unsaved, so a test can run before
            // Configure; the recipient text is passed on unchecked.
            AlarmEmail.SendTestEmail(txtRecipient.Text, emailConfiguration1.GetContent());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout for the e-mail panel; the buttons and recipient box are anchored to the right so
        /// they follow the panel's width.
        /// </summary>
        private void InitializeComponent()
        {
            this.configButton1 = new Button();
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.btnTest = new Button();
            this.btnDiscard = new Button();
            this.txtRecipient = new TextBox();
            this.label2 = new Label();
            this.emailConfiguration1 = new EmailConfiguration();
            this.SuspendLayout();
            // 
            // configButton1
            // 
            this.configButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.configButton1.BackgroundImage = Properties.Resources._192x40_configuration_pasiv;
            this.configButton1.BackgroundImageLayout = ImageLayout.Stretch;
            this.configButton1.FlatAppearance.BorderSize = 0;
            this.configButton1.FlatStyle = FlatStyle.Flat;
            this.configButton1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.configButton1.ForeColor = Color.White;
            this.configButton1.Location = new Point(800, 418);
            this.configButton1.Margin = new Padding(2);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new Size(238, 41);
            this.configButton1.TabIndex = 50;
            this.configButton1.Text = "Configure";
            this.configButton1.UseVisualStyleBackColor = true;
            this.configButton1.Click += new EventHandler(this.configButton1_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = Color.FromArgb(58, 69, 76);
            this.panel2.Location = new Point(30, 377);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1009, 3);
            this.panel2.TabIndex = 49;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.FromArgb(58, 69, 76);
            this.panel1.Location = new Point(30, 68);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1009, 3);
            this.panel1.TabIndex = 48;
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.Font = new Font("Verdana", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb(51, 51, 51);
            this.label1.Location = new Point(24, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(445, 65);
            this.label1.TabIndex = 47;
            this.label1.Text = "Email sender configuration";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnTest
            // 
            this.btnTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTest.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnTest.Location = new Point(828, 285);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new Size(210, 39);
            this.btnTest.TabIndex = 52;
            this.btnTest.Text = "Send test email...";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new EventHandler(this.btnTest_Click);
            // 
            // btnDiscard
            // 
            this.btnDiscard.BackgroundImage = Properties.Resources._212x26_menu_pasiv;
            this.btnDiscard.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnDiscard.FlatAppearance.BorderSize = 0;
            this.btnDiscard.FlatStyle = FlatStyle.Flat;
            this.btnDiscard.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDiscard.ForeColor = Color.White;
            this.btnDiscard.Location = new Point(29, 418);
            this.btnDiscard.Margin = new Padding(2);
            this.btnDiscard.Name = "btnDiscard";
            this.btnDiscard.Size = new Size(238, 41);
            this.btnDiscard.TabIndex = 53;
            this.btnDiscard.Text = "Discard";
            this.btnDiscard.UseVisualStyleBackColor = true;
            this.btnDiscard.Click += new EventHandler(this.btnDiscard_Click);
            // 
            // txtRecipient
            // 
            this.txtRecipient.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtRecipient.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtRecipient.Location = new Point(828, 247);
            this.txtRecipient.Name = "txtRecipient";
            this.txtRecipient.Size = new Size(209, 26);
            this.txtRecipient.TabIndex = 54;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(825, 221);
            this.label2.Name = "label2";
            this.label2.Size = new Size(78, 18);
            this.label2.TabIndex = 55;
            this.label2.Text = "Recipient:";
            // 
            // emailConfiguration1
            // 
            this.emailConfiguration1.BackColor = Color.White;
            this.emailConfiguration1.Location = new Point(73, 104);
            this.emailConfiguration1.Name = "emailConfiguration1";
            this.emailConfiguration1.Size = new Size(488, 234);
            this.emailConfiguration1.TabIndex = 51;
            // 
            // DefineEmailConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtRecipient);
            this.Controls.Add(this.btnDiscard);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.emailConfiguration1);
            this.Controls.Add(this.configButton1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Name = "DefineEmailConfiguration";
            this.Size = new Size(1070, 540);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

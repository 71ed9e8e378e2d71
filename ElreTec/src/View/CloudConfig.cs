/*
 * Builds the broker settings that a measuring device is given, taking them from the controls of
 * the local-broker page and turning them back into controls when a configuration is pushed in. The
 * Config getter reads the visible page into one shared ConnectivityConfig, and its setter hands
 * the new object to ConfigUpdated, which fills the IP fields and the update periods. When no
 * usable broker address is present, both directions fall back to this PC's own IPv4 address. Site
 * identifiers follow the shared Common.SiteId, are limited to letters, digits and whitespace as
 * they are typed, and are checked when the field loses focus.
 */
using ElreTec.Controller;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Model.NoiseWebService;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static ElreTec.Model.Common;
using static ElreTec.Model.LevelMeter;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using ElreTec.Shared.Structures;

namespace ElreTec.View
{
    public partial class CloudConfig : UserControl
    {
        private MountingVariant _singleDeviceVariant;

        /// <summary>
        /// The Config getter treats a cloud site entry with exactly this name as if no site were
        /// selected.
        /// </summary>
        public static readonly string DummySiteMessage = "Please sign in to fetch a list of user sites.";
        /// <summary>
        /// A single instance is kept and changed in place by the Config getter, so every caller
        /// gets the same object back.
        /// </summary>
        private ConnectivityConfig _config = new ConnectivityConfig();

        public CloudConfig()
        {
            // This must run first, because every following step touches designer controls.
            InitializeComponent();

            LevelMeter.OnMountingVariant += LevelMeter_OnMountingVariant;

            siteIdLocal.Text = Common.SiteId;
            Common.OnSiteIdChanged += Common_OnSiteIdChanged;

            // This runs before ClearFields, so the local page is already selected when the
            // defaults are loaded.
            HideCloudDestination();

            ClearFields();
        }

        private void HideCloudDestination()
        {
            chooseCloud.Visible = false;
            chooseLocal.Visible = false;
            lblDataDestination.Text = $"Data destination: local broker";
            if (tabs.TabPages.Contains(cloud)) tabs.TabPages.Remove(cloud);
            chooseLocal.Checked = true;
            tabs.SelectTab(local);
        }

        /// <summary>
        /// Reading this property writes the current control values into the shared _config before
        /// returning it. The page chosen by BrokerChoice decides which controls are used.
        /// </summary>
        public ConnectivityConfig Config
        {
            get {
                switch (BrokerChoice) {
                    case ConnectivityBrokerSetup.NoBroker:
                        MessageBox.Show("Error in broker setup! ");
                        return _config;
                    case ConnectivityBrokerSetup.LocalBroker:
                        _config.UpdatePeriod = (byte)updatePeriodL.Value;
                        _config.SiteId = siteIdLocal.Text;
                        _config.User = Common.MqttLocalHostForDevice.User;
                        _config.Pass = Common.MqttLocalHostForDevice.Pass;
                        _config.Port = Common.MqttLocalHostForDevice.Port;
                        // All four octets at zero mean no broker address was entered, so this PC's
                        // address is used instead.
                        if (numLocalIp1.Value == 0 && numLocalIp2.Value == 0 && numLocalIp3.Value == 0 && numLocalIp4.Value == 0) {
                            _config.Url = GetLocalIPAddress();
                        } else {
                            _config.Url = string.Format(
                                        $"{(byte)numLocalIp1.Value}.{(byte)numLocalIp2.Value}.{(byte)numLocalIp3.Value}.{(byte)numLocalIp4.Value}");
                        }

                        break;
                    case ConnectivityBrokerSetup.CloudBroker:
                        var selectedSite = siteIdCloud.SelectedItem as UserSites;
                        _config.UpdatePeriod =(byte) updatePeriodC.Value;
                        // If no site is selected, or the selection is the sign-in placeholder, the
                        // site id becomes an empty string rather than an id.
                        _config.SiteId = selectedSite == null
                        || selectedSite.SiteName == DummySiteMessage
                            ? ""
                            : selectedSite.ID.ToString();
                        _config.Url = MqttCloudHost.Url;
                        _config.Port = MqttCloudHost.Port;
                        _config.User = MqttCloudHost.User;
                        _config.Pass = MqttCloudHost.Pass;
                        break;
                }

                return _config;
            }
            set {
                _config = value;
                // Setting the property both stores the object and pushes it into the controls. It
                // does not touch the site id text box.
                ConfigUpdated(_config);
            }
        }

        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            // Event sources may fire on other threads, so the call is re-entered on the UI thread
            // before any field is written.
            if (InvokeRequired) {
                Invoke(new dMountingVariant(LevelMeter_OnMountingVariant), variant);
                return;
            }
            _singleDeviceVariant = variant;
        }

        private delegate void dConfigUpdated(ConnectivityConfig config);
        /// <summary>
        /// Fills the local IP fields and both update periods from config. Any exception is logged
        /// and swallowed, so a bad value leaves the remaining controls as they were.
        /// </summary>
        public void ConfigUpdated(ConnectivityConfig config)
        {
            if (InvokeRequired) {
                Invoke(new dConfigUpdated(ConfigUpdated), config);
                return;
            }

            try {
                chooseLocal.Checked = true;
                tabs.SelectTab(local);
                var url = config.Url;
                // A missing or unparseable URL is replaced with this PC's address. A host name,
                // for example, would otherwise fail in Decimal.Parse.
                if (string.IsNullOrEmpty(url) ||
                !IPAddress.TryParse(url, out var parsedBrokerIp)) {
                    url = GetLocalIPAddress();
                }
                var values = (url ?? "").Split('.');

                // Only a four-part dotted string fills the fields. An IPv6 address, or the empty
                // string that GetLocalIPAddress returns without a network, leaves the current
                // values in place.
                if (values.Length == 4) {
                    numLocalIp1.Value = Decimal.Parse(values[0]);
                    numLocalIp2.Value = Decimal.Parse(values[1]);
                    numLocalIp3.Value = Decimal.Parse(values[2]);
                    numLocalIp4.Value = Decimal.Parse(values[3]);
                }

                restrictionsInfo.Text = "";

                // Assigning an out-of-range NumericUpDown.Value throws, so the period is clamped
                // first. The designer gives both controls a range of 1 to 60, so 0 becomes 1 and
                // 200 becomes 60.
                int period = config.UpdatePeriod;
                if (period < updatePeriodC.Minimum) {
                    period = (int)updatePeriodC.Minimum;
                } else if (period > updatePeriodC.Maximum) {
                    period = (int)updatePeriodC.Maximum;
                }

                updatePeriodL.Value = period;
                updatePeriodC.Value = period;

            } catch (Exception e) {
                DebugLog.Log(e.Message);
            }
        }

        public void RefreshSiteIdControl()
        {
        }
        public void SetDefaultDestination(bool preferCloud)
        {
            chooseLocal.Checked = true;
            tabs.SelectTab(local);
        }

        public ConnectivityBrokerSetup BrokerChoice
        {
            get {
                if (tabs.SelectedTab == local)
                    return ConnectivityBrokerSetup.LocalBroker;
                if (tabs.SelectedTab == cloud)
                    return ConnectivityBrokerSetup.CloudBroker;
                return ConnectivityBrokerSetup.LocalBroker;
            }
            set {
                tabs.SelectTab(local);
            }
        }

        /// <summary>
        /// Connecting a UDP socket sends no packet. It only makes the OS choose the outgoing
        /// interface, whose IPv4 address is then read. With no route the call throws, and an empty
        /// string is returned.
        /// </summary>
        public string GetLocalIPAddress()
        {
            var ipAddress = "";
            try {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP)) {
                    socket.Connect("192.0.0.1", 65530);
                    IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                    ipAddress = endPoint.Address.ToString();
                }
            } catch {
                // no network
            }

            return ipAddress;
        }
        
        /// <summary>
        /// Resets the panel through the Config setter with a 5-second period, the shared site id
        /// and a local address from Helpers.
        /// </summary>
        public void ClearFields()
        {
            var cfg = new ConnectivityConfig {
                UpdatePeriod = 5,
                SiteId = Common.SiteId,
                Url = Helpers.GetLocalIPAddress()
            };
            Config = cfg;
        }

        #region Event Handlers

        private void Common_OnSiteIdChanged(string siteId)
        {
            if (InvokeRequired) {
                // This re-enters on the UI thread. The text is then taken from Common.SiteId
                // rather than from the argument.
                Invoke(new Common.SiteIdChanged(Common_OnSiteIdChanged), siteId);
                return;
            }
            siteIdLocal.Text = Common.SiteId;
        }

        private void chooseLocal_CheckedChanged(object sender, EventArgs e)
        {
            tabs.SelectTab(local);
        }

        private void chooseCloud_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void siteIdLocal_Leave(object sender, EventArgs e)
        {
            // A non-empty result lists the offending characters. Both checks are independent, so
            // an empty and invalid id can show two dialogs in turn.
            string invalidChars = Utility.IsValidSiteId(siteIdLocal.Text);
            if (siteIdLocal.Text == "") {
                var dialog = new SEdialog {
                    ShowCancel = false,
                    Title = "Site id cannot be empty",
                    Message = "Please input a site id for your device."
                };
                dialog.ShowDialog();
            }            

            if (invalidChars != "") {
                var dialog = new SEdialog {
                    ShowCancel = false,
                    Title = "Site id is not valid",
                    Message = $"Site id has some unsupported characters: {invalidChars}"
                };
                dialog.ShowDialog();
            }
        }

        private void siteIdLocal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key is rejected by marking it handled. Anything other than ASCII letters,
            // digits, backspace or whitespace is dropped, so '-' is blocked while a space gets
            // through.
            Regex regex = new Regex("[^a-zA-Z0-9\b\\s]");
            if (regex.IsMatch(e.KeyChar.ToString())) {
                e.Handled = true;
            }
        }

        #endregion

        private void updatePeriodC_ValueChanged(object sender, EventArgs e)
        {
            // Each branch pins the value to the nearest bound and returns, so only one correction
            // is made per change.
            if (updatePeriodC.Value < updatePeriodC.Minimum) {
                updatePeriodC.Value = updatePeriodC.Minimum;
                return;
            } 
            if (updatePeriodC.Value > updatePeriodC.Maximum) {
                updatePeriodC.Value = updatePeriodC.Maximum;
                return;
            }
        }
    }
}

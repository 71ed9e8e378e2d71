/*
 * Builds the side menu from three drop-down sections and a few buttons, and turns each click into
 * one OnMenuClicked event that carries a Sidemenu.MenuItems value and optional data for the host.
 * The drop-down change handlers close the other sections when one opens, and a static meter
 * connection event switches which buttons can be used. The sign-in button takes the user through
 * cloud login, organisation choice and site choice, then reloads the device lists and connects the
 * MQTT client on a background thread. ConnectCloud uses the local broker or the cloud host
 * depending on login state, so CloudProvider must be assigned before any connect starts.
 */
using ElreTec.Model;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreTec.Model.CloudV2;
using ElreTec.Controller.CloudWebService;

namespace ElreTec.View
{
    public class SidemenuBasic : UserControl
    {
        public event Sidemenu.MenuClicked OnMenuClicked;
        private Callout _help = new Callout();
        /// <summary>
        /// MQTT client used by ConnectCloud; it is only ever set from outside through
        /// CloudProvider, and ConnectCloud dereferences it without a check.
        /// </summary>
        private ElreTec.Controller.Mqtt.Se3Mqtt _mqtt;
        public ElreTec.Controller.Mqtt.Se3Mqtt CloudProvider
        {
            get { return _mqtt; }
            set { _mqtt = value; }
        }

        /// <summary>
        /// Decides whether the next sign-in button click signs in or signs out; it holds the result
        /// of the last SignIn call.
        /// </summary>
        private bool _signedIn = false;
        /// <summary>
        /// Kept so that ConnectCloud can refuse to start a second connection while the previous
        /// thread is still alive.
        /// </summary>
        private Thread connectThread;

        private System.ComponentModel.IContainer components;
        private MenuDropDown mddMeasurement;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private MenuDropDown mddSetup;
        private MenuDropDown mddAdvanced;
        private System.Windows.Forms.Button btnDefineSettings;
        private System.Windows.Forms.Button btnFactorySetting;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnCloud;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private System.Windows.Forms.Button btnSignIn;

        public SidemenuBasic()
        {
            //connect all hardware driven menu's to corresponding menu item clicks
            InitializeComponent();

            mddMeasurement.ForeColor = System.Drawing.Color.White;
            mddSetup.ForeColor = System.Drawing.Color.White;
            mddAdvanced.ForeColor = System.Drawing.Color.White;

            // Each section's items are registered with the enum value that its click handler later
            // casts back and forwards through OnMenuClicked.
            mddMeasurement.AddMenuItem("Live measurement", Sidemenu.MenuItems.FileLive);
            mddMeasurement.AddMenuItem("Import Data From USB", Sidemenu.MenuItems.FileImport);
            mddMeasurement.AddMenuItem("Library", Sidemenu.MenuItems.FileOpenLib);
            mddMeasurement.AddMenuItem("Show measurements in folder", Sidemenu.MenuItems.ShowInFolder);
            mddMeasurement.AddMenuItem("Choose Destination folder", Sidemenu.MenuItems.SelectDestinationFolder);

            mddMeasurement.OnMenuClick += new MenuDropDown.DropDownMenuClick(OnMeasurementItemClick);
            mddMeasurement.OnMenuDropDownChange += new MenuDropDown.DropDownMenuClick(mddMeasurement_OnMenuDropDownChange);

            mddSetup.AddMenuItem("Device Info", Sidemenu.MenuItems.DeviceInfo);
            mddSetup.AddMenuItem("My devices", Sidemenu.MenuItems.MyDevices);
            mddSetup.AddMenuItem("Floor Plan", Sidemenu.MenuItems.FloorPlan);
            mddSetup.AddMenuItem("Wireless", Sidemenu.MenuItems.WirelessConfig);
            // Wireless starts disabled under Setup and hidden under Advanced; nothing in this
            // class turns it back on.
            mddSetup.MenuItemEnabled(Sidemenu.MenuItems.WirelessConfig, false);
            mddSetup.AddMenuItem("Reporting", Sidemenu.MenuItems.Reporting);
            mddSetup.AddMenuItem("About AlnoTor 3", Sidemenu.MenuItems.FileAbout);
            mddSetup.AddMenuItem("AlnoTor3 Manual", Sidemenu.MenuItems.UserManual3);
            mddSetup.AddMenuItem("AlnoTor4 Manual", Sidemenu.MenuItems.UserManual4);
            mddSetup.AddMenuItem("Local broker", Sidemenu.MenuItems.SiteId);
            mddSetup.AddMenuItem("Email configuration", Sidemenu.MenuItems.Email);
            mddSetup.OnMenuClick += new MenuDropDown.DropDownMenuClick(OnSetupItemClick);
            mddSetup.OnMenuDropDownChange += new MenuDropDown.DropDownMenuClick(mddSetup_OnMenuDropDownChange);

            mddAdvanced.AddMenuItem("Analog Output", Sidemenu.MenuItems.AdvancedAnalog);
            mddAdvanced.AddMenuItem("Microphone Calibration", Sidemenu.MenuItems.AdvancedMicophone);
            mddAdvanced.AddMenuItem("Wireless", Sidemenu.MenuItems.WirelessConfig);
            mddAdvanced.MenuItemVisible(Sidemenu.MenuItems.WirelessConfig, false);
            mddAdvanced.OnMenuClick += new MenuDropDown.DropDownMenuClick(OnAdvancedItemClick);
            mddAdvanced.OnMenuDropDownChange += new MenuDropDown.DropDownMenuClick(mddAdvanced_OnMenuDropDownChange);
            // Static event, so this control is notified of meter connects and disconnects from
            // whatever thread raises them.
            ElreTec.Model.LevelMeter.OnConnectionChange += new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
            // Factory Setting stays disabled until a meter reports a connection; the sign-in
            // button starts hidden and nothing here shows it.
            btnFactorySetting.Enabled = false;
            btnSignIn.Visible = false;
        }

        /// <summary>
        /// Hides the Analog Output item for mounting variants whose integer value falls in 6..17
        /// inclusive; for example, 6 or 17 hides it and 5 or 18 leaves it as it was. It never makes
        /// the item visible again.
        /// </summary>
        public void SetMountingVariant(MountingVariant m)
        {
            int variant = (int)m;
            if (variant >= 6 && variant <= 17)
            {
                mddAdvanced.MenuItemVisible(Sidemenu.MenuItems.AdvancedAnalog, false);
            }
        }                        
        /// <summary>
        /// Runs on the UI thread by re-invoking itself through Invoke when raised from another
        /// thread. While a meter is connected, the broker button is disabled and Factory Setting is
        /// enabled. On disconnect, the first measurement item is selected and all three sections
        /// are closed.
        /// </summary>
        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), new object[] { isConnected });
                return;
            }
            btnCloud.Enabled = !isConnected;

            btnFactorySetting.Enabled = isConnected;
            if (!isConnected)
            {
                mddMeasurement.SelectMenuItem(0);
                mddAdvanced.CloseMenu();
                mddSetup.CloseMenu();
                mddMeasurement.CloseMenu();
            }
        }

        /// <summary>
        /// On component initialization start menu panel should default to measurements
        /// </summary>
        public void SelectDefault()
        {
            mddAdvanced.CloseMenu();
            mddSetup.CloseMenu();
            mddMeasurement.OpenMenu();
            mddMeasurement.SelectMenuItem(0);
        }
        /// <summary>
        /// Raises DefineSettings directly with no null check on OnMenuClicked, unlike the other
        /// forwarders in this class.
        /// </summary>
        public void SelectConfiguator()
        {
            mddAdvanced.CloseMenu();
            mddSetup.CloseMenu();
            mddMeasurement.OpenMenu();
            OnMenuClicked(Sidemenu.MenuItems.DefineSettings, null);
        }

        /// <summary>
        /// itemData is cast to bool, so the menu must always send a bool here. A false value closes
        /// the other two sections and shows the broker button again.
        /// </summary>
        private void mddAdvanced_OnMenuDropDownChange(object item, object itemData)
        {
            bool v = (bool)itemData;
            if (!v)
            {
                mddSetup.CloseMenu();
                mddMeasurement.CloseMenu();
                btnCloud.Visible = true;
            }
        }

        /// <summary>
        /// Same rule as the Advanced handler: a false value closes Measurement and Advanced and
        /// shows the broker button.
        /// </summary>
        private void mddSetup_OnMenuDropDownChange(object item, object itemData)
        {
            bool v = (bool)itemData;
            if (!v)
            {
                mddAdvanced.CloseMenu();
                mddMeasurement.CloseMenu();
                btnCloud.Visible = true;
            }
        }

        /// <summary>
        /// Closes Setup and Advanced on a false value, but unlike the other two handlers it leaves
        /// the broker button's visibility unchanged.
        /// </summary>
        private void mddMeasurement_OnMenuDropDownChange(object item, object itemData)
        {
            bool v = (bool)itemData;
            if (!v)
            {
                mddAdvanced.CloseMenu();
                mddSetup.CloseMenu();
            }
        }
        /// <summary>
        /// Handles menu item click when a menu item on the measurements section is clicked
        /// </summary>
        private void OnMeasurementItemClick(object item, object data)
        {
            // Clears the other two sections so that only one item is highlighted across the whole
            // side menu.
            this.mddSetup.ClearSelection();
            this.mddAdvanced.ClearSelection();

            if (this.OnMenuClicked != null)
                this.OnMenuClicked((Sidemenu.MenuItems)item, data);
        }
        /// <summary>
        /// Handles menu item click when a menu item on the setup/options section is clicked
        /// </summary>
        private void OnSetupItemClick(object item, object data)
        {
            this.mddMeasurement.ClearSelection();
            this.mddAdvanced.ClearSelection();

            // For the two manual items, the forwarded data is replaced with a fixed document
            // address, so the host receives the address instead of the menu's own data.
            if ((Sidemenu.MenuItems)item == Sidemenu.MenuItems.UserManual3)
                data = "https://www.vendor.example/manual/AlnoTor3_manual.pdf";
            if ((Sidemenu.MenuItems)item == Sidemenu.MenuItems.UserManual4)
                data = "https://www.vendor.example/manual/AlnoTor4_manual.pdf";

            if (this.OnMenuClicked != null)
                this.OnMenuClicked((Sidemenu.MenuItems)item, data);
        }
        /// <summary>
        /// Handles menu item click when a menu item on the advanced settings section is clicked
        /// </summary>
        private void OnAdvancedItemClick(object item, object data)
        {
            // Unlike the other section handlers, this one also closes the Measurement and Setup
            // sections, not just their selections.
            this.mddSetup.ClearSelection();
            this.mddSetup.CloseMenu();
            this.mddMeasurement.ClearSelection();
            this.mddMeasurement.CloseMenu();

            if (this.OnMenuClicked != null)
                this.OnMenuClicked((Sidemenu.MenuItems)item, data);
        }
        /// <summary>
        /// Opens the appropriate sub menu and highlights the respective item without generating a click
        /// </summary>
        public void JumpTo(Sidemenu.MenuItems item)
        {
            // The enum value is cast to an int and passed as the index to all three sections at
            // once; no click is raised.
            this.mddSetup.SelectMenuItem((int)item);
            this.mddAdvanced.SelectMenuItem((int)item);
            this.mddMeasurement.SelectMenuItem((int)item);
        }
        /// <summary>
        /// Initialize Device menu click forwarder
        /// </summary>
        private void btnDefineSettings_Click(object sender, EventArgs e)
        {
            // Clears every section, because this button sits outside the drop-downs and has no
            // highlighted item of its own.
            this.mddSetup.ClearSelection();
            this.mddMeasurement.ClearSelection();
            this.mddAdvanced.ClearSelection();

            if (this.OnMenuClicked != null)
                this.OnMenuClicked(Sidemenu.MenuItems.DefineSettings, null);
        }

        /// <summary>
        /// Automatic setup menu click forwarder
        /// </summary>
        private void btnQuickSetup_Click(object sender, EventArgs e)
        {
            // Same as Device Settings, but forwards QuickPredefined.
            this.mddSetup.ClearSelection();
            this.mddMeasurement.ClearSelection();
            this.mddAdvanced.ClearSelection();

            if (this.OnMenuClicked != null)
                this.OnMenuClicked(Sidemenu.MenuItems.QuickPredefined, null);
        }

        private void btnFactorySetting_Click(object sender, EventArgs e)
        {
            // Leaves the section selections as they are and forwards FactoryConfig with no data.
            if (this.OnMenuClicked != null)
                this.OnMenuClicked(Sidemenu.MenuItems.FactoryConfig, null);
        }

        private void btnCloud_Click(object sender, EventArgs e)
        {
            SEdialog p1 = new SEdialog();
            p1.Title = "Connect to your local broker?";
            p1.Message = "Would you like to connect to the local broker and\r\ncollect measurements from your wireless devices?";
            // The broker connection starts only when the user confirms the dialog; cancelling does
            // nothing.
            if (p1.ShowDialog() == DialogResult.OK)
            {
                ConnectCloud();
            }
        }
        private void ConnectCloud()
        {
            // Only one connection attempt may run at a time; a click while the thread is alive
            // reports "Busy connecting..." instead of starting another.
            if(connectThread == null || !connectThread.IsAlive)
            {
                connectThread = new Thread(() =>
                {
                    // Starts from the local broker settings and switches to the cloud host only
                    // when the web service reports a login.
                    Common.BrokerDetails b = Common.Broker;
                    if(Common.NoiseWebService.IsLoggedIn())
                    {
                        b = Common.MqttCloudHost;
                    }

                    ProgressIndicator.DescribeAction("Connecting to:\r\n" + b.Url);
                    ProgressIndicator.HandleProgress(10);

                    // The site id also depends on login: signed out, it is Common.SiteId; signed
                    // in, it is the legacy id, falling back to the new id when the legacy id is
                    // empty. One fixed id is then replaced by a fixed name.
                    string siteId = Common.SiteId;
                    if (Common.NoiseWebService.IsLoggedIn())
                    {
                        siteId = Model.NoiseWebService.Login.SiteLegacyId;
                        if (string.IsNullOrEmpty(siteId)) siteId = Model.NoiseWebService.Login.SiteId;
                        if(siteId == "112343")
                        {
                            siteId = "Ringvejen";
                        }
                    }

                    // Progress moves from 10 to 100 on success; a false result from Connect
                    // reports an error instead.
                    if (_mqtt.Connect(siteId, b.Url, b.User, b.Pass, b.Port))
                        ProgressIndicator.HandleProgress(100);
                    else
                        ProgressIndicator.HandleError("Could not connect.\r\nAre you connected to the internet and\r\nis the IP address for the broker correct?");
                });
                connectThread.Start();
            }
            else
            {
                ProgressIndicator.HandleError("Busy connecting...");
            }
        }

        /// <summary>
        /// Toggles on _signedIn. Afterwards, the Local broker item is enabled only while the web
        /// service is not logged in, so it follows the real login state rather than the flag.
        /// </summary>
        private async void btnSignIn_Click(object sender, EventArgs e)
        {
            if (_signedIn)
            {
                SignOut();
                _signedIn = false;
            }
            else
            {
                _signedIn = await SignIn();
            }
            
            // Evaluated after both branches, including a failed or cancelled sign-in.
            mddSetup.MenuItemEnabled(Sidemenu.MenuItems.SiteId, !Common.NoiseWebService.IsLoggedIn());
        }

        /// <summary>
        /// Returns true once the sites have been fetched, even if the user then cancels site
        /// selection. A failed login, zero memberships, a cancelled organisation choice or an
        /// exception thrown before sites load all return false.
        /// </summary>
        private async Task<bool> SignIn()
        {
            bool signedIn = false;

            LoginDialog loginDialog = new LoginDialog();
            loginDialog.SetContent(Common.GetLoginDetails());

            if (loginDialog.ShowDialog() == DialogResult.OK)
            {
                ProgressIndicator.DescribeAction("Signing in...");
                ProgressIndicator.HandleProgress(10);
                try
                {
                    // Sign in to the cloud
                    Common.LoginDetails login = loginDialog.GetContent();
                    bool ok = await Common.NoiseWebService.LoginAsync(login.Username, login.Password);
                    if (!ok)
                    {
                        return false;
                    }

                    // Signed in - Save login details
                    Common.SaveLoginDetails(loginDialog.GetContent());

                    // Fetch user info (memberships)
                    MeDto me = await Common.NoiseWebService.GetMeAsync();
                    // A null response or null membership list is treated as empty, so it leads to
                    // the no-membership error rather than an exception.
                    List<MembershipDto> memberships = me?.Memberships ?? new List<MembershipDto>();
                    DebugTools.DebugLog.Log($"Logged in. Memberships: {memberships.Count}");

                    if (memberships.Count == 0)
                    {
                        // User has no customer memberships
                        ProgressIndicator.HandleError("This account has no customer memberships.");
                        return false;
                    }

                    // With exactly one membership it is used without prompting; with more, the
                    // user picks by customer name.
                    MembershipDto selectedMembership = memberships[0];
                    if (memberships.Count > 1)
                    {
                        // User has multiple memberships; prompt for selection
                        List<string> customerNames = memberships.Select(m => m.CustomerName).ToList();
                        SEdialogWithList customerDialog = new SEdialogWithList
                        {
                            Title = "Select organisation",
                            ListSource = customerNames,
                            Message = "Select your organisation"
                        };

                        if (customerDialog.ShowDialog() != DialogResult.OK)
                        {
                            ProgressIndicator.HandleProgress(100);
                            return false;
                        }

                        // Matched by name, so when two memberships share a name the first one in
                        // the list wins.
                        selectedMembership = memberships.First(m => m.CustomerName == customerDialog.SelectedItem);
                    }

                    // Set active customer in session before site select
                    CloudSession.Instance.ActiveCustomerId = selectedMembership.CustomerId;

                    Common.NoiseWebService.LogActivity("ElreTec signed in", new { version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() }, null, null);
                    // The active customer must be set on the session first, because the site
                    // lookup for that customer follows immediately.
                    List<SiteDto> sites = await Common.NoiseWebService.GetSitesForCustomerAsync(selectedMembership.CustomerId);

                    List<string> siteNames = sites.Select(x => x.Name).ToList();
                    btnSignIn.Text = "Sign out";
                    // Set before the site dialog, so cancelling that dialog still leaves the user
                    // signed in with the button reading "Sign out".
                    signedIn = true;

                    SEdialogWithList siteDialog = new SEdialogWithList
                    {
                        Title = "Select site",
                        ListSource = siteNames,
                        Message = "Select your measurement site"
                    };

                    if (siteDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Sign in completed
                        SiteDto s = sites.First(x => x.Name == siteDialog.SelectedItem);
                        // A missing legacy id is stored as an empty string, which ConnectCloud
                        // treats as absent and replaces with SiteId.
                        Model.NoiseWebService.Login.SiteId = s.Id.ToString();
                        Model.NoiseWebService.Login.SiteLegacyId = s.LegacyId is null ? "" : s.LegacyId.ToString();
                        btnSignIn.Text = "Sign out from: " + siteDialog.SelectedItem;

                        // Device lists are reloaded for the new site before ConnectCloud runs, all
                        // on one background thread, so the dialog handler returns without waiting.
                        Thread t = new Thread(() =>
                        {
                            Library.LoadLibraryDevices();
                            Common.LoadKnownDevices();
                            Library.DeviceAdded();
                            Library.RemoteSites();
                            ConnectCloud();
                        });
                        t.Start();
                    }
                    else
                    {
                        ProgressIndicator.HandleProgress(100);
                    }
                }
                catch (Exception ex)
                {
                    // Shows only the exception message. signedIn keeps whatever value it had when
                    // the exception was thrown.
                    ProgressIndicator.HandleError(ex.Message);
                }
            }

            return signedIn;
        }

        /// <summary>
        /// Clears the token and logs out before reloading the device lists, so the reload runs in
        /// the signed-out state. No broker connection is touched here.
        /// </summary>
        private void SignOut()
        {
            ProgressIndicator.DescribeAction("Signing out...");
            ProgressIndicator.HandleProgress(10);

            Model.NoiseWebService.Login.Token = "";
            Common.NoiseWebService.LogOut();
            Library.LoadLibraryDevices();
            Common.LoadKnownDevices();
            Library.DeviceAdded();
            btnSignIn.Text = "Sign in..";
            ProgressIndicator.HandleProgress(100);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks everything in a single-column, eleven-row table: the sign-in header (50 px), then
        /// each section or button separated by 10 px rows that hold 1 px grey panels. Factory
        /// Setting and the broker button sit at the bottom. The sign-in button sits in the
        /// auto-sized right column of a nested two-column table, which keeps it right-aligned.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SidemenuBasic));
            noFlickerTableLayout1 = new NoFlickerTableLayout();
            btnCloud = new System.Windows.Forms.Button();
            panel3 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            panel4 = new System.Windows.Forms.Panel();
            btnFactorySetting = new System.Windows.Forms.Button();
            mddMeasurement = new MenuDropDown();
            mddSetup = new MenuDropDown();
            mddAdvanced = new MenuDropDown();
            btnDefineSettings = new System.Windows.Forms.Button();
            noFlickerTableLayout2 = new NoFlickerTableLayout();
            btnSignIn = new Button();
            noFlickerTableLayout1.SuspendLayout();
            noFlickerTableLayout2.SuspendLayout();
            SuspendLayout();
            // 
            // noFlickerTableLayout1
            // 
            noFlickerTableLayout1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            noFlickerTableLayout1.ColumnCount = 1;
            noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            noFlickerTableLayout1.Controls.Add(noFlickerTableLayout2, 0, 0);
            noFlickerTableLayout1.Controls.Add(panel4, 0, 1);
            noFlickerTableLayout1.Controls.Add(btnDefineSettings, 0, 2);
            noFlickerTableLayout1.Controls.Add(panel1, 0, 3);
            noFlickerTableLayout1.Controls.Add(mddMeasurement, 0, 4);
            noFlickerTableLayout1.Controls.Add(panel2, 0, 5);
            noFlickerTableLayout1.Controls.Add(mddSetup, 0, 6);
            noFlickerTableLayout1.Controls.Add(panel3, 0, 7);
            noFlickerTableLayout1.Controls.Add(mddAdvanced, 0, 8);
            noFlickerTableLayout1.Controls.Add(btnFactorySetting, 0, 9);
            noFlickerTableLayout1.Controls.Add(btnCloud, 0, 10);
            noFlickerTableLayout1.Location = new System.Drawing.Point(0, 0);
            noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(0);
            noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            noFlickerTableLayout1.RowCount = 11;
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout1.Size = new System.Drawing.Size(270, 616);
            noFlickerTableLayout1.TabIndex = 1;
            // 
            // btnCloud
            // 
            btnCloud.BackgroundImage = Properties.Resources._212x26_menu_pasiv;
            btnCloud.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnCloud.FlatAppearance.BorderSize = 0;
            btnCloud.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCloud.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCloud.ForeColor = System.Drawing.Color.White;
            btnCloud.Location = new System.Drawing.Point(30, 371);
            btnCloud.Margin = new System.Windows.Forms.Padding(30, 5, 3, 5);
            btnCloud.Name = "btnCloud";
            btnCloud.Size = new System.Drawing.Size(212, 26);
            btnCloud.TabIndex = 34;
            btnCloud.Text = "Local broker devices...";
            btnCloud.UseVisualStyleBackColor = true;
            btnCloud.Click += btnCloud_Click;
            // 
            // panel3
            // 
            panel3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel3.BackColor = System.Drawing.Color.FromArgb(153, 153, 153);
            panel3.Location = new System.Drawing.Point(0, 270);
            panel3.Margin = new System.Windows.Forms.Padding(0);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(270, 1);
            panel3.TabIndex = 32;
            // 
            // panel2
            // 
            panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel2.BackColor = System.Drawing.Color.FromArgb(153, 153, 153);
            panel2.Location = new System.Drawing.Point(0, 197);
            panel2.Margin = new System.Windows.Forms.Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(270, 1);
            panel2.TabIndex = 31;
            // 
            // panel1
            // 
            panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel1.BackColor = System.Drawing.Color.FromArgb(153, 153, 153);
            panel1.Location = new System.Drawing.Point(0, 124);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(270, 1);
            panel1.TabIndex = 30;
            // 
            // panel4
            // 
            panel4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel4.BackColor = System.Drawing.Color.FromArgb(153, 153, 153);
            panel4.Location = new System.Drawing.Point(0, 59);
            panel4.Margin = new System.Windows.Forms.Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(270, 1);
            panel4.TabIndex = 29;
            // 
            // btnFactorySetting
            // 
            btnFactorySetting.BackgroundImage = Properties.Resources._212x26_menu_pasiv;
            btnFactorySetting.FlatAppearance.BorderSize = 0;
            btnFactorySetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnFactorySetting.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnFactorySetting.ForeColor = System.Drawing.Color.White;
            btnFactorySetting.Location = new System.Drawing.Point(30, 337);
            btnFactorySetting.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            btnFactorySetting.Name = "btnFactorySetting";
            btnFactorySetting.Size = new System.Drawing.Size(212, 26);
            btnFactorySetting.TabIndex = 28;
            btnFactorySetting.Text = "Factory Setting";
            btnFactorySetting.UseVisualStyleBackColor = true;
            btnFactorySetting.Click += btnFactorySetting_Click;
            // 
            // mddMeasurement
            // 
            mddMeasurement.BackColor = System.Drawing.Color.FromArgb(58, 69, 76);
            mddMeasurement.BorderWhenExpanded = false;
            mddMeasurement.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mddMeasurement.ButtonFrame = false;
            mddMeasurement.ButtonImage = null;
            mddMeasurement.ButtonSelectedColor = System.Drawing.Color.White;
            mddMeasurement.ButtonUnselectedColor = System.Drawing.Color.White;
            mddMeasurement.ButtonWidth = 270;
            mddMeasurement.HeaderVisible = true;
            mddMeasurement.HelpText = "";
            mddMeasurement.HideIcon = (System.Drawing.Image)resources.GetObject("mddMeasurement.HideIcon");
            mddMeasurement.Highlight = false;
            mddMeasurement.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            mddMeasurement.IsPopup = false;
            mddMeasurement.Location = new System.Drawing.Point(3, 140);
            mddMeasurement.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            mddMeasurement.MaxHeight = 500;
            mddMeasurement.MenuControl = null;
            mddMeasurement.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            mddMeasurement.MenuPopup = null;
            mddMeasurement.MouseOverBackColor = System.Drawing.Color.FromArgb(63, 74, 81);
            mddMeasurement.Name = "mddMeasurement";
            mddMeasurement.ShowIcon = (System.Drawing.Image)resources.GetObject("mddMeasurement.ShowIcon");
            mddMeasurement.Size = new System.Drawing.Size(262, 33);
            mddMeasurement.TabIndex = 0;
            mddMeasurement.Title = "MEASUREMENTS";
            mddMeasurement.Underline = false;
            // 
            // mddSetup
            // 
            mddSetup.BackColor = System.Drawing.Color.FromArgb(58, 69, 76);
            mddSetup.BorderWhenExpanded = false;
            mddSetup.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mddSetup.ButtonFrame = false;
            mddSetup.ButtonImage = null;
            mddSetup.ButtonSelectedColor = System.Drawing.Color.White;
            mddSetup.ButtonUnselectedColor = System.Drawing.Color.White;
            mddSetup.ButtonWidth = 270;
            mddSetup.HeaderVisible = true;
            mddSetup.HelpText = "";
            mddSetup.HideIcon = (System.Drawing.Image)resources.GetObject("mddSetup.HideIcon");
            mddSetup.Highlight = false;
            mddSetup.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            mddSetup.IsPopup = false;
            mddSetup.Location = new System.Drawing.Point(3, 213);
            mddSetup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            mddSetup.MaxHeight = 520;
            mddSetup.MenuControl = null;
            mddSetup.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            mddSetup.MenuPopup = null;
            mddSetup.MouseOverBackColor = System.Drawing.Color.FromArgb(63, 74, 81);
            mddSetup.Name = "mddSetup";
            mddSetup.ShowIcon = (System.Drawing.Image)resources.GetObject("mddSetup.ShowIcon");
            mddSetup.Size = new System.Drawing.Size(262, 33);
            mddSetup.TabIndex = 1;
            mddSetup.Title = "SETUP";
            mddSetup.Underline = false;
            // 
            // mddAdvanced
            // 
            mddAdvanced.BackColor = System.Drawing.Color.FromArgb(58, 69, 76);
            mddAdvanced.BorderWhenExpanded = false;
            mddAdvanced.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mddAdvanced.ButtonFrame = false;
            mddAdvanced.ButtonImage = null;
            mddAdvanced.ButtonSelectedColor = System.Drawing.Color.White;
            mddAdvanced.ButtonUnselectedColor = System.Drawing.Color.White;
            mddAdvanced.ButtonWidth = 270;
            mddAdvanced.HeaderVisible = true;
            mddAdvanced.HelpText = "";
            mddAdvanced.HideIcon = (System.Drawing.Image)resources.GetObject("mddAdvanced.HideIcon");
            mddAdvanced.Highlight = false;
            mddAdvanced.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            mddAdvanced.IsPopup = false;
            mddAdvanced.Location = new System.Drawing.Point(3, 286);
            mddAdvanced.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            mddAdvanced.MaxHeight = 500;
            mddAdvanced.MenuControl = null;
            mddAdvanced.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            mddAdvanced.MenuPopup = null;
            mddAdvanced.MouseOverBackColor = System.Drawing.Color.FromArgb(63, 74, 81);
            mddAdvanced.Name = "mddAdvanced";
            mddAdvanced.ShowIcon = (System.Drawing.Image)resources.GetObject("mddAdvanced.ShowIcon");
            mddAdvanced.Size = new System.Drawing.Size(262, 33);
            mddAdvanced.TabIndex = 2;
            mddAdvanced.Title = "ADVANCED SETTINGS";
            mddAdvanced.Underline = false;
            // 
            // btnDefineSettings
            // 
            btnDefineSettings.BackgroundImage = Properties.Resources._212x26_menu_pasiv;
            btnDefineSettings.FlatAppearance.BorderSize = 0;
            btnDefineSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDefineSettings.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnDefineSettings.ForeColor = System.Drawing.Color.White;
            btnDefineSettings.Location = new System.Drawing.Point(30, 80);
            btnDefineSettings.Margin = new System.Windows.Forms.Padding(30, 20, 3, 9);
            btnDefineSettings.Name = "btnDefineSettings";
            btnDefineSettings.Size = new System.Drawing.Size(212, 26);
            btnDefineSettings.TabIndex = 26;
            btnDefineSettings.Text = "Device Settings";
            btnDefineSettings.UseVisualStyleBackColor = true;
            btnDefineSettings.Click += btnDefineSettings_Click;
            // 
            // noFlickerTableLayout2
            // 
            noFlickerTableLayout2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            noFlickerTableLayout2.ColumnCount = 2;
            noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            noFlickerTableLayout2.Controls.Add(btnSignIn, 1, 0);
            noFlickerTableLayout2.Location = new Point(0, 0);
            noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(0);
            noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            noFlickerTableLayout2.RowCount = 1;
            noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            noFlickerTableLayout2.Size = new System.Drawing.Size(270, 50);
            noFlickerTableLayout2.TabIndex = 35;
            // 
            // btnSignIn
            // 
            btnSignIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSignIn.FlatAppearance.BorderSize = 0;
            btnSignIn.FlatStyle = FlatStyle.Flat;
            btnSignIn.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSignIn.ForeColor = Color.White;
            btnSignIn.Location = new Point(161, 14);
            btnSignIn.Margin = new Padding(3, 14, 30, 3);
            btnSignIn.Name = "btnSignIn";
            btnSignIn.Size = new Size(79, 27);
            btnSignIn.TabIndex = 36;
            btnSignIn.Text = "Sign in...";
            btnSignIn.UseVisualStyleBackColor = true;
            btnSignIn.Click += btnSignIn_Click;
            // 
            // SidemenuBasic
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(58, 69, 76);
            Controls.Add(noFlickerTableLayout1);
            Name = "SidemenuBasic";
            Size = new System.Drawing.Size(273, 616);
            noFlickerTableLayout1.ResumeLayout(false);
            noFlickerTableLayout2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

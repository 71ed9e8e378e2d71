/*
 * The Connectivity, Modbus and Time tabs of the device settings page, on the main window as the
 * program builds it, with the simulated meter (an AlnoTor410, whose Modbus page shows every row)
 * keeping the files written to it: network, broker and Modbus settings written by the tabs read
 * back as they were entered; a time zone picked by hand lands in connect.bin as its POSIX rule and
 * is shown again. The e-mail sender page sends its test mail through the SMTP server it names (a
 * listener of the test's own) and refuses a sender that is no address.
 */
using ElreTec.Controller;
using ElreTec.Controller.UsbSockets;
using ElreTec.Model;
using ElreTec.Shared.Structures;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// The main window with the simulated meter as a model with Wi-Fi, Modbus and a dosimeter.
    /// </summary>
    public class ConnectivityWindow : SettingsWindow
    {
        public ConnectivityWindow() : base(MountingVariant.AlnoTor410)
        {
        }
    }

    public class ConnectivityTests : IClassFixture<ConnectivityWindow>
    {
        private readonly MainWindow _window;

        public ConnectivityTests(ConnectivityWindow fixture)
        {
            _window = fixture.Window;
        }

        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            return ShellTests.All(parent).OfType<T>().Single(c => match == null || match(c));
        }

        private static T Field<T>(object o, string name)
        {
            return LibraryTests.Field<T>(o, name);
        }

        /// <summary>
        /// Clicks a tab, which shows its view and has it read the meter, and waits until the
        /// given number of reads has ended (read, or reported missing).
        /// </summary>
        private T OpenTab<T>(string tab, int reads = 1) where T : Control
        {
            _window.OnMenuClicked(Sidemenu.MenuItems.DefineSettings, null);
            var settings = Assert.IsType<DefineSettings>(_window.CurrentPage);
            int ended = 0;
            CommandProgress.ProgressCallback onProgress = p => { if (p == 100) ended++; };
            CommandProgress.StringCallback onError = e => ended++;
            CommandProgress.OnProgressCallback += onProgress;
            CommandProgress.OnErrorCallback += onError;
            try
            {
                LibraryTests.Click(Find<Button>(settings, b => b.Text == tab));
                Assert.True(TestEnvironment.WaitFor(() => ended >= reads));
                TestEnvironment.Pump(300);
            }
            finally
            {
                CommandProgress.OnProgressCallback -= onProgress;
                CommandProgress.OnErrorCallback -= onError;
            }
            return Find<T>(settings);
        }

        /// <summary>
        /// Clicks the view's Configure button and waits until its worker is done: the
        /// connectivity tab says so when it has written both files and set the clock, the others
        /// report 100 %. A reported error fails the test.
        /// </summary>
        private static void Configure(Control view)
        {
            var errors = new List<string>();
            bool done = false;
            ProgressIndicator.ProgressCallback onProgress = p => done |= p == 100 && !(view is DefineConnectivity);
            ProgressIndicator.OperationFinished onWritten = ok => done = true;
            ProgressIndicator.StringCallback onError = e => errors.Add(e);
            ProgressIndicator.OnProgressCallback += onProgress;
            ProgressIndicator.OnWriteFinished += onWritten;
            ProgressIndicator.OnErrorCallback += onError;
            try
            {
                LibraryTests.Click(Find<ConfigButton>(view));
                Assert.True(TestEnvironment.WaitFor(() => done || errors.Count > 0));
                Assert.Empty(errors);
            }
            finally
            {
                ProgressIndicator.OnProgressCallback -= onProgress;
                ProgressIndicator.OnWriteFinished -= onWritten;
                ProgressIndicator.OnErrorCallback -= onError;
            }
        }

        [Fact]
        public void NetworkBrokerAndModbusSettingsWrittenByTheConnectivityTabReadBackEqual()
        {
            var connectivity = OpenTab<DefineConnectivity>("Connectivity");
            var network = Find<DefineConnectivity.ConnectivityConfig>(connectivity);
            var technology = Find<ConnectivityConfigTechnology>(network);
            var internet = Find<ConnectivityConfigInternet>(network);
            Find<ComboBox>(network, c => c.Items.Contains("WPA2 Enterprise")).SelectedItem = "WPA2 Enterprise";
            Find<ComboBox>(network, c => c.Items.Contains("Static IP")).SelectedItem = "Static IP";
            technology.SSID = "Yardnet";
            technology.Password = "yard-secret";
            technology.Identity = "yard-id";
            technology.UserName = "yard-user";
            internet.Ip = new byte[] { 10, 4, 0, 30 };
            internet.Subnet = new byte[] { 255, 255, 0, 0 };
            internet.Gw = new byte[] { 10, 4, 0, 1 };
            internet.Hostname = "yardmeter";
            var cloud = Find<CloudConfig>(connectivity);
            var brokerIp = new[] { "numLocalIp1", "numLocalIp2", "numLocalIp3", "numLocalIp4" }.Select(n => Field<NumericUpDown>(cloud, n)).ToArray();
            for (int i = 0; i < 4; i++)
                brokerIp[i].Value = new[] { 10, 4, 0, 2 }[i];
            Field<NumericUpDown>(cloud, "updatePeriodL").Value = 7;
            Field<TextBox>(cloud, "siteIdLocal").Text = "yardsite";
            Configure(connectivity);

            var modbus = Find<ModbusConfig>(OpenTab<DefineModbus>("Modbus"));
            Field<SEcheckBox>(modbus, "chkModbus").Checked = true;
            Field<NumericUpDown>(modbus, "numUnitId").Value = 7;
            Field<NumericUpDown>(modbus, "numIpPort").Value = 1502;
            Field<NumericUpDown>(modbus, "numFastReg").Value = 1100;
            Field<NumericUpDown>(modbus, "numSlowReg").Value = 2100;
            Field<NumericUpDown>(modbus, "numDosiReg").Value = 3100;
            Configure(modbus.Parent);

            // The connectivity tab writes the Modbus fields it read together with its own.
            Configure(OpenTab<DefineConnectivity>("Connectivity", 2));

            var read = Find<DefineConnectivity.ConnectivityConfig>(OpenTab<DefineConnectivity>("Connectivity", 2)).Config;
            Assert.Equal(Common.ConnectivityTechnology.WPA2Enterprise, read.Technology);
            Assert.Equal(new[] { "Yardnet", "yard-secret", "yard-id", "yard-user", "yardmeter" },
                new[] { read.SSID, Crypto.Decrypt(read.Password), read.EnterpriseIdentity, read.EnterpriseUsername, read.HostName });
            Assert.Equal(Common.ConnectivityInternetSetup.StaticIP, read.InternetSetup);
            Assert.Equal(new byte[] { 10, 4, 0, 30, 255, 255, 0, 0, 10, 4, 0, 1 }, read.Ip.Concat(read.Sub).Concat(read.Gw));
            Assert.Equal(new[] { 10, 4, 0, 2 }, brokerIp.Select(n => (int)n.Value));
            Assert.Equal("10.4.0.2", read.Url);
            Assert.Equal(7, (int)read.UpdatePeriod);
            Assert.Equal("yardsite", read.SiteId);

            OpenTab<DefineModbus>("Modbus");
            Assert.True(Field<SEcheckBox>(modbus, "chkModbus").Checked);
            Assert.Equal(new[] { 7, 1502, 1100, 2100, 3100, 3103 },
                new[] { "numUnitId", "numIpPort", "numFastReg", "numSlowReg", "numDosiReg", "numDosiEnd" }.Select(n => (int)Field<NumericUpDown>(modbus, n).Value));

            // A unit ID above the field's range shows as its maximum, and the fields after it are
            // still filled.
            modbus.Config = new Common.ConnectivityConfig { Modbus_UnitId = 255, Modbus_Port = 502, Modbus_Offset_Fast = 10, Modbus_Offset_Slow = 20, Modbus_Offset_Dosi = 30 };
            Assert.Equal(new[] { 254, 502, 10, 20, 30 },
                new[] { "numUnitId", "numIpPort", "numFastReg", "numSlowReg", "numDosiReg" }.Select(n => (int)Field<NumericUpDown>(modbus, n).Value));
        }

        [Fact]
        public void ATimeZonePickedByHandLandsInConnectBinAsItsPosixRuleAndIsShownAgain()
        {
            var connectivity = OpenTab<DefineConnectivity>("Connectivity");
            Find<ComboBox>(connectivity, c => c.Items.Contains("LAN")).SelectedItem = "LAN";
            Configure(connectivity);
            var time = OpenTab<DefineTime>("Time");
            var manual = Find<RadioButton>(time, r => r.Text == "Manual time zone");
            manual.Checked = true;
            Field<ComboBox>(Find<TimeConfig>(time), "timezoneMajor").SelectedItem = "America";
            Field<ComboBox>(Find<TimeConfig>(time), "timezoneMinor").SelectedItem = "New_York";
            Configure(time);

            byte[] file = null;
            var sockets = LibraryTests.Field<Sockets>(_window, "_sockets");
            sockets.SocketFile.ReaderAsync("1:/connect.bin", null, (ok, data) => file = data);
            Assert.True(TestEnvironment.WaitFor(() => file != null));
            var stored = new Common.ConnectivityConfig();
            new Common.ConnectivityConfigTarget(file).UpdateConnectivityConfig(stored);
            Assert.Equal("EST5EDT,M3.2.0,M11.1.0", stored.PosixTimeZone);

            Find<RadioButton>(time, r => r.Text == "Automatic timezone").Checked = true;
            OpenTab<DefineTime>("Time");
            Assert.True(manual.Checked);
            Assert.Equal("America", Field<ComboBox>(Find<TimeConfig>(time), "timezoneMajor").SelectedItem);
            Assert.EndsWith("(EST5EDT,M3.2.0,M11.1.0)", Field<Label>(Find<TimeConfig>(time), "infoManualTz").Text);

            // A PC set to UTC, an id the table lists only under Etc/, starts on the manual page
            // with the first Etc/ id of that rule picked.
            Environment.SetEnvironmentVariable("TZ", "UTC");
            TimeZoneInfo.ClearCachedData();
            try
            {
                using (var pc = new TimeConfig())
                    Assert.Equal("UTC0", pc.Config.PosixTimeZone);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
            }
        }

        private DefineEmailConfiguration OpenEmailSettings()
        {
            _window.OnMenuClicked(Sidemenu.MenuItems.Email, null);
            return Assert.IsType<DefineEmailConfiguration>(_window.CurrentPage);
        }

        [Fact]
        public void SavedSenderSettingsAreShownAgainAndCarryTheTestMailToTheirSmtpServer()
        {
            using (var smtp = new SmtpListener())
            {
                var page = OpenEmailSettings();
                var editor = Find<EmailConfiguration>(page);
                Field<TextBox>(editor, "_sender").Text = "alarm@yard.test";
                Field<TextBox>(editor, "_host").Text = "127.0.0.1";
                Field<NumericUpDown>(editor, "_port").Value = smtp.Port;
                LibraryTests.Click(Find<Button>(page, b => b.Text == "Configure"));
                Field<TextBox>(editor, "_host").Text = "";

                page = OpenEmailSettings();
                Assert.Equal("127.0.0.1", Field<TextBox>(editor, "_host").Text);
                Find<TextBox>(page, t => t.Name == "txtRecipient").Text = "ops@yard.test";
                LibraryTests.Click(Find<Button>(page, b => b.Text == "Send test email..."));
                Assert.True(TestEnvironment.WaitFor(() => smtp.Mails.Count > 0, 20000));
                Assert.Contains("MAIL FROM:<alarm@yard.test>", smtp.Mails[0]);
                Assert.Contains("RCPT TO:<ops@yard.test>", smtp.Mails[0]);
                Assert.Contains("Test message from AlnoTor Software", smtp.Mails[0]);
            }
        }

        [Fact]
        public void ATestMailFromASenderThatIsNoAddressIsRefused()
        {
            using (var smtp = new SmtpListener())
            {
                var errors = new List<string>();
                ProgressIndicator.StringCallback onError = e => errors.Add(e);
                ProgressIndicator.OnErrorCallback += onError;
                try
                {
                    var page = OpenEmailSettings();
                    var editor = Find<EmailConfiguration>(page);
                    editor.SetContent(new Common.EmailConfig { Sender = "yard alarm", Password = "", Host = "127.0.0.1", Port = smtp.Port });
                    Find<TextBox>(page, t => t.Name == "txtRecipient").Text = "ops@yard.test";
                    LibraryTests.Click(Find<Button>(page, b => b.Text == "Send test email..."));
                    Assert.True(TestEnvironment.WaitFor(() => errors.Count > 0));
                    Assert.Contains("FormatException", errors[0]);
                    TestEnvironment.Pump(500);
                    Assert.Empty(smtp.Mails);
                }
                finally
                {
                    ProgressIndicator.OnErrorCallback -= onError;
                }
            }
        }
    }
}

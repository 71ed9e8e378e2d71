/*
 * The network editor of the Connectivity tab, which DefineConnectivity names ConnectivityConfig: it
 * is nested in DefineConnectivity so that the name means this control there and the settings
 * class Common.ConnectivityConfig everywhere else. It hosts ConnectivityConfigTechnology (LAN,
 * WPA2 PSK or WPA2 Enterprise, with SSID, Wi-Fi password, identity and user name) and
 * ConnectivityConfigInternet (no internet, static IP or DHCP, with addresses and host name), whose
 * pages have no visible tabs: the two lists above them pick the page. Config puts a settings
 * object into both editors; reading it writes the editors back into that same object, so the
 * fields they do not show (broker, Modbus, time zone, MAC, APN) stay as they were.
 */
using ElreTec.Controller;
using System;
using System.Drawing;
using System.Windows.Forms;
using static ElreTec.Model.Common;

namespace ElreTec.View
{
    public partial class DefineConnectivity
    {
        public class ConnectivityConfig : UserControl
        {
            private readonly ComboBox _technologyChoice = Choice("LAN", "WPA2 PSK", "WPA2 Enterprise");
            private readonly ComboBox _internetChoice = Choice("No internet", "Static IP", "DHCP");
            private readonly ConnectivityConfigTechnology _technology = new ConnectivityConfigTechnology();
            private readonly ConnectivityConfigInternet _internet = new ConnectivityConfigInternet();
            private Model.Common.ConnectivityConfig _config = new Model.Common.ConnectivityConfig();

            public ConnectivityConfig()
            {
                var table = new NoFlickerTableLayout { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ColumnCount = 2, RowCount = 2 };
                table.Controls.Add(Chooser("Connection", _technologyChoice), 0, 0);
                table.Controls.Add(Chooser("Internet", _internetChoice), 1, 0);
                _technology.Size = _internet.Size = new Size(498, 160);
                table.Controls.Add(_technology, 0, 1);
                table.Controls.Add(_internet, 1, 1);
                Controls.Add(table);
                _technologyChoice.SelectedIndexChanged += (s, e) => _technology.Technology = (ConnectivityTechnology)_technologyChoice.SelectedIndex;
                _internetChoice.SelectedIndexChanged += (s, e) => _internet.Setup = (ConnectivityInternetSetup)_internetChoice.SelectedIndex;
            }

            public Model.Common.ConnectivityConfig Config
            {
                get
                {
                    _config.Technology = _technology.Technology;
                    _config.SSID = _technology.SSID;
                    _config.Password = Crypto.Encrypt(_technology.Password);
                    _config.EnterpriseIdentity = _technology.Identity;
                    _config.EnterpriseUsername = _technology.UserName;
                    _config.InternetSetup = _internet.Setup;
                    _config.Ip = _internet.Ip;
                    _config.Gw = _internet.Gw;
                    _config.Sub = _internet.Subnet;
                    _config.HostName = _internet.Hostname;
                    return _config;
                }
                set
                {
                    _config = value;
                    _technologyChoice.SelectedIndex = (int)value.Technology;
                    _technology.SSID = value.SSID;
                    _technology.Password = Crypto.Decrypt(value.Password);
                    _technology.Identity = value.EnterpriseIdentity;
                    _technology.UserName = value.EnterpriseUsername;
                    _technology.APN = value.APN;
                    _technology.MAC = value.MAC;
                    _internetChoice.SelectedIndex = (int)value.InternetSetup;
                    _internet.Ip = value.Ip;
                    _internet.Gw = value.Gw;
                    _internet.Subnet = value.Sub;
                    _internet.Hostname = value.HostName;
                }
            }

            public void ClearFields()
            {
                Config = new Model.Common.ConnectivityConfig();
            }

            private static ComboBox Choice(params string[] items)
            {
                var choice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Font = new Font("Arial", 12F) };
                choice.Items.AddRange(items);
                return choice;
            }

            private static Control Chooser(string text, ComboBox choice)
            {
                var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                row.Controls.Add(new Label { Text = text, AutoSize = true, Font = new Font("Arial", 12F), Margin = new Padding(3, 6, 10, 3) });
                row.Controls.Add(choice);
                return row;
            }
        }
    }
}

/*
 * Reports the connectivity mode from whichever tab page is selected, so choosing the mode means
 * switching tabs, and reads or writes the address, gateway and mask as four bytes, one per
 * NumericUpDown box (each limited to 0–255). Hostname depends on that selected tab, so set Setup
 * before reading it.
 */
using System.Windows.Forms;
using static ElreTec.Model.Common;

namespace ElreTec.View {
    public partial class ConnectivityConfigInternet : UserControl {
        public ConnectivityConfigInternet() {
            InitializeComponent();
        }

        public ElreTec.Model.Common.ConnectivityInternetSetup Setup {
            get {
                // Any tab other than the three known pages, including no selection, falls through
                // to None.
                if (tabs.SelectedTab == noInternet) return ConnectivityInternetSetup.None;
                else if (tabs.SelectedTab == staticIp) return ConnectivityInternetSetup.StaticIP;
                else if (tabs.SelectedTab == dhcpIp) return ConnectivityInternetSetup.DHCP;
                return ConnectivityInternetSetup.None;
            }
            set {
                // An unknown enum value hits default and leaves the current tab selected.
                switch (value) {
                    case ConnectivityInternetSetup.None:
                        tabs.SelectTab(noInternet);
                        break;
                    case ConnectivityInternetSetup.StaticIP:
                        tabs.SelectTab(staticIp);
                        break;
                    case ConnectivityInternetSetup.DHCP:
                        tabs.SelectTab(dhcpIp);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each get builds a new array, so changing it does not touch the boxes; the setter reads
        /// only indices 0–3, so it needs at least four elements, e.g. {192,168,0,2} fills the boxes
        /// left to right.
        /// </summary>
        public byte[] Ip {
            get {
                return new byte[4] { (byte)numIp1.Value, (byte)numIp2.Value, (byte)numIp3.Value, (byte)numIp4.Value };
            }
            set {
                numIp1.Value = value[0];
                numIp2.Value = value[1];
                numIp3.Value = value[2];
                numIp4.Value = value[3];
            }
        }
        /// <summary>
        /// Same four-byte layout and rules as Ip.
        /// </summary>
        public byte[] Gw {
            get {
                return new byte[4] { (byte)numGw1.Value, (byte)numGw2.Value, (byte)numGw3.Value, (byte)numGw4.Value };
            }
            set {
                numGw1.Value = value[0];
                numGw2.Value = value[1];
                numGw3.Value = value[2];
                numGw4.Value = value[3];
            }
        }

        /// <summary>
        /// Same four-byte layout and rules as Ip.
        /// </summary>
        public byte[] Subnet {
            get {
                return new byte[4] { (byte)numSub1.Value, (byte)numSub2.Value, (byte)numSub3.Value, (byte)numSub4.Value };
            }
            set {
                numSub1.Value = value[0];
                numSub2.Value = value[1];
                numSub3.Value = value[2];
                numSub4.Value = value[3];
            }
        }

        /// <summary>
        /// The setter writes both text boxes, but the getter reads only the box on the selected tab
        /// and returns an empty string on the no-network tab.
        /// </summary>
        public string Hostname {
            get {
                if (tabs.SelectedTab == staticIp) {
                    return hostnameS.Text;
                } else if (tabs.SelectedTab == dhcpIp) {
                    return hostnameD.Text;
                }
                return string.Empty;
            }
            set {
                hostnameS.Text = value;
                hostnameD.Text = value;
            }
        }
    }
}

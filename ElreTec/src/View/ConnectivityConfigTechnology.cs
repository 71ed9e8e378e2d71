/*
 * Presents connectivity settings as a tab control with one page per technology, so the selected
 * page is the chosen technology. The designer sets the tab headers to a height of 1 pixel, so
 * pages change only through the Technology setter. Getters read the fields of the page on screen
 * and return an empty string on other pages. Setters write every field that shares a value, so the
 * data survives a later change of page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreTec.Model;
using static ElreTec.Model.Common;

namespace ElreTec.View
{
    /// <summary>
    /// View specific to the connectivity config business object, involving known configurations.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public partial class ConnectivityConfigTechnology : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectivityConfigTechnology"/> class.
        /// </summary>
        public ConnectivityConfigTechnology()
        {
            // Must run first: it creates the modem page and every field this class touches.
            InitializeComponent();
            
            // Takes the modem page out of the tab collection without disposing it. The apn box
            // still exists and can be written, but no tab can select the page, so the APN getter
            // returns an empty string.
            if(tabs.TabPages.Contains(modem)) 
            { 
                tabs.TabPages.Remove(modem);
            }
        }

        /// <summary>
        /// Sets the tab based on the passed in <see cref="ElreTec.Model.Common.ConnectivityTechnology"/>.
        /// Also gets the <see cref="ElreTec.Model.Common.ConnectivityTechnology"/> of the currently selected tab.
        /// </summary>
        public ConnectivityTechnology Technology
        {
            // Maps the selected page back to the enum. A null selection, or any other page, falls
            // through to LAN.
            get
            {
                if (tabs.SelectedTab == lan)
                {
                    return ConnectivityTechnology.LAN;
                }
                else if (tabs.SelectedTab == wpa2psk)
                {
                    return ConnectivityTechnology.WPA2PSK;
                }
                else if (tabs.SelectedTab == wpa2e)
                {
                    return ConnectivityTechnology.WPA2Enterprise;
                }

                // This is a fallback if no conditions apply
                return ConnectivityTechnology.LAN;
            }

            set
            {
                // Any enum value without a page of its own, including undefined values, selects
                // the LAN page.
                switch (value)
                {
                    case ConnectivityTechnology.WPA2PSK:
                        tabs.SelectTab(wpa2psk);
                        break;
                    case ConnectivityTechnology.WPA2Enterprise:
                        tabs.SelectTab(wpa2e);
                        break;
                    case ConnectivityTechnology.LAN:
                    default:         // falls to default
                        tabs.SelectTab(lan);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the MAC address for all tabs.
        /// </summary>
        public byte[] MAC { set { string mac = (value != null) ? BitConverter.ToString(value).Replace("-", ":") : "--:--:--:--:--:--"; macLan.Text = macW2P.Text = macW2E.Text = mac; } }


        /// <summary>
        /// Gets or sets the currently visible tabs SSID.
        /// If setting, the SSID is set for both WPA tabs.
        /// </summary>
        public string SSID
        {
            // Only the two WPA pages have an SSID box, so the LAN page reads as an empty string.
            get
            {
                if (tabs.SelectedTab == wpa2psk)
                {
                    return ssidW2P.Text;
                }
                else if (tabs.SelectedTab == wpa2e)
                {
                    return ssidW2E.Text;
                }
                return String.Empty;
            }
            // Writing both boxes keeps one SSID across the PSK and Enterprise pages, whichever the
            // user ends up on.
            set { ssidW2P.Text = ssidW2E.Text = value; }
        }

        /// <summary>
        /// Gets or sets the currently visible tabs connectivity configuration password.
        /// </summary>
        public string Password
        {
            get
            {
                if (tabs.SelectedTab == wpa2psk)
                {
                    return passwordW2P.Text;
                }
                else if (tabs.SelectedTab == wpa2e)
                {
                    return passwordW2E.Text;
                }
                return String.Empty;
            }
            // Fills both password boxes. Each box keeps its own masking state, set by its toggle
            // button.
            set { passwordW2P.Text = passwordW2E.Text = value; }
        }

        /// <summary>
        /// Gets or sets the currently visible tabs connectivity configuration identity. 
        /// Only used in WPA Enterprise mode.
        /// </summary>
        public string Identity
        {
            get
            {
                if (tabs.SelectedTab == wpa2e)
                {
                    return identity.Text;
                }
                return String.Empty;
            }
            // Stored whatever page is showing, but read back only on the Enterprise page. After
            // setting "alice" while LAN is selected, Identity returns an empty string until the
            // Enterprise page is selected.
            set { identity.Text = value; }
        }

        /// <summary>
        /// Gets or sets the currently visible tabs connectivity configuration username. 
        /// Only used in WPA Enterprise mode.
        /// </summary>
        public string UserName
        {
            get
            {
                if (tabs.SelectedTab == wpa2e)
                {
                    return username.Text;
                }
                return String.Empty;
            }
            // Same rule as Identity: always stored, returned only while the Enterprise page is
            // selected.
            set { username.Text = value; }
        }

        /// <summary>
        /// Gets or sets the currently visible tabs connectivity configuration APN. 
        /// Only used in Modem mode.
        /// </summary>
        public string APN
        {
            get
            {
                if (tabs.SelectedTab == modem)
                {
                    return apn.Text;
                }
                return String.Empty;
            }
            // The text is kept while the modem page is out of the tab collection, but the getter
            // cannot return it then.
            set { apn.Text = value; }
        }

        /// <summary>
        /// Toggles the visibility of the password text for the WPA2 PSK page
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toggleVizPasswordW2P_Click(object sender, EventArgs e)
        {
            // A PasswordChar of '*' means the text is masked. Setting it to '\0' shows the plain
            // text, and the button caption then shows "***", the state the next click returns to.
            // A second click restores '*' and the "abc" caption from the designer.
            if (passwordW2P.PasswordChar == '*')
            {
                toggleVizPasswordW2P.Text = "***";
                passwordW2P.PasswordChar = '\0';
            }
            else
            {
                toggleVizPasswordW2P.Text = "abc";
                passwordW2P.PasswordChar = '*';
            }
        }


        /// <summary>
        /// Toggles the visibility of the password text for password Enterprise page
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toggleVizPasswordW2E_Click(object sender, EventArgs e)
        {
            // Works like the PSK toggle but only on the Enterprise password, so the two pages'
            // masking states never affect each other.
            if (passwordW2E.PasswordChar == '*')
            {
                toggleVizPasswordW2E.Text = "***";
                passwordW2E.PasswordChar = '\0';
            }
            else
            {
                toggleVizPasswordW2E.Text = "abc";
                passwordW2E.PasswordChar = '*';
            }
        }
    }
}

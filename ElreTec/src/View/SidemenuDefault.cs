/*
 * Turns clicks on the side menu's buttons into one OnMenuClicked event that tells the host which
 * entry was chosen. The constructor stores each button's Sidemenu.MenuItems value in its Tag and
 * routes every click to MenuItemClicked. JumpTo lets outside code select an entry the same way a
 * click does. Selecting an entry clears all button backgrounds, marks the chosen one, stores it in
 * _selected and then raises the event. The two user-manual entries pass a string naming their
 * manual, and SetMountingVariant shows or hides entries for the connected device's mounting
 * variant.
 */
using System;
using System.Windows.Forms;
using ElreTec.Shared.Structures;
namespace ElreTec.View
{
    public partial class SidemenuDefault : UserControl
    {
        /// <summary>
        /// Item of the most recently highlighted button; every selection path writes it except the
        /// factory-setting button, which raises its event without changing it.
        /// </summary>
        Sidemenu.MenuItems _selected;
        public SidemenuDefault()
        {
            InitializeComponent();
            // JumpTo, MenuItemClicked and the manual handlers cast Tag back to MenuItems, so every
            // MenuButton placed in the table needs a Tag set here.
            menuButton1.Tag = Sidemenu.MenuItems.FileLive;
            menuButton2.Tag = Sidemenu.MenuItems.FileOpenLib;
            menuButton3.Tag = Sidemenu.MenuItems.FileImport; 
            menuButton6.Tag = Sidemenu.MenuItems.FileAbout;
            menuButton7.Tag = Sidemenu.MenuItems.DeviceInfo;
            menuButton8.Tag = Sidemenu.MenuItems.DeviceLog;
            menuButton9.Tag = Sidemenu.MenuItems.DisplaySettings;
            menuButton10.Tag = Sidemenu.MenuItems.LightSettings; 
            menuButton11.Tag = Sidemenu.MenuItems.FileSaveConfig;
            menuButton12.Tag = Sidemenu.MenuItems.AdvancedAnalog; 
            menuButton13.Tag = Sidemenu.MenuItems.AdvancedMicophone;
            mbtnUserManual3.Tag = Sidemenu.MenuItems.UserManual3;
            mbtnUserManual4.Tag = Sidemenu.MenuItems.UserManual4;

            // All buttons share one handler, which tells them apart only by Tag.
            menuButton1.OnClicked += MenuItemClicked;
            menuButton2.OnClicked += MenuItemClicked;
            menuButton3.OnClicked += MenuItemClicked;
            menuButton6.OnClicked += MenuItemClicked;
            menuButton7.OnClicked += MenuItemClicked;
            menuButton8.OnClicked += MenuItemClicked;
            menuButton9.OnClicked += MenuItemClicked;
            menuButton10.OnClicked += MenuItemClicked;
            menuButton11.OnClicked += MenuItemClicked;
            menuButton12.OnClicked += MenuItemClicked;
            menuButton13.OnClicked += MenuItemClicked;
            mbtnUserManual3.OnClicked += MenuItemClicked;
            mbtnUserManual4.OnClicked += MenuItemClicked;
        }

        public void JumpTo(Sidemenu.MenuItems item)
        {
            switch (item)
            {
                case Sidemenu.MenuItems.FileLive:
                case Sidemenu.MenuItems.FileOpenLib:
                case Sidemenu.MenuItems.FileImport:
                case Sidemenu.MenuItems.FileSaveConfig:
                case Sidemenu.MenuItems.FileAbout:
                case Sidemenu.MenuItems.DeviceInfo:
                case Sidemenu.MenuItems.DeviceLog:
                case Sidemenu.MenuItems.DisplaySettings:
                case Sidemenu.MenuItems.LightSettings:
                case Sidemenu.MenuItems.AdvancedAnalog:
                case Sidemenu.MenuItems.AdvancedMicophone:

                    // Finds the button whose Tag matches and replays a click on it with null event
                    // args, so the highlight and the event match a real click; if no button
                    // matches, nothing happens.
                    foreach (Control ctrl in noFlickerTableLayout1.Controls)
                    {
                        if ((ctrl is MenuButton ) && ((Sidemenu.MenuItems)ctrl.Tag == item))
                        { 
                            this.MenuItemClicked(ctrl, null );
                            return;
                        }
                    }
                    break;
                // Manual items go straight to their handlers without scanning the table; any item
                // not listed, such as FactoryConfig, falls through and does nothing.
                case Sidemenu.MenuItems.UserManual3:
                    this.UserManual3Clicked();
                    
                    break;
                case Sidemenu.MenuItems.UserManual4:
                    this.UserManual4Clicked();
                    break;
            }
        }
        private void UserManual3Clicked()
        {
            // Clears every highlight first so only this entry shows the active image.
            ClearButtons();
            mbtnUserManual3.BackgroundImage = Properties.Resources._20x20_bag_menu_aktiv;
            _selected = (Sidemenu.MenuItems)mbtnUserManual3.Tag;
            
            // Same sequence as MenuItemClicked, except that the event's second argument carries
            // the manual's location instead of null.
            if (OnMenuClicked != null)
            {
                OnMenuClicked(_selected ,"https://www.vendor.example/manual/model3_manual.pdf");
            }
        }
        private void UserManual4Clicked()
        {
            ClearButtons();
            mbtnUserManual4.BackgroundImage = Properties.Resources._20x20_bag_menu_aktiv;
            _selected = (Sidemenu.MenuItems)mbtnUserManual4.Tag;

            if (OnMenuClicked != null)
            {
                OnMenuClicked(_selected, "https://www.vendor.example/manual/model4_manual.pdf");
            }
        }
        private void ClearButtons()
        {
            // Only MenuButtons inside the table are cleared; the factory-setting button sits
            // outside it and keeps its own background.
            foreach (Control ctrl in noFlickerTableLayout1.Controls)
            {
                if(ctrl is MenuButton )
                {
                    ctrl.BackgroundImage = null;
                }
            }
        }


        public event Sidemenu.MenuClicked OnMenuClicked;
        private void MenuItemClicked(object sender, EventArgs e)
        {
            MenuButton mb = sender as MenuButton;
            // Manual entries are diverted so they pass their manual's location; returning here
            // stops the event from being raised a second time with null.
            if ((Sidemenu.MenuItems)mb.Tag == Sidemenu.MenuItems.UserManual3)
            {
                UserManual3Clicked();
                return;
            }
            else if ((Sidemenu.MenuItems)mb.Tag == Sidemenu.MenuItems.UserManual4)
            {
                UserManual4Clicked();
                return; 
            }
            // Order matters: clearing after setting the new image would erase the highlight just
            // applied.
            this.ClearButtons();
            mb.BackgroundImage = Properties.Resources._20x20_bag_menu_aktiv;
            _selected = (Sidemenu.MenuItems)mb.Tag;
            if(OnMenuClicked != null)
            {
                // Ordinary entries pass null as the second argument.
                OnMenuClicked(_selected , null );
            }
        }
        private void Sidemenu_Load(object sender, EventArgs e)
        {
          
        }

        public void SetMountingVariant(MountingVariant m)
        {
            // Everything is shown first so a hide from an earlier call doesn't persist; for
            // example, a variant from the last group followed by Unknown makes Analog Output
            // visible again.
            lblLightSettings.Visible = true;
            lblLightSettings.Visible = true;
            lblDisplay.Visible = true;
            lblAdvanced.Visible = true;
            menuButton9.Visible = true;
            menuButton10.Visible = true;
            menuButton12.Visible = true;
            menuButton13.Visible = true;
            switch (m)
            {
                case  MountingVariant.Unknown:
                    // Restores the designer's text; no other text is set in this file, so variants
                    // in the middle group keep whatever text is current.
                    menuButton10.ButtonText = "Standard / Night";
                    break;
                case MountingVariant.Fenlario:
                case MountingVariant.AlnoTor310:
                case  MountingVariant.WirelessReceiver:
                    break;
                case MountingVariant.AlnoTor300:
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor450_0:
                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor450:
                    menuButton10.ButtonText = "Standard / Night";
                    break;
                case MountingVariant.AlnoTor320:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor460:
                case MountingVariant.AlnoTor470:
                    // For this group only Analog Output is hidden; every other entry stays
                    // visible.
                    this.menuButton12.Visible = false;
                    break;


            }
        }

        private void noFlickerTableLayout1_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Raises FactoryConfig directly, without highlighting any button or updating _selected.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (OnMenuClicked != null)
            {
                OnMenuClicked(Sidemenu.MenuItems.FactoryConfig, null);
            }
        }

        private void noFlickerTableLayout1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

/*
 * Shows one of four stacked sub-menus and forwards their menu choices to a single OnMenuClicked
 * event for the main window. Connection events from the USB level meter and the wireless receiver
 * can arrive on other threads. They are marshalled to the UI thread, recorded in _usbConnected and
 * _wirelessConnected, and decide whether the basic menu or the device list is shown. Picking a
 * device in the list slides in the single-device menu, and going back slides the list in again.
 * Common.UserSelectedDevice is kept in step with each switch.
 */
using ElreTec.Controller;
using ElreTec.Controller.Mqtt;
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreTec.View
{
    public partial class Sidemenu : UserControl
    {
        /// <summary>
        /// Sub-menus raise these values and Sidemenu passes them on unchanged, together with the
        /// object data that came with the click.
        /// </summary>
        public enum MenuItems
        {
            FileLive,
            FileOpenLib,
            FileImport,
            FileSaveConfig,
            FileCloseSoftware,
            FileAbout,
            DeviceInfo,
            DeviceLog,
            DisplaySettings,
            LightSettings,
            LEQ15Settings,
            AdvancedAnalog,
            AdvancedMicophone,
            UserManual3,
            UserManual4,
            FactoryConfig,
            FenlarioQuickSetup,
            FenlarioQuickGuide,
            DefineSettings,
            QuickPredefined,
            ShowInFolder,
            SelectDestinationFolder,
            WirelessConfig,
            Reporting,
            SiteId,
            MyDevices,
            FloorPlan,
            Dummy,
            ImportLegacy,
            Email,
            ProdTester
        }

        public delegate void MenuClicked(MenuItems menu, object data);
        public event MenuClicked OnMenuClicked;

        /// <summary>
        /// All four controls are children of this control at the same time; only their Visible
        /// flags decide which one the user sees.
        /// </summary>
        private SidemenuDefault _menuDefault = new SidemenuDefault();
        private SidemenuBasic _menuBasic = new SidemenuBasic();
        private SidemenuMultiple _menuMultiple = new SidemenuMultiple();
        private SidemenuWirelessDevice _menuWireless = new SidemenuWirelessDevice();

        public Sidemenu()
        {
            InitializeComponent();
            // Anchoring to top, bottom and left makes these menus grow vertically with the panel
            // while keeping their width.
            _menuBasic.Anchor = AnchorStyles.Top| AnchorStyles.Bottom | AnchorStyles.Left;
            _menuMultiple.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            _menuWireless.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;


            // Every sub-menu's clicks go through EventOnMenuClicked, so the main window only needs
            // to subscribe to this control's event.
            _menuDefault.OnMenuClicked += new MenuClicked(EventOnMenuClicked);
            _menuBasic.OnMenuClicked += new MenuClicked(EventOnMenuClicked);

            _menuWireless.OnMenuClicked += new MenuClicked(EventOnMenuClicked);
            _menuMultiple.OnMenuClicked += new MenuClicked(EventOnMenuClicked);

            // These two events drive the slide between the device list and the single-device menu.
            _menuMultiple.OnDeviceSelected += _menuMultiple_OnDeviceSelected;
            _menuWireless.OnGoBack += _menuWireless_OnGoBack;

            this.Controls.Add(_menuDefault);
            this.Controls.Add(_menuBasic);
            this.Controls.Add(_menuMultiple);
            this.Controls.Add(_menuWireless);

           


            // Both branches show the basic menu at start-up; the others stay hidden until a
            // connection event or a device selection.
            if (LevelMeter.CurrentVariant == MountingVariant.Fenlario)
            {
                _menuDefault.Visible = false;
                _menuBasic.Visible = true;
                _menuMultiple.Visible=false;
                _menuWireless.Visible = false;
            } else
            {
                _menuDefault.Visible = false;
                _menuBasic.Visible = true;
                _menuMultiple.Visible = false;
                _menuWireless.Visible = false;
            }

            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;
        }

        /// <summary>
        /// The getter reads only from _menuBasic, while the setter hands the same instance to both
        /// menus that use it.
        /// </summary>
        public Se3Mqtt CloudProvider
        {
            get
            {
                return _menuBasic.CloudProvider;
            }
            set
            {
                _menuBasic.CloudProvider = value;
                _menuMultiple.CloudProvider = value;
            }
        }

        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {
            try
            {
                // Invoke runs this same handler again on the UI thread with the same arguments, so
                // the visibility changes below only ever happen on the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), isConnected, type);
                    return;
                }

                _wirelessConnected = isConnected;
                // USB takes precedence here. With wireless connected and USB not, the device list
                // is shown with the selection cleared. With both disconnected, the basic menu
                // returns. Losing wireless while USB is connected changes nothing.
                if (_wirelessConnected && !_usbConnected)
                {
                    _menuBasic.Visible = false;
                    _menuDefault.Visible = false;
                    _menuWireless.Visible = false;
                    _menuMultiple.Visible=true;
                    Common.UserSelectedDevice(null);
                    _menuMultiple.SelectDefault();
                }
                else if(!_wirelessConnected && !_usbConnected)
                {
                    _menuMultiple.Visible = false;
                    _menuDefault.Visible = false;
                    _menuWireless.Visible = false;
                    Common.UserSelectedDevice(null);
                    _menuBasic.Visible = true;
                    _menuBasic.SelectDefault();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so the menus may be
                // left partly switched.
                DebugTools.DebugLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// These hold the last reported connection states and are written only on the UI thread by
        /// the two handlers, which combine them to choose a menu.
        /// </summary>
        private bool _usbConnected = false;
        private bool _wirelessConnected = false;

        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange),isConnected);
                return;
            }
            _usbConnected= isConnected;
            DebugTools.DebugLog.Log("c " + isConnected);
            // A USB connection always forces the basic menu, even when wireless is connected. A
            // disconnect only updates the flag and leaves the current menu until a wireless event
            // arrives.
            if (_usbConnected)
            {
                _menuMultiple.Visible = false;
                _menuDefault.Visible = false;
                _menuWireless.Visible = false;
                _menuBasic.Visible = true;
                Common.UserSelectedDevice(null);
                _menuBasic.SelectDefault();
            }
        }

        private WirelessSocket _wirelessSocket;
        /// <summary>
        /// The setter also forwards the socket to _menuWireless.
        /// </summary>
        public WirelessSocket WirelessSocket { 
            get { return _wirelessSocket; }
            set {
                _wirelessSocket = value;
                _menuWireless.WirelessSocket = value;
            }
        }

        /// <summary>
        /// The device menu slides out to the right while the list slides in from the left,
        /// reversing the steps in _menuMultiple_OnDeviceSelected.
        /// </summary>
        private void _menuWireless_OnGoBack()
        {
            Animations.SlideToRightAndHide(_menuWireless);
            Animations.SlideFromLeft(_menuMultiple, 0);

           
            // When Common.GoBackToFloorPlan is true, the code jumps to FloorPlan and leaves the
            // selected device untouched; otherwise it clears the selection and resets the list to
            // its default entry.
            if (Common.GoBackToFloorPlan)
            {
                JumpTo(MenuItems.FloorPlan);
            }  else
            {
                Common.UserSelectedDevice(null);
                _menuMultiple.SelectDefault();
            }
        }

        /// <summary>
        /// The device is recorded globally and given to _menuWireless before that menu is shown and
        /// reset to its default entry.
        /// </summary>
        private void _menuMultiple_OnDeviceSelected(KnownDevice device)
        {
            Common.UserSelectedDevice(device);
            _menuWireless.Device = device;
            Animations.SlideToLeftAndHide(_menuMultiple);
            Animations.SlideFromRight(_menuWireless, 0);
            _menuWireless.SelectDefault();

        }

        private void EventOnMenuClicked(MenuItems menu, object data)
        {
            // The null check skips raising the event when nothing has subscribed.
            if (OnMenuClicked != null)
                OnMenuClicked(menu, data);
        }

        /// <summary>
        /// Valsa variants show the basic menu and configure both the basic and default menus.
        /// Fenlario only shows the basic menu, Unknown configures only the default one, and any
        /// other value does nothing. No menu is hidden here.
        /// </summary>
        public void SetMountingVariant(MountingVariant m)
        {
            switch (m)
            {
                case MountingVariant.AlnoTor300:
                case MountingVariant.AlnoTor320:
                case MountingVariant.AlnoTor400_0:
                case MountingVariant.AlnoTor410_0:
                case MountingVariant.AlnoTor420_0:
                case MountingVariant.AlnoTor450_0:
                case MountingVariant.AlnoTor460_0:
                case MountingVariant.AlnoTor470_0:
                case MountingVariant.AlnoTor400:
                case MountingVariant.AlnoTor410:
                case MountingVariant.AlnoTor420:
                case MountingVariant.AlnoTor450:
                case MountingVariant.AlnoTor460:
                case MountingVariant.AlnoTor470:
                    {
                        _menuBasic.Visible = true;
                        _menuBasic.SetMountingVariant(m);
                        _menuDefault.SetMountingVariant(m);
                        break;
                    }
                case MountingVariant.Fenlario:
                    {
                        _menuBasic.Visible = true;
                        break;
                    }
                case MountingVariant.Unknown:
                    {
                        _menuBasic.Visible = true;
                        _menuDefault.SetMountingVariant(m);
                        break;
                    }
            }
        }

        public void JumpTo(MenuItems menu)
        {
            // The call goes to the basic menu if it is visible, otherwise to the device list. If
            // neither is visible, for example while the single-device menu is showing, the jump is
            // ignored.
            if (_menuBasic.Visible)
                _menuBasic.JumpTo(menu);
            else
            if (_menuMultiple.Visible)
                _menuMultiple.JumpTo(menu);
        }
    }
}

/*
 * The menu of one wireless meter, slid in by Sidemenu when a meter is picked in the device list.
 * Its header names the meter and has a Back button (OnGoBack). Its items raise OnMenuClicked for
 * this meter: the live chart and the library with the meter as data, and the device settings with
 * a list holding only this meter (868 MHz meters only; MQTT meters take no settings).
 */
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Shared;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class SidemenuWirelessDevice : UserControl
    {
        public delegate void GoBack();

        public event Sidemenu.MenuClicked OnMenuClicked;
        public event GoBack OnGoBack;

        private readonly Label _name = new Label();
        private readonly Button _back = new Button();
        private readonly MenuDropDown _mddDevice = new MenuDropDown();
        private KnownDevice _device;

        public SidemenuWirelessDevice()
        {
            BackColor = Color.FromArgb(58, 69, 76);
            Size = new Size(273, 616);

            _back.Text = "< Back";
            _back.FlatStyle = FlatStyle.Flat;
            _back.FlatAppearance.BorderSize = 0;
            _back.ForeColor = Color.White;
            _back.Font = new Font("Arial", 12F);
            _back.Location = new Point(20, 12);
            _back.Size = new Size(90, 28);
            _back.Click += (s, e) => OnGoBack?.Invoke();

            _name.ForeColor = Color.White;
            _name.Font = new Font("Arial", 14F, FontStyle.Bold);
            _name.Location = new Point(30, 50);
            _name.Size = new Size(240, 30);

            _mddDevice.BackColor = BackColor;
            _mddDevice.ForeColor = Color.White;
            _mddDevice.ButtonFont = new Font("Arial", 12F);
            _mddDevice.MouseOverBackColor = Color.FromArgb(63, 74, 81);
            _mddDevice.MenuPadding = new Padding(30, 0, 0, 0);
            _mddDevice.Title = "DEVICE";
            _mddDevice.Location = new Point(3, 95);
            _mddDevice.Size = new Size(264, 33);
            _mddDevice.MaxHeight = 300;
            _mddDevice.AddMenuItem("Live measurement", Sidemenu.MenuItems.FileLive);
            _mddDevice.AddMenuItem("Library", Sidemenu.MenuItems.FileOpenLib);
            _mddDevice.AddMenuItem("Device Settings", Sidemenu.MenuItems.DefineSettings);
            _mddDevice.OnMenuClick += MddDevice_OnMenuClick;

            Controls.Add(_back);
            Controls.Add(_name);
            Controls.Add(_mddDevice);
        }

        public WirelessSocket WirelessSocket { get; set; }

        public KnownDevice Device
        {
            get { return _device; }
            set
            {
                _device = value;
                _name.Text = value?.Name ?? "";
                _mddDevice.MenuItemEnabled(Sidemenu.MenuItems.DefineSettings,
                    value != null && value.WirelessDeviceType == Shared.Structures.WirelessType.f868MHz);
            }
        }

        /// <summary>
        /// Opens the menu on Live measurement without raising a click; the host shows the live
        /// chart when the device is selected.
        /// </summary>
        public void SelectDefault()
        {
            _mddDevice.OpenMenu();
            _mddDevice.SelectMenuItem((int)Sidemenu.MenuItems.FileLive);
        }

        private void MddDevice_OnMenuClick(object item, object data)
        {
            var menu = (Sidemenu.MenuItems)item;
            object payload = menu == Sidemenu.MenuItems.DefineSettings ? (object)new List<KnownDevice> { _device } : _device;
            OnMenuClicked?.Invoke(menu, payload);
        }
    }
}

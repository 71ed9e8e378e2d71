/*
 * The main window: the header strip on top, the side menu at the left and the current page in the
 * rest. It has no frame of its own; the header's buttons close, maximize and minimize it, and
 * dragging the header moves it. Every menu choice, from the side menu or from a page, comes to
 * OnMenuClicked, which shows the page for it or does what it asks. Size and place are kept in the
 * settings. The window also holds the USB link to a meter: it opens it once shown, tells LevelMeter
 * when the meter comes and goes, has the meter's model read on each arrival, hands the sockets to
 * the header and the pages, and closes the link on exit. The side menu's broker client is made
 * here and disconnected on exit. Live measurement shows all wireless meters as bars (LiveMultiple),
 * or the chosen meter as a live chart (LiveSingle) once a meter is picked; the bars' maximise
 * button lays the bar view over the whole window and back, and their order is saved on exit.
 */
using ElreTec.Controller.Mqtt;
using ElreTec.Controller.UsbProtocol;
using ElreTec.Controller.UsbSockets;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.View;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec
{
    public class MainWindow : Form
    {
        private readonly Header _header = new Header();
        private readonly Sidemenu _sidemenu = new Sidemenu();
        private readonly Panel _content = new Panel();
        private readonly Timer _dragTimer = new Timer { Interval = 15 };
        private Point _dragOffset;
        private Control _currentPage;

        /// <summary>
        /// The USB ids the meter is looked for under.
        /// </summary>
        internal const int MeterVendorId = 0x1209, MeterProductId = 0x0001;
        private readonly USBProtocol _usb = new USBProtocol(MeterVendorId, MeterProductId);
        private readonly Sockets _sockets;

        private readonly MyDevices _myDevices = new MyDevices();
        private readonly Tester _tester = new Tester();
        private readonly Se3Mqtt _mqtt = new Se3Mqtt();
        private readonly LiveMultiple _liveMultiple = new LiveMultiple();
        private readonly LiveSingle _liveSingle = new LiveSingle();
        private Control _maximizedView;
        private AnchorStyles _maximizedAnchor;

        public MainWindow()
        {
            SuspendLayout();
            Text = "ElreTec";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(58, 69, 76);
            MinimumSize = new Size(1024, 600);
            Size = Settings.Default.LastWindowSize;
            Location = Settings.Default.LastLocation;

            _header.Dock = DockStyle.Top;
            _sidemenu.Dock = DockStyle.Left;
            _sidemenu.CloudProvider = _mqtt;
            _content.Dock = DockStyle.Fill;
            _content.BackColor = Color.White;
            Controls.Add(_content);
            Controls.Add(_sidemenu);
            Controls.Add(_header);
            ResumeLayout();

            AddPage(_myDevices);
            AddPage(_tester);
            AddPage(_liveMultiple);
            AddPage(_liveSingle);

            _sockets = new Sockets(_usb);
            _header.meterSocket(_sockets.SocketMeter);
            _header.fileSocket(_sockets.SocketFile);
            _tester.MeterSocket(_sockets.SocketMeter);
            _tester.TestSocket(_sockets.SocketTest);
            _tester.FileSocket(_sockets.SocketFile);
            _usb.evUsbStatus += Usb_evUsbStatus;
            LevelMeter.OnMountingVariant += v => { if (IsHandleCreated) BeginInvoke(new Action(() => _sidemenu.SetMountingVariant(v))); };
            Shown += (s, e) => _usb.OpenUsbConnection();

            _header.OnButtonEvent += Header_OnButtonEvent;
            _header.OnMoveEvent += Header_OnMoveEvent;
            _dragTimer.Tick += DragTimer_Tick;
            _sidemenu.OnMenuClicked += OnMenuClicked;
            Common.OnUserSelectedDevice += Common_OnUserSelectedDevice;
            Gui.OnRequestMaximizeToggle += Gui_OnRequestMaximizeToggle;
            FormClosing += MainWindow_FormClosing;
        }

        /// <summary>
        /// The page now shown, null when none.
        /// </summary>
        public Control CurrentPage
        {
            get { return _currentPage; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _usb.RegisterHandle(Handle);
        }

        protected override void WndProc(ref Message m)
        {
            _usb.MessageParser(m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// The connection state goes out first, because the header clears the device info on
        /// it; the model is then read on a worker thread.
        /// </summary>
        private void Usb_evUsbStatus(bool isConnected)
        {
            LevelMeter.SetConnectionState(isConnected);
            if (isConnected)
                _sockets.RefreshModel();
        }

        private void AddPage(Control page)
        {
            page.Visible = false;
            page.Dock = DockStyle.Fill;
            _content.Controls.Add(page);
        }

        public void ShowPage(Control page)
        {
            if (_currentPage != null && _currentPage != page)
                _currentPage.Visible = false;
            _currentPage = page;
            if (page != null)
            {
                page.Visible = true;
                page.BringToFront();
            }
        }

        /// <summary>
        /// One place for every menu choice. Choices with no page in this program do nothing.
        /// </summary>
        public void OnMenuClicked(Sidemenu.MenuItems menu, object data)
        {
            try
            {
                switch (menu)
                {
                    case Sidemenu.MenuItems.MyDevices:
                        ShowPage(_myDevices);
                        break;
                    case Sidemenu.MenuItems.FileLive:
                        ShowPage(data is Shared.KnownDevice ? _liveSingle
                            : WirelessDevices.AnyWirelessConnected && !LevelMeter.IsConnected ? _liveMultiple : null);
                        break;
                    case Sidemenu.MenuItems.ProdTester:
                        ShowPage(_tester);
                        break;
                    case Sidemenu.MenuItems.Dummy:
                        ShowPage(null);
                        break;
                    case Sidemenu.MenuItems.UserManual3:
                    case Sidemenu.MenuItems.UserManual4:
                        Process.Start((string)data);
                        break;
                    case Sidemenu.MenuItems.ShowInFolder:
                        Process.Start(Common.DataDir);
                        break;
                    case Sidemenu.MenuItems.SelectDestinationFolder:
                        using (var folder = new FolderBrowserDialog { SelectedPath = Common.DataDir })
                        {
                            if (folder.ShowDialog(this) == DialogResult.OK)
                            {
                                Settings.Default.DataDir = folder.SelectedPath;
                                Settings.Default.Save();
                            }
                        }
                        break;
                    case Sidemenu.MenuItems.FileAbout:
                        new SEdialog
                        {
                            ShowCancel = false,
                            Title = "About ElreTec",
                            Message = "ElreTec " + Application.ProductVersion
                                + (LevelMeter.IsConnected ? "\r\nMeter firmware " + LevelMeter.FwVersion : "")
                        }.ShowDialog(this);
                        break;
                }
            }
            catch (Exception ex)
            {
                ProgressIndicator.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// A picked meter is shown live; when the pick is dropped the single view gives way to the
        /// default page of the menu now shown.
        /// </summary>
        private void Common_OnUserSelectedDevice(Shared.KnownDevice dev)
        {
            if (dev != null)
                ShowPage(_liveSingle);
            else if (_currentPage == _liveSingle)
                OnMenuClicked(Sidemenu.MenuItems.FileLive, null);
        }

        /// <summary>
        /// Lays the live bar view over the whole window, or hands it back to its page.
        /// </summary>
        private void Gui_OnRequestMaximizeToggle(bool maximized)
        {
            if (maximized)
            {
                _maximizedView = _liveMultiple.GetActiveRealTimeView();
                _maximizedAnchor = _maximizedView.Anchor;
                Controls.Add(_maximizedView);
                _maximizedView.Bounds = ClientRectangle;
                _maximizedView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                _maximizedView.BringToFront();
            }
            else if (_maximizedView != null)
            {
                Controls.Remove(_maximizedView);
                _maximizedView.Anchor = _maximizedAnchor;
                _liveMultiple.ReturnActiveRealTimeView(_maximizedView);
                _maximizedView = null;
            }
        }

        private void Header_OnButtonEvent(Header.ButtonClick e)
        {
            switch (e)
            {
                case Header.ButtonClick.Close:
                    Close();
                    break;
                case Header.ButtonClick.Maximize:
                    WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                    break;
                case Header.ButtonClick.Minimize:
                    WindowState = FormWindowState.Minimized;
                    break;
            }
        }

        /// <summary>
        /// A press on the header starts a drag; the window follows the mouse until the button is
        /// let go.
        /// </summary>
        private void Header_OnMoveEvent(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || WindowState != FormWindowState.Normal)
                return;
            _dragOffset = new Point(Cursor.Position.X - Left, Cursor.Position.Y - Top);
            _dragTimer.Start();
        }

        private void DragTimer_Tick(object sender, EventArgs e)
        {
            if ((MouseButtons & MouseButtons.Left) == 0)
            {
                _dragTimer.Stop();
                return;
            }
            Location = new Point(Cursor.Position.X - _dragOffset.X, Cursor.Position.Y - _dragOffset.Y);
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            _mqtt.Disconnect();
            _liveMultiple.SaveColumnOrder();
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.LastLocation = Location;
                Settings.Default.LastWindowSize = Size;
            }
            Settings.Default.Save();
            _usb.Close();
        }
    }
}

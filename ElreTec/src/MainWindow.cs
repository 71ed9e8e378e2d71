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
using ElreTec.Controller;
using ElreTec.Controller.Database;
using ElreTec.Controller.Mqtt;
using ElreTec.Controller.UsbProtocol;
using ElreTec.Controller.UsbSockets;
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.Shared;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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
        private readonly WirelessSocket _wireless = new WirelessSocket();

        private readonly MyDevices _myDevices = new MyDevices();
        private readonly Tester _tester = new Tester();
        private readonly Se3Mqtt _mqtt = new Se3Mqtt();
        private readonly LibrarySelect _librarySelect = new LibrarySelect();
        private readonly DefineSettings _settings = new DefineSettings();
        private readonly QuickPredefined _presets = new QuickPredefined();
        private readonly FenlarioQuickSetup _fenlario = new FenlarioQuickSetup();
        private readonly LiveMultiple _liveMultiple = new LiveMultiple();
        private readonly LiveSingle _liveSingle = new LiveSingle();
        private readonly DefineEmailConfiguration _email = new DefineEmailConfiguration();
        private readonly DefineReporting _reporting = new DefineReporting();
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
            AddPage(_settings);
            AddPage(_presets);
            AddPage(_fenlario);
            AddPage(_liveMultiple);
            AddPage(_liveSingle);
            AddPage(_email);
            AddPage(_reporting);
            AddPage(_librarySelect);
            // The library chart draws only while its page is shown.
            _librarySelect.VisibleChanged += (s, e) => _librarySelect.IsActive = _librarySelect.Visible;

            _sockets = new Sockets(_usb);
            _header.meterSocket(_sockets.SocketMeter);
            _header.fileSocket(_sockets.SocketFile);
            _tester.MeterSocket(_sockets.SocketMeter);
            _tester.TestSocket(_sockets.SocketTest);
            _tester.FileSocket(_sockets.SocketFile);
            _tester.WirelessSocket = _sidemenu.WirelessSocket = _wireless;
            _settings.Metersocket(_sockets.SocketMeter);
            _settings.FileSocket = _sockets.SocketFile;
            _settings.WirelessSocket = _presets.WirelessSocket = _wireless;
            _settings.FriendlyWarningPopup(new FriendlyWarningPopup());
            _settings.OnMenuClicked += OnMenuClicked;
            _presets.UsbSocket(_sockets);
            _fenlario.meterSocket(_sockets.SocketMeter);
            _usb.evUsbStatus += Usb_evUsbStatus;
            LevelMeter.OnMountingVariant += v => { if (IsHandleCreated) BeginInvoke(new Action(() => _sidemenu.SetMountingVariant(v))); };
            Shown += (s, e) => { _usb.OpenUsbConnection(); _wireless.Open(); };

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
                    case Sidemenu.MenuItems.FileOpenLib:
                        ShowPage(_librarySelect);
                        break;
                    case Sidemenu.MenuItems.Reporting:
                        ShowPage(_reporting);
                        _reporting.ShowReports();
                        break;
                    case Sidemenu.MenuItems.FileImport:
                        using (var open = new OpenFileDialog { Multiselect = true, Filter = "Meter logs (*.bin;*.csv)|*.bin;*.csv|All files (*.*)|*.*" })
                        using (var dest = new ImportDestinationDialog())
                        {
                            if (open.ShowDialog(this) == DialogResult.OK && dest.ShowDialog(this) == DialogResult.OK && dest.Device != "")
                                ImportLogs(open.FileNames, dest.Device);
                        }
                        break;
                    case Sidemenu.MenuItems.ImportLegacy:
                        ProgressIndicator.DescribeAction("Importing the library into the database...");
                        new CsvImporter().ImportDevices(Model.Library.LibraryDevicesLegacy, (id, percent) => ProgressIndicator.HandleProgress((int)percent));
                        break;
                    case Sidemenu.MenuItems.DefineSettings:
                        if (data is List<KnownDevice> devices)
                            _settings.SelectedDevices = devices;
                        ShowPage(_settings);
                        _settings.RefreshSettings();
                        break;
                    case Sidemenu.MenuItems.FileSaveConfig:
                        ExportToUsb.Export(_settings, this);
                        break;
                    case Sidemenu.MenuItems.Email:
                        ShowPage(_email);
                        _email.LoadSettings();
                        break;
                    case Sidemenu.MenuItems.QuickPredefined:
                    case Sidemenu.MenuItems.FactoryConfig:
                        if (data is List<KnownDevice> chosen)
                            _presets.SelectedDevices = chosen;
                        ShowPage(_presets);
                        break;
                    case Sidemenu.MenuItems.FenlarioQuickSetup:
                        ShowPage(_fenlario);
                        _fenlario.RefreshSettings();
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
                                // The measurement database is opened once, at start: the program
                                // restarts in the new folder, as after a device list import.
                                Task.Run(async () =>
                                {
                                    ProgressIndicator.DescribeAction("Data folder changed. Restarting program...");
                                    await Task.Delay(2500);
                                    Invoke(new Action(Application.Restart));
                                });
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
        /// Imports the meter's logs off the UI thread: .bin logs with DataFileBin, which takes the
        /// device from the destination's name, Name_Id; the rest with DataFileCsv, which writes
        /// their per-day files, Name-yyyy-MM-dd.csv, to the device's library folder. Both write
        /// through the one transaction of the measurement database, so the .bin logs start only
        /// when the rest are done.
        /// </summary>
        internal static void ImportLogs(IList<string> files, string device)
        {
            int cut = device.LastIndexOf('_');
            string folder = Path.Combine(Common.DataDir, "USB", cut > 0 ? device.Substring(0, cut) : device);
            var bins = files.Where(f => Path.GetExtension(f).ToLowerInvariant() == ".bin").ToList();
            var csvs = files.Except(bins).ToList();
            if (csvs.Count > 0)
                Directory.CreateDirectory(folder);
            Task.Run(() =>
            {
                if (csvs.Count > 0)
                    new DataFileCsv().ImportHighResCsv(csvs, csvs.Select(f => Path.Combine(folder, Path.GetFileName(folder))).ToList());
                if (bins.Count > 0)
                    new DataFileBin().CopyWithLEQ(bins, bins.Select(f => Path.Combine(folder, device)).ToList());
            });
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
            _wireless.Close();
        }
    }
}

/*
 * The main window: the header strip on top, the side menu at the left and the current page in the
 * rest. It has no frame of its own; the header's buttons close, maximize and minimize it, and
 * dragging the header moves it. Every menu choice, from the side menu or from a page, comes to
 * OnMenuClicked, which shows the page for it or does what it asks. Size and place are kept in the
 * settings.
 */
using ElreTec.Controller;
using ElreTec.Controller.Database;
using ElreTec.Model;
using ElreTec.Properties;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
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

        private readonly MyDevices _myDevices = new MyDevices();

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
            _content.Dock = DockStyle.Fill;
            _content.BackColor = Color.White;
            Controls.Add(_content);
            Controls.Add(_sidemenu);
            Controls.Add(_header);
            ResumeLayout();

            AddPage(_myDevices);

            _header.OnButtonEvent += Header_OnButtonEvent;
            _header.OnMoveEvent += Header_OnMoveEvent;
            _dragTimer.Tick += DragTimer_Tick;
            _sidemenu.OnMenuClicked += OnMenuClicked;
            FormClosing += MainWindow_FormClosing;
        }

        /// <summary>
        /// The page now shown, null when none.
        /// </summary>
        public Control CurrentPage
        {
            get { return _currentPage; }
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
        /// Imports the meter's logs on the importers' own threads: .bin logs with DataFileBin,
        /// which takes the device from the destination's name, Name_Id; the rest with DataFileCsv,
        /// which writes their per-day files, Name-yyyy-MM-dd.csv, to the device's library folder.
        /// </summary>
        internal static void ImportLogs(IList<string> files, string device)
        {
            int cut = device.LastIndexOf('_');
            string folder = Path.Combine(Common.DataDir, "USB", cut > 0 ? device.Substring(0, cut) : device);
            var bins = files.Where(f => Path.GetExtension(f).ToLowerInvariant() == ".bin").ToList();
            var csvs = files.Except(bins).ToList();
            if (bins.Count > 0)
                new DataFileBin().CopyWithLEQ(bins, bins.Select(f => Path.Combine(folder, device)).ToList());
            if (csvs.Count > 0)
            {
                Directory.CreateDirectory(folder);
                new DataFileCsv().CopyWithLEQ(csvs, csvs.Select(f => Path.Combine(folder, Path.GetFileName(folder))).ToList());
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
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.LastLocation = Location;
                Settings.Default.LastWindowSize = Size;
            }
            Settings.Default.Save();
        }
    }
}

/*
 * Keeps the application's header strip in step with the level meter, the wireless receiver and the
 * USB device. Static events from LevelMeter, WirelessDevices and UsbDevice are first moved onto
 * the UI thread with Invoke, then update the connection label, icon, clock and version text. A
 * VersionFormatter collects the software, firmware and hardware parts, and every handler rereads
 * its combined string. Mouse-downs are passed on through OnMoveEvent, and the window buttons
 * through OnButtonEvent. The host must supply the sockets with meterSocket and fileSocket before
 * the clock or connection label is clicked.
 */
using ElreTec.Controller.UsbSockets;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class Header : UserControl
    {
        /// <summary>
        /// Set only through meterSocket; the clock-label click uses it to send the PC time to the
        /// device.
        /// </summary>
        MeterSocket _socket;
        /// <summary>
        /// Set only through fileSocket; double-clicking the connection label calls Reset on it.
        /// </summary>
        FileSocket _filesocket;
        /// <summary>
        /// Accumulates version parts that arrive from separate events; each handler writes one part
        /// and then copies versions into lblVersion, so the label shows every part received so far.
        /// </summary>
        VersionFormatter _versionFormatter = new VersionFormatter();

        /// <summary>
        /// Owns timer1, so disposing the control also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox picConnected;
        private Label lblConnection;
        private Button btnMaximize;
        private Button btnMinimize;
        private Button btnClose;
        private NoFlickerTableLayout tableLayoutPanel2;
        private Label lblTime;
        private Label label2;
        private NoFlickerPanel panel1;
        private NoFlickerPanel panel2;
        private ActivityIndicator activityIndicator1;
        private NoFlickerTableLayout noFlickerTableLayout1;
        /// <summary>
        /// Ticks every 1000 ms; only the wireless handler starts and stops it.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Label lblVersion;
        private NoFlickerFlowLayout winButtonsFlow;
        private PictureBox pictureBox1;

        /// <summary>
        /// Values passed to OnButtonEvent subscribers; the host decides what each one does to the
        /// window.
        /// </summary>
        public enum ButtonClick { Close, Maximize, Minimize, Overview, LightSettings, Advanced, Help };

        public delegate void MoveEvent(MouseEventArgs e);
        /// <summary>
        /// Raised with the unchanged MouseEventArgs from mouse-downs on the header, the logo, both
        /// tables and the activity indicator.
        /// </summary>
        public event MoveEvent OnMoveEvent;

        public delegate void ButtonEvent(ButtonClick e);
        public event ButtonEvent OnButtonEvent;

        public Header()
        {
            InitializeComponent();

            LevelMeter.OnRealTimeDataBasic += LevelMeter_OnRealTimeData;
            LevelMeter.OnConnectionChange += LevelMeter_OnConnectionChange;
            WirelessDevices.ReceiverConnectionChange += WirelessDevices_ReceiverConnectionChange;
            this.activityIndicator1.OnMoveEvent += this.activityIndicator1_OnMoveEvent;
           
            // Sets the software part before any device reports, so at startup the label shows only
            // the application version.
            string version = System.Windows.Forms.Application.ProductVersion;
            _versionFormatter.sw = version;
           
            this.lblVersion.Text = _versionFormatter.versions;

            // These events may fire later from device threads; their handlers fill in firmware and
            // hardware parts of the same formatter.
            UsbDevice.OnFirmwareVersion += this.UsbDevice_OnFirmwareVersion;
            LevelMeter.OnFirmwareVersion += this.LevelMeter_OnFirmwareVersion;
            LevelMeter.OnMountingVariant += this.LevelMeter_OnMountingVariant;

        }
        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            // When the event comes from a non-UI thread, the call is replayed on the UI thread and
            // this pass returns; Invoke blocks the raising thread until the replay has run.
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dMountingVariant(LevelMeter_OnMountingVariant), variant);
                return;
            }
            _versionFormatter.hwVariant = variant;
            this.lblVersion.Text = _versionFormatter.versions;
        }
        private void LevelMeter_OnFirmwareVersion(string version, string id, string longId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.dFirmwareVersion(LevelMeter_OnFirmwareVersion), version, id, longId);
                return;
            }

            try
            {
                // Only the meter firmware part changes; the USB firmware, software and hardware
                // parts already set stay in the string.
                _versionFormatter.fwMeter = version;
                
                this.lblVersion.Text = _versionFormatter.versions;

            }
            catch
            {

            }

        }
        private void LevelMeter_OnESP32Version(string version, string id, string longId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.dESP32Version(LevelMeter_OnESP32Version), version, id, longId);
                return;
            }

            try
            {
                _versionFormatter.esp32Meter = version;
                this.lblVersion.Text = _versionFormatter.versions;
            }
            catch
            {

            }

        }

        private void UsbDevice_OnFirmwareVersion(string version, string id, string longId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Common.dFirmwareVersion(UsbDevice_OnFirmwareVersion), version, id, longId);
                return;
            }
            try
            {
                // Stored in a separate slot from the meter firmware, so both can appear in the
                // label together.
                _versionFormatter.fwUsb = version;
                this.lblVersion.Text = _versionFormatter.versions;
            }
            catch
            {

            }

        }
        private void WirelessDevices_ReceiverConnectionChange(bool isConnected, List<WirelessType> type)
        {

            try
            {
                // Unlike the other handlers, the marshalling sits inside the try, so an exception
                // from the replayed call is logged here as well.
                if (this.InvokeRequired)
                {
                    this.Invoke(new WirelessDevices.WirelessConnectionChange(WirelessDevices_ReceiverConnectionChange), isConnected, type);
                    return;
                }

                // A connected meter takes precedence, so the receiver state only changes the label
                // while LevelMeter reports no connection.
                if (!LevelMeter.IsConnected)
                {
                    if (isConnected)
                    {
                        this.lblConnection.Text = "Wireless net";
                        this.picConnected.Image = ElreTec.Properties.Resources._16x16_connected_aktiv;
                        // While only the receiver is connected, the timer puts the PC clock into
                        // lblTime every second.
                        this.timer1.Start();
                    }
                    else
                    {
                        this.lblConnection.Text = "Not connected";
                        this.picConnected.Image = ElreTec.Properties.Resources._16x16_connected_pasiv;
                        this.timer1.Stop();
                    }
                }


            }
            catch (Exception e)
            {
                DebugLog.Log(e.Message);
            }
        }

        private void activityIndicator1_OnMoveEvent(MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        public void meterSocket(MeterSocket socket)
        {
            _socket = socket;
        }

        public void fileSocket(FileSocket socket)
        {
            _filesocket = socket;
        }

        /// <summary>
        /// Reads the executing assembly's version, which can differ from the ProductVersion shown
        /// in lblVersion.
        /// </summary>
        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
                return;
            }
            // Device parts are cleared on both connect and disconnect. This way a previous
            // device's firmware or variant never appears beside a new connection; the new values
            // come from the firmware events.
            _versionFormatter.ClearDeviceInfo();
            this.lblVersion.Text = _versionFormatter.versions;

            // timer1 is not touched here; timer1_Tick checks LevelMeter.IsConnected itself, so it
            // cannot overwrite the meter's clock.
            if (isConnected)
            {
                this.lblConnection.Text = "Connected";
                this.picConnected.Image = ElreTec.Properties.Resources._16x16_connected_aktiv;
            }
            else
            {
                this.lblConnection.Text = "Not connected";
                this.picConnected.Image = ElreTec.Properties.Resources._16x16_connected_pasiv;
            }
        }

        private void LevelMeter_OnRealTimeData(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LevelMeter.dRealTimeData(LevelMeter_OnRealTimeData), dt, dBAfast, laeq1s, dBAslow, LCpeak, dbCfast, dbCslow, lceq1s);
                return;
            }
            // Shows the meter's own timestamp, not the PC clock: the short date on the first line
            // and the long time on the second, both in the current culture's format.
            this.lblTime.Text = dt.ToShortDateString() + "\r\n" + dt.ToLongTimeString();
        }

        private void Header_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        private void btnOverview_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Overview);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.LightSettings);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Advanced);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Help);
            }
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Maximize);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Minimize);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
            {
                OnButtonEvent.Invoke(ButtonClick.Close);
            }
        }

        private void tableLayoutPanel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        private void tableLayoutPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        /// <summary>
        /// Wired to lblTime.Click. The socket call runs on a new thread so the UI stays responsive,
        /// and progress is reported through CommandProgress as 1 and then 100.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            Thread thr = new Thread(() =>
            {
                try
                {
                    CommandProgress.DescribeAction("Setting time on device");
                    CommandProgress.HandleProgress(1);
                    // DateTime.Now is read on the worker thread when the call is made, so the
                    // device gets local PC time.
                    _socket.SetTime(DateTime.Now);
                    CommandProgress.HandleProgress(100);
                    // Reached only if SetTime returned without throwing; any exception skips it
                    // and goes to HandleError instead.
                    Common.TimeChanged();
                }
                catch
                {
                    CommandProgress.HandleError("Error setting time on device");
                }
            });

            thr.Start();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://files.example/shared/documents");

        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        private void activityIndicator1_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        private void noFlickerTableLayout1_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnMoveEvent != null)
            {
                OnMoveEvent.Invoke(e);
            }
        }

        /// <summary>
        /// Writes only the time, with no date, and only while no meter is connected, so it never
        /// competes with the meter's real-time updates.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!LevelMeter.IsConnected)
            {
                lblTime.Text = DateTime.Now.ToLongTimeString();
            }

        }

        private void lblConnection_DoubleClick(object sender, EventArgs e)
        {
            // Wired to lblConnection.DoubleClick.
            _filesocket.Reset();
            
           
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
         

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LevelMeter.OnRealTimeDataBasic -= LevelMeter_OnRealTimeData;
                LevelMeter.OnConnectionChange -= LevelMeter_OnConnectionChange;
                WirelessDevices.ReceiverConnectionChange -= WirelessDevices_ReceiverConnectionChange;
                UsbDevice.OnFirmwareVersion -= this.UsbDevice_OnFirmwareVersion;
                LevelMeter.OnFirmwareVersion -= this.LevelMeter_OnFirmwareVersion;
                LevelMeter.OnMountingVariant -= this.LevelMeter_OnMountingVariant;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out tableLayoutPanel2 at 1348 by 86 with seven columns: a 20 px gap, the 360 px
        /// logo, a percent column for the activity indicator, the 24 px icon, 120 px of connection
        /// text, a 27 px separator and a 281 px nested table. The fixed columns add up to 832 px,
        /// so at full width the indicator column gets 1348 − 832 = 516 px, which is its 510 px
        /// width plus 3 px margins on each side. The nested table puts the window buttons in a 30
        /// px top row and the time and version below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new NoFlickerPanel();
            this.panel1 = new NoFlickerPanel();
            this.tableLayoutPanel2 = new NoFlickerTableLayout();
            this.lblConnection = new Label();
            this.label2 = new Label();
            this.picConnected = new PictureBox();
            this.activityIndicator1 = new ActivityIndicator();
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.btnClose = new Button();
            this.btnMaximize = new Button();
            this.btnMinimize = new Button();
            this.lblTime = new Label();
            this.lblVersion = new Label();
            this.winButtonsFlow = new NoFlickerFlowLayout();
            this.pictureBox1 = new PictureBox();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnected)).BeginInit();
            this.noFlickerTableLayout1.SuspendLayout();
            this.winButtonsFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = (Image)ElreTec.Properties.Resources._272x24_gray_line;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Location = new Point(0, 85);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(272, 24);
            this.panel2.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackgroundImage = (Image)ElreTec.Properties.Resources._272x24_gray_line;
            this.panel1.Location = new Point(272, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1076, 24);
            this.panel1.TabIndex = 12;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.BackgroundImage = (Image)ElreTec.Properties.Resources._20x86_top_baggrund;
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 360F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 281F));
            this.tableLayoutPanel2.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblConnection, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.picConnected, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.activityIndicator1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.noFlickerTableLayout1, 6, 0);
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 86F));
            this.tableLayoutPanel2.Size = new Size(1348, 86);
            this.tableLayoutPanel2.TabIndex = 11;
            this.tableLayoutPanel2.MouseDown += new MouseEventHandler(this.tableLayoutPanel2_MouseDown);
            // 
            // lblConnection
            // 
            this.lblConnection.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConnection.AutoSize = true;
            this.lblConnection.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblConnection.ForeColor = Color.White;
            this.lblConnection.Location = new Point(920, 30);
            this.lblConnection.Margin = new Padding(0, 30, 0, 0);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new Size(120, 56);
            this.lblConnection.TabIndex = 1;
            this.lblConnection.Text = "Not Connected";
            this.lblConnection.TextAlign = ContentAlignment.MiddleLeft;
            this.lblConnection.DoubleClick += new EventHandler(this.lblConnection_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(1043, 45);
            this.label2.Margin = new Padding(3, 45, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(16, 24);
            this.label2.TabIndex = 10;
            this.label2.Text = "|";
            // 
            // picConnected
            // 
            this.picConnected.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picConnected.BackgroundImage = (Image)ElreTec.Properties.Resources._16x16_connected_pasiv;
            this.picConnected.Location = new Point(899, 50);
            this.picConnected.Margin = new Padding(3, 50, 3, 3);
            this.picConnected.Name = "picConnected";
            this.picConnected.Size = new Size(18, 18);
            this.picConnected.TabIndex = 0;
            this.picConnected.TabStop = false;
            // 
            // activityIndicator1
            // 
            this.activityIndicator1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.activityIndicator1.AutoSize = true;
            this.activityIndicator1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.activityIndicator1.ForeColor = Color.White;
            this.activityIndicator1.Location = new Point(383, 3);
            this.activityIndicator1.Margin = new Padding(3, 3, 3, 10);
            this.activityIndicator1.Name = "activityIndicator1";
            this.activityIndicator1.Size = new Size(510, 73);
            this.activityIndicator1.TabIndex = 11;
            this.activityIndicator1.MouseDown += new MouseEventHandler(this.activityIndicator1_MouseDown);
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.noFlickerTableLayout1.AutoSize = true;
            this.noFlickerTableLayout1.ColumnCount = 3;
            this.noFlickerTableLayout1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 121F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 36F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 134F));
            this.noFlickerTableLayout1.Controls.Add(this.lblVersion, 1, 1);
            this.noFlickerTableLayout1.Controls.Add(this.winButtonsFlow, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.lblTime, 0, 1);
            this.noFlickerTableLayout1.Location = new Point(1067, 0);
            this.noFlickerTableLayout1.Margin = new Padding(0);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 2;
            this.noFlickerTableLayout1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.noFlickerTableLayout1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Size = new Size(281, 86);
            this.noFlickerTableLayout1.TabIndex = 12;
            this.noFlickerTableLayout1.MouseDown += new MouseEventHandler(this.noFlickerTableLayout1_MouseDown);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = (Image)ElreTec.Properties.Resources._54x22_luk_ned;
            this.btnClose.BackgroundImageLayout = ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.White;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Location = new Point(71, 0);
            this.btnClose.Margin = new Padding(0, 0, 18, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(56, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMaximize.BackgroundImage = (Image)ElreTec.Properties.Resources._34x22_pasiv_minimer;
            this.btnMaximize.BackgroundImageLayout = ImageLayout.Center;
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnMaximize.FlatAppearance.MouseOverBackColor = Color.Silver;
            this.btnMaximize.FlatStyle = FlatStyle.Flat;
            this.btnMaximize.Location = new Point(36, 0);
            this.btnMaximize.Margin = new Padding(0);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new Size(35, 23);
            this.btnMaximize.TabIndex = 8;
            this.btnMaximize.UseVisualStyleBackColor = true;
            this.btnMaximize.Click += new EventHandler(this.btnMaximize_Click);
            // 
            // btnMinimize
            // 
            this.btnMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMinimize.BackgroundImage = (Image)ElreTec.Properties.Resources._34x22_pasiv_i_dock;
            this.btnMinimize.BackgroundImageLayout = ImageLayout.Center;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnMinimize.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            this.btnMinimize.FlatStyle = FlatStyle.Flat;
            this.btnMinimize.Location = new Point(0, 0);
            this.btnMinimize.Margin = new Padding(0);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new Size(36, 23);
            this.btnMinimize.TabIndex = 9;
            this.btnMinimize.UseVisualStyleBackColor = true;
            this.btnMinimize.Click += new EventHandler(this.button4_Click);
            // 
            // lblTime
            // 
            this.lblTime.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = Color.White;
            this.lblTime.Location = new Point(0, 30);
            this.lblTime.Margin = new Padding(0);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(121, 56);
            this.lblTime.TabIndex = 8;
            this.lblTime.Text = "Time: 00:00:00";
            this.lblTime.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTime.Click += new EventHandler(this.label1_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblVersion.AutoSize = true;
            this.noFlickerTableLayout1.SetColumnSpan(this.lblVersion, 2);
            this.lblVersion.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = Color.White;
            this.lblVersion.Location = new Point(121, 30);
            this.lblVersion.Margin = new Padding(0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(170, 56);
            this.lblVersion.TabIndex = 11;
            this.lblVersion.Text = "version";
            this.lblVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // winButtonsFlow
            // 
            this.winButtonsFlow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.noFlickerTableLayout1.SetColumnSpan(this.winButtonsFlow, 3);
            this.winButtonsFlow.Controls.Add(this.btnMinimize);
            this.winButtonsFlow.Controls.Add(this.btnMaximize);
            this.winButtonsFlow.Controls.Add(this.btnClose);
            this.winButtonsFlow.Location = new Point(150, 3);
            this.winButtonsFlow.Margin = new Padding(150, 3, 3, 3);
            this.winButtonsFlow.Name = "winButtonsFlow";
            this.winButtonsFlow.Size = new Size(138, 24);
            this.winButtonsFlow.TabIndex = 13;
            this.winButtonsFlow.WrapContents = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox1.Image = (Image)ElreTec.Properties.Resources._360_x_80_SElogo;
            this.pictureBox1.Location = new Point(20, 0);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(360, 86);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // Header
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.DoubleBuffered = true;
            this.Name = "Header";
            this.Size = new Size(1348, 112);
            this.MouseDown += new MouseEventHandler(this.Header_MouseDown);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnected)).EndInit();
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.winButtonsFlow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Shows a device settings page that reads the connectivity settings file from a connected meter
 * into a time-zone editor, writes the edited file back, and then sets the meter clock to the
 * computer's local time. The file and meter sockets are handed in from outside. Reads and writes
 * run on worker threads. Socket callbacks re-enter the UI thread before touching controls. A
 * connection-change event turns the Configure button on and off.
 */
using ElreTec.Controller.UsbSockets;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class DefineTime : UserControl
    {
        private FileSocket _filesocket;
        private MeterSocket _metersocket;
        /// <summary>
        /// Starts unsignaled and is set only by Complete after a successful write. The Configure
        /// worker thread waits on it, and the auto-reset consumes the signal so each write needs
        /// its own completion.
        /// </summary>
        AutoResetEvent _waitWrite = new AutoResetEvent(false);
        // Set once connect.bin is read: it is written back whole, network settings included.
        bool _connectRead;

        IContainer components;
        private ConfigButton configButton1;
        private Panel panel3;
        private Label label1;
        private Panel panel2;
        private PictureBox pictureBox1;
        private Panel panel4;
        TimeConfig _timeConfig;

        public DefineTime()
        {
            InitializeComponent();
            LabelFit.Fit(this);
            // This is a static event, so the Configure button, created disabled, is enabled only
            // while a meter reports being connected.
            LevelMeter.OnConnectionChange += new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
        }

        void LevelMeter_OnConnectionChange(bool isConnected)
        {

            // The event may fire on a non-UI thread, so the handler re-invokes itself
            // synchronously on the UI thread and returns.
            if (InvokeRequired == true)
            {
                this.Invoke(new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
                return;
            }

            configButton1.Enabled = isConnected;
        }

        /// <summary>
        /// Both sockets must be supplied before RefreshSettings or the Configure button is used.
        /// </summary>
        public void fileSocket(FileSocket socket)
        {
            _filesocket = socket;
        }

        public void meterSocket(MeterSocket socket)
        {
            _metersocket = socket;
        }

        public void RefreshSettings()
        {
            _connectRead = false;
            if (LevelMeter.IsConnected == true)
            {
                // Fields are cleared on both branches, so values from an earlier device are never
                // left on screen.
                _timeConfig.ClearFields();

                Thread readTimeout = new Thread(() =>
                {
                    try
                    {
                        CommandProgress.DescribeAction("Reading settings from device..");
                        CommandProgress.HandleProgress(0);

                        // The read only starts here. Its result arrives through ReadComplete, so
                        // the catch covers only failures raised while starting it.
                        _filesocket.ReaderAsync("1:/connect.bin", Progress, ReadComplete);
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading connectivity settings");
                    }
                });
                readTimeout.Start();

            }
            else
                _timeConfig.ClearFields();
        }

        void ReadComplete(bool isSuccess, byte[] data)
        {

            if (InvokeRequired == true)
            {

                // _timeConfig is a control, so decoding and display happen on the UI thread.
                this.Invoke(new OnReadComplete(ReadComplete), isSuccess, data);
                return;
            }

            try
            {
                if (isSuccess)
                {
                    var cConfig = new ConnectivityConfigTarget(data);
                    // The decoded file is applied onto the control's current config, which is then
                    // assigned back so the editor shows it.
                    var conn = _timeConfig.Config;
                    cConfig.UpdateConnectivityConfig(conn);
                    _timeConfig.Config = conn;
                    _connectRead = true;
                    CommandProgress.HandleProgress(100);
                }
                else
                    CommandProgress.HandleError("No connectivity settings on the device");
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
                CommandProgress.HandleError("Error decoding connectivity settings");
            }
        }

        private void configButton1_Click(object sender, EventArgs e)
        {
            var conn = _timeConfig.Config;

            // An empty time zone stops the action before any thread or device I/O is started.
            if (string.IsNullOrEmpty(conn.PosixTimeZone))
            {
                MessageBox.Show("Time zone not set up");
                return;
            }
            if (!_connectRead)
            {
                MessageBox.Show("The connectivity settings have not been read from the device");
                return;
            }

            // The payload is built on the UI thread from the editor, so the worker never reads
            // controls.
            var connCfg = new ConnectivityConfigTarget(conn);

            Thread sendCfg = new Thread(() =>
            {
                try
                {
                    ProgressIndicator.DescribeAction("Writing broker configuration to the device...");
                    ProgressIndicator.HandleProgress(10);

                    Thread.Sleep(100);
                    // Clears any signal left from an earlier write, so the wait below tracks only
                    // this write.
                    _waitWrite.Reset();

                    _filesocket.WriteAsync("1:/connect.bin", connCfg.GetBytes(), Progress, Complete);

                    // Waits at most 25000 ms for Complete.
                    if (!_waitWrite.WaitOne(25000))
                    {
                        ProgressIndicator.HandleError("Failed to write connection info on device");
                        return;
                    }
                    
                    _metersocket.SetTime(DateTime.Now);

                    ProgressIndicator.HandleProgress(100);

                }
                catch (Exception exceptionn)
                {
                    DebugLog.Log(exceptionn.Message);
                    ProgressIndicator.HandleError("Failed transferring broker configuration to device");
                }

            });
            sendCfg.Start();
        }

        void Progress(float percent)
        {
            // The fraction is truncated, so 99.7 shows as 99.
            ProgressIndicator.HandleProgress((int)percent);
        }

        void Complete(bool result)
        {
            if (result)
                _waitWrite.Set();
            else
                ProgressIndicator.HandleError("Failed transferring broker configuration to device");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LevelMeter.OnConnectionChange -= new LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefineTime));
            this.panel3 = new Panel();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.panel4 = new Panel();
            this.configButton1 = new ConfigButton();
            this._timeConfig = new TimeConfig();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(58, 69, 76);
            this.panel3.Location = new Point(29, 442);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1010, 3);
            this.panel3.TabIndex = 51;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(76, 58);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 25);
            this.label1.TabIndex = 50;
            this.label1.Text = "Time";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(58, 69, 76);
            this.panel2.Location = new Point(30, 103);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1010, 1);
            this.panel2.TabIndex = 49;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.Alarm_40x40;
            this.pictureBox1.Location = new Point(30, 43);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(40, 40);
            this.pictureBox1.TabIndex = 48;
            this.pictureBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.FromArgb(58, 69, 76);
            this.panel4.Location = new Point(30, 22);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1010, 3);
            this.panel4.TabIndex = 47;
            // 
            // configButton1
            // 
            this.configButton1.ButtonImage = ((Image)(resources.GetObject("configButton1.ButtonImage")));
            this.configButton1.Enabled = false;
            this.configButton1.ForeColor = Color.PaleGreen;
            this.configButton1.Location = new Point(847, 456);
            this.configButton1.Margin = new Padding(0);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new Size(192, 40);
            this.configButton1.TabIndex = 46;
            this.configButton1.Title = "Configure";
            this.configButton1.Click += new EventHandler(this.configButton1_Click);
            // 
            // _timeConfig
            // 
            this._timeConfig.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._timeConfig.Location = new Point(29, 110);
            this._timeConfig.Name = "_timeConfig";
            this._timeConfig.Size = new Size(1010, 326);
            this._timeConfig.TabIndex = 59;
            // 
            // DefineTime
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._timeConfig);
            this.Controls.Add(this.configButton1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel4);
            this.Name = "DefineTime";
            this.Size = new Size(1069, 512);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Matches ReadComplete's signature so Invoke can marshal it with its two arguments.
        /// </summary>
        private
        delegate void OnReadComplete(bool isSuccess, byte[] data);
    }
}

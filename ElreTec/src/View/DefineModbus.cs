/*
 * The Modbus tab of the device settings page: the meter's Modbus server settings, which it keeps in
 * 1:/connect.bin with its network settings. RefreshSettings reads that file through the file
 * socket into ModbusConfig (which shows and pins the rows the meter's variant has); Configure writes
 * the file back with the edited Modbus fields, the rest as read, and so only after a read.
 */
using ElreTec.Controller.UsbSockets;
using ElreTec.DebugTools;
using ElreTec.Model;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using static ElreTec.Model.Common;

namespace ElreTec.View
{
    /// <summary>
    /// Reads and writes one whole file on the meter, whose bytes ConnectivityConfigTarget turns
    /// into a settings object and back. _connectRead gates writing: every refresh clears it, and
    /// only a decoded read sets it, so a write carries the network fields from the last read rather
    /// than defaults. A read finishes through the ReadComplete callback. A write waits on
    /// _waitWrite in its worker thread, for at most 25 seconds, until the write reports success.
    /// </summary>
    public class DefineModbus : UserControl
    {
        private readonly ModbusConfig _modbusConfig = new ModbusConfig();
        private readonly ConfigButton _configure = new ConfigButton();
        /// <summary>
        /// Only the write callback sets this, and only on success; a failed write leaves it unset,
        /// so the wait runs out and the failure message shows.
        /// </summary>
        private readonly AutoResetEvent _waitWrite = new AutoResetEvent(false);
        private FileSocket _filesocket;
        private bool _connectRead;

        public DefineModbus()
        {
            BackColor = Color.White;
            Size = new Size(1009, 420);
            Controls.Add(new Label { Text = "Modbus", AutoSize = true, Font = new Font("Verdana", 15.75F, FontStyle.Bold), Location = new Point(30, 18) });
            _modbusConfig.Location = new Point(30, 60);
            _configure.Title = "Configure";
            _configure.ForeColor = Color.PaleGreen;
            _configure.ButtonImage = Properties.Resources._192x40_configuration_pasiv;
            _configure.Size = new Size(192, 40);
            _configure.Location = new Point(787, 340);
            _configure.Click += Configure_Click;
            Controls.Add(_modbusConfig);
            Controls.Add(_configure);
        }

        public void fileSocket(FileSocket socket)
        {
            _filesocket = socket;
        }

        public void RefreshSettings()
        {
            // Cleared before the connection check, so a disconnected meter shows empty fields and
            // Configure stays blocked.
            _connectRead = false;
            _modbusConfig.ClearFields();
            if (!LevelMeter.IsConnected)
                return;
            new Thread(() =>
            {
                try
                {
                    CommandProgress.DescribeAction("Reading settings from device..");
                    CommandProgress.HandleProgress(0);
                    // Starts the read and returns; the catch sees only errors from starting it,
                    // while read failures come back through ReadComplete with isSuccess false.
                    _filesocket.ReaderAsync("1:/connect.bin", Progress, ReadComplete);
                }
                catch
                {
                    CommandProgress.HandleError("Error reading connectivity settings");
                }
            }).Start();
        }

        private void ReadComplete(bool isSuccess, byte[] data)
        {
            // The callback may come from the socket's thread, so it runs again on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<bool, byte[]>(ReadComplete), isSuccess, data);
                return;
            }
            try
            {
                if (isSuccess)
                {
                    // The object taken from the editor is filled from the file's bytes and then
                    // put back, which makes ModbusConfig show it.
                    var config = _modbusConfig.Config;
                    new ConnectivityConfigTarget(data).UpdateConnectivityConfig(config);
                    _modbusConfig.Config = config;
                    _connectRead = true;
                    CommandProgress.HandleProgress(100);
                }
                else
                    CommandProgress.HandleError("No connectivity settings on the device");
            }
            catch (Exception ex)
            {
                // A decoding error leaves _connectRead false, so writing stays blocked until a
                // later read succeeds.
                DebugLog.Log(ex.Message);
                CommandProgress.HandleError("Error decoding connectivity settings");
            }
        }

        private void Configure_Click(object sender, EventArgs e)
        {
            if (!_connectRead)
            {
                MessageBox.Show("The connectivity settings have not been read from the device");
                return;
            }
            var target = new ConnectivityConfigTarget(_modbusConfig.Config);
            new Thread(() =>
            {
                try
                {
                    ProgressIndicator.DescribeAction("Writing Modbus configuration to the device...");
                    ProgressIndicator.HandleProgress(10);
                    // Clears a signal left by an earlier write, so this wait does not end at once.
                    _waitWrite.Reset();
                    _filesocket.WriteAsync("1:/connect.bin", target.GetBytes(), Progress, result => { if (result) _waitWrite.Set(); });
                    if (_waitWrite.WaitOne(25000))
                        ProgressIndicator.HandleProgress(100);
                    else
                        ProgressIndicator.HandleError("Failed to write Modbus configuration on device");
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                    ProgressIndicator.HandleError("Failed transferring Modbus configuration to device");
                }
            }).Start();
        }

        private void Progress(float percent)
        {
            // The fraction is cut off, so 57.9 percent shows as 57; both read and write progress
            // come here.
            ProgressIndicator.HandleProgress((int)percent);
        }
    }
}

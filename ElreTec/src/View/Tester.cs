/*
 * Runs a production-test station through a button sequence: pick a report folder, flash firmware
 * with an external esptool.exe, start the device self-test, confirm the LEDs, then wait for the
 * device to update and come back, check its firmware version and copy its result file to disk. The
 * host must supply the sockets through MeterSocket, TestSocket and FileSocket before any test
 * button is used. TestSocket also wires status-text and device-ID callbacks into the panel. Long
 * steps run on background threads, and every update to the log box, status label, progress bar or
 * buttons is sent back to the UI thread with Invoke. The device ID reported during the test and
 * the chosen folder together name the saved report.
 */
using UsbLibrary;
using ElreTec.Controller.UsbSockets;
using ElreTec.Controller.WirelessProtocol;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.View
{
    public partial class Tester : UserControl
    {
        /// <summary>
        /// Win32 SendMessage runs synchronously on the window that owns the handle; here it is used
        /// only to set the progress bar's visual state.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr w, IntPtr l);
        private const int WM_USER = 0x400;
        /// <summary>
        /// PBM_SETSTATE is the common-controls progress bar message that switches the bar between
        /// its normal, error and paused states. With WM_USER = 0x400 it works out to 0x410.
        /// </summary>
        private const int PBM_SETSTATE = WM_USER + 16;
        private const int PBST_NORMAL = 1;
        private const int PBST_ERROR = 2;
        private const int PBST_PAUSED = 3;

        /// <summary>
        /// Each socket is null until the host passes it in through the matching setter method, and
        /// the button handlers use them without checking for null.
        /// </summary>
        private MeterSocket _meterSocket;
        private TestSocket _testsocket;
        private FileSocket _filesocket;
        /// <summary>
        /// Null until a folder is picked. The connection handler only enables Start Test once this
        /// is set, and ReadComplete builds the report path from it.
        /// </summary>
        private string _folderPath;
        private ButtenState_e _buttonState;
        /// <summary>
        /// Holds 0 until the device reports its ID through DeviceIdCallback. A report saved before
        /// then gets a name starting with "0_".
        /// </summary>
        private UInt32 _devId = 0;

        // Programmer configuration
        private bool _programmer_configured = false;
        /// <summary>
        /// The programmer settings are filled only from ProgrammerConfigDialog and are read when
        /// esptool.exe runs.
        /// </summary>
        private string _programmerComPort;
        private string _programmerBootloaderPath;
        private string _programmerPartitionTablePath;
        private string _programmerOtaDataPath;
        private string _programmerSE4BinPath;
        private FirmwareVersion _expectedFirmwareVersion; // Will be set by the configuration dialog

        KnownDevice _selectedDevice = null;
        private WirelessSocket _wirelessSocket;
        // Expose the selected device as a property
        public ElreTec.Shared.KnownDevice SelectedDevice
        {
            get
            {
                return _selectedDevice;
            }
            set
            {
                _selectedDevice = value;
            }
        }

        public WirelessSocket WirelessSocket
        {
            get { return _wirelessSocket; }
            set
            {
                _wirelessSocket = value;
            }
        }

        // Availability flags
        private readonly bool _wirelessAvailable;
        private bool _usbAvailable;

        /// <summary>
        /// Returns true when the call came from a worker thread: the action has then already run on
        /// the control's UI thread, and Invoke blocks until it finishes. Returns false when the
        /// caller is already on the UI thread and should go on with its own work.
        /// </summary>
        public bool ControlInvokeRequired(Control c, System.Action a)
        {
            if (c.InvokeRequired)
            {
                c.Invoke(new MethodInvoker(delegate
                {
                    a();
                }));
            }
            else
                return false;

            return true;
        }

        public Tester()
        {
            InitializeComponent();
            // The panel starts with only folder selection as the first step.
            SetButtonState(ButtenState_e.SelectFolder);

            // These are static events, so the handlers may fire on any thread. Each handler
            // marshals itself onto the UI thread before touching controls.
            LevelMeter.OnConnectionChange += new Model.LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
            
            // Subscribe to device selection changes
            Model.Common.OnUserSelectedDevice += new Model.Common.KnownDeviceEvent(Common_OnUserSelectedDevice);

            textBox1.Clear();
        }

        private void StatusCallback(string str)
        {
            // When called from a worker thread, this re-enters itself on the UI thread and then
            // returns, so the append below always runs on the UI thread.
            if (ControlInvokeRequired(textBox1,
                () => StatusCallback(str)))
                return;

            // Add to form
            textBox1.AppendText(str);
            textBox1.ScrollToCaret();
        }

        /// <summary>
        /// Stores the ID for later use in the report file name. It may run on a socket thread; only
        /// a field is written, so no marshaling is done.
        /// </summary>
        private void DeviceIdCallback(UInt32 devId)
        {
            _devId = devId;
        }

        private void Common_OnUserSelectedDevice(Shared.KnownDevice newDev)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Model.Common.KnownDeviceEvent(Common_OnUserSelectedDevice), newDev);
                return;
            }

            // Store the selected device
            if (newDev != null)
            {
                _selectedDevice = newDev;
            }
        }

        public void MeterSocket(MeterSocket socket)
        {
            _meterSocket = socket;
        }

        /// <summary>
        /// Must be called before Start Test, LEDs OK or Reboot, since those handlers call
        /// _testsocket directly. The callbacks route device status text into the log box and the
        /// device ID into _devId.
        /// </summary>
        public void TestSocket(TestSocket socket)
        {
            _testsocket = socket;

            // Attach callbacks
            _testsocket.SetStatusCallback(StatusCallback);
            _testsocket.SetDeviceIdCallback(DeviceIdCallback);

        }

        public void FileSocket(FileSocket socket)
        {
            _filesocket = socket;
        }

        private void LevelMeter_OnConnectionChange(bool isConnected)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Model.LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange), isConnected);
                return;
            }

            // Connection changes only gate Start Test once a report folder exists. Before that,
            // the button stays as SetButtonState left it.
            _usbAvailable = isConnected;

            if (_folderPath != null)
            {
                btnStartTest.Enabled = _usbAvailable || _wirelessAvailable;
            }

            Invalidate();
        }

        /// <summary>
        /// Runs only when the meter is connected. A worker thread asks for the size of
        /// "1:/test_passed", and ResponseSizeCallback goes on from there. Meanwhile the UI thread
        /// requests the device ID, waits 50 ms, and then sends the start command, so the ID request
        /// goes out first.
        /// </summary>
        private void ButtonStart_Click(object sender, EventArgs e)
        {
            textBox1.Clear();

            if (LevelMeter.IsConnected)
            {
                SetStatus("Testing device...");
                UpdateProgress(0);
                System.Threading.Thread responseHandler = new System.Threading.Thread(() =>
                {
                    try { 
                    CommandProgress.DescribeAction("Testing device...");
                                CommandProgress.HandleProgress(0);
                        _filesocket.Size("1:/test_passed", new FileSocket.ResponseSize(ResponseSizeCallback));
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading test results");
                        SetProgressBarRed();
                    }
                });
                responseHandler.Start();
                _testsocket.RequestDeviceId();
                Thread.Sleep(50);
                _testsocket.RequestStart();
                // Moves the panel to the step where the operator confirms the LEDs by eye.
                SetButtonState(ButtenState_e.ConfirmLeds);
            }

        }

        /// <summary>
        /// On the first use, or after a failed run, the configuration dialog collects the COM port,
        /// the four image paths and the expected firmware version. Cancelling leaves the programmer
        /// unconfigured and stops here.
        /// </summary>
        private void ButtonProgram_Click(object sender, EventArgs e)
        {
            textBox1.Clear();

            // if not configured, show a configuration dialog
            if (!_programmer_configured) {
                using (var dialog = new ProgrammerConfigDialog()) {
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        _programmerComPort = dialog.ComPort;
                        _programmerBootloaderPath = dialog.BootloaderPath;
                        _programmerPartitionTablePath = dialog.PartitionTablePath;
                        _programmerOtaDataPath = dialog.OtaDataInitialPath;
                        _programmerSE4BinPath = dialog.SE4BinPath;
                        _expectedFirmwareVersion = dialog.ExpectedFirmwareVersion;
                        _programmer_configured = true;
                        StatusCallback($"Programmer configured: COM Port={_programmerComPort}, Expected FW: {_expectedFirmwareVersion}" + "\r\n");
                    } else {
                        StatusCallback("Programmer configuration cancelled." + "\r\n");
                        return;
                    }
                }
            }

            // check if the programming device is connected USB VID_0403 PID_6010
            if (IsUsbDeviceConnected("0403", "6010")) {
                SetStatus("Programming device...");
                UpdateProgress(0);
                // start a thread to execute esptool to program the device
                System.Threading.Thread programThread = new System.Threading.Thread(() =>
                {
                    try {
                        CommandProgress.DescribeAction("Programming Device...");
                        CommandProgress.HandleProgress(0);
                        bool success = ExecuteEspTool();
                        if (success) {
                            CommandProgress.HandleProgress(100);
                            UpdateProgress(100, "Programming completed successfully.");
                            StatusCallback("Programming completed successfully." + "\r\n");
                        }
                        else {
                            CommandProgress.HandleError("Programming failed");
                            SetStatus("Programming failed");
                            SetProgressBarRed();
                            // Clearing the flag makes the next Program click show the dialog
                            // again, so a wrong port or path can be corrected.
                            _programmer_configured = false; // Allow reconfiguration
                        }
                    }
                    catch (Exception ex) {
                        DebugLog.Log($"Programming error: {ex.Message}");
                        CommandProgress.HandleError("Error programming device");
                        SetProgressBarRed();
                        _programmer_configured = false; // Allow reconfiguration
                    }
                });
                programThread.Start();
            }
            else {
                StatusCallback("Programming device not connected (VID_0403&PID_6010)." + "\r\n");
                MessageBox.Show(
                    "Programming device not detected. Please ensure the programmer is connected.",
                    "Device Not Found",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }

        }

        /// <summary>
        /// Sends the LEDs-OK confirmation and starts an immediate read of the result file through
        /// ButtonGetResults_Click. A worker thread then follows the device through its update,
        /// waits for it to reconnect, checks the firmware version and reads the result file again
        /// to save it.
        /// </summary>
        private void ButtonLedsOk_Click(object sender, EventArgs e)
        {
            _testsocket.RequestLedsOk();
            SetButtonState(ButtenState_e.GetResults);
            ButtonGetResults_Click(sender, e);
            SetStatus("Updating firmware from USB-A...");
            UpdateProgress(0);
            System.Threading.Thread updateThread = new System.Threading.Thread(() =>
            {
                try
                {
                    CommandProgress.DescribeAction("Updating Device from USB-A...");
                    SetStatus("Updating firmware from USB-A...");
                    int wait = 40;
                    int progress = 0;
                    // The post-decrement makes this run 41 times (wait = 40 down to 0), one second
                    // each. Progress is reported as 0, 2, …, 80, so the bar ends near 80 % after
                    // about 41 s.
                    while (wait-- >= 0)
                    {
                        Thread.Sleep(1000);
                        CommandProgress.HandleProgress(progress);
                        UpdateProgress(progress);
                        progress += 2;
                    }
                    
                    // Wait for device to be back online after reboot
                    CommandProgress.DescribeAction("Waiting for device to come online...");
                    SetStatus("Waiting for device to come online...");
                    wait = 0;
                    // Polls the connection once per second. Past 30 seconds it flags the error,
                    // turns the bar red and stops.
                    while (!LevelMeter.IsConnected) {
                        Thread.Sleep(1000);
                        wait++;
                        if (wait > 30)
                        {
                            CommandProgress.HandleError("Error programming via USB-A");
                            SetProgressBarRed();
                            return;
                        }
                    }
                    
                    // Request and validate firmware version
                    CommandProgress.DescribeAction("Requesting Firmware version...");
                    SetStatus("Requesting firmware version...");
                    // The version reply arrives asynchronously into LevelMeter.FwVersion. The
                    // one-second sleep gives it time to land before the comparison reads it.
                    _meterSocket.RequestVersion();
                    
                    // Wait briefly for firmware version response
                    Thread.Sleep(1000);
                    
                    // The expected version, set by the programmer dialog, is compared as text
                    // through its ToString form. A mismatch stops the sequence before any report
                    // is saved.
                    if (!CompareFirmwareVersions(LevelMeter.FwVersion, _expectedFirmwareVersion.ToString()))
                    {
                        CommandProgress.HandleError($"Firmware version mismatch! Expected: {_expectedFirmwareVersion}, Got: {LevelMeter.FwVersion}");
                        SetStatus($"Firmware version mismatch! Expected: {_expectedFirmwareVersion}, Got: {LevelMeter.FwVersion}");
                        SetProgressBarRed();
                        return;
                    }
                    
                    // test succeeded, save result to file
                    Thread.Sleep(2000);

                    CommandProgress.DescribeAction("Reading test results from device..");
                    SetStatus("Reading test results from device...");
                    // This read completes in ReadComplete, which writes the file and moves the
                    // buttons to the Reboot step. The success status below is set as soon as the
                    // read is started, not when it finishes.
                    _filesocket.ReaderAsync("1:/result.txt", Progress, ReadComplete);

                    CommandProgress.DescribeAction("Device Tested Successfully...");
                    SetStatus("Device tested successfully");
                }
                catch
                {
                    CommandProgress.HandleError("Error reading test results");
                    SetProgressBarRed();
                }
            });
            updateThread.Start();
        }

        /// <summary>
        /// Starts an asynchronous read of "1:/result.txt". Progress callbacks drive the bar, and
        /// ReadComplete handles the data. Nothing happens when the meter is not connected.
        /// </summary>
        private void ButtonGetResults_Click(object sender, EventArgs e)
        {
            if (LevelMeter.IsConnected)
            {
                SetStatus("Reading test results...");
                UpdateProgress(0);
                System.Threading.Thread responseHandler = new System.Threading.Thread(() =>
                {
                    try
                    {
                        CommandProgress.DescribeAction("Reading test results from device..");
                        CommandProgress.HandleProgress(0);
                        _filesocket.ReaderAsync("1:/result.txt", Progress, ReadComplete);
                    }
                    catch
                    {
                        CommandProgress.HandleError("Error reading test results");
                        SetProgressBarRed();
                    }
                });
                responseHandler.Start();
            }
        }

        /// <summary>
        /// After the reboot command, the panel returns to the Start Test step, ready for the next
        /// device.
        /// </summary>
        private void ButtonReboot_Click(object sender, EventArgs e)
        {
            _testsocket.RequestReboot();
            SetButtonState(ButtenState_e.StartTest);
        }

        /// <summary>
        /// Cancelling the dialog keeps any previously chosen folder and button state.
        /// </summary>
        private void ButtonSetResultsPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                _folderPath = folderDialog.SelectedPath;
                DebugLog.Log(_folderPath);
                SetButtonState(ButtenState_e.StartTest);
            }
        }

        /// <summary>
        /// These delegate types let the read and size callbacks re-invoke themselves on the UI
        /// thread with their original arguments.
        /// </summary>
        private delegate void OnReadComplete(bool isSuccess, byte[] data);
        private delegate void OnSizeComplete(int size);

        /// <summary>
        /// On success, the bytes are written to "&lt;folder&gt;\&lt;devId&gt;_&lt;UTC time as
        /// yyyy-MM-dd_HH.mm.ss&gt;.txt". For example, device 1234 gives a name starting "1234_".
        /// Any existing file with that name is deleted first, so a repeat within the same second
        /// overwrites it. Write errors are shown in the UI as an error with a red bar. A
        /// failed read turns the bar red and reports that the test report was not found.
        /// </summary>
        private void ReadComplete(bool isSuccess, byte[] data)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OnReadComplete(ReadComplete), isSuccess, data);
                return;
            }
            try
            {
                if (isSuccess)
                {
                    CommandProgress.HandleProgress(100);
                    // UpdateProgress resets the bar to its normal colour, so this must run before
                    // any red state that should stay visible.
                    UpdateProgress(100, "Test results saved successfully");
                    SetButtonState(ButtenState_e.Reboot);
                    var timestamp = DateTime.UtcNow.ToString("yyyy-MM-dd_HH.mm.ss");
                    String name = _folderPath + "\\" + _devId + "_" + timestamp + ".txt";
                    DebugLog.Log(name);

                    try
                    {
                        if (File.Exists(name))
                        {
                            File.Delete(name);
                        }
                        using (FileStream fileStream = File.Create(name))
                        {
                            fileStream.Write(data, 0, data.Length);
                            fileStream.Flush();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        CommandProgress.HandleError("Error saving test results");
                        SetStatus("Error saving test results");
                        SetProgressBarRed();
                    }
                }
                else
                {
                    CommandProgress.HandleError("Test Report not found on the device");
                    SetStatus("Test report not found on device");
                    SetProgressBarRed();
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log($"{ex.Message}");
                CommandProgress.HandleError("Error decoding connectivity settings");
                SetProgressBarRed();
            }
        }

        /// <summary>
        /// Reached from the size query in ButtonStart_Click. A zero or negative size means no
        /// marker file is present, and nothing further happens. A positive size triggers a read of
        /// the marker itself.
        /// </summary>
        private void ResponseSizeCallback(int size)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OnSizeComplete(ResponseSizeCallback), size);
                return;
            }
            if (size>0)
            {
                _filesocket.ReaderAsync("1:/test_passed", Progress, TestPassedReadComplete);
            }
        }

        /// <summary>
        /// A successful read of "1:/test_passed" means the unit has already been through this test,
        /// so it is flagged in red. A failed read just leaves the testing description in place.
        /// </summary>
        private void TestPassedReadComplete(bool isSuccess, byte[] data)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OnReadComplete(TestPassedReadComplete), isSuccess, data);
                return;
            }
            try
            {
                if (isSuccess)
                {
                    CommandProgress.HandleProgress(100);
                    CommandProgress.HandleError("Device Already Passed the production Test");
                    SetProgressBarRed();
                }
                else
                {
                    CommandProgress.DescribeAction("Testing device");
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log($"{ex.Message}");
                CommandProgress.HandleError("Error decoding connectivity settings");
                SetProgressBarRed();
            }
        }

        /// <summary>
        /// Bridges float progress from the file socket to both progress displays. The cast
        /// truncates, so 57.9 shows as 57.
        /// </summary>
        private void Progress(float percent)
        {
            ProgressIndicator.HandleProgress((int)percent);
            UpdateProgress((int)percent);
        }

        // UI helpers for status/progress
        private void UpdateProgress(int percent, string status = null)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action<int, string>(UpdateProgress), percent, status);
                return;
            }

            progressBar1.Value = Math.Min(Math.Max(percent, 0), 100);
            SetProgressBarGreen();
            if (status != null)
            {
                lblStatus.Text = status;
            }
        }

        private void SetStatus(string status)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action<string>(SetStatus), status);
                return;
            }
            
            lblStatus.Text = status;
        }

        /// <summary>
        /// Compares two firmware version strings to check if they match.
        /// Supports format like "1.0.9" or "0.0.8".
        /// </summary>
        /// <param name="version1">Version received from device (e.g., "1.0.9")</param>
        /// <param name="version2">Expected version (e.g., "1.0.9")</param>
        /// <returns>True if versions match, false if they don't</returns>
        private bool CompareFirmwareVersions(string version1, string version2)
        {
            // Both strings must split into exactly three integer parts that match pairwise.
            // "1.0.9" vs "1.0.9" is true, "01.0.9" vs "1.0.9" is true because the parts compare as
            // numbers, "1.0.10" vs "1.0.9" is false, and "1.0" is false. A null argument makes
            // Split throw, and the catch turns that into false.
            try
            {
                // Parse version strings by splitting by dots
                var v1Parts = version1.Split('.');
                var v2Parts = version2.Split('.');
                
                // Ensure both have exactly 3 parts
                if (v1Parts.Length != 3 || v2Parts.Length != 3)
                {
                    return false;
                }
                
                // Compare each part as integers
                for (int i = 0; i < 3; i++)
                {
                    if (!int.TryParse(v1Parts[i], out int part1) || !int.TryParse(v2Parts[i], out int part2))
                    {
                        return false;
                    }
                    if (part1 != part2)
                    {
                        return false;
                    }
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void SetProgressBarGreen()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(SetProgressBarGreen));
                return;
            }
            // The normal state draws the bar in its default (green) fill under visual styles.
            SendMessage(progressBar1.Handle, PBM_SETSTATE, new IntPtr(PBST_NORMAL), IntPtr.Zero);
        }

        private void SetProgressBarRed()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(SetProgressBarRed));
                return;
            }
            // The error state draws the bar red under visual styles. Without visual styles, the
            // message has no visible effect.
            SendMessage(progressBar1.Handle, PBM_SETSTATE, new IntPtr(PBST_ERROR), IntPtr.Zero);
        }

        private void SetButtonState(ButtenState_e state)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action<ButtenState_e>(SetButtonState), state);
                return;
            }

            // Stores the current step and logs each change, which helps trace the order in which
            // handlers moved the panel.
            _buttonState = state;
            DebugLog.Log("SetButtonState: " + state.ToString());
        
            switch (_buttonState)
            {
                case ButtenState_e.SelectFolder:
                    btnStartTest.Enabled = false;
                    btnProgram.Enabled = false;
                    btnLedsOk.Enabled = false;
                    btnGetResults.Enabled = false;
                    btnFinish.Enabled = false;
                    btnSelectFolder.Enabled = true;
                    break;

                case ButtenState_e.StartTest:
                    btnProgram.Enabled = true;
                    btnStartTest.Enabled = true;
                    btnLedsOk.Enabled = false;
                    btnGetResults.Enabled = true;
                    btnFinish.Enabled = false;
                    btnSelectFolder.Enabled = true;
                    break;
                case ButtenState_e.ConfirmLeds:
                    btnStartTest.Enabled = false;
                    btnLedsOk.Enabled = true;
                    btnGetResults.Enabled = false;
                    btnFinish.Enabled = false;
                    btnSelectFolder.Enabled = true;
                    break;

                case ButtenState_e.GetResults:
                    btnStartTest.Enabled = false;
                    btnLedsOk.Enabled = false;
                    btnGetResults.Enabled = true;
                    btnFinish.Enabled = false;
                    btnSelectFolder.Enabled = true;
                    break;

                case ButtenState_e.Reboot:
                    btnStartTest.Enabled = false;
                    btnLedsOk.Enabled = false;
                    btnGetResults.Enabled = false;
                    btnFinish.Enabled = true;
                    btnSelectFolder.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Steps in the order the operator normally moves through them.
        /// </summary>
        private enum ButtenState_e
        {
            SelectFolder,
            StartTest,
            ConfirmLeds,
            GetResults,
            Reboot
        }

        /// <summary>
        /// Queries WMI for every Plug and Play entity and matches "VID_xxxx" and "PID_xxxx"
        /// anywhere in its DeviceID, ignoring case. Both must occur in the same DeviceID. A WMI
        /// failure is logged and treated as not connected.
        /// </summary>
        private bool IsUsbDeviceConnected(string vid, string pid) {
            try
            {
                using (var searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity"))
                {
                    foreach (ManagementObject device in searcher.Get())
                    {
                        string deviceId = device.GetPropertyValue("DeviceID")?.ToString();
                        if (deviceId != null && deviceId.IndexOf("VID_" + vid, StringComparison.OrdinalIgnoreCase) >= 0 &&
                            deviceId.IndexOf("PID_" + pid, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log($"Error checking USB device: {ex.Message}");
            }
            return false;
        }

        /// <summary>
        /// Runs on the programming worker thread. SetButtonState marshals itself to the UI thread.
        /// Returns true only when esptool.exe exits with code 0. A missing executable under "Tools"
        /// beside the application, or any exception while starting it, returns false with a message
        /// in the log.
        /// </summary>
        private bool ExecuteEspTool() {
            SetButtonState(ButtenState_e.StartTest);
            try
            {
                string espToolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tools", "esptool.exe");
                if (!File.Exists(espToolPath))
                {
                    StatusCallback($"Error: esptool.exe not found at {espToolPath}" + "\r\n");
                    return false;
                }

                // Each image path is written at its own fixed flash offset. The paths are quoted
                // so folders with spaces still pass as single arguments.
                string arguments = $"-p {_programmerComPort} -b 921600 --before default-reset --after no-reset --chip esp32s3 --no-stub write-flash --flash-mode dio --flash-freq 40m --flash-size keep 0x0 \"{_programmerBootloaderPath}\" 0x8000 \"{_programmerPartitionTablePath}\" 0xe000 \"{_programmerOtaDataPath}\" 0x10000 \"{_programmerSE4BinPath}\"";

                StatusCallback($"Executing: esptool.exe {arguments}" + "\r\n");

                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = espToolPath,
                    Arguments = arguments,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    // Output lines arrive on thread-pool threads, and each one is echoed to the
                    // log box through the marshaling StatusCallback.
                    process.OutputDataReceived += (sender, e) => {
                        if (!string.IsNullOrEmpty(e.Data)) {
                            StatusCallback(e.Data + "\r\n");

                            // handle progress updates - look for percentage indicators
                            if (e.Data.Contains("%")) {
                                // extract percentage from output like "Compressing (28401 bytes)... (0 %)"
                                int percentIndex = e.Data.IndexOf('%');
                                if (percentIndex > 0) {
                                    // find the number before the % sign
                                    string beforePercent = e.Data.Substring(0, percentIndex).Trim();
                                    // extract the number (assume it's the last token before %)
                                    string[] tokens = beforePercent.Split(' ');
                                    if (tokens.Length > 0 && double.TryParse(tokens[tokens.Length - 1], out double percentValue)) {
                                        int progress = (int)Math.Round(percentValue);
                                        CommandProgress.HandleProgress(progress);
                                        UpdateProgress(progress);
                                    }
                                }
                            }
                        }
                    };
                    process.ErrorDataReceived += (sender, e) => {
                        if (!string.IsNullOrEmpty(e.Data))
                            StatusCallback($"Error: {e.Data}" + "\r\n");
                    };

                    // Both async readers must start after Start and before the wait. WaitForExit
                    // without a timeout blocks this worker until the tool ends and the redirected
                    // streams have drained.
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();

                    bool success = process.ExitCode == 0;
                    StatusCallback($"esptool.exe exited with code {process.ExitCode}" + "\r\n");

                    return success;
                }
            }
            catch (Exception ex)
            {
                StatusCallback($"Exception executing esptool: {ex.Message}" + "\r\n");
                DebugLog.Log($"ExecuteEspTool exception: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Clean up resources when the component is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer-created components container along with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                LevelMeter.OnConnectionChange -= new Model.LevelMeter.dConnectionChange(LevelMeter_OnConnectionChange);
                Model.Common.OnUserSelectedDevice -= new Model.Common.KnownDeviceEvent(Common_OnUserSelectedDevice);
            }
            base.Dispose(disposing);
        }
    }
}

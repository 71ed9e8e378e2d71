/*
 * The Dosimeter tab of the 410 and 460 meters: the meter's five dosimeter bytes (on, absolute
 * levels, yellow level, red level, start). RefreshSettings asks the meter for them
 * (MeterSocket.GetDosimeter) and LevelMeter.OnDosimeterConfigReceived puts the answer into the
 * fields; Configure writes the fields (SetDosimeter) and reads them back.
 */
using ElreTec.Controller.UsbSockets;
using ElreTec.Model;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.View
{
    /// <summary>
    /// Two check boxes and three number fields hold the meter's five bytes. Only the static
    /// dosimeter event fills the fields, and this control joins it in its constructor, so both a
    /// refresh and a write end up showing the meter's answer rather than what was typed. Requests
    /// run on new threads. The socket must be set through MeterSocket first: a missing one throws
    /// inside the thread and ends as the error message.
    /// </summary>
    public class DefineDosimeter : UserControl
    {
        private readonly SEcheckBox _enabled = new SEcheckBox();
        private readonly SEcheckBox _absolute = new SEcheckBox();
        private readonly NumericUpDown _yellow = SettingsPage.Number(255);
        private readonly NumericUpDown _red = SettingsPage.Number(255);
        private readonly NumericUpDown _start = SettingsPage.Number(255);
        private readonly ConfigButton _configure = new ConfigButton();
        private MeterSocket _socket;

        public DefineDosimeter()
        {
            SettingsPage.Build(this, "Dosimeter", "Set the dosimeter of your AlnoTor device.", _configure,
                "Dosimeter on", _enabled, "Absolute levels", _absolute, "Yellow level", _yellow, "Red level", _red, "Start", _start);
            _configure.Click += Configure_Click;
            LevelMeter.OnDosimeterConfigReceived += LevelMeter_OnDosimeterConfigReceived;
        }

        public void MeterSocket(MeterSocket socket)
        {
            _socket = socket;
        }

        private void LevelMeter_OnDosimeterConfigReceived(Common.Dosimeter dosimeter)
        {
            // The answer comes on the thread that read it from the meter, so it is posted again to
            // the UI thread before any control is touched.
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dDosimeterConfigReceived(LevelMeter_OnDosimeterConfigReceived), dosimeter);
                return;
            }
            // Any nonzero byte checks the box, while the write side only ever sends 0 or 1.
            _enabled.Checked = dosimeter.Enabled != 0;
            _absolute.Checked = dosimeter.Absolute != 0;
            _yellow.Value = dosimeter.LevelYellow;
            _red.Value = dosimeter.LevelRed;
            _start.Value = dosimeter.Start;
        }

        public void RefreshSettings()
        {
            // With no meter connected, no request is made and the fields keep what they last
            // showed.
            if (!LevelMeter.IsConnected)
                return;
            new Thread(() =>
            {
                try
                {
                    _socket.GetDosimeter();
                }
                catch
                {
                    CommandProgress.HandleError("Error reading dosimeter configuration");
                }
            }).Start();
        }

        private void Configure_Click(object sender, EventArgs e)
        {
            // The controls are read here on the UI thread, and the worker gets only the finished
            // struct; unlike RefreshSettings, this path does not check for a connection first.
            var dosimeter = new Common.Dosimeter
            {
                Enabled = (byte)(_enabled.Checked ? 1 : 0),
                Absolute = (byte)(_absolute.Checked ? 1 : 0),
                LevelYellow = (byte)_yellow.Value,
                LevelRed = (byte)_red.Value,
                Start = (byte)_start.Value
            };
            new Thread(() =>
            {
                try
                {
                    ProgressIndicator.DescribeAction("Writing dosimeter settings to device...");
                    _socket.SetDosimeter(dosimeter);
                    // Reading back makes the meter's reply reach the event handler, so the fields
                    // show what the meter actually kept.
                    _socket.GetDosimeter();
                    ProgressIndicator.HandleProgress(100);
                }
                catch
                {
                    ProgressIndicator.HandleError("Failed writing dosimeter settings to device");
                }
            }).Start();
        }
    }
}

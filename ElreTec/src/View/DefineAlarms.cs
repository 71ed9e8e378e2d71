/*
 * The Alarm tab: the alarm e-mail settings of the selected devices, which AlarmMonitor and
 * AlarmEmail read from each KnownDevice: the level (LAeq,1s), how long it must be exceeded, the
 * recipients and whether sent e-mails are marked on the charts. The fields show the first selected
 * device; Configure stores them into every selected device. The settings live on this PC, so the
 * wireless socket is only kept.
 */
using ElreTec.Controller.WirelessProtocol;
using ElreTec.Model;
using ElreTec.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class DefineAlarms : UserControl
    {
        private readonly NumericUpDown _threshold = SettingsPage.Number(140, 1);
        private readonly NumericUpDown _delay = SettingsPage.Number(3600, 1);
        private readonly TextBox _recipients = new TextBox { Width = 500 };
        private readonly SEcheckBox _showOnChart = new SEcheckBox();
        private readonly ConfigButton _configure = new ConfigButton();
        private List<KnownDevice> _selectedDevices = new List<KnownDevice>();

        public WirelessSocket WirelessSocket { get; set; }

        public List<KnownDevice> SelectedDevices
        {
            get { return _selectedDevices; }
            set
            {
                _selectedDevices = value;
                var dev = value.FirstOrDefault(d => d != null);
                _configure.Enabled = dev != null;
                if (dev == null)
                    return;
                _threshold.Value = (decimal)Math.Min(140f, Math.Max(0f, dev.AlarmThreshold));
                _delay.Value = (decimal)Math.Min(3600f, dev.AlarmDelay / 1000f);
                _recipients.Text = string.Join(", ", dev.AlarmEmail ?? new List<string>());
                _showOnChart.Checked = dev.ShowEmailSendOnChart;
            }
        }

        public DefineAlarms()
        {
            SettingsPage.Build(this, "Alarm", "Send an e-mail when a device stays above the alarm level.", _configure,
                "Alarm level (dB LAeq,1s)", _threshold, "Above it for (seconds)", _delay,
                "E-mail recipients", _recipients, "Mark sent e-mails on charts", _showOnChart);
            _configure.Enabled = false;
            _configure.Click += Configure_Click;
        }

        private void Configure_Click(object sender, EventArgs e)
        {
            var recipients = _recipients.Text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (var dev in _selectedDevices.Where(d => d != null).ToList())
            {
                dev.AlarmThreshold = (float)_threshold.Value;
                dev.AlarmDelay = (float)_delay.Value * 1000f;
                dev.AlarmEmail = recipients;
                dev.ShowEmailSendOnChart = _showOnChart.Checked;
                Common.UpdateKnownDevice(dev);
            }
            ProgressIndicator.DescribeAction("Alarm settings saved");
            ProgressIndicator.HandleProgress(100);
        }
    }
}

/*
 * The report dialog the library opens before it writes a PDF: it shows the report's devices and
 * period, and lets the user change the title, the lower and upper noise limits and the sections
 * the report holds. On OK the edited values are written back into ReportGenerator. Sections added
 * here read the measurements they need: the device summary's type for the line chart and the day
 * columns, LAeq,1h for the hour columns, LAeq,1min with the default day/evening/night limits for
 * the daily charts and Lden.
 */
using ElreTec.Controller.Reporting;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ReportGeneratorSimple : Form
    {
        private static readonly SectionType[] _sections = { SectionType.DeviceSummary, SectionType.LineChart, SectionType.HourColumns, SectionType.DayColumns, SectionType.DailyLineChart, SectionType.Lden };
        private static readonly string[] _sectionNames = { "Device summary", "Line chart", "Hour columns", "Day columns", "Daily charts with limits", "Lden" };
        private readonly TextBox _title = new TextBox();
        private readonly NumericUpDown _lower = new NumericUpDown { Maximum = 140, DecimalPlaces = 1 };
        private readonly NumericUpDown _upper = new NumericUpDown { Maximum = 140, DecimalPlaces = 1 };
        private readonly CheckedListBox _sectionList = new CheckedListBox { CheckOnClick = true };
        private readonly Label _period = new Label { AutoSize = false };
        private PeriodicReport _report;

        public ReportGeneratorSimple()
        {
            Text = "Create report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Font = new Font("Arial", 10f);
            ClientSize = new Size(420, 390);
            var ok = new Button { Text = "Create", DialogResult = DialogResult.OK, Location = new Point(220, 345), Size = new Size(90, 30) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(315, 345), Size = new Size(90, 30) };
            ok.Click += (s, e) => Apply();
            AcceptButton = ok;
            CancelButton = cancel;
            _period.SetBounds(15, 10, 390, 60);
            _title.SetBounds(140, 75, 265, 25);
            _lower.SetBounds(140, 110, 80, 25);
            _upper.SetBounds(140, 145, 80, 25);
            _sectionList.SetBounds(140, 180, 265, 150);
            _sectionList.Items.AddRange(_sectionNames);
            Controls.AddRange(new Control[] { _period, _title, _lower, _upper, _sectionList, ok, cancel,
                new Label { Text = "Title", Location = new Point(15, 78), AutoSize = true },
                new Label { Text = "Lower limit (dB)", Location = new Point(15, 113), AutoSize = true },
                new Label { Text = "Upper limit (dB)", Location = new Point(15, 148), AutoSize = true },
                new Label { Text = "Sections", Location = new Point(15, 183), AutoSize = true } });
        }

        public PeriodicReport ReportGenerator
        {
            get { return _report; }
            set
            {
                _report = value;
                _period.Text = "Devices: " + string.Join(", ", value.Devices.Select(x => x.Name)) + "\r\nPeriod: "
                    + value.StartTime.ToString("yyyy-MM-dd HH:mm") + " to " + value.EndTime.ToString("yyyy-MM-dd HH:mm");
                _title.Text = value.Title;
                _lower.Value = (decimal)value.LowerLimit;
                _upper.Value = (decimal)value.UpperLimit;
                for (int i = 0; i < _sections.Length; i++)
                    _sectionList.SetItemChecked(i, value.Sections.Exists(x => x.Type == _sections[i]));
            }
        }

        private void Apply()
        {
            _report.Title = _title.Text;
            _report.LowerLimit = (float)_lower.Value;
            _report.UpperLimit = (float)_upper.Value;
            var summary = _report.Sections.FirstOrDefault(x => x.Type == SectionType.DeviceSummary);
            var type = summary != null ? summary.Measurements.First() : Measurement.leq1min;
            var sections = new List<ReportSection>();
            for (int i = 0; i < _sections.Length; i++)
            {
                if (!_sectionList.GetItemChecked(i))
                    continue;
                var section = _report.Sections.FirstOrDefault(x => x.Type == _sections[i]) ?? new ReportSection
                {
                    Type = _sections[i],
                    Measurements = new List<Measurement> { _sections[i] == SectionType.HourColumns ? Measurement.leq60min
                        : _sections[i] == SectionType.DailyLineChart || _sections[i] == SectionType.Lden ? Measurement.leq1min : type }
                };
                if (section.Type == SectionType.DailyLineChart || section.Type == SectionType.Lden)
                    section.LimitsDetailed = section.LimitsDetailed ?? new DailyLimitsDetailed();
                sections.Add(section);
            }
            _report.Sections = sections;
        }
    }
}

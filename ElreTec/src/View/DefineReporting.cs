/*
 * The Setup > Reporting page: the periodic reports that ReportMonitor makes and mails when due,
 * listed by title from Controller.Reporting.Common. Picking one shows its devices (picked as in
 * the library), when it is made (daily, or weekly on the weekday of the date shown), the daily
 * time window of its measurements and its recipients. Add and Edit take these fields and then the
 * library's report dialog for the title, the limits and the sections; Remove asks first; Send now
 * makes the picked report and mails it at once, on a worker thread.
 */
using ElreTec.Controller.Reporting;
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common = ElreTec.Controller.Reporting.Common;

namespace ElreTec.View
{
    public partial class DefineReporting : UserControl
    {
        private readonly SelectDevices _selectDevices = new SelectDevices();
        private readonly TimeSelect _selectTime = new TimeSelect();

        public DefineReporting()
        {
            InitializeComponent();
            mddDevices.MenuPopup = _selectDevices;
            mddSelectTime.MenuPopup = _selectTime;
            _selectTime.OnTimeChanged += (start, end) => mddSelectTime.Title = start.ToString("hh\\:mm") + "-" + end.ToString("hh\\:mm");
            cmbInterval.SelectedIndex = 0;
        }

        public void ShowReports()
        {
            lstReports.DataSource = Common.Reports.ToList();
        }

        private void LstReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(lstReports.SelectedItem is PeriodicReport report))
                return;
            _selectDevices.SelectedDevices = report.Devices.ToList();
            cmbInterval.SelectedIndex = (int)report.GenerateInterval;
            dtpGenerate.Value = report.GenerateTime;
            _selectTime.StartTime = report.MeasurementsFrom;
            _selectTime.EndTime = report.MeasurementsTo;
            txtRecipients.Text = string.Join(", ", report.Emails);
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The section the library's report starts with.
            var report = new PeriodicReport();
            report.Sections.Add(new ReportSection { Type = SectionType.DeviceSummary, Measurements = new List<Measurement> { Measurement.leq1min, Measurement.LCpeak } });
            Save(report, true);
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            // A copy, so that the stored report stays as it is when the dialog is cancelled.
            if (lstReports.SelectedItem is PeriodicReport old)
                Save(new PeriodicReport { Id = old.Id, Title = old.Title, LowerLimit = old.LowerLimit, UpperLimit = old.UpperLimit, Sections = old.Sections }, false);
        }

        /// <summary>
        /// Fills the report from the fields and, once the report dialog is confirmed, stores it.
        /// The monitor takes the days of the period from StartTime and EndTime, which are set as
        /// the library sets them: for a weekly report the seven days before the day it is made,
        /// else that day (an overnight window when it ends before it starts). Path, file name and
        /// company image are set as for a converted report.
        /// </summary>
        private void Save(PeriodicReport report, bool isNew)
        {
            report.Devices = _selectDevices.SelectedDevices.ToList();
            report.GenerateInterval = (PeriodicReport.Interval)cmbInterval.SelectedIndex;
            report.GenerateTime = dtpGenerate.Value;
            report.MeasurementsFrom = _selectTime.StartTime;
            report.MeasurementsTo = _selectTime.EndTime;
            bool weekly = report.GenerateInterval == PeriodicReport.Interval.Week;
            report.StartTime = dtpGenerate.Value.Date.AddDays(weekly ? -7 : 0) + report.MeasurementsFrom;
            report.EndTime = dtpGenerate.Value.Date.AddDays(weekly ? -1 : 0) + report.MeasurementsTo;
            report.Emails = txtRecipients.Text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            using (var dialog = new ReportGeneratorSimple { ReportGenerator = report })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            report.Filename = report.Title + ".pdf";
            report.Path = Model.Common.CommonGeneratedReportsDir;
            report.CompanyImage = Properties.Resources.AlnoTor_logo;
            if (isNew)
                Common.AddReport(report);
            else
                Common.UpdateReport(report);
            ShowReports();
            lstReports.SelectedItem = report;
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            if (lstReports.SelectedItem is PeriodicReport report
                && new SEdialog { Title = "Remove report", Message = "Remove the periodic report \"" + report.Title + "\"?" }.ShowDialog(this) == DialogResult.OK)
            {
                Common.RemoveReport(report.Id);
                ShowReports();
            }
        }

        private void BtnSend_Click(object sender, EventArgs e)
        {
            if (lstReports.SelectedItem is PeriodicReport report)
                Task.Run(() =>
                {
                    try { new ReportMonitor().SendReport(report); }
                    catch (Exception ex) { ProgressIndicator.HandleError(ex.Message); }
                });
        }
    }
}

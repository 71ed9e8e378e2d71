/*
 * Starts the program: the data folders and the measurement database first, the periodic reports
 * and their monitor, the alarm monitor that mails a device's alarm address, then the main window.
 * MainForm is set once the main window is built; popups that the views create after that take
 * it as their owner.
 */
using ElreTec.Model;
using System;
using System.Windows.Forms;

namespace ElreTec
{
    static class Program
    {
        public static Form MainForm;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Common.MeasurementDatabase.CreateDeviceTable();
            Common.MeasurementDatabase.UpdateDatabase();
            // Old report definitions become periodic reports; the monitor then sends them when due.
            Controller.Reporting.Common.LoadReports();
            new Controller.Reporting.ReportMonitor().StartMonitor();
            new Controller.AlarmMonitor();

            var mainWindow = new MainWindow();
            MainForm = mainWindow;
            Application.Run(mainWindow);
        }
    }
}

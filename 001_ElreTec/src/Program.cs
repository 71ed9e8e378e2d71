/*
 * Starts the program: the data folders and the measurement database first, then the alarm monitor
 * that mails a device's alarm address, then the main window.
 * MainForm is set only once the main window is built, because the popups that the views create
 * while it is built read it as their MDI parent, and it must still be null then.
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
            new Controller.AlarmMonitor();

            var mainWindow = new MainWindow();
            MainForm = mainWindow;
            Application.Run(mainWindow);
        }
    }
}

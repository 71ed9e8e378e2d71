/*
 * Stand-ins for the Connectivity, Modbus and Time tabs of the settings page until the issue that
 * brings in DefineConnectivity.cs, DefineTime.cs and DefineModbus lands: empty pages with the calls
 * DefineSettings makes. That issue deletes this file.
 */
using ElreTec.Controller.UsbSockets;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class DefineConnectivity : UserControl
    {
        public void meterSocket(MeterSocket socket) { }
        public void fileSocket(FileSocket socket) { }
        public void RefreshSettings() { }
    }

    public class DefineTime : UserControl
    {
        public void meterSocket(MeterSocket socket) { }
        public void fileSocket(FileSocket socket) { }
        public void RefreshSettings() { }
    }

    public class DefineModbus : UserControl
    {
        public void fileSocket(FileSocket socket) { }
        public void RefreshSettings() { }
    }
}

/*
 * The light tab of a Fenlario meter: the office quick setup, under the name and with the
 * MeterSocket call the settings page uses.
 */
using ElreTec.Controller.UsbSockets;

namespace ElreTec.View
{
    public class LightSettingsFenlario : FenlarioQuickSetup
    {
        public void MeterSocket(MeterSocket socket)
        {
            meterSocket(socket);
        }
    }
}

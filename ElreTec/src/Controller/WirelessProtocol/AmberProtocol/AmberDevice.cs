/*
 * The 868 MHz radio module of an attached wireless receiver, known by the serial number of its
 * USB serial chip. The receiver is itself a known device under that number.
 */
namespace ElreTec.Controller.WirelessProtocol.AmberProtocol
{
    public class AmberDevice
    {
        public AmberDevice(string serialNumber)
        {
            SerialNumber = serialNumber;
        }

        public string SerialNumber { get; }
    }
}

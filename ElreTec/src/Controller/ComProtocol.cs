/*
 * Builds a four-byte command whose last two bytes hold a 16-bit address, high byte first: address
 * 0x1234 gives 0x12 and then 0x34.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
namespace ElreTec.Controller
{
    public class ComProtocol
    {


        private void PingDevice(ushort addr)
        {
            byte[] cmd = new byte[4];
            cmd[0] = 8;
            cmd[1] = 2;
            cmd[2] = (byte)((addr >> 8) & 0xFF);
            cmd[3] = (byte)((addr) & 0xFF);
        }
    }
}

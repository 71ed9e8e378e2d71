/*
 * The link to the wireless meters through the 868 MHz receiver. A meter is addressed by its
 * channel, net and id (KnownDevice.WirelessChannel/WirelessNet/WirelessId). Every call is
 * synchronous and throws WirelessException when the meter cannot be reached.
 */
using ElreTec.Model;
using ElreTec.Shared.Structures;

namespace ElreTec.Controller.WirelessProtocol
{
    public class WirelessSocket
    {
        public void SetLedConfig(byte channel, byte net, byte id, Common.LED led, LedConfig cfg)
        {
            throw NoReceiver();
        }

        public void SetLedConfig2(byte channel, byte net, byte id, Common.LED led, LedConfig cfg)
        {
            throw NoReceiver();
        }

        public void SetNightConfig(byte channel, byte net, byte id, NightConfig cfg)
        {
            throw NoReceiver();
        }

        public void SetDisplayConfig(byte channel, byte net, byte id, byte option)
        {
            throw NoReceiver();
        }

        public void RequestDisplayConfig(byte channel, byte net, byte id, uint[] longId)
        {
            throw NoReceiver();
        }

        private static WirelessException NoReceiver()
        {
            return new WirelessException("No wireless receiver is connected");
        }
    }
}

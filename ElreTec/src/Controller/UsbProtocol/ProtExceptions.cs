/*
 * Exception type the channel sockets throw when the device does not answer in time or refuses an
 * operation.
 */
using ElreTec.DebugTools;
using System;

namespace ElreTec.Controller.UsbProtocol
{
    [Serializable]
    public class ProtExceptions : System.ApplicationException
    {
        public ProtExceptions(String message, Exception innerException) : base(message, innerException)
        {
        }

        public ProtExceptions(String message) : base(message)
        {
        }
    }
}

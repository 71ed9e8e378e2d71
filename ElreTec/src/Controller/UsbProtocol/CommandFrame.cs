/*
 * Holds one protocol frame and converts it to and from bytes: the socket id, property and data
 * length, followed by all 60 data bytes whatever dataLength says.
 */
using ElreTec.DebugTools;
using System;

namespace ElreTec.Controller.UsbProtocol
{
    public class CommandFrame
    {
        public const int maxDataLength = 60;

        public byte socket;
        public byte property;
        public byte dataLength;
        public byte[] data = new byte[maxDataLength];

        public byte[] GetBytes()
        {
            // The fourth extra byte stays zero, which makes a 64-byte buffer.
            byte[] byteData= new byte[maxDataLength+4]; //socket+property+length+data[60]
            byteData[0] = socket;
            byteData[1] = property;
            byteData[2] = dataLength;
            Array.Copy(data, 0, byteData, 3, maxDataLength);
            return byteData;
        }

        /// <summary>
        /// initBytes must hold at least 63 bytes.
        /// </summary>
        public void InitWithBytes(byte[] initBytes)
        {
            socket = initBytes[0];
            property = initBytes[1];
            dataLength = initBytes[2];
            Array.Copy(initBytes, 3, data, 0, maxDataLength);
        }
    }
}

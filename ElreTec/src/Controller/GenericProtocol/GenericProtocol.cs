/*
 * Sets a meter's clock by packing the given date and time into a board-time record and serializing
 * it into a command frame's data. The frame's bytes are then placed after a leading byte in a
 * 64-byte buffer.
 */
using System;
using System.Text;
using ElreTec.Model;
using ElreTec.Controller.UsbProtocol;

namespace ElreTec.Controller.GenericProtocol
{
    public class GenericProtocol
    {
        public byte[] SetTimeRaw(DateTime dt)
        {
            DateTime now = DateTime.Now;
            Common.BoardTime prop = new Common.BoardTime();
            CommandFrame command = new CommandFrame();
            command.socket = 0x0C;
            command.property = 0x84;
            // The year is stored as an offset from 2000 in one byte, so 2024 becomes 24; only
            // years 2000 through 2255 fit.
            prop.Year = (byte)(dt.Year - 2000);
            prop.Month = (byte)(dt.Month);
            prop.Day = (byte)(dt.Day);
            prop.Hour = (byte)(dt.Hour);
            prop.Minute = (byte)(dt.Minute);
            prop.Second = (byte)(dt.Second);
            byte[] tmp = Helpers.SerializeMessage<Common.BoardTime>(prop);
            Array.Copy(tmp, command.data, tmp.Length);
            // The data length records how many of the frame's data bytes hold the serialized time.
            command.dataLength = (byte)tmp.Length;
            byte[] command_raw = command.GetBytes();

            byte[] raw = new byte[64];
            raw[0] = 0x01;
            // Only the frame's first 63 bytes fit after the leading byte, and the copy needs the
            // frame to hold at least that many.
            Array.Copy(command_raw, 0, raw, 1, 63);
            return raw;
        }
    }
}

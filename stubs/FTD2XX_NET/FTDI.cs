/*
 * Stand-in for the FTDI D2XX .NET library (FTD2XX_NET), through which the program talks to the
 * USB serial chip of the 868 MHz wireless receiver; it holds only the members WirelessSocket
 * calls. The one device it can list is the simulated receiver (SimulatedReceiver.cs), and only
 * while the environment variable ELRETEC_SIMULATED_RECEIVER is set; otherwise it finds no device,
 * so the program runs without a receiver.
 */
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        private SimulatedReceiver _receiver;

        public bool IsOpen
        {
            get { return _receiver != null; }
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = SimulatedReceiver.Present ? 1u : 0u;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            if (!SimulatedReceiver.Present || devicelist.Length < 1)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            devicelist[0] = new FT_DEVICE_INFO_NODE { SerialNumber = SimulatedReceiver.SerialNumber, Description = SimulatedReceiver.Description };
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// A device is opened by one handle at a time.
        /// </summary>
        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            if (IsOpen)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            _receiver = SimulatedReceiver.Open(serialnumber);
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            if (!IsOpen)
                return FT_STATUS.FT_INVALID_HANDLE;
            RxQueue = (uint)_receiver.Available;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            if (!IsOpen)
                return FT_STATUS.FT_INVALID_HANDLE;
            numBytesRead = (uint)_receiver.Read(dataBuffer, (int)numBytesToRead);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (!IsOpen)
                return FT_STATUS.FT_INVALID_HANDLE;
            _receiver.Write(dataBuffer, numBytesToWrite);
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (!IsOpen)
                return FT_STATUS.FT_INVALID_HANDLE;
            _receiver.Close();
            _receiver = null;
            return FT_STATUS.FT_OK;
        }
    }
}

/*
 * Carries command frames between the application and the HID device. SendFrame puts frames on a
 * mutex-guarded queue and counts them with a semaphore, and a background thread started by the
 * constructor takes them off one at a time and writes each as a 64-byte report. Incoming reports
 * are turned back into frames and handed to every registered socket whose id matches the frame's
 * socket byte. The hosting form must register its window handle and pass its messages to
 * MessageParser for the port's device events to fire.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using UsbLibrary;
using System.Threading;
using ElreTec.Controller.UsbProtocol;
using static ElreTec.Controller.UsbProtocol.USBProtocol;
using System.Windows.Forms;
using ElreTec.DebugTools;

namespace ElreTec.Controller.UsbProtocol
{
    public class USBProtocol : IProtocolInterface
    {
        public enum CommunicationStatus
        {
            idle,
            send, 
            waitOk,
            answer,
            ok,
            fail,
            timeout
        }

        public enum GlobalProperty
        {
            ok=200,
            fail=201
        }

        UsbHidPort _usbPort = new UsbHidPort();
        /// <summary>
        /// Filled by RegisterSocket and read on each received report.
        /// </summary>
        List<ISocketInterface> _sockets = new List<ISocketInterface>();
        Queue<CommandFrame> _cmdQueue = new Queue<CommandFrame>(10);
        /// <summary>
        /// Counts queued frames; each release lets the transmit thread dequeue one.
        /// </summary>
        SemaphoreSlim _semTxQueueCount = new SemaphoreSlim(0);
        Mutex _lockQueue = new Mutex(false);
        List<String> _usbConnectedDevices;
        public AutoResetEvent _waitOnAck = new AutoResetEvent(false);
        /// <summary>
        /// Sockets lock this around each request and its answer wait, so exchanges on different
        /// channels don't overlap.
        /// </summary>
        private object _syncTxLock=new object();

        public object SyncTxLock
        {
            get { return _syncTxLock; }
            set { _syncTxLock = value; }
        }

        Thread _threadTransmit;
        bool _terminate = false;

        public delegate void UsbStatus(bool isConnected);
        public event UsbStatus evUsbStatus;

        public USBProtocol(int iVid, int iPid)
        {
            // Matching devices are listed once, here, so a device plugged in later is not found by
            // OpenUsbConnection.
            _usbConnectedDevices = HIDDevice.GetAllDevices(iVid, iPid);
            _usbPort = new UsbHidPort();
            _usbPort.ProductId = iPid;
            _usbPort.VendorId = iVid;
            _usbPort.OnSpecifiedDeviceRemoved += new EventHandler(this.usbPort_OnSpecifiedDeviceRemoved);
            _usbPort.OnSpecifiedDeviceArrived += new EventHandler(this.usbPort_OnSpecifiedDeviceArrived);

            _usbPort.OnDeviceArrived += new EventHandler(usbPort_OnDeviceArrived);
            _usbPort.OnDeviceRemoved += new EventHandler(usbPort_OnDeviceRemoved);

            _usbPort.OnDataRecieved += new DataRecievedEventHandler(usbPort_OnDataRecieved);
            _usbPort.OnDataSend += new EventHandler(usbPort_OnDataSend);

            _threadTransmit = new Thread(TransmitWorker);
            _threadTransmit.Start();
        }

        public void Close()
        {
            // Frames still queued when the thread is aborted are never sent.
            _threadTransmit.Abort();
            _threadTransmit.Join(2000);
        }

        public void RegisterSocket(ISocketInterface socket)
        {
            _sockets.Add(socket);
        }
        public void Reset()
        { }

        private void usbPort_OnDeviceRemoved(object sender, EventArgs e)
        {
            DebugLog.Log("USB device removed ");
        }

        private void usbPort_OnDeviceArrived(object sender, EventArgs e)
        {
            DebugLog.Log("USB device arrived ");
        }

        private void usbPort_OnSpecifiedDeviceArrived(object sender, EventArgs e)
        {
            if (evUsbStatus != null)
            {
                evUsbStatus(true);
            }
        }

        private void usbPort_OnSpecifiedDeviceRemoved(object sender, EventArgs e)
        {
            DebugLog.Log("USB specified device removed");
            if (evUsbStatus != null)
            {
                evUsbStatus(false);
            }
        }

        private void usbPort_OnDataSend(object sender, EventArgs e)
        {

        }

        private void usbPort_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            byte[] data = args.data;
            try
            {
                byte[] cmd = new byte[63];
                // Byte 0 of the received report is skipped; the next 63 bytes are exactly the
                // three header bytes plus the 60 data bytes.
                Array.Copy(data, 1, cmd, 0, 63);
               
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.InitWithBytes(cmd);
                // Every socket with a matching id gets the frame, and a frame for an unregistered
                // id is dropped silently.
                foreach (ISocketInterface s in _sockets)
                {
                    if (s.Id == cmdFrame.socket)
                    {
                        s.ParseMessage(cmdFrame);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("Error decoding usb message: " + ex.Message);
            }
        }

        public void MessageParser(Message m)
        {
            _usbPort.ParseMessages(ref m);
        }

        public void RegisterHandle(IntPtr newHandle)
        {
            _usbPort.RegisterHandle(newHandle);
        }

        public bool OpenUsbConnection()
        {
            bool retVal = false;
            if (_usbConnectedDevices.Count > 0)
            {
                // Opens the first matching device found by the constructor; returns false when
                // none was found.
                _usbPort.OpenSpecifiedDevice(_usbConnectedDevices[0]);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Returns true once the frame is queued. It returns false, and the frame is dropped, when
        /// the queue is full, when the lock isn't obtained within a second, or when an exception
        /// occurs.
        /// </summary>
        public bool SendFrame(CommandFrame cmdFrame)
        {
            bool retVal = false;
            try
            {
                // The queue is capped at 20 frames; the capacity given to the Queue constructor
                // only sizes its initial storage.
                if (_cmdQueue.Count < 20)
                {
                    if (_lockQueue.WaitOne(1000))
                    {
                        Console.Write("+");
                        _cmdQueue.Enqueue(cmdFrame);
                        _semTxQueueCount.Release();
                        retVal = true;
                        _lockQueue.ReleaseMutex();
                    }
                    else
                    {
                        DebugLog.Log("Could not obtain lock on tx queue");
                    }
                }
                else
                {
                    DebugLog.Log("Tx queue full");
                }
            }
            catch
            { }
            return retVal;
        }

        private void TransmitWorker()
        {
            while (true)
            {
                // Blocks until SendFrame has released one count, so each wake-up matches exactly
                // one queued frame.
                _semTxQueueCount.Wait();

                if (_terminate)
                {
                    break;
                }
                _lockQueue.WaitOne();
                CommandFrame frame = _cmdQueue.Dequeue();
                _lockQueue.ReleaseMutex();
                Transmit(frame);
                // The 1 ms pause spaces consecutive reports to the device.
                Thread.Sleep(1);
            }
        }

        private void Transmit(CommandFrame cmdFrame)
        {
            try
            {
                // With no device open, the frame is dropped without error.
                if (_usbPort.SpecifiedDevice != null)
                {
                    byte[] data = new byte[64];
                    // Byte 0 is the HID report id. The 63 bytes after it hold the header and all
                    // 60 data bytes, and the frame's zero padding byte is left out.
                    data[0] = 0x01;
                    Array.Copy(cmdFrame.GetBytes(), 0, data, 1, data.Length - 1);
                    _usbPort.SpecifiedDevice.SendData(data);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("USB: send exception: " + ex.Message);
            }
        }
    }
}

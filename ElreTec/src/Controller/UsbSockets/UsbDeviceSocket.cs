/*
 * Reads the USB device's firmware version. RequestVersion sends a frame and blocks for up to five
 * seconds, while the reply parser, run when the host delivers a frame for this socket id, stores
 * the version and signals the wait. Unlike the test channel, timeouts and refused operations are
 * thrown to the caller.
 */
using ElreTec.Controller.UsbProtocol;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;
using System;
using System.Linq;

namespace ElreTec.Controller.UsbSockets
{
    public class UsbDeviceSocket : ISocketInterface
    {
        enum Properties
        { 
            firmwareVersion=1,
            config=2,
            ok=127,
            error=126
        }

        private IProtocolInterface _prot;
        private LastOperation _lastOperation;
        /// <summary>
        /// Signalled by version, ok and error replies.
        /// </summary>
        private System.Threading.AutoResetEvent _waitAck = new System.Threading.AutoResetEvent(false);

        public UsbDeviceSocket(IProtocolInterface protocolHost)
        {
            _prot = protocolHost;
        }

        public int Id
        {
            get;
            set;
        }

        public void ParseMessage(CommandFrame cmdFrame)
        {
            try //Dont crash in case of misaligned message
            {
                int rcmd = (cmdFrame.property & 0x80) >> 7;
                Commands cmd = (Commands)rcmd;
                Properties rprop = (Properties)(cmdFrame.property & 0x7F);
                switch (cmd)
                {
                    case Commands.get:
                        //None
                        break;
                    case Commands.set:
                        switch (rprop)
                        {
                            case Properties.firmwareVersion:
                                // The waiter is released only once the version is stored; a
                                // reply that fails to decode leaves it to time out.
                                FwVersion v = new FwVersion(cmdFrame.data);
                                string str = v.ToString();
                                // Shows the first three id values in hex joined by dashes, so
                                // 0x1A, 0x2B and 0x3C give 1A-2B-3C.
                                string idStr = String.Format("{0:X}-{1:X}-{2:X}", v.Id[0], v.Id[1], v.Id[2]);
                                UsbDevice.SetFwVersion(str, idStr);
                                DebugLog.Log("Got " + str);
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            case Properties.ok:
                                Console.Write(".");
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            case Properties.error:
                                _lastOperation = LastOperation.fail;
                                _waitAck.Set();
                                DebugLog.Log("-");
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("Exception fw socket: parsing msg - " + ex.Message); //Catch here since it happens asynchronously
            }
        }
        public void RequestVersion()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmd = new CommandFrame();
                cmd.socket = (byte)Id;
                cmd.property = (byte)Properties.firmwareVersion;
                cmd.dataLength = 0;
                // Set before sending so that an error reply arriving during the send is not
                // overwritten.
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmd);
                AwaitAnswer(5000);
            }
        }

        /// <summary>
        /// Throws ProtExceptions when no reply arrives within timeoutMs or the device answers with
        /// an error; RequestVersion lets these reach its caller.
        /// </summary>
        private void AwaitAnswer(int timeoutMs)
        {
            if (!_waitAck.WaitOne(timeoutMs))
            {
                _prot.Reset();
                throw new ProtExceptions("No answer from device");
            }
            if (_lastOperation == LastOperation.fail)
            {
                throw new ProtExceptions("Operation refused by device");
            }
        }
    }
}

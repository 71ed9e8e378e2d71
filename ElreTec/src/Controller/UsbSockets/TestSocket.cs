/*
 * Drives the production-test channel. Each request builds a frame, queues it through the shared
 * protocol host and blocks its caller until the reply parser signals an answer or one second
 * passes. ParseMessage runs when the host delivers a frame for this socket id, and it reports
 * status text and device ids through callbacks the caller registers beforehand. Timeouts and
 * refusals are only logged, so callers of the request methods never see an exception.
 */
using ElreTec.Controller.UsbProtocol;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;
using System;
using System.Linq;
using System.Text;

namespace ElreTec.Controller.UsbSockets
{
    public class TestSocket : ISocketInterface
    {
        public delegate void StatusCallback(string message);
        public delegate void DevIdCallback(uint devId);

        /// <summary>
        /// Property ids occupy the low seven bits of a frame's property byte, and bit 7 carries the
        /// command kind.
        /// </summary>
        enum Properties
        { 
            start=1,
            ledsOk=2,
            status=3,
            getDeviceId=4,
            reboot=5,
            ok=127,
            error=126
        }

        private IProtocolInterface _prot;
        private LastOperation _lastOperation;
        private StatusCallback _statusCallBack;
        private DevIdCallback _devIdCallBack;
        /// <summary>
        /// Signalled by the parser for device-id, ok and error replies; status text does not signal
        /// it.
        /// </summary>
        private System.Threading.AutoResetEvent _waitAck = new System.Threading.AutoResetEvent(false);

        public TestSocket(IProtocolInterface protocolHost)
        {
            _prot = protocolHost;
        }

        public int Id
        {
            get;
            set;
        }

        public void SetStatusCallback(StatusCallback cb)
        {
            _statusCallBack = cb;
        }
        public void SetDeviceIdCallback(DevIdCallback cb)
        {
            _devIdCallBack = cb;
        }

        public void ParseMessage(CommandFrame cmdFrame)
        {
            try //Dont crash in case of misaligned message
            {
                // Bit 7 selects the command kind and the low seven bits select the property, so
                // 0x84 gives command 1 and property 4.
                int rcmd = (cmdFrame.property & 0x80) >> 7;
                Commands cmd = (Commands)rcmd;
                Properties rprop = (Properties)(cmdFrame.property & 0x7F);
                // Every parsed frame first marks success; only an error reply turns it into a
                // failure for the waiting request.
                _lastOperation = LastOperation.success;

                switch (cmd)
                {
                    case Commands.get:
                        switch (rprop)
                        {
                            case Properties.status:
                                // Only the first dataLength bytes are decoded as UTF-8 text.
                                string s = Encoding.UTF8.GetString(cmdFrame.data, 0, cmdFrame.dataLength);
                                DebugLog.Log("Received " + s);
                                // Throws if no status callback was set; the catch below only logs
                                // it.
                                _statusCallBack(s);
                                break;

                            case Properties.getDeviceId:
                                // The id is the first four data bytes, read in the machine's byte
                                // order, which puts the low byte first on Windows PCs.
                                uint devId = BitConverter.ToUInt32(cmdFrame.data, 0);
                                DebugLog.Log("DeviceID " + devId.ToString());
                                _devIdCallBack(devId);
                                // Signalled after the callback, so the waiting request resumes
                                // with the id already delivered.
                                _waitAck.Set();
                                break;
                        }
                        break;
                    case Commands.set:
                        switch (rprop)
                        {
                            case Properties.ok:
                                Console.Write("OK");
                                _waitAck.Set();
                                break;

                            case Properties.error:
                                _lastOperation = LastOperation.fail;
                                _waitAck.Set();
                                DebugLog.Log("Err");
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log("Exception test socket: parsing msg - " + ex.Message); //Catch here since it happens asynchronously
            }
        }

        public void RequestStart()
        {
            // Holding the host's shared transmit lock through the wait keeps other channels from
            // sending until this exchange ends.
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmd = new CommandFrame();
                cmd.socket = (byte)Sockets.TestSocket;
                // Setting bit 7 gives the request the other command kind, so start goes out as
                // 0x81; the device-id request below leaves the bit clear.
                cmd.property = (byte)((byte)Properties.start | 0x80);
                cmd.dataLength = 0;
                // Set before sending so that a fast reply's result is not overwritten afterwards.
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmd);
                AwaitAnswer(1000);
            }
        }

        public void RequestLedsOk()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmd = new CommandFrame();
                cmd.socket = (byte)Sockets.TestSocket;
                cmd.property = (byte)((byte)Properties.ledsOk | 0x80);
                cmd.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmd);
                AwaitAnswer(1000);
            }
        }

        public void RequestDeviceId()
        { 
            lock(_prot.SyncTxLock)
            {
                CommandFrame cmd = new CommandFrame();
                cmd.socket = (byte)Sockets.TestSocket;
                cmd.property = (byte)Properties.getDeviceId;
                cmd.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmd);
                AwaitAnswer(1000);
            }
        }

        public void RequestReboot()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmd = new CommandFrame();
                cmd.socket = (byte)Sockets.TestSocket;
                cmd.property = (byte)((byte)Properties.reboot | 0x80);
                cmd.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmd);
                AwaitAnswer(1000);
            }
        }


        /// <summary>
        /// Waits up to timeoutMs for the ack event. On timeout it resets the host, and on an error
        /// reply it raises the refusal, but both exceptions are caught and logged here.
        /// </summary>
        private void AwaitAnswer(int timeoutMs)
        { 
            try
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
            catch (Exception ex)
            {
                DebugLog.Log("Exception test socket: await answer - " + ex.Message);
            }
        }

    }
}

/*
 * Drives the meter's analog-output block over one socket of a shared USB protocol host. Each
 * public method builds a CommandFrame, sends it while holding the host's SyncTxLock, and blocks in
 * AwaitAnswer until ParseMessage signals _waitAck. ParseMessage takes no lock, so it can process
 * replies while a sender is waiting. It records success or refusal in _lastOperation before
 * releasing the waiter, and AwaitAnswer turns a timeout or a refusal into a ProtExceptions.
 * Because the lock is held across send and wait, only one request per host is outstanding at a
 * time.
 */
using ElreTec.Controller.UsbProtocol;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared.Structures;
using ElreTec.View;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace ElreTec.Controller.UsbSockets
{
    public class AnalogSocket : ISocketInterface
    {
        IProtocolInterface _prot;
        /// <summary>
        /// Set to pending before each send and changed only by ok or error replies; AwaitAnswer
        /// reads it after the event fires.
        /// </summary>
        LastOperation _lastOperation = LastOperation.pending;
        /// <summary>
        /// Auto-reset, so each Set releases exactly one wait; a Set with nobody waiting stays
        /// signalled and satisfies the next wait.
        /// </summary>
        AutoResetEvent _waitAck = new AutoResetEvent(false);

        /// <summary>
        /// These are the low seven bits of a frame's property byte; outgoing set requests add 0x80
        /// to raise the command bit.
        /// </summary>
        private enum Properties
        {
            isAvailable = 0x01,
            config = 0x02,
            sensorBridge = 0x03,
            output = 0x04,
            calibrate = 0x05,

            ok = 0x7F,
            error = 0x7E,
        }

        public AnalogSocket(IProtocolInterface protocolHost)
        {
            _prot = protocolHost;
        }


        public int Id { get; set; }
        public void ParseMessage(CommandFrame cmdFrame)
        {
            try
            {
                // Bit 7 picks the command and bits 0–6 the property; for example 0x82 gives
                // command bit 1 and property 0x02 (config), and 0xFF gives command bit 1 and ok.
                Commands command = (Commands)((cmdFrame.property & 0x80) >> 7);
                Properties property = (Properties)(cmdFrame.property & 0x7F);
                switch (command)
                {
                    case Commands.get: break;
                    case Commands.set:
                        switch (property)
                        {
                            case Properties.isAvailable: break;
                            // A config reply hands its payload to AnalogOutput.SetConfig and
                            // releases the waiter without touching _lastOperation, so the pending
                            // value set by RequestConfig stays and AwaitAnswer does not throw.
                            case Properties.config:
                                AnalogOutput.SetConfig(cmdFrame.data);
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
                                DebugLog.Log($"-");
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log($"Exception fw socket: parsing msg - {ex.Message}");
            }
        }
        /// <summary>
        /// Sends the config property with the command bit clear and no payload; the reply is
        /// consumed in ParseMessage, not returned here.
        /// </summary>
        public void RequestConfig()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(Properties.config);
                cmdFrame.dataLength = 0;
                _waitAck.Reset();
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }
        }

        /// <summary>
        /// The integer parameters are cast straight to Measurement and OutputType with no range
        /// check, serialized as AnalogConfig into the frame's data, and the method waits up to 2 s.
        /// </summary>
        public void SetConfig(int out1, int out2, int outputType, float min, float max)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                byte[] gpsData = Helpers.SerializeMessage<AnalogConfig>(new AnalogConfig
                {
                    Out1 = (Shared.Measurements.Measurement)out1,
                    Out2 = (Shared.Measurements.Measurement)out2,
                    outputType = (OutputType)outputType,
                    minimumDB = min,
                    maximumDB = max,
                });
                Array.Copy(gpsData, cmdFrame.data, gpsData.Length);
                cmdFrame.dataLength = (byte)gpsData.Length;
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.config);
                _waitAck.Reset();
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(2000);
            }
        }
        public void SetOutput(byte output, float value)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.output);
                // The payload is five bytes: the float in bytes 0–3 in machine byte order, then
                // the output number in byte 4.
                cmdFrame.dataLength = 5;
                var floatBytes = BitConverter.GetBytes(value);
                Array.Copy(floatBytes, cmdFrame.data, 4);
                cmdFrame.data[4] = output;
                _waitAck.Reset();
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }

        }
        public void SetSensorBridge(bool doEnable)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.sensorBridge);
                cmdFrame.dataLength = 1;
                var floatBytes = BitConverter.GetBytes(doEnable);
                cmdFrame.data[0] = floatBytes[0];
                _waitAck.Reset();
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }

        }
        public void SetCalibration(byte channel, double a, double b)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.calibrate);
                // The payload is seventeen bytes: a in bytes 0–7 and b in 8–15 as doubles in
                // machine byte order, then the channel in byte 16.
                cmdFrame.dataLength = 17;
                byte[] aVal = BitConverter.GetBytes(a);
                byte[] bVal = BitConverter.GetBytes(b);

                Array.Copy(aVal, cmdFrame.data, 8);
                Array.Copy(bVal, 0, cmdFrame.data, 8, 8);
                cmdFrame.data[16] = channel;
                _waitAck.Reset();
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }

        }

        /// <summary>
        /// On timeout the host is reset before throwing, so the next request starts on a reset
        /// link; a reply that sets fail throws even though it arrived in time.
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

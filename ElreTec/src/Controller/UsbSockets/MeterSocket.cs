/*
 * Drives one meter channel over a shared USB protocol host. Each public request builds a
 * CommandFrame holding the socket Id and a property byte: the low seven bits pick a Properties
 * value and the top bit marks a write. The request then sends the frame and blocks until
 * ParseMessage handles the reply. The request side and the receive side share _waitAck and
 * _lastOperation: a request marks the operation pending, clears the handle, sends, and AwaitAnswer
 * waits for ParseMessage to signal success or fail. Each request holds the host's SyncTxLock for
 * the whole send-and-wait, so only one answer is outstanding at a time, while a background thread
 * can stream a generated sine as test-data frames paced by those answers.
 */
namespace ElreTec.Controller.UsbSockets
{
    using System;
    using ElreTec.Controller.UsbProtocol;
    using System.Threading;
    using System.Linq;
    using static ElreTec.Model.Common;
    using ElreTec.DebugTools;
    using ElreTec.Shared.Structures;
    using static System.Net.Mime.MediaTypeNames;

    public class MeterSocket : ISocketInterface
    {
        /// <summary>
        /// Property codes carried in the low seven bits of a frame's property byte. Writes OR in
        /// 0x80, and ParseMessage strips that bit with &amp; 0x7F before matching, so every code
        /// must stay below 0x80.
        /// </summary>
        public enum Properties
        {
            /// <summary>
            /// firmware version R/ byte[2]
            /// </summary>
            firmwareVersion = 0x01,

            /// <summary>
            /// Led configuration RW + read/write all
            /// </summary>
            config = 0x02,

            /// <summary>
            /// measurements R
            /// </summary>
            measurement = 0x3,

            /// <summary>
            /// time R/W (protection against past dates)
            /// </summary>
            time = 0x4,

            /// <summary>
            /// Read RMS value
            /// </summary>
            rms = 0x5,

            /// <summary>
            /// Microphone calibration RW
            /// </summary>
            micCalibration = 0x6,

            /// <summary>
            /// Leq (day/night) R
            /// </summary>
            leq = 0x7,

            /// <summary>
            /// usb status
            /// </summary>
            usbStatus = 0x8,

            /// <summary>
            /// get mounting version
            /// </summary>
            hardwareVariant = 0x9,

            /// <summary>
            /// name + location
            /// </summary>
            name = 0x0A,

            /// <summary>
            /// A reply to RequestLocation only acknowledges; ParseMessage decodes no payload from
            /// it.
            /// </summary>
            location = 0x0B,

            /// <summary>
            /// to update name and location from Bluetooth
            /// </summary>
            refreshName = 0x0C,

            /// <summary>
            /// results OX84 ,usb pc-bt
            /// </summary>
            usbActive = 0x0D,

            /// <summary>
            /// MAC and SSID replies are accepted by ParseMessage but cause no action and release no
            /// waiter.
            /// </summary>
            MAC = 0x0E,
            SSID = 0x0F,

            /// <summary>
            /// OTA Start message request
            /// </summary>
            otaStart = 0x12,

            /// <summary>
            /// OTA Progress message request
            /// </summary>
            otaProgress = 0x13,

            /// <summary>
            /// OTA cancel message request
            /// </summary>
            otaCancel = 0x14,

            /// <summary>
            /// Dosimeter messages
            /// </summary>
            dosimeter = 0x15,



            /// <summary>
            /// test data messages
            /// </summary>
            testData = 0x20,
            /// <summary>
            /// Generic acknowledge from the device: marks the pending operation successful and
            /// releases the waiting request. Writes whose own property case does nothing complete
            /// this way.
            /// </summary>
            ok = 0x7f,
            /// <summary>
            /// Refusal from the device: marks the operation failed, so AwaitAnswer throws
            /// "Operation refused by device".
            /// </summary>
            error = 0x7E }

        /// <summary>
        /// Wait handle for ack /error responses
        /// </summary>
        AutoResetEvent _waitAck = new AutoResetEvent(false);

        /// <summary>
        /// Default timeout for operation acknownledge
        /// </summary>
        int _default_timeout = 5000;

        /// <summary>
        /// Reference to protocol host object
        /// </summary>
        private IProtocolInterface _prot;

        /// <summary>
        /// Static variables used to keep track on operation status reflected by acknowldege
        /// </summary>
        private LastOperation _lastOperation;

        /// <summary>
        /// Worker running TestSignalThread; null until the first StartTestSignal.
        /// </summary>
        private Thread _testSignalThread;
        /// <summary>
        /// Checked once per 15-sample frame, so a stop takes effect only after the current frame's
        /// send and its wait for an answer return.
        /// </summary>
        private bool _endTestSignal;
        /// <summary>
        /// Read on every sample, so SetAmplitude and SetFrequency change a running stream without
        /// restarting it.
        /// </summary>
        float _amplitude = 1.0f;
        float _frequency = 1000.0f;
        /// <summary>
        /// Running sample index for the sine. It is never reset, so the waveform continues across
        /// frames and across a stop and restart.
        /// </summary>
        int x = 0;
        /// <summary>
        /// Sample rate in Hz that turns frequency into a phase step: at 1000 Hz each sample
        /// advances 2π·1000/48000, about 0.131 rad, so one period spans 48 samples.
        /// </summary>
        double fs = 48000;
        double vmax = 2.1;
        /// <summary>
        /// Equals 2^24 (2 × 8388608). With vmax and the ×256 in TestSignalThread, a value of ±1.05
        /// (vmax/2) maps to ±2^31, the edge of the int range.
        /// </summary>
        double resolution = (8388607 + 1) * 2;
        byte[] testArray = new byte[60];


        /// <summary>
        /// The protocol host supplies the transmit lock, frame sending, and the Reset used after a
        /// timeout.
        /// </summary>
        public MeterSocket(IProtocolInterface protocolHost)
        {
            _prot = protocolHost;
        }

        /// <summary>
        /// Socket number id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Last OTA progress decoded from an otaProgress reply; it keeps that value until the next
        /// such reply.
        /// </summary>
        public float Progress { get; set; }

        /// <summary>
        /// Asks the worker to stop and waits up to 2 s for it. A frame in flight can block in
        /// AwaitAnswer for up to 5 s, so Join may return while the thread is still finishing. The
        /// catch also absorbs a call made before any thread exists.
        /// </summary>
        public void StopTestSignal()
        {
            try
            {
                _endTestSignal = true;
                _testSignalThread.Join(2*1000);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Starts a stream only when no worker is alive. While one runs, this call is ignored along
        /// with its arguments; SetFrequency and SetAmplitude are the way to change a live stream.
        /// </summary>
        public void StartTestSignal(float frequency, float amplitude)
        {
            if (_testSignalThread == null
                 || !_testSignalThread.IsAlive)
            {
                _amplitude = amplitude;
                _frequency = frequency;
                _testSignalThread = new Thread(TestSignalThread);

                // Cleared before Start so the new thread does not see the flag left by the
                // previous StopTestSignal and exit after its first frame.
                _endTestSignal = false;
                _testSignalThread.Start();
            }
        }




        public void SetFrequency(float f)
        {
            _frequency = f;
        }

        public void SetAmplitude(float a)
        {
            _amplitude = a;
        }




        /// <summary>
        /// Generates 15 samples per pass, packs them as 32-bit integers into 60 bytes and sends
        /// them as one testData frame. SendTestData waits for the device's answer, so the loop is
        /// paced by the device rather than by a timer.
        /// </summary>
        private void TestSignalThread(object param)
        {


            do
            {
                int[] data = new int[15];


                for (int i = 0; i < 15; i++)
                {
                    // Phase is 2π·f/fs·x. For example, amplitude 0.5 at x = 12 and 1000 Hz gives
                    // 0.5·sin(π/2) = 0.5.
                    float val = (float)(_amplitude * Math.Sin(2.0 * Math.PI * _frequency / fs * x ));

                    // Scales to counts: 0.5 becomes 0.5 × 16777216 / 2.1 × 256 ≈ 1.02e9.
                    // Amplitudes above about 1.05 exceed the int range, and the float-to-int cast
                    // then has no defined result.
                    val = (float)((val  * resolution) / vmax)*256;
                    x++;
                    data[i] = (int)val;

                }

                // BitConverter uses the machine's byte order, little-endian on Windows, so each
                // sample goes out low byte first; 15 samples give the 60-byte payload.
                byte[] buff = data
                    .SelectMany
                    (i => BitConverter.GetBytes(i)).ToArray();





                // A timeout or refusal on one frame is swallowed so the stream keeps running. On a
                // timeout, AwaitAnswer has already reset the protocol host before throwing.
                try
                {
                    // da backak na 32-bit signed
                    SendTestData(buff);
                }
                catch
                {

                }

            } while (!_endTestSignal);
        }

        /// <summary>
        /// Main message entry point
        /// </summary>
        /// <param name="cmdFrame"></param>
        public void ParseMessage(CommandFrame cmdFrame)
        {
            try
            {
                // Bit 7 gives the direction and the low seven bits the Properties code. For
                // example, 0x82 yields 1 for cmd and config for property.
                Commands cmd = (Commands)((cmdFrame.property & 0x80) >> 7);
                Properties property = (Properties)(cmdFrame.property & 0x7F);

                // Only frames whose direction decodes to Commands.set are handled. Any other frame
                // is dropped without signalling, so a pending request can finish only through a
                // frame of this kind or its timeout.
                if (cmd != Commands.get)
                {
                    if (cmd == Commands.set)
                    {
                        switch (property)
                        {
                            // These replies are accepted without action and without releasing the
                            // waiter. SetTime, RefreshNameAndLocation and RequestOTACancel
                            // therefore complete only when an ok or error frame arrives, or they
                            // time out.
                            case Properties.time:
                                break;
                            case Properties.usbStatus:
                                break;
                            case Properties.refreshName:
                                break;
                            case Properties.MAC:
                                break;
                            case Properties.SSID:
                                break;
                            case Properties.otaCancel:
                                break;
                            case Properties.otaStart:
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;
                            case Properties.otaProgress:
                                // The first four bytes hold the progress as a float. It is stored
                                // before the waiter is released, so a caller of RequestOTAProgress
                                // can read Progress as soon as the call returns.
                                float progress = BitConverter.ToSingle(cmdFrame.data, 0);
                                Progress = progress;
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            case Properties.hardwareVariant:
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                Model.LevelMeter.SetMountingVariant(cmdFrame.data, cmdFrame.dataLength);
                                break;

                            case Properties.firmwareVersion:
                                // The waiter is released only once the version is stored; a reply
                                // that fails to decode leaves it to time out.
                                Model.Common.FwVersion fwver = new Model.Common.FwVersion(cmdFrame.data);
                                string fw_version = fwver.ToString();
                                // Formats the three Id values in hex joined by dashes and XORs
                                // them for the app id. For example, Id 0x12, 0x34, 0x56 gives
                                // "12-34-56", and 0x12 ^ 0x34 ^ 0x56 = 0x70 is stored as "112".
                                string fw_version_id = $"{fwver.Id[0]:X}-{fwver.Id[1]:X}-{fwver.Id[2]:X}";
                                int fw_app_id = (fwver.Id[0] ^ fwver.Id[1] ^ fwver.Id[2]);
                                string fw_app_id_str = fw_app_id.ToString();
                                Model.LevelMeter.SetFwVersion(fw_version, fw_app_id_str, fw_version_id);
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            case Properties.config:

                                // The first data byte echoes the selector the request sent and
                                // picks the model setter. Every value up to LED.Immission is an
                                // LED block, DayLimit2 to NightLimit2 is the second set, and the
                                // rest are single selectors. A selector that matches none of them
                                // is still acknowledged as success.
                                if (cmdFrame.data[0] <= (byte)LED.Immission)
                                    Model.LevelMeter.SetLedConfiguration(cmdFrame.data);
                                else if (cmdFrame.data[0] == (byte)LED.LogConfig)
                                    Model.LevelMeter.SetLogConfiguration(cmdFrame.data);
                                else if (cmdFrame.data[0] == (byte)LED.DisplayConfig)
                                    Model.LevelMeter.SetDisplayConfiguration(cmdFrame.data);

                                else if (cmdFrame.data[0] >= (byte)LED.DayLimit2 && cmdFrame.data[0] <= (byte)LED.NightLimit2)
                                    Model.LevelMeter.SetLedConfiguration2(cmdFrame.data);

                                else if (cmdFrame.data[0] >= (byte)LED.DayLimit2 && cmdFrame.data[0] <= (byte)LED.NightLimit2)
                                    Model.LevelMeter.SetLedConfiguration2(cmdFrame.data);

                                else if (cmdFrame.data[0] == (byte)LED.NightConfig)
                                    Model.LevelMeter.SetNightConfiguration(cmdFrame.data);



                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            // Streamed live reading. It updates the model but never touches
                            // _waitAck or _lastOperation, so it neither completes nor disturbs a
                            // pending request.
                            case Properties.measurement:



                                // The four floats at offsets 0, 4, 8 and 12 are read regardless of
                                // dataLength; bytes 16 to 23 are skipped.
                                float spl = BitConverter.ToSingle(cmdFrame.data, 0);
                                float peak = BitConverter.ToSingle(cmdFrame.data, 4);
                                float rms = BitConverter.ToSingle(cmdFrame.data, 8);
                                float duration = BitConverter.ToSingle(cmdFrame.data, 12);

                                float spl2 = 0;
                                float peak2 = 0;
                                float toneAnalysisFreq = 0;


                                // Optional fields are gated on dataLength. At 32 bytes, spl2 and
                                // peak2 are added from offsets 24 and 28; at 36 bytes, the tone
                                // frequency is added from 32. Shorter frames leave them at 0.
                                if (cmdFrame.dataLength >= 32)
                                {
                                    spl2 = BitConverter.ToSingle(cmdFrame.data, 24);
                                    peak2 = BitConverter.ToSingle(cmdFrame.data, 28);
                                }
                                if (cmdFrame.dataLength >= 36)
                                {
                                    toneAnalysisFreq = BitConverter.ToSingle(cmdFrame.data, 32);
                                }

                                DateTime tArrivedMeas = DateTime.MinValue;

                                // The timestamp is the PC's local time when the frame is parsed,
                                // not a time sent by the device.
                                tArrivedMeas = DateTime.Now;

                                Model.LevelMeter.SetRealTimeData(tArrivedMeas, spl, peak, rms, duration, spl2, peak2, toneAnalysisFreq);

                                break;

                            case Properties.micCalibration:
                                Model.LevelMeter.SetMicrophoneConfiguration(cmdFrame.data);
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            case Properties.rms:
                                float rmsv = BitConverter.ToSingle(cmdFrame.data, 0);
                                Model.LevelMeter.SetRms(rmsv);
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;

                            // Leq data also streams in without releasing a waiter. The three
                            // floats at offsets 0, 4 and 8 are always read.
                            case Properties.leq:
                                float timer = BitConverter.ToSingle(cmdFrame.data, 0);
                                float leq = BitConverter.ToSingle(cmdFrame.data, 4);
                                float lastX = BitConverter.ToSingle(cmdFrame.data, 8);


                                float dayTimer = 0;
                                float dayLeq = 0;
                                float nightTimer = 0;
                                float nightLeq = 0;
                                float dayLastLeqX = 0;

                                // tone freq

                                byte[] toneAnalysisFreq2 = new byte[4];


                                // Bytes 12 to 15 are passed on raw, not as a float. If dataLength
                                // is below 16, the model gets four zero bytes.
                                if (cmdFrame.dataLength >= 16)
                                {
                                    Array.Copy(cmdFrame.data, 12, toneAnalysisFreq2, 0, 4);
                                }

                                // Day and night values need the full 36-byte payload; otherwise
                                // they all reach SetLeqs as 0.
                                if (cmdFrame.dataLength >= 36)
                                {
                                    dayTimer = BitConverter.ToSingle(cmdFrame.data, 16);
                                    dayLeq = BitConverter.ToSingle(cmdFrame.data, 20);

                                    nightTimer = BitConverter.ToSingle(cmdFrame.data, 24);
                                    nightLeq = BitConverter.ToSingle(cmdFrame.data, 28);
                                    dayLastLeqX = BitConverter.ToSingle(cmdFrame.data, 32);
                                }




                                Model.LevelMeter.SetLeqs(timer, dayTimer, leq, lastX, dayLeq, nightTimer, nightLeq, dayLastLeqX, toneAnalysisFreq2);
                                break;

                            case Properties.name:
                                DebugLog.Log($"name rx");
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                // The waiter is released first, then the raw bytes and their
                                // length go to the model.
                                Model.LevelMeter.SetNameOnlyConfiguration(cmdFrame.data, cmdFrame.dataLength);
                                break;
                            case Properties.location:
                                _waitAck.Set();
                                _lastOperation = LastOperation.success;
                                break;

                            case Properties.usbActive:
                                // USB state frames update the model without signalling, like
                                // measurement and Leq frames.
                                Model.LevelMeter.SetUsbState(cmdFrame.data, cmdFrame.dataLength);
                                break;
                            case Properties.dosimeter:
                                // Any dosimeter frame in this direction refreshes the model and
                                // completes the pending request.
                                Model.LevelMeter.SetDosimeterConfiguration(cmdFrame.data);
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
                                DebugLog.Log($"-");
                                break;


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any decoding exception is logged and the frame dropped. A waiting request is
                // then released only by a later frame or by its timeout.
                DebugLog.Log($"Exception fw socket: parsing msg - {ex.Message}");
            }
        }

        /// <summary>
        /// Reads the firmware version; the reply is decoded in ParseMessage and stored in the
        /// model. Like every request below, it throws ProtExceptions on timeout or refusal.
        /// </summary>
        public void RequestVersion()
        {
            // Holding the host's transmit lock across send and wait stops other requests from
            // reusing _waitAck and _lastOperation until this answer arrives or times out.
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.firmwareVersion,
                    dataLength = 0,
                };

                // Set before SendFrame because the reply is handled on another thread and may
                // arrive before SendFrame returns. Setting it afterwards could overwrite that
                // result.
                _lastOperation = LastOperation.pending;

                // Clears any signal left by an earlier or unsolicited frame, such as one following
                // RequestSilence, so WaitOne waits for the answer to this frame only.
                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Write-flagged frame with no payload that starts an OTA session; the otaStart reply case
        /// completes it.
        /// </summary>
        public void RequestOTAStart()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.otaStart | 0x80,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Reads OTA progress. When the call returns without throwing, Progress holds the device's
        /// value.
        /// </summary>
        public void RequestOTAProgress()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.otaProgress,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);
                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Write-flagged cancel. ParseMessage ignores the otaCancel reply itself, so completion
        /// depends on an ok or error frame.
        /// </summary>
        public void RequestOTACancel()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.otaCancel | 0x80,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Reads dosimeter settings; the reply goes to Model.LevelMeter.SetDosimeterConfiguration.
        /// </summary>
        public void GetDosimeter()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.dosimeter,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        public void SetDosimeter(Dosimeter dosimeter)
        {
            lock (_prot.SyncTxLock)
            {
                byte[] buff;
                // The serialized structure is the whole payload. dataLength is a byte, so the size
                // must stay within 255 and fit fr.data, or Array.Copy throws while the lock is
                // held.
                buff = Helpers.SerializeMessage(dosimeter);
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.dosimeter | 0x80,
                    dataLength = (byte)buff.Length,
                };
                Array.Copy(buff, 0, fr.data, 0, buff.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }

        }

        /// <summary>
        /// Reads the hardware variant; ParseMessage passes the raw reply and its length to
        /// SetMountingVariant.
        /// </summary>
        public void RequestVariant()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.hardwareVariant,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Reads the name; the reply goes to SetNameOnlyConfiguration.
        /// </summary>
        public void RequestName()
        {
            lock (_prot.SyncTxLock)
            {

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.name,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Reads the location. The reply only acknowledges, and nothing from it is stored here.
        /// </summary>
        public void RequestLocation()
        {
            lock (_prot.SyncTxLock)
            {

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.location,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Write-flagged with no payload. The refreshName reply is ignored by ParseMessage, so this
        /// completes through an ok or error frame.
        /// </summary>
        public void RefreshNameAndLocation()
        {
            lock (_prot.SyncTxLock)
            {

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.refreshName | 0x80,
                    dataLength = 0
                    ,
                };

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// Reads the RMS value; the reply's first float goes to Model.LevelMeter.SetRms.
        /// </summary>
        public void RequestRms()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.rms,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;
                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        //calibration

        public void WriteCalibration(float calibValue)
        {
            lock (_prot.SyncTxLock)
            {

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.micCalibration | 0x80,
                    dataLength = 4
                };

                // The float goes out as its four native-order bytes; for example, 1.0f becomes 00
                // 00 80 3F.
                byte[] data = BitConverter.GetBytes(calibValue);
                Array.Copy(data, fr.data, 4);

                _lastOperation = LastOperation.pending;
                _waitAck.Reset();
                _prot.SendFrame(fr);

                // Calibration gets a 10 s wait instead of the 5 s default.
                AwaitAnswer(10 * 1000);


            }
        }

        /// <summary>
        /// Reads the microphone calibration; the reply goes to SetMicrophoneConfiguration.
        /// </summary>
        public void RequestCalibration()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.micCalibration,
                    dataLength = 0,
                };

                _lastOperation = LastOperation.pending;
                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        /// <summary>
        /// Reads one configuration block. The one-byte payload is the selector, which the device
        /// echoes in data[0] so ParseMessage can route the reply.
        /// </summary>
        public void RequestLedConfig(LED led)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config,
                    dataLength = 1,
                };

                fr.data[0] = (byte)led;
                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void RequestLedConfig2(LED led)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config,
                    dataLength = 1,
                };

                // Adds 5 to the selector to address the second set; for example, a selector of 1
                // is sent as 6.
                fr.data[0] = (byte)((byte)led + 5);
                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        /// <summary>
        /// Same one-byte read as RequestLedConfig, using the NightConfig selector.
        /// </summary>
        public void RequestNightConfig()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config,
                    dataLength = 1,
                };

                fr.data[0] = (byte)LED.NightConfig;
                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        /// <summary>
        /// Same one-byte read, using the DisplayConfig selector.
        /// </summary>
        public void RequestDisplayConfig()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config,
                    dataLength = 1,
                };

                fr.data[0] = (byte)LED.DisplayConfig;
                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void WriteLedConfig(LED led, LedConfig ledConfig)
        {
            lock (_prot.SyncTxLock)
            {

                // The payload is the selector byte followed by the serialized LedConfig, so
                // dataLength is the serialized size plus one.
                byte[] buff = Helpers.SerializeMessage<LedConfig>(ledConfig);
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config | 0x80,
                    dataLength = (byte)(buff.Length+ 1),
                };

                fr.data[0] = (byte)led;
                Array.Copy(buff, 0, fr.data, 1, buff.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void WriteLedConfig2(LED led, LedConfig ledConfig)
        {
            lock (_prot.SyncTxLock)
            {

                byte[] buff = Helpers.SerializeMessage<LedConfig>(ledConfig);
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config | 0x80,
                    dataLength = (byte)(buff.Length + 1),
                };

                // Same layout as WriteLedConfig, with the selector offset by 5 to match
                // RequestLedConfig2.
                fr.data[0] = (byte)((byte)led + 5);
                Array.Copy(buff, 0, fr.data, 1, buff.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void WriteNightConfig(DateTime dtStart, DateTime dtEnd, bool enabledTop, bool enabledBottom)
        {
            lock (_prot.SyncTxLock)
            {
                // Six bytes: start hour, minute and second, then end hour, minute and second. Only
                // the time of day is taken from each DateTime.
                byte[] buff = new byte[6];
                buff[0] = (byte)dtStart.Hour;

                // The enable flags share byte 0 with the start hour: bit 7 marks top and bit 6
                // marks bottom, leaving the hour (0 to 23) in the low five bits. For example, 22
                // with both flags set gives 0xD6.
                if (enabledTop) buff[0] |= 0x80;
                if (enabledBottom) buff[0] |= 0x40;
                buff[1] = (byte)dtStart.Minute;
                buff[2] = (byte)dtStart.Second;

                buff[3] = (byte)dtEnd.Hour;
                buff[4] = (byte)dtEnd.Minute;
                buff[5] = (byte)dtEnd.Second;

                // Seven bytes in all: the NightConfig selector followed by the six time bytes.
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config | 0x80,
                    dataLength = (byte)(buff.Length + 1),
                };

                fr.data[0] = (byte)LED.NightConfig;
                Array.Copy(buff, 0, fr.data, 1, buff.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void RequestLogConfig()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config,
                    dataLength = 1,
                };

                fr.data[0] = (byte)LED.LogConfig;
                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void WriteLogConfig(LogConfig logConfig)
        {
            lock (_prot.SyncTxLock)
            {

                // Same layout as the LED writes: the LogConfig selector, then the serialized
                // structure.
                byte[] buff = Helpers.SerializeMessage<LogConfig>(logConfig);
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config | 0x80,
                    dataLength = (byte)(buff.Length + 1),
                };

                fr.data[0] = (byte)LED.LogConfig;
                Array.Copy(buff, 0, fr.data, 1, buff.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }

        public void WriteDisplayConfig(byte option)
        {
            lock (_prot.SyncTxLock)
            {

                // Two bytes: the DisplayConfig selector and the option, passed through unchanged.
                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.config | 0x80,
                    dataLength = 2,
                };

                fr.data[0] = (byte)LED.DisplayConfig;
                fr.data[1] = option;

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);

            }
        }


        public void SetTime(DateTime dt)
        {
            lock (_prot.SyncTxLock)
            {
                DebugLog.Log($"set time");
                BoardTime bt;
                bt = new BoardTime();

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.time | 0x80,
                };
                // The year is sent as an offset from 2000, which fits the byte only for years 2000
                // to 2255. Other years wrap in the cast.
                bt.Year = (byte)(dt.Year - 2000);
                bt.Month = (byte)(dt.Month);
                bt.Day = (byte)(dt.Day);
                bt.Hour = (byte)(dt.Hour);
                bt.Minute = (byte)(dt.Minute);
                bt.Second = (byte)(dt.Second);

                byte[] buff = Helpers.SerializeMessage(bt);

                Array.Copy(buff, fr.data, buff.Length);
                // dataLength comes from the serialized BoardTime size, so the frame follows the
                // structure's layout.
                fr.dataLength = (byte)buff.Length;



                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }
        }

        /// <summary>
        /// TestSignalThread calls this with 60-byte payloads. Each frame waits for an answer like
        /// any other request, which throttles the stream.
        /// </summary>
        public void SendTestData(byte[] testData)
        {
            lock (_prot.SyncTxLock)
            {

                CommandFrame fr = new CommandFrame
                {
                    socket = (byte)Id,
                    property = (byte)Properties.testData | 0x80,
                    dataLength = (byte)testData.Length,
                };
                Array.Copy(testData, 0, fr.data, 0, testData.Length);

                _lastOperation = LastOperation.pending;

                _waitAck.Reset();
                _prot.SendFrame(fr);

                AwaitAnswer(_default_timeout);
            }

        }

        /// <summary>
        /// Sends 0x83, the measurement code with the write bit, without taking SyncTxLock or
        /// waiting for an answer. It sleeps 200 ms instead; any signal this leaves on _waitAck is
        /// cleared by the next request's Reset.
        /// </summary>
        public void RequestSilence()
        {
            CommandFrame fr = new CommandFrame
            {
                socket = (byte)Id,
                property = 0x83,
                dataLength = 0,
            };

            _prot.SendFrame(fr);
            Thread.Sleep(200);
        }

        /// <summary>
        /// Blocks until ParseMessage signals or the timeout passes. On timeout it resets the
        /// protocol host and throws; on a signalled fail it throws too. A status still pending when
        /// signalled passes, since only fail is tested.
        /// </summary>
        private void AwaitAnswer(int timeoutMs)
        {
            //Wait for acknowledge, default timeout 5 sec;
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

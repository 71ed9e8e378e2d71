/*
 * Builds the five protocol channels, gives each its socket id and registers it with the protocol
 * host, which routes every received frame to the channel whose id matches the frame's first byte.
 * RefreshModel then runs a fixed series of read requests on a worker thread. Each request goes
 * through the shared host, and the replies update the model through the channels' parsers. The
 * channel objects are created once here and shared by every caller through the read-only
 * properties.
 */
using System;
using System.Threading;
using ElreTec.Controller.UsbProtocol;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.DebugTools;

namespace ElreTec.Controller.UsbSockets
{
    public class Sockets
    {
        /// <summary>
        /// Socket ids travel as the first byte of every frame, so each must fit in a byte and match
        /// the id the host uses to route that channel's replies.
        /// </summary>
        public const int TestSocket = 10;
        public const int UsbDeviceSocket = 11;
        public const int BasicSocket = 12;
        public const int EthernetSocket = 13;
        public const int AnalogSocket = 14;
        public const int FileSocket = 15;

        private UsbDeviceSocket _usbDeviceSocket;
        private MeterSocket _meterSocket;
        private AnalogSocket _analogSocket;
        private FileSocket _fileSocket;
        private TestSocket _testSocket;

        private IProtocolInterface _protocolHost;

        private Thread _refresher;
        private object _refreshLock=new object();

        public Sockets(IProtocolInterface protocolHost)
        {
            _protocolHost = protocolHost;

            _usbDeviceSocket = new UsbDeviceSocket(protocolHost);
            _usbDeviceSocket.Id = UsbDeviceSocket;
            _protocolHost.RegisterSocket(_usbDeviceSocket);

            _meterSocket = new MeterSocket(protocolHost);
            // The meter channel is registered under the BasicSocket id.
            _meterSocket.Id = BasicSocket;
            _protocolHost.RegisterSocket(_meterSocket);

            _analogSocket = new AnalogSocket(protocolHost);
            _analogSocket.Id = AnalogSocket;
            _protocolHost.RegisterSocket(_analogSocket);

            _fileSocket = new FileSocket(protocolHost);
            _fileSocket.Id = FileSocket;
            _protocolHost.RegisterSocket(_fileSocket);

            _testSocket = new TestSocket(protocolHost);
            _testSocket.Id = TestSocket;
            _protocolHost.RegisterSocket(_testSocket);
        }

        public UsbDeviceSocket SocketUsbDevice
        {
            get { return _usbDeviceSocket; }
        }

        public MeterSocket SocketMeter
        {
            get { return _meterSocket; }
        }

        public AnalogSocket SocketAnalog
        {
            get { return _analogSocket; }
        }

        public FileSocket SocketFile
        {
            get { return _fileSocket; }
        }

        public TestSocket SocketTest
        {
            get { return _testSocket; }
        }

        public void RefreshModel()
        {
            // Runs the refresh on its own thread so the caller is not held up by the sleeps and
            // answer waits inside the worker.
            if (_refresher==null || !_refresher.IsAlive)
            {
                Thread t = new Thread(RefreshModelWorker);
                t.Start();
            }
            else
            {
                DebugLog.Log("Refresher already running");//this should never happen since it blocks and user cannot click again
            }
        }

        public void RefreshModelWorker()
        {
            // The lock makes two refreshes run one after the other instead of interleaving their
            // requests.
            lock (_refreshLock)
            {
                // Any request that throws, such as a device-version request that times out, ends
                // the refresh at that point; the later requests are skipped and the error is only
                // logged.
                try
                {
                    DebugLog.Log("Refreshing device model...");
                    CommandProgress.DescribeAction("Getting device information");
                    CommandProgress.HandleProgress(UsbSockets.Sockets.TestSocket);
                    Thread.Sleep(50);
                    SocketMeter.RequestVariant();
                    Thread.Sleep(50);
                    SocketMeter.RequestVersion();
                    SocketUsbDevice.RequestVersion();
                    SocketAnalog.RequestConfig();
                    Thread.Sleep(50);
                    SocketMeter.RequestName();
                    Thread.Sleep(50);
                    SocketMeter.RequestLocation();
                    // Progress climbs through 30, 45, 60 and 100 as the LED, log, display and
                    // calibration groups are requested.
                    CommandProgress.HandleProgress(30);
                    // Thresholds are read for each of the three LEDs in turn, first with
                    // RequestLedConfig and then with RequestLedConfig2.
                    SocketMeter.RequestLedConfig(LED.Green);
                    SocketMeter.RequestLedConfig(LED.Yellow);
                    SocketMeter.RequestLedConfig(LED.Red);
                    Thread.Sleep(100);
                    CommandProgress.HandleProgress(45);
                    SocketMeter.RequestLedConfig2(LED.Green);
                    SocketMeter.RequestLedConfig2(LED.Yellow);
                    SocketMeter.RequestLedConfig2(LED.Red);
                    CommandProgress.HandleProgress(60);
                    Thread.Sleep(100);
                    SocketMeter.RequestLogConfig();
                    SocketMeter.RequestDisplayConfig();
                    SocketMeter.RequestCalibration();
                    CommandProgress.HandleProgress(100);
                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Forwards the reply bytes to the level-meter model on success and null on failure.
        /// </summary>
        private void NameReadComplete(bool isSuccess, byte[] data)
        {
            if (isSuccess)
            {
                LevelMeter.SetNameConfiguration(data);
            }
            else
            {
                LevelMeter.SetNameConfiguration(null);
            }
        }
    }
}

/*
 * Connects a managed MQTTnet client either to an in-process broker over TLS or to the cloud host
 * over WebSockets, subscribes to one site's device topics and routes each message by the topic's
 * fourth segment to device, measurement or high-resolution handlers. Topics have the form
 * se3/<site>/<device id>/<subject>, and the first message from each id after a connect or
 * disconnect triggers a publish of the refresh interval to that device's res topic. Cache messages
 * carry many stored records, which are decoded and applied inside one database transaction on a
 * worker thread. Connect stores its settings so ReConnect and site changes can rebuild the client,
 * and Disconnect replaces the client and stops the local broker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.DebugTools;
using MQTTnet.Server;
using MQTTnet.Client;
using ElreTec.Properties;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Authentication;
using static ElreTec.Model.WirelessDevices;

namespace ElreTec.Controller.Mqtt
{
    public class Se3Mqtt
    {

        /// <summary>
        /// Disconnect swaps in a new client, so every Connect has to attach handlers and
        /// subscriptions again.
        /// </summary>
        IManagedMqttClient _mqttClient = new MqttFactory().CreateManagedMqttClient();
        /// <summary>
        /// Ids heard from since the last Connect or Disconnect; used to send the refresh interval
        /// once per id and to resend it to each id when the rate changes.
        /// </summary>
        private List<int> _onlineDevs = new List<int>();
        /// <summary>
        /// Site used to build publish topics and reused by ReConnect; both Connect and site-change
        /// events update it.
        /// </summary>
        private string _latestSiteId = "";

        private string _brokerUrl;
        private string _user;
        private string _pass;
        private int _port;

        /// <summary>
        /// Holds, during a site change, whether the client was connected before Disconnect replaced
        /// it, since the new client's state can no longer answer that.
        /// </summary>
        private bool _reconnecting = false;

        /// <summary>
        /// Started by Connect only for a local broker, but stopped by every Disconnect.
        /// </summary>
        Broker _broker = new Broker();

        DateTime t1 = DateTime.Now;

        /// <summary>
        /// Hooks static events, so each instance receives measurement, refresh-rate and site-id
        /// notifications.
        /// </summary>
        public Se3Mqtt()
        {
            WirelessDevices.OnMeasurementReceived += WirelessDevices_OnMeasurementReceived;
            Common.OnWirelessRefreshRateChange += Common_OnWirelessRefreshRateChange;
            Common.OnSiteIdChanged += Common_OnSiteIdChanged;
        }
        public void SetConnected(bool connected) 
        {
            // Shared flag set from the connect and disconnect callbacks and from a failed Connect.
            WirelessDevices.MqttConnected = connected;
        }

        private void Common_OnSiteIdChanged(string siteId)
        {
            try
            {

                //A site change while connected re-connects/subscribes for the new site once Disconnect has returned (and stopped the broker); the DISCONNECTED callback it causes only marks the link down

                if (_mqttClient != null && _mqttClient.IsConnected)
                {
                    // Checked before Disconnect, which replaces the client with an unconnected
                    // one.
                    _reconnecting = true;
                }

                // Stored first so ReConnect builds its topics for the new site.
                _latestSiteId = siteId;
                

                // Runs even when not connected, which also stops the local broker and clears the
                // online list.
                Disconnect();
                if(_reconnecting)
                {
                    _reconnecting = false;
                    // ReConnect runs only when the client was connected before the change;
                    // otherwise the new site waits for the next Connect.
                    this.ReConnect();
                }

            }
            catch(Exception e)
            {
                DebugLog.Log(e.Message);
            }
        }

        /// <summary>
        /// Uses the current Common value rather than the parameter, and only for devices heard from
        /// since connecting; the others get the rate with their first message.
        /// </summary>
        private void Common_OnWirelessRefreshRateChange(int refreshRateSecs)
        {
            foreach(int id in _onlineDevs)
            {
                SetHighResInterval(id, Common.WirelessRefreshRateSecs);
            }
        }

        /// <summary>
        /// Only writes console diagnostics; a measurement time more than 24 hours before or after
        /// now gets an extra line first.
        /// </summary>
        private void WirelessDevices_OnMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            DateTime n = DateTime.Now;
            TimeSpan s = n.Subtract(meas.MeasurementTime);

            if (meas.MeasurementTime < DateTime.Now.AddHours(-24) || meas.MeasurementTime > DateTime.Now.AddHours(24))
            {
                System.Console.WriteLine("hmmm " + meas.MeasurementTime.ToString());
            }
            System.Console.WriteLine(id.ToString() + " " + meas.MeasurementTime.ToString());
        }

        /// <summary>
        /// Accepts a server certificate that the platform validated with no policy errors, or
        /// otherwise one whose hash string equals that of the certificate built from resources; a
        /// null certificate on either side rejects it.
        /// </summary>
        private static bool IsTrustedCertificate(MqttClientCertificateValidationEventArgs e, X509Certificate2 pinned)
        {
            if (e.SslPolicyErrors == SslPolicyErrors.None)
                return true;
            return e.Certificate != null && pinned != null && e.Certificate.GetCertHashString() == pinned.GetCertHashString();
        }

        /// <summary>
        /// Returns true when building the options and starting the client did not throw; the
        /// connection itself is made in the background and reported through the connect and
        /// disconnect callbacks. On false the link is marked down.
        /// </summary>
        public bool Connect(string siteId, string url, string user, string pass, int port)
        {
            try
            {
                _latestSiteId = siteId;

                _brokerUrl = url;
                _user = user;
                _pass = pass;
                _port = port;

                // A URL equal to the cloud host always counts as remote, even when the
                // local-broker setting is on.
                bool isLocalBroker = Common.Broker.localBroker;
                if(_brokerUrl == Common.MqttCloudHost.Url)
                {
                    isLocalBroker = false;
                }

                MqttClientOptionsBuilder mqttClientOptions = new MqttClientOptionsBuilder();

                if (isLocalBroker)
                {
                    // Starts the in-process broker here; Disconnect stops it again.
                    _broker.Start();
                    X509Certificate2 localCert = new X509Certificate2(Resources.cert, "<certificate-password>");
                    // TCP with TLS to the given host and port; each Connect uses a new GUID as
                    // client id. SslProtocols.None leaves the protocol version to the operating
                    // system.
                    mqttClientOptions.WithClientId(Guid.NewGuid().ToString())
                        .WithTcpServer(_brokerUrl, _port)
                        .WithCredentials(_user, _pass)
                        .WithTls(new MqttClientOptionsBuilderTlsParameters()
                        {
                            UseTls = true,
                            SslProtocol = SslProtocols.None,
                            CertificateValidationHandler = e => IsTrustedCertificate(e, localCert)
                        });
                }
                else
                {
                    byte[] cert_bytes = Resources.cert;
                    X509Certificate2 c = new X509Certificate2(cert_bytes, "<certificate-password>");

                    

                    // The endpoint is url and port joined by a colon, e.g. url "h" and port 443
                    // give "h:443".
                    mqttClientOptions.WithClientId(Guid.NewGuid().ToString())
                        .WithWebSocketServer(_brokerUrl + ":" + _port.ToString())
                        .WithCredentials(_user, _pass)
                        .WithTlsOptions(o =>
                        {
                            // 申し出の証明書を手動で受け入れるコールバック
                            o.WithCertificateValidationHandler(
                                _ =>
                                {
                                    return IsTrustedCertificate(_, c);
                                });
                        });
                }
                // The managed client retries a lost or failed connection on its own, 60 seconds
                // after each failure.
                var options = new ManagedMqttClientOptionsBuilder()
                    .WithAutoReconnectDelay(TimeSpan.FromSeconds(60))
                    .WithClientOptions(mqttClientOptions.Build())
                    .Build();

                // Detached first so a second Connect on the same client does not attach each
                // handler twice.
                _mqttClient.ConnectedAsync -= MqttClient_ConnectedAsync;
                _mqttClient.DisconnectedAsync -= MttClient_DisconnectedAsync;
                _mqttClient.ConnectingFailedAsync -= MqttClient_ConnectingFailedAsync;
                _mqttClient.ApplicationMessageReceivedAsync -= MqttClient_ApplicationMessageRecivedAsync;

                _mqttClient.ConnectedAsync += MqttClient_ConnectedAsync;
                _mqttClient.DisconnectedAsync += MttClient_DisconnectedAsync;
                _mqttClient.ConnectingFailedAsync += MqttClient_ConnectingFailedAsync;

                _mqttClient.ApplicationMessageReceivedAsync += MqttClient_ApplicationMessageRecivedAsync;

                //Subscribe HighRes
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/highres", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                // The + wildcard matches any single device id, so each subscription covers every
                // device of the site; the managed client keeps these and applies them once
                // connected.
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/highres_v2", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/highres_v3", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/highres_v4", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                //Subscribe "ns" for Noise samples
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/ns", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/ns_v2", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/ns_v3", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/ns_v4", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/ns_v5", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                //Subscribe "device" For device structs
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/device", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);
                //Subscribe "cache",for Cached topics due to connection loss
                _mqttClient.SubscribeAsync("se3/" + siteId + "/+/cache", MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);

                // Not awaited, so Connect returns before the broker is reached.
                _mqttClient.StartAsync(options);

                // Cleared so the first message from each device in this session sends it the
                // refresh interval again.
                _onlineDevs.Clear();

            }
            catch (Exception ex)
            {
                Console.WriteLine("MQTT: " + ex.Message);
                WirelessDevices.MqttConnected = false;
                return false;
            }
            return true;
        }

        //PUBLISH
        public void SetHighResInterval(int id, int intervalSecs)
        {
            // The interval as four bytes in machine byte order, little-endian on common platforms:
            // 10 seconds gives 0A 00 00 00.
            byte[] interval = BitConverter.GetBytes(intervalSecs);

            // Uses the latest site id, so a publish after a site change goes to the new site, e.g.
            // site 5 and id 1234 give "se3/5/1234/res".
            string topic = "se3/" + _latestSiteId + "/" + id.ToString() + "/res";
            var message = new MQTTnet.MqttApplicationMessage()
            {
                Topic = topic,
                Payload = interval
            };

            // Queued on the managed client, which sends it once connected; the call is not
            // awaited.
            _mqttClient.EnqueueAsync(message);
        }

        /// <summary>
        /// Reuses the URL, credentials and port from the last Connect together with the latest site
        /// id.
        /// </summary>
        public void ReConnect()
        {
            this.Connect(_latestSiteId, _brokerUrl, _user, _pass, _port);
        }

        public void Disconnect()
        {
            try
            {
                if (_mqttClient != null)
                {
                    // The loop that follows spins until the old client no longer reports
                    // connected, and only then is it replaced.
                    _mqttClient.StopAsync(true);
                    do { } while (_mqttClient.IsConnected == true);
                    _mqttClient = new MqttFactory().CreateManagedMqttClient(); //the next Connect subscribes its own site's topics only
                }
                // Runs even without a client, so the next message from each device sends its
                // interval again.
                _onlineDevs.Clear();

            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
            // Outside the try, so the broker is stopped even when stopping the client threw; Stop
            // blocks until the broker task has ended.
            _broker.Stop();
        }

        /// <summary>
        /// Segment 2 is the device id: "se3/5/1234/ns" gives 1234. A non-numeric segment gives 0,
        /// because TryParse writes 0 when it fails; fewer than three segments throws.
        /// </summary>
        private int GetIdFromTopic(string topic)
        {
            int devId = -1;
            string[] p = topic.Split('/');
            int.TryParse(p[2], out devId);
            return devId;
        }
        /// <summary>
        /// Segment 3 is the subject, e.g. "ns" from "se3/5/1234/ns"; fewer than four segments
        /// throws IndexOutOfRangeException, which the callers' catch blocks log.
        /// </summary>
        private string GetSubjectFromTopic(string topic)
        {
            string[] p = topic.Split('/');
            return p[3];
        }

        /// <summary>
        /// The lock keeps two message callbacks from running this body at once, so the online list
        /// and device records are updated one message at a time. Any exception is logged and that
        /// message is dropped.
        /// </summary>
        private Task MqttClient_ApplicationMessageRecivedAsync(MQTTnet.Client.MqttApplicationMessageReceivedEventArgs arg)
        {
            lock(publishLock)
            {
                try
                {
                    int id = GetIdFromTopic(arg.ApplicationMessage.Topic);
                    string subject = GetSubjectFromTopic(arg.ApplicationMessage.Topic);


                    //If this is the first message from this device, reconfigure the refresh rate
                    if (!_onlineDevs.Contains(id))
                    {
                        // Runs for every id, known or not, before the subject is checked.
                        _onlineDevs.Add(id);
                        this.SetHighResInterval(id, Common.WirelessRefreshRateSecs);
                    }

                    // Subjects are compared exactly; one not in this chain gets only the interval
                    // step above.
                    if (subject == "device")
                    {
                        //Update the device's firmware info
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            // Devices are looked up by their id as a string; this branch ignores
                            // unknown ids.
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());
                            dev.ConnectedOnUsb = false;
                            dev.WirelessId = id;
                            dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                            // The payload is parsed into device and gateway versions, and both
                            // become the firmware list, device version first.
                            GatewayDevice gw = new GatewayDevice(arg.ApplicationMessage.Payload.ToArray());

                            if (gw.DeviceVersion.Location == "")
                            {
                                dev.Name = gw.DeviceVersion.Name; //if no location written - use the name as a location
                            }
                            else
                            {
                                dev.Name = gw.DeviceVersion.Location;
                            }
                            

                            dev.FwVersions.Clear();
                            dev.FwVersions.Add(gw.DeviceVersion);
                            dev.FwVersions.Add(gw.GatewayVersion);

                            Common.UpdateKnownDevice(dev);

                            SetHighResInterval(id, Common.WirelessRefreshRateSecs); //MQTT removes the client, configured interval when disconnected
                        }

                    }
                    else if (subject == "ns")
                    {
                        //Update the device's Id
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                            // The record is written back only when the device was last seen on USB
                            // or over another wireless path, so steady measurements do not cause
                            // an update each time.
                            if(dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                            {
                                dev.ConnectedOnUsb = false;
                                dev.WirelessId = id;
                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                                Common.UpdateKnownDevice(dev);
                            }



                            //If not logged in - and we have no table record for this device, create one (local records only)
                            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                            {
                                Common.MeasurementDatabase.AddDevice(dev.Name, id);
                            }

                            // The ns_v2 to ns_v5 branches below repeat this sequence and differ
                            // only in which WirelessDevices method receives the payload.
                            WirelessDevices.NewMeasurement(id, arg.ApplicationMessage.Payload, 0);

                        }
                    }
                    else if (subject == "highres")
                    {
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            // High-resolution records are passed on for known devices only; the
                            // device record is not touched.
                            Common.NewHighResRecord(id, arg.ApplicationMessage.Payload);
                        }
                    }
                    else if (subject == "ns_v2")
                    {
                        //Update the device's Id
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                            {
                                dev.ConnectedOnUsb = false;
                                dev.WirelessId = id;
                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                                Common.UpdateKnownDevice(dev);
                            }



                            //If not logged in - and we have no table record for this device, create one (local records only)
                            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                            {
                                Common.MeasurementDatabase.AddDevice(dev.Name, id);
                            }

                            WirelessDevices.NewMeasurementV2(id, arg.ApplicationMessage.Payload, 0);

                        }
                    }
                    else if (subject == "ns_v3")
                    {
                        //Update the device's Id
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                            {
                                dev.ConnectedOnUsb = false;
                                dev.WirelessId = id;
                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                                Common.UpdateKnownDevice(dev);
                            }



                            //If not logged in - and we have no table record for this device, create one (local records only)
                            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                            {
                                Common.MeasurementDatabase.AddDevice(dev.Name, id);
                            }

                            WirelessDevices.NewMeasurementV3(id, arg.ApplicationMessage.Payload, 0);

                        }
                    }
                    else if (subject == "ns_v4")
                    {
                        //Update the device's Id
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                            {
                                dev.ConnectedOnUsb = false;
                                dev.WirelessId = id;
                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                                Common.UpdateKnownDevice(dev);
                            }



                            //If not logged in - and we have no table record for this device, create one (local records only)
                            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                            {
                                Common.MeasurementDatabase.AddDevice(dev.Name, id);
                            }

                            WirelessDevices.NewMeasurementV4(id, arg.ApplicationMessage.Payload, 0);

                        }
                    }
                    else if (subject == "ns_v5")
                    {
                        //Update the device's Id
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                            {
                                dev.ConnectedOnUsb = false;
                                dev.WirelessId = id;
                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;

                                Common.UpdateKnownDevice(dev);
                            }



                            //If not logged in - and we have no table record for this device, create one (local records only)
                            if (!Common.NoiseWebService.IsLoggedIn() && !Common.MeasurementDatabase.DeviceExists(id))
                            {
                                Common.MeasurementDatabase.AddDevice(dev.Name, id);
                            }

                            WirelessDevices.NewMeasurementV5(id, arg.ApplicationMessage.Payload, 0);

                        }
                    }
                    else if (subject == "highres_v2")
                    {
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            Common.NewHighResRecordV2(id, arg.ApplicationMessage.Payload);
                        }
                    }
                    else if (subject == "highres_v3")
                    {
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            Common.NewHighResRecordV3(id, arg.ApplicationMessage.Payload);
                        }
                    }
                    else if (subject == "highres_v4")
                    {
                        if (Common.IsDeviceKnown(id.ToString()))
                        {
                            Common.NewHighResRecordV4(id, arg.ApplicationMessage.Payload);
                        }
                    }
                    else if (subject == "cache")
                    {
                        //New historic data needs to be parsed - and added to the measurement db
                        HandleCachedTopic(arg.ApplicationMessage.Topic, arg.ApplicationMessage.Payload);

                    }

                }
                catch (Exception ex)
                {
                    // This also catches topics with too few segments, so one bad message does not
                    // stop later ones.
                    DebugLog.Log(ex.Message);
                }
            }

            // Returns at once; cache handling continues on a worker thread after this.
            return Task.CompletedTask;
        }

        /// <summary>
        /// publishLock guards the message callback; transactionLock keeps two cache payloads from
        /// sharing one database transaction.
        /// </summary>
        object publishLock = new object();
        object transactionLock = new object();

        /// <summary>
        /// async void, so the message callback does not wait for it: publishLock is released before
        /// the cache is written, and errors appear only through the logged catch blocks.
        /// </summary>
        public async void HandleCachedTopic(string topic,byte[] data)
        {
            await Task.Run(() =>
            {
                try
                {
                    if (data != null)
                    {
                        // The device id comes from the outer cache topic and is used for every
                        // inner record; each inner topic contributes only its subject.
                        int deviceId = GetIdFromTopic(topic);
                        List<Cache.CachedTopic> cachedTopics = Cache.DecodeCachePayload(data);



                        // Serialises whole cache payloads, so each one runs from table creation to
                        // commit without another payload's records mixed in.
                        lock (transactionLock)
                        {
                        

                            Common.MeasurementDatabase.CreateTables(deviceId); //creates device tables if they dont already exist

                            // All inner records share one transaction; a failing record is logged
                            // and skipped, and the rest are still committed.
                            Common.MeasurementDatabase.StartTransaction();
                            foreach (Cache.CachedTopic ca in cachedTopics)
                            {
                                try
                                {

                                    string subject = GetSubjectFromTopic(ca.Topic);
                                    // Checked per record, so an unknown device logs one line for
                                    // each inner record.
                                    if (Common.IsDeviceKnown(deviceId.ToString()))
                                    {
                                        // Unlike the live device branch, the device name is not
                                        // updated from cached version info.
                                        if (subject == "device")
                                        {
                                            //Update the device's firmware info
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());
                                            dev.ConnectedOnUsb = false;
                                            dev.WirelessId = deviceId;
                                            dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                            GatewayDevice gw = new GatewayDevice(ca.Payload);

                                            dev.FwVersions.Clear();
                                            dev.FwVersions.Add(gw.DeviceVersion);
                                            dev.FwVersions.Add(gw.GatewayVersion);

                                            Common.UpdateKnownDevice(dev);
                                        }
                                        else if (subject == "ns")
                                        {
                                            //Update the device's Id
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());

                                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                                            {
                                                dev.ConnectedOnUsb = false;
                                                dev.WirelessId = deviceId;
                                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                                Common.UpdateKnownDevice(dev);
                                            }

                                            // Unlike the live ns branch, no AddDevice step runs
                                            // here; CreateTables above is the only table setup for
                                            // this path.
                                            WirelessDevices.CachedMeasurement(deviceId, ca.Payload, 0);
                                        }
                                        else if (subject == "highres")
                                        {
                                            Common.CachedHighResRecord(deviceId, ca.Payload);
                                        }
                                        else if (subject == "ns_v2")
                                        {
                                            //Update the device's Id
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());

                                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                                            {
                                                dev.ConnectedOnUsb = false;
                                                dev.WirelessId = deviceId;
                                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                                Common.UpdateKnownDevice(dev);
                                            }

                                            WirelessDevices.CachedMeasurementV2(deviceId, ca.Payload, 0);
                                        }
                                        else if (subject == "ns_v3")
                                        {
                                            //Update the device's Id
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());

                                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                                            {
                                                dev.ConnectedOnUsb = false;
                                                dev.WirelessId = deviceId;
                                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                                Common.UpdateKnownDevice(dev);
                                            }

                                            WirelessDevices.CachedMeasurementV3(deviceId, ca.Payload, 0);
                                        }
                                        else if (subject == "ns_v4")
                                        {
                                            //Update the device's Id
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());

                                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                                            {
                                                dev.ConnectedOnUsb = false;
                                                dev.WirelessId = deviceId;
                                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                                Common.UpdateKnownDevice(dev);
                                            }

                                            WirelessDevices.CachedMeasurementV4(deviceId, ca.Payload, 0);
                                        }
                                        else if (subject == "ns_v5")
                                        {
                                            //Update the device's Id
                                            KnownDevice dev = Common.DeviceFromUniqueId(deviceId.ToString());

                                            if (dev.ConnectedOnUsb || dev.WirelessDeviceType != ElreTec.Shared.Structures.WirelessType.Mqtt)
                                            {
                                                dev.ConnectedOnUsb = false;
                                                dev.WirelessId = deviceId;
                                                dev.WirelessDeviceType = ElreTec.Shared.Structures.WirelessType.Mqtt;
                                                Common.UpdateKnownDevice(dev);
                                            }

                                            WirelessDevices.CachedMeasurementV5(deviceId, ca.Payload, 0);
                                        }
                                        else if (subject == "highres_v2")
                                        {
                                            Common.CachedHighResRecordV2(deviceId, ca.Payload);
                                        }
                                        else if (subject == "highres_v3")
                                        {
                                            Common.CachedHighResRecordV3(deviceId, ca.Payload);
                                        }
                                        else if (subject == "highres_v4")
                                        {
                                            Common.CachedHighResRecordV4(deviceId, ca.Payload);
                                        }
                                    }
                                    else
                                    {
                                        DebugLog.Log("Unknown device ID");
                                    }
                                }
                                catch (Exception e)
                                {
                                    DebugLog.Log(e.Message);
                                }
                            }
                            // Reached once per payload after the loop, including when every record
                            // failed.
                            Common.MeasurementDatabase.CommitTransaction();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs failures from decoding, table creation, or starting or committing the
                    // transaction.
                    DebugLog.Log(e.Message);
                }
            });
        }

        /// <summary>
        /// Called each time the managed client connects, including its automatic reconnects.
        /// </summary>
        Task MqttClient_ConnectedAsync(MqttClientConnectedEventArgs arg)
        {
            SetConnected(true);
            DebugLog.Log("Connected to mqtt broker " + _brokerUrl + ":" + _port);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only marks the link down; reconnecting is left to the managed client's retry delay.
        /// </summary>
        Task MttClient_DisconnectedAsync(MqttClientDisconnectedEventArgs arg)
        {
            
            SetConnected(false);

            DebugLog.Log("Disconnected");

            return Task.CompletedTask;
        }
        
        Task MqttClient_ConnectingFailedAsync(ConnectingFailedEventArgs arg)
        {
            // Logs the reason for each failed attempt; the managed client keeps retrying after its
            // delay.
            DebugLog.Log(arg.Exception.Message);
            return Task.CompletedTask;
        }
    }
}

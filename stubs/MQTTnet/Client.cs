/*
 * Stand-in for the MQTTnet library, written from this project's callers: the client that Se3Mqtt
 * uses. The managed client keeps one link to a broker on a background thread from StartAsync to
 * StopAsync. It connects over TCP, or over TLS (SslStream) when TLS parameters are given, where the
 * certificate validation handler decides whether the broker's certificate is accepted; sends
 * CONNECT and waits for CONNACK; subscribes every topic it was given (also those given before
 * StartAsync); sends enqueued messages at QoS 0 and a PINGREQ whenever the link has been quiet for
 * the keep-alive period; and hands each received PUBLISH to ApplicationMessageReceivedAsync. When
 * the connect fails (ConnectingFailedAsync) or the link drops (DisconnectedAsync) it tries again
 * after the auto-reconnect delay. A WebSocket server is recorded but cannot be reached: only the
 * cloud host, which stays behind its sign-in, is given as one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public class MqttClientOptions
    {
        internal string ClientId = Guid.NewGuid().ToString();
        internal string Host;
        internal int Port = 1883;
        internal string WebSocketServer;
        internal string UserName;
        internal string Password;
        internal MqttClientOptionsBuilderTlsParameters Tls;
        internal TimeSpan KeepAlive = TimeSpan.FromSeconds(15);
    }

    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions _options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithClientId(string clientId)
        {
            _options.ClientId = clientId;
            return this;
        }

        public MqttClientOptionsBuilder WithTcpServer(string host, int port)
        {
            _options.Host = host;
            _options.Port = port;
            return this;
        }

        public MqttClientOptionsBuilder WithWebSocketServer(string uri)
        {
            _options.WebSocketServer = uri;
            return this;
        }

        public MqttClientOptionsBuilder WithCredentials(string userName, string password)
        {
            _options.UserName = userName;
            _options.Password = password;
            return this;
        }

        public MqttClientOptionsBuilder WithTls(MqttClientOptionsBuilderTlsParameters parameters)
        {
            _options.Tls = parameters;
            return this;
        }

        public MqttClientOptionsBuilder WithTlsOptions(Action<MqttClientTlsOptionsBuilder> configure)
        {
            var tls = new MqttClientTlsOptionsBuilder();
            configure(tls);
            _options.Tls = tls.Parameters;
            return this;
        }

        public MqttClientOptions Build()
        {
            return _options;
        }
    }

    public class MqttClientOptionsBuilderTlsParameters
    {
        public bool UseTls { get; set; }

        // None lets the system choose.
        public SslProtocols SslProtocol { get; set; }

        // Decides on the broker's certificate; without it only a certificate free of errors passes.
        public Func<MqttClientCertificateValidationEventArgs, bool> CertificateValidationHandler { get; set; }
    }

    public class MqttClientTlsOptionsBuilder
    {
        internal readonly MqttClientOptionsBuilderTlsParameters Parameters = new MqttClientOptionsBuilderTlsParameters { UseTls = true };

        public MqttClientTlsOptionsBuilder WithCertificateValidationHandler(Func<MqttClientCertificateValidationEventArgs, bool> handler)
        {
            Parameters.CertificateValidationHandler = handler;
            return this;
        }
    }

    public class MqttClientCertificateValidationEventArgs
    {
        internal MqttClientCertificateValidationEventArgs(X509Certificate certificate, SslPolicyErrors sslPolicyErrors)
        {
            Certificate = certificate;
            SslPolicyErrors = sslPolicyErrors;
        }

        public X509Certificate Certificate { get; }
        public SslPolicyErrors SslPolicyErrors { get; }
    }

    public class MqttClientConnectedEventArgs
    {
        internal MqttClientConnectedEventArgs()
        {
        }
    }

    public class MqttClientDisconnectedEventArgs
    {
        internal MqttClientDisconnectedEventArgs()
        {
        }
    }

    public class MqttApplicationMessageReceivedEventArgs
    {
        internal MqttApplicationMessageReceivedEventArgs(MqttApplicationMessage applicationMessage)
        {
            ApplicationMessage = applicationMessage;
        }

        public MqttApplicationMessage ApplicationMessage { get; }
    }
}

namespace MQTTnet.Extensions.ManagedClient
{
    public class ManagedMqttClientOptions
    {
        internal MqttClientOptions ClientOptions = new MqttClientOptions();
        internal TimeSpan AutoReconnectDelay = TimeSpan.FromSeconds(5);
    }

    public class ManagedMqttClientOptionsBuilder
    {
        private readonly ManagedMqttClientOptions _options = new ManagedMqttClientOptions();

        public ManagedMqttClientOptionsBuilder WithAutoReconnectDelay(TimeSpan delay)
        {
            _options.AutoReconnectDelay = delay;
            return this;
        }

        public ManagedMqttClientOptionsBuilder WithClientOptions(MqttClientOptions options)
        {
            _options.ClientOptions = options;
            return this;
        }

        public ManagedMqttClientOptions Build()
        {
            return _options;
        }
    }

    public class ConnectingFailedEventArgs
    {
        internal ConnectingFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public interface IManagedMqttClient
    {
        bool IsConnected { get; }

        event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        event Func<ConnectingFailedEventArgs, Task> ConnectingFailedAsync;
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        Task StartAsync(ManagedMqttClientOptions options);
        Task StopAsync(bool cleanDisconnect);
        Task EnqueueAsync(MqttApplicationMessage applicationMessage);
        Task SubscribeAsync(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel);
    }

    internal class ManagedMqttClient : IManagedMqttClient
    {
        // One span from StartAsync to StopAsync.
        private class Run
        {
            public readonly CancellationTokenSource Stop = new CancellationTokenSource();
            public volatile MqttConnection Connection; // set while connected
            public Task Loop;
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, MqttQualityOfServiceLevel> _subscriptions = new Dictionary<string, MqttQualityOfServiceLevel>();
        private readonly BlockingCollection<MqttApplicationMessage> _outgoing = new BlockingCollection<MqttApplicationMessage>();
        private Run _run;
        private int _packetId;

        public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        public event Func<ConnectingFailedEventArgs, Task> ConnectingFailedAsync;
        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        public bool IsConnected
        {
            get
            {
                Run run = _run;
                return run != null && run.Connection != null;
            }
        }

        public Task StartAsync(ManagedMqttClientOptions options)
        {
            lock (_sync)
            {
                if (_run != null)
                    return Task.FromException(new InvalidOperationException("The managed MQTT client is already started."));
                var run = new Run();
                _run = run;
                run.Loop = Task.Factory.StartNew(() => Maintain(run, options), TaskCreationOptions.LongRunning);
            }
            return Task.CompletedTask;
        }

        public Task StopAsync(bool cleanDisconnect)
        {
            Run run;
            MqttConnection connection;
            lock (_sync)
            {
                run = _run;
                if (run == null)
                    return Task.CompletedTask;
                _run = null;
                run.Stop.Cancel();
                connection = run.Connection;
            }
            if (connection != null)
            {
                if (cleanDisconnect)
                {
                    try
                    {
                        connection.Write(PacketType.Disconnect, 0, new byte[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
                connection.Close(); // the loop then raises DisconnectedAsync
            }
            return run.Loop;
        }

        public Task EnqueueAsync(MqttApplicationMessage applicationMessage)
        {
            _outgoing.Add(applicationMessage);
            return Task.CompletedTask;
        }

        public Task SubscribeAsync(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            lock (_subscriptions)
                _subscriptions[topic] = qualityOfServiceLevel;

            Run run = _run;
            MqttConnection connection = run == null ? null : run.Connection;
            if (connection != null)
            {
                try
                {
                    Subscribe(connection);
                }
                catch (Exception)
                {
                    // the link is down; the next connect subscribes again
                }
            }
            return Task.CompletedTask;
        }

        private void Maintain(Run run, ManagedMqttClientOptions options)
        {
            CancellationToken stop = run.Stop.Token;
            while (!stop.IsCancellationRequested)
            {
                MqttConnection connection;
                try
                {
                    connection = Connect(options.ClientOptions, stop);
                }
                catch (Exception ex)
                {
                    if (stop.IsCancellationRequested)
                        break;
                    Raise(ConnectingFailedAsync, new ConnectingFailedEventArgs(ex));
                    stop.WaitHandle.WaitOne(options.AutoReconnectDelay);
                    continue;
                }

                lock (_sync)
                {
                    if (stop.IsCancellationRequested)
                    {
                        connection.Close();
                        break;
                    }
                    run.Connection = connection;
                }
                Raise(ConnectedAsync, new MqttClientConnectedEventArgs());

                try
                {
                    Serve(connection, options.ClientOptions.KeepAlive, stop);
                }
                catch (Exception)
                {
                    // the link dropped, or StopAsync closed it
                }
                run.Connection = null;
                connection.Close();
                Raise(DisconnectedAsync, new MqttClientDisconnectedEventArgs());
                stop.WaitHandle.WaitOne(options.AutoReconnectDelay);
            }
        }

        private static MqttConnection Connect(MqttClientOptions options, CancellationToken stop)
        {
            // MQTTnet's managed client can connect over WebSocket, but this stub throws
            // NotSupportedException for any WebSocket server. Connect catches that in Maintain,
            // which raises ConnectingFailedAsync and retries after the reconnect delay.
            if (options.WebSocketServer != null)
                throw new NotSupportedException("MQTT over WebSocket (" + options.WebSocketServer + ") is not supported by this MQTTnet stand-in; only TCP and TLS links are.");

            var tcp = new TcpClient();
            MqttConnection connection = null;
            try
            {
                using (stop.Register(() => tcp.Close()))
                    tcp.Connect(options.Host, options.Port);
                tcp.ReceiveTimeout = 10000; // for the handshake and CONNACK

                Stream stream = tcp.GetStream();
                MqttClientOptionsBuilderTlsParameters tls = options.Tls;
                if (tls != null && tls.UseTls)
                {
                    var ssl = new SslStream(stream, false, (sender, certificate, chain, errors) =>
                        tls.CertificateValidationHandler != null
                            ? tls.CertificateValidationHandler(new MqttClientCertificateValidationEventArgs(certificate, errors))
                            : errors == SslPolicyErrors.None);
                    ssl.AuthenticateAsClient(options.Host, null, tls.SslProtocol, false);
                    stream = ssl;
                }
                connection = new MqttConnection(tcp, stream);

                var body = new MemoryStream();
                MqttConnection.WriteString(body, "MQTT");
                body.WriteByte(4); // protocol level 3.1.1
                int flags = 0x02; // clean session
                if (options.UserName != null)
                    flags |= 0x80;
                if (options.Password != null)
                    flags |= 0x40;
                body.WriteByte((byte)flags);
                int keepAlive = (int)options.KeepAlive.TotalSeconds;
                body.WriteByte((byte)(keepAlive >> 8));
                body.WriteByte((byte)keepAlive);
                MqttConnection.WriteString(body, options.ClientId);
                if (options.UserName != null)
                    MqttConnection.WriteString(body, options.UserName);
                if (options.Password != null)
                    MqttConnection.WriteString(body, options.Password);
                connection.Write(PacketType.Connect, 0, body.ToArray());

                int type, packetFlags;
                byte[] connAck = connection.Read(out type, out packetFlags);
                if (type != PacketType.ConnAck || connAck.Length < 2)
                    throw new InvalidDataException("The broker did not answer CONNECT with CONNACK.");
                if (connAck[1] != 0)
                    throw new IOException("The broker refused the connection (CONNACK return code " + connAck[1] + ").");
                return connection;
            }
            catch (Exception)
            {
                if (connection != null)
                    connection.Close();
                else
                    tcp.Close();
                throw;
            }
        }

        // Runs one connected link until it drops or the client is stopped: a reader thread takes
        // what the broker sends, this thread sends queued messages and keep-alive pings.
        private void Serve(MqttConnection connection, TimeSpan keepAlive, CancellationToken stop)
        {
            var linkDown = CancellationTokenSource.CreateLinkedTokenSource(stop);
            var reader = new Thread(() =>
            {
                try
                {
                    Receive(connection, keepAlive);
                }
                catch (Exception)
                {
                }
                linkDown.Cancel();
            });
            reader.IsBackground = true;
            reader.Start();

            Subscribe(connection);
            // A ping every keep-alive period, also while publishing: the reader needs the answer
            // when the broker sends nothing else.
            DateTime lastPing = DateTime.UtcNow;
            while (true)
            {
                int wait = (int)Math.Max(0, (keepAlive - (DateTime.UtcNow - lastPing)).TotalMilliseconds);
                MqttApplicationMessage message;
                // Every publish goes out with fixed-header flags 0, so it is sent at QoS 0 without
                // the retain flag, whatever the message asks. MQTTnet sends each enqueued message
                // with its own QoS level and retain flag.
                if (wait > 0 && _outgoing.TryTake(out message, wait, linkDown.Token))
                    connection.Write(PacketType.Publish, 0, MqttConnection.PublishBody(message));
                else
                {
                    connection.Write(PacketType.PingReq, 0, new byte[0]);
                    lastPing = DateTime.UtcNow;
                }
            }
        }

        private void Receive(MqttConnection connection, TimeSpan keepAlive)
        {
            // The broker answers every ping, so a link silent for two periods is dead.
            connection.ReceiveTimeout = (int)(keepAlive.TotalMilliseconds * 2);
            while (true)
            {
                int type, flags;
                byte[] body = connection.Read(out type, out flags);
                // Incoming PUBLISH packets are only handed to the handler. The stub never answers
                // a QoS 1 or QoS 2 publish with PUBACK or PUBREC, which MQTTnet does as the
                // protocol requires.
                if (type == PacketType.Publish)
                    Raise(ApplicationMessageReceivedAsync, new MqttApplicationMessageReceivedEventArgs(MqttConnection.ParsePublish(flags, body)));
                // SUBACK and PINGRESP need no answer
            }
        }

        // Sends one SUBSCRIBE holding every topic the client was given.
        private void Subscribe(MqttConnection connection)
        {
            var body = new MemoryStream();
            int packetId = Interlocked.Increment(ref _packetId) % 0xFFFF + 1;
            body.WriteByte((byte)(packetId >> 8));
            body.WriteByte((byte)packetId);
            lock (_subscriptions)
            {
                if (_subscriptions.Count == 0)
                    return;
                foreach (KeyValuePair<string, MqttQualityOfServiceLevel> subscription in _subscriptions)
                {
                    MqttConnection.WriteString(body, subscription.Key);
                    body.WriteByte((byte)subscription.Value);
                }
            }
            connection.Write(PacketType.Subscribe, 0x02, body.ToArray());
        }

        private static void Raise<TArgs>(Func<TArgs, Task> handlers, TArgs args)
        {
            if (handlers == null)
                return;
            foreach (Func<TArgs, Task> handler in handlers.GetInvocationList())
            {
                try
                {
                    Task task = handler(args);
                    if (task != null)
                        task.Wait();
                }
                catch (Exception)
                {
                    // a failing handler must not take the link down
                }
            }
        }
    }
}

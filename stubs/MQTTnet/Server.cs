/*
 * Stand-in for the MQTTnet library, written from this project's callers: the broker that Broker.cs
 * embeds. It listens on the default endpoint (plain TCP, port 1883) and/or the encrypted endpoint
 * (TLS through SslStream with the given certificate, port 8883 unless set). Each client gets a
 * thread: CONNECT is answered with CONNACK (any user name and password are accepted), SUBSCRIBE
 * with SUBACK granting QoS 0, PINGREQ with PINGRESP; a PUBLISH at QoS 0 goes to every client that
 * holds a matching filter ('+' matches one topic level, '#' the rest). DISCONNECT, a dropped link
 * or a silence longer than one and a half keep-alive periods ends the client's session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace MQTTnet.Server
{
    public class MqttServerOptions
    {
        internal bool DefaultEndpoint;
        internal int DefaultEndpointPort = 1883;
        internal bool EncryptedEndpoint;
        internal int EncryptedEndpointPort = 8883;
        internal X509Certificate2 Certificate;
    }

    public class MqttServerOptionsBuilder
    {
        private readonly MqttServerOptions _options = new MqttServerOptions();

        public MqttServerOptionsBuilder WithDefaultEndpoint()
        {
            _options.DefaultEndpoint = true;
            return this;
        }

        public MqttServerOptionsBuilder WithEncryptedEndpoint()
        {
            _options.EncryptedEndpoint = true;
            return this;
        }

        public MqttServerOptionsBuilder WithEncryptedEndpointPort(int port)
        {
            _options.EncryptedEndpointPort = port;
            return this;
        }

        public MqttServerOptionsBuilder WithEncryptionCertificate(X509Certificate2 certificate)
        {
            _options.Certificate = certificate;
            return this;
        }

        public MqttServerOptions Build()
        {
            return _options;
        }
    }

    public class MqttServer : IDisposable
    {
        /// <summary>
        /// A session keeps no client id, so a second client that connects with an id already in use
        /// is served alongside the first; MQTTnet instead drops the older connection.
        /// </summary>
        private class Session
        {
            public TcpClient Tcp;
            public MqttConnection Connection;
            public readonly List<string> Filters = new List<string>();
        }

        private readonly MqttServerOptions _options;
        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly List<Session> _sessions = new List<Session>(); // guards all broker state

        internal MqttServer(MqttServerOptions options)
        {
            _options = options;
        }

        public Task StartAsync()
        {
            lock (_sessions)
            {
                if (_listeners.Count > 0)
                    throw new InvalidOperationException("The MQTT server is already started.");
                if (_options.EncryptedEndpoint && _options.Certificate == null)
                    throw new InvalidOperationException("The encrypted endpoint needs an encryption certificate.");
                try
                {
                    if (_options.DefaultEndpoint)
                        Listen(_options.DefaultEndpointPort, null);
                    if (_options.EncryptedEndpoint)
                        Listen(_options.EncryptedEndpointPort, _options.Certificate);
                }
                catch (Exception)
                {
                    StopAsync();
                    throw;
                }
            }
            return Task.CompletedTask;
        }

        public Task StopAsync()
        {
            lock (_sessions)
            {
                foreach (TcpListener listener in _listeners)
                    listener.Stop();
                _listeners.Clear();
                foreach (Session session in _sessions)
                {
                    if (session.Connection != null)
                        session.Connection.Close();
                    else
                        session.Tcp.Close();
                }
            }
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            StopAsync();
        }

        private void Listen(int port, X509Certificate2 certificate)
        {
            TcpListener listener = TcpListener.Create(port);
            // a restarted broker must get its port back while old links are still in TIME_WAIT
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _listeners.Add(listener);
            var accept = new Thread(() => Accept(listener, certificate));
            accept.IsBackground = true;
            accept.Start();
        }

        private void Accept(TcpListener listener, X509Certificate2 certificate)
        {
            while (true)
            {
                var session = new Session();
                try
                {
                    session.Tcp = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                lock (_sessions)
                {
                    if (!_listeners.Contains(listener))
                    {
                        session.Tcp.Close();
                        return;
                    }
                    _sessions.Add(session);
                }
                var serve = new Thread(() => Serve(session, certificate));
                serve.IsBackground = true;
                serve.Start();
            }
        }

        private void Serve(Session session, X509Certificate2 certificate)
        {
            try
            {
                session.Tcp.ReceiveTimeout = 10000; // the handshake and CONNECT must come soon
                Stream stream = session.Tcp.GetStream();
                if (certificate != null)
                {
                    var ssl = new SslStream(stream, false);
                    ssl.AuthenticateAsServer(certificate);
                    stream = ssl;
                }
                var connection = new MqttConnection(session.Tcp, stream);
                lock (_sessions)
                    session.Connection = connection;

                int type, flags;
                byte[] body = connection.Read(out type, out flags);
                if (type != PacketType.Connect)
                    return;
                int offset = 0;
                string protocol = MqttConnection.ReadString(body, ref offset);
                // Only protocol level 4 (MQTT 3.1.1) is accepted here, while MQTTnet also serves
                // 3.1.0 and 5.0 clients.
                if (protocol != "MQTT" || body[offset] != 4)
                {
                    connection.Write(PacketType.ConnAck, 0, new byte[] { 0, 1 }); // unacceptable protocol version
                    return;
                }
                int keepAlive = body[offset + 2] << 8 | body[offset + 3];
                connection.ReceiveTimeout = keepAlive * 1500; // 0: no keep-alive, no time-out
                connection.Write(PacketType.ConnAck, 0, new byte[] { 0, 0 });

                while (true)
                {
                    body = connection.Read(out type, out flags);
                    // UNSUBSCRIBE and acknowledgement packets fall to the last branch and end the
                    // session in this stub, whereas MQTTnet serves them.
                    if (type == PacketType.Subscribe)
                        Subscribe(session, body);
                    else if (type == PacketType.Publish)
                        Route(flags, body);
                    else if (type == PacketType.PingReq)
                        connection.Write(PacketType.PingResp, 0, new byte[0]);
                    else
                        return; // DISCONNECT, or a packet this broker does not serve
                }
            }
            catch (Exception)
            {
                // the link dropped, timed out or broke the protocol
            }
            finally
            {
                lock (_sessions)
                    _sessions.Remove(session);
                if (session.Connection != null)
                    session.Connection.Close();
                else
                    session.Tcp.Close();
            }
        }

        private void Subscribe(Session session, byte[] body)
        {
            var subAck = new MemoryStream();
            subAck.WriteByte(body[0]); // packet identifier
            subAck.WriteByte(body[1]);
            int offset = 2;
            while (offset < body.Length)
            {
                string filter = MqttConnection.ReadString(body, ref offset);
                offset++; // requested QoS; QoS 0 is granted
                lock (_sessions)
                {
                    if (!session.Filters.Contains(filter))
                        session.Filters.Add(filter);
                }
                subAck.WriteByte(0);
            }
            session.Connection.Write(PacketType.SubAck, 0, subAck.ToArray());
        }

        private void Route(int flags, byte[] body)
        {
            // A QoS 1 or 2 publication throws here and so ends the sender's session; MQTTnet
            // accepts those levels and delivers them.
            if ((flags & 0x06) != 0)
                throw new NotSupportedException("Only QoS 0 publications are served.");
            int offset = 0;
            string topic = MqttConnection.ReadString(body, ref offset);

            List<Session> targets;
            lock (_sessions)
                targets = _sessions.Where(s => s.Filters.Any(f => Matches(f, topic))).ToList();
            foreach (Session target in targets)
            {
                try
                {
                    // The retain flag of the incoming packet is ignored and nothing is stored for
                    // later subscribers, unlike MQTTnet, which keeps retained messages.
                    target.Connection.Write(PacketType.Publish, 0, body); // same topic and payload, QoS 0, not retained
                }
                catch (Exception)
                {
                    target.Connection.Close(); // its own thread then ends the session
                }
            }
        }

        internal static bool Matches(string filter, string topic)
        {
            string[] f = filter.Split('/');
            string[] t = topic.Split('/');
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] == "#")
                    return true;
                if (i >= t.Length || (f[i] != "+" && f[i] != t[i]))
                    return false;
            }
            return f.Length == t.Length;
        }
    }
}

/*
 * Stand-in for the MQTTnet library, written from this project's callers (Controller/Mqtt/Se3Mqtt.cs,
 * Broker.cs and Cache.cs); it speaks MQTT 3.1.1. This file holds the shared types the callers name
 * (factory, application message, QoS level, logger interface) and the wire layer that the client
 * and the broker both use: a packet is one fixed-header byte (type in the upper four bits, flags in
 * the lower four), the remaining length as a base-128 varint, then the body; strings in a body are
 * UTF-8 with a two-byte big-endian length.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Server;

namespace MQTTnet
{
    public class MqttFactory
    {
        public IManagedMqttClient CreateManagedMqttClient()
        {
            return new ManagedMqttClient();
        }

        public MqttServer CreateMqttServer(MqttServerOptions options)
        {
            return new MqttServer(options);
        }
    }

    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public byte[] Payload { get; set; }
    }

    // Control packet types (upper four bits of the fixed header).
    internal static class PacketType
    {
        public const int Connect = 1;
        public const int ConnAck = 2;
        public const int Publish = 3;
        public const int Subscribe = 8;
        public const int SubAck = 9;
        public const int PingReq = 12;
        public const int PingResp = 13;
        public const int Disconnect = 14;
    }

    // One MQTT link over a TCP stream, or over an SslStream on top of it. One thread reads; writes
    // are serialized, so the broker may forward to a link from any client's thread.
    internal class MqttConnection
    {
        private readonly TcpClient _tcp;
        private readonly Stream _stream;
        private readonly object _writeLock = new object();

        public MqttConnection(TcpClient tcp, Stream stream)
        {
            _tcp = tcp;
            _stream = stream;
        }

        // Milliseconds a read may wait for data; 0 waits for ever.
        public int ReceiveTimeout
        {
            set { _tcp.ReceiveTimeout = value; }
        }

        public byte[] Read(out int type, out int flags)
        {
            int header = ReadByte();
            type = header >> 4;
            flags = header & 0x0F;

            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                if (shift > 21)
                    throw new InvalidDataException("Malformed remaining length.");
                int b = ReadByte();
                length |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    break;
            }

            byte[] body = new byte[length];
            for (int done = 0; done < length;)
            {
                int n = _stream.Read(body, done, length - done);
                if (n <= 0)
                    throw new EndOfStreamException("The connection was closed.");
                done += n;
            }
            return body;
        }

        private int ReadByte()
        {
            int b = _stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException("The connection was closed.");
            return b;
        }

        public void Write(int type, int flags, byte[] body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)(type << 4 | flags));
            int length = body.Length;
            do
            {
                int b = length & 0x7F;
                length >>= 7;
                packet.WriteByte((byte)(length > 0 ? b | 0x80 : b));
            } while (length > 0);
            packet.Write(body, 0, body.Length);

            lock (_writeLock)
            {
                _stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
                _stream.Flush();
            }
        }

        // Ends the link; a thread blocked in Read then fails.
        public void Close()
        {
            try
            {
                _tcp.Client.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            _stream.Dispose();
            _tcp.Close();
        }

        public static void WriteString(Stream body, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            body.WriteByte((byte)(bytes.Length >> 8));
            body.WriteByte((byte)bytes.Length);
            body.Write(bytes, 0, bytes.Length);
        }

        public static string ReadString(byte[] body, ref int offset)
        {
            int length = body[offset] << 8 | body[offset + 1];
            offset += 2;
            if (offset + length > body.Length)
                throw new InvalidDataException("String runs past the end of the packet.");
            string value = Encoding.UTF8.GetString(body, offset, length);
            offset += length;
            return value;
        }

        // PUBLISH body at QoS 0: topic, then the payload up to the end of the packet.
        public static byte[] PublishBody(MqttApplicationMessage message)
        {
            var body = new MemoryStream();
            WriteString(body, message.Topic);
            byte[] payload = message.Payload ?? new byte[0];
            body.Write(payload, 0, payload.Length);
            return body.ToArray();
        }

        public static MqttApplicationMessage ParsePublish(int flags, byte[] body)
        {
            int offset = 0;
            string topic = ReadString(body, ref offset);
            if ((flags & 0x06) != 0)
                offset += 2; // packet identifier, present from QoS 1 on
            byte[] payload = new byte[body.Length - offset];
            Array.Copy(body, offset, payload, 0, payload.Length);
            return new MqttApplicationMessage { Topic = topic, Payload = payload };
        }
    }
}

namespace MQTTnet.Protocol
{
    public enum MqttQualityOfServiceLevel
    {
        AtMostOnce = 0
    }
}

namespace MQTTnet.Diagnostics
{
    public enum MqttNetLogLevel
    {
        Verbose,
        Info,
        Warning,
        Error
    }

    public interface IMqttNetLogger
    {
        bool IsEnabled { get; }

        void Publish(MqttNetLogLevel logLevel, string source, string message, object[] parameters, Exception exception);
    }
}

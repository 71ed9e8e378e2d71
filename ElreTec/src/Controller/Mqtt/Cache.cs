/*
 * Splits one cache payload into topic and payload pairs. Each record is a one-byte topic length,
 * that many ASCII topic bytes, a four-byte big-endian payload length and then the payload, and
 * records follow each other until the data ends. When a length check fails, the reason is logged
 * and the records decoded so far are returned, so a short buffer yields a partial list instead of
 * an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MQTTnet;
using ElreTec.Model;
using ElreTec.DebugTools;

using System.Data;
using ElreTec.Shared;

namespace ElreTec.Controller.Mqtt
{
    public class Cache
    {
        //1 byte length
        // x bytes topic
        // 4 bytes payload length
        // x bytes payload
        public class CachedTopic
        {
            public string Topic { get; set; }
            public byte[] Payload { get; set; }
        }
        /// <summary>
        /// Example: 03 61 2F 62 00 00 00 1E followed by 30 payload bytes (38 in all) gives one
        /// entry with Topic "a/b" and a 30-byte Payload; offset then equals 38 and the loop ends.
        /// </summary>
        public static List<CachedTopic> DecodeCachePayload(byte[] data)
        {
            List<CachedTopic> result = new List<CachedTopic>();

            // The empty test comes first, so data[0] is never read from an empty array; the
            // 32-byte margin is checked against the first record only.
            if (data.Length == 0 || data.Length < data[0] + 32)
            {
                DebugLog.Log("Cache data too short");
                return result;
            }

            int offset = 0;
            // Each pass consumes 1 + topic length + 4 + payload length bytes.
            while (offset < data.Length)
            {
                if (data.Length < 10)
                {
                    DebugLog.Log("Cache topic too short");
                    return result;
                }


                //topic
                byte length = data[offset];
                offset++;
                // The topic bytes and the four length bytes must all still be present after the
                // length byte, or the reads below would run past the end.
                if (data.Length - offset < length + 4)
                {
                    DebugLog.Log("Cache data too short");
                    return result;
                }
                string topic = System.Text.ASCIIEncoding.ASCII.GetString(data, offset, length);
                offset += length;

                //payload
                int payloadLength = data[offset++] << 24;
                payloadLength |= data[offset++] << 16;
                payloadLength |= data[offset++] << 8;
                payloadLength |= data[offset++];

                // A payload under 10 bytes stops decoding of the whole buffer, not just of this
                // record.
                if (payloadLength < 10)
                {
                    DebugLog.Log("Cache payload too short");
                    return result;
                }

                if (data.Length - offset < payloadLength)
                {
                    DebugLog.Log("Cache payload too short");
                    return result;
                }

                byte[] payload = data.Skip(offset).Take(payloadLength).ToArray();
                offset = (payloadLength + offset);

                result.Add(new CachedTopic() { Topic = topic, Payload = payload });

                if (offset > data.Length || offset < 0)
                    break;
            }
            return result;

        }

    }
}

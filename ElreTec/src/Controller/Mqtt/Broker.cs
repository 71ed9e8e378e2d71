/*
 * Hosts an in-process MQTT server with MQTTnet that listens on the default endpoint and on a TLS
 * endpoint at port 8883, using a certificate built from embedded resource bytes. Start launches
 * Run_Server as a background task, and Stop sets a shared flag and blocks on that task. The server
 * loop polls the flag every 10 ms, so Stop returns only after StopAsync and disposal have run. An
 * exception while building the certificate or starting the server is logged and ends the task. A
 * nested logger writes MQTTnet log lines to the console in a color per level.
 */
using System;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Server;
using System.Security.Cryptography.X509Certificates;
using ElreTec.Properties;

using MQTTnet.Diagnostics;

namespace ElreTec.Controller.Mqtt
{
    public class Broker
    {
        /// <summary>
        /// Static, so the flag and the task are shared by every Broker instance: Stop on any
        /// instance ends the server started through another.
        /// </summary>
        private static bool _stop;
        private static Task _server;

        public void Start()
        {
            _stop = false;
            // Not awaited here; the task is kept so Stop can wait for the server loop to finish.
            _server = Run_Server();
        }
        public void Stop()
        {
            // Must be set before waiting, because the loop in Run_Server ends only when it sees
            // this flag; without it Wait would block.
            _stop = true;
            _server?.Wait(); //the server has let go of its ports, so a Start right after does not find it still running
        }

        public static async Task Run_Server()
        {
            try
            {

                byte[] cert_bytes = Resources.cert;
                X509Certificate2 c = new X509Certificate2(cert_bytes, "<certificate-password>");
                var mqttFactory = new MqttFactory();

                var mqttServerOptions = new MqttServerOptionsBuilder().WithDefaultEndpoint()
                        .WithEncryptionCertificate(c)
                        .WithEncryptedEndpoint()
                        .WithEncryptedEndpointPort(8883)
                        .Build();

                using (var mqttServer = mqttFactory.CreateMqttServer(mqttServerOptions))
                {
                    // Start the MQTT server.
                    await mqttServer.StartAsync();

                    // Stop is the only shown code that sets the flag to true, so the server runs
                    // until Stop is called.
                    while(_stop == false)
                        await Task.Delay(10).ConfigureAwait(false);

                    // Stop the MQTT server.
                    await mqttServer.StopAsync();
                }
            }
            catch(Exception ex)
            {
                // Only the message is logged and the task completes normally, so Stop's Wait does
                // not rethrow it.
                DebugTools.DebugLog.Log(ex.Message);
            }
        }


        private class ConsoleLogger : IMqttNetLogger
        {
            private readonly object _consoleSyncRoot = new object();

            public bool IsEnabled { get; } = true;

            public void Publish(MqttNetLogLevel logLevel, string source, string message, object[] parameters, Exception exception)
            {
                var color = ConsoleColor.White;

                // Any level not listed keeps the white default.
                switch (logLevel)
                {
                    case MqttNetLogLevel.Verbose:
                        {
                            color = ConsoleColor.White;
                            break;
                        }
                    case MqttNetLogLevel.Info:
                        {
                            color = ConsoleColor.Green;
                            break;
                        }
                    case MqttNetLogLevel.Warning:
                        {
                            color = ConsoleColor.DarkYellow;
                            break;
                        }
                    case MqttNetLogLevel.Error:
                        {
                            color = ConsoleColor.Red;
                            break;
                        }
                }

                // The message is treated as a format string only when parameters are given, e.g.
                // "{0} clients" with [3] becomes "3 clients".
                if (parameters?.Length > 0)
                {
                    message = string.Format(message, parameters);
                }

                // The lock keeps one caller's color change and writes together, so concurrent
                // messages do not print in each other's colors.
                lock (_consoleSyncRoot)
                {
                    Console.ForegroundColor = color;
                    Console.WriteLine(message);
                    if (exception != null)
                    {
                        Console.WriteLine(exception);
                    }
                }
            }
        }
    }
}

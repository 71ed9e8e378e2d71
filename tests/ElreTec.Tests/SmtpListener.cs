/*
 * An SMTP server for the tests that mail: it takes mail on a free local port and keeps each mail's
 * commands and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ElreTec.Tests
{
    /// <summary>
    /// Takes SMTP mail on a free local port and keeps each mail's commands and text.
    /// </summary>
    internal sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port. Port reads that port from the endpoint, which
        /// the listener has only after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Mails = new List<string>();
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public SmtpListener()
        {
            _listener.Start();
            // One background thread accepts clients one at a time and serves each to its end
            // before taking the next. Dispose stops the listener, so AcceptTcpClient throws a
            // SocketException, which ends the loop.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        Serve(_listener.AcceptTcpClient());
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 localhost");
                // Every command line is kept with "\n" after it. After DATA, the text lines up to
                // the lone "." are appended too.
                string mail = "", line;
                while ((line = reader.ReadLine()) != null)
                {
                    mail += line + "\n";
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go ahead");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            mail += line + "\n";
                        // Mails is read from the test thread, so the add is locked.
                        lock (Mails) Mails.Add(mail);
                        // The mail is cleared so the next message on the same connection starts
                        // with its own commands.
                        mail = "";
                    }
                    else if (line.StartsWith("QUIT"))
                    {
                        // QUIT returns before the 250 reply and closes the connection.
                        writer.WriteLine("221 bye");
                        return;
                    }
                    // This also answers the end of the data with 250, which accepts the message.
                    writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}

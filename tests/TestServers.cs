/*
 * Supplies test doubles: a configuration with a given SMTP server and a fixed sender, an HTTP
 * service on a free loopback port that answers every request with its current Answer, and a small
 * SMTP receiver on loopback that records message text. Both servers run a background thread
 * started in the constructor, and Dispose closes the listener so the blocked call throws and the
 * thread ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Tests
{
    internal class TestConfiguration : IConfiguration
    {
        public TestConfiguration(string smtpServer)
        {
            SmtpServer = smtpServer;
        }

        public string SmtpServer { get; private set; }

        public MailAddress EmailSenderAddress
        {
            // A new MailAddress is built on each read.
            get { return new MailAddress("monitor@example.com"); }
        }
    }

    /// <summary>
    /// A service on a free loopback port that answers every GET with Answer.
    /// </summary>
    internal sealed class LocalHttpService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public LocalHttpService(string answer)
        {
            Answer = answer;
            // Binding port 0 makes the operating system pick a free port, which is read back and
            // released so the HttpListener prefix can use it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint) probe.LocalEndpoint).Port);
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread does not keep the test process alive.
            new Thread(Serve) {IsBackground = true}.Start();
        }

        public string Url { get; private set; }

        /// <summary>
        /// Volatile lets a test change the answer while the serving thread reads it.
        /// </summary>
        public volatile string Answer;

        private void Serve()
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    // Answer is read per request, so a change applies to the next GET.
                    var body = Encoding.UTF8.GetBytes(Answer);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // GetContext throws once the listener is closed, and returning ends the
                    // thread.
                    return;
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// Takes e-mails on the loopback port that App.config gives SmtpClient, and keeps their text.
    /// </summary>
    internal sealed class LoopbackSmtpServer : IDisposable
    {
        /// <summary>
        /// The port is fixed, so only one instance can listen at a time.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 2525);
        private readonly List<string> messages = new List<string>();

        public LoopbackSmtpServer()
        {
            listener.Start();
            new Thread(Serve) {IsBackground = true}.Start();
        }

        public IList<string> Messages
        {
            // A copy is returned under the lock, so callers can read while the serving thread adds
            // messages.
            get { lock (messages) return messages.ToArray(); }
        }

        private void Serve()
        {
            try
            {
                // Clients are served one at a time; each conversation finishes before the next
                // accept.
                while (true)
                    using (var client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) {AutoFlush = true, NewLine = "\r\n"})
                        Converse(reader, writer);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Greets with 220 and answers 250 to every command except DATA, until QUIT or end of
        /// stream. After DATA it replies 354, collects lines up to a lone dot, stores them as one
        /// message and confirms with 250.
        /// </summary>
        private void Converse(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 localhost");
            string line;
            while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
            {
                if (!line.StartsWith("DATA"))
                {
                    writer.WriteLine("250 OK");
                    continue;
                }
                writer.WriteLine("354 Go on");
                var message = new StringBuilder();
                while ((line = reader.ReadLine()) != ".")
                    message.AppendLine(line);
                lock (messages) messages.Add(message.ToString());
                writer.WriteLine("250 OK");
            }
            writer.WriteLine("221 Bye");
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

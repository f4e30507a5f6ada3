/*
 * Handles each request in a callback off the test thread. The constructor picks a free loopback
 * port, starts an HttpListener and queues the first BeginGetContext. Each callback queues the next
 * before handling its own request. Answers and Requests are locked on both sides because the test
 * thread writes and reads them while callbacks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 for one test: answers each path with the bytes the test set
    /// for it (404 for other paths) and keeps what it was asked, as "METHOD path body".
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public readonly string Url;
        public readonly Dictionary<string, byte[]> Answers = new Dictionary<string, byte[]>();
        public readonly List<string> Requests = new List<string>();

        public LocalServer()
        {
            // Binding to port 0 makes the OS choose a free port, which is released at once and
            // reused in the listener prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        public void Answer(string path, string body)
        {
            lock (Answers)
            {
                Answers[path] = Encoding.UTF8.GetBytes(body);
            }
        }

        private void Answer(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return; // closed
            }
            // Queuing the next wait first lets another request be accepted while this one is being
            // answered.
            listener.BeginGetContext(Answer, null);
            string path = context.Request.Url.AbsolutePath;
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                lock (Requests)
                {
                    Requests.Add(context.Request.HttpMethod + " " + path + " " + reader.ReadToEnd());
                }
            }
            byte[] answer;
            lock (Answers)
            {
                Answers.TryGetValue(path, out answer);
            }
            // Known paths keep the default 200 status and get only the stored bytes.
            if (answer == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            }
            context.Response.Close();
        }

        public void Dispose()
        {
            // Closing the listener makes the pending EndGetContext throw, which ends the chain of
            // callbacks.
            listener.Close();
        }
    }
}

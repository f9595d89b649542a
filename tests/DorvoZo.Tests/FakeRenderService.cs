/*
 * Plays an HTTP service on a loopback socket. The constructor listens on a free port and sets it
 * as the process-wide default web proxy, so requests sent through WebRequest arrive here instead.
 * A background loop accepts one connection at a time and hands it to Answer. Dispose stops the
 * listener, so later requests fail to connect.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace DorvoZo.Tests
{
    /// <summary>
    /// Answers in place of the label rendering service: the program reaches it as its web proxy.
    /// It records each request body and answers with a PNG, or with status 400 when Fail is set.
    /// </summary>
    public sealed class FakeRenderService : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which is read back from LocalEndpoint after
        /// Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public string LastBody;
        public bool Fail;

        public FakeRenderService()
        {
            _listener.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port);
            Task.Run(async () =>
            {
                // Each connection carries one request: the client is disposed after the answer,
                // which matches the Connection: close header.
                while (true)
                {
                    using (TcpClient client = await _listener.AcceptTcpClientAsync())
                    {
                        Answer(client.GetStream());
                    }
                }
            });
        }

        private void Answer(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            int length = 0;
            // Headers are read up to the blank line that ends them. Only Content-Length is kept,
            // and when it is absent the body counts as empty.
            for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    // 15 is the length of "Content-Length:", so what remains is the number.
                    length = int.Parse(line.Substring(15).Trim());
                }
            }
            var body = new char[length];
            // Read can return fewer characters than asked for, so the loop continues until the
            // whole body has arrived.
            for (int read = 0; read < length;)
            {
                read += reader.Read(body, read, length - read);
            }
            LastBody = new string(body);
            byte[] content;
            // The 8 by 12 bitmap gives tests a size to check, which shows that the picture came
            // from this reply.
            using (var bitmap = new Bitmap(8, 12))
            using (var png = new MemoryStream())
            {
                bitmap.Save(png, ImageFormat.Png);
                content = Fail ? Encoding.ASCII.GetBytes("ERROR: bad label") : png.ToArray();
            }
            string status = Fail ? "400 Bad Request" : "200 OK";
            byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: image/png\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }

        public void Dispose() => _listener.Stop();
    }
}

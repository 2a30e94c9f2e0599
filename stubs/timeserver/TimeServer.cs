// Stand-in for the date-and-time web service that the mystery box code asks: whatever the host and
// path, an HTTP GET (as a proxy sees it, or plainly) gets the local date and time as
// "MM-dd-yyyy/HH:mm:ss", which src/MysteryBoxTimeStatics.cs and src/PowerUps.cs split on '/', '-'
// and ':'.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
    const int MaxHeaderBytes = 16 * 1024;
    const int ReadTimeoutMs = 10000;

    static readonly object gate = new object();
    static TcpListener listener;
    static int listeningPort;

    /// <summary>
    /// Starts listening on 127.0.0.1 at the port (0 picks a free one) and returns the port. If it
    /// is already running, returns its port when asked for that port or for 0.
    /// </summary>
    public static int Start(int port)
    {
        lock (gate)
        {
            if (listener != null)
            {
                if (port == 0 || port == listeningPort)
                {
                    return listeningPort;
                }
                throw new InvalidOperationException("TimeServer already runs on port " + listeningPort);
            }

            TcpListener started = new TcpListener(IPAddress.Loopback, port);
            started.Start();
            listener = started;
            listeningPort = ((IPEndPoint)started.LocalEndpoint).Port;
            Task.Run(() => AcceptLoop(started));
            return listeningPort;
        }
    }

    /// <summary>
    /// Stops listening; answers under way finish on their own.
    /// </summary>
    public static void Stop()
    {
        lock (gate)
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
                listeningPort = 0;
            }
        }
    }

    /// <summary>
    /// The reply body for a moment, e.g. 03-07-2024/09:05:30 for 7 March 2024, 9:05:30.
    /// </summary>
    public static string Format(DateTime moment)
    {
        return moment.ToString("MM'-'dd'-'yyyy'/'HH':'mm':'ss", CultureInfo.InvariantCulture);
    }

    static async Task AcceptLoop(TcpListener server)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await server.AcceptTcpClientAsync();
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            _ = Task.Run(() => Answer(client));
        }
    }

    static async Task Answer(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string head = await ReadHead(stream);
                if (head == null)
                {
                    return;
                }

                string requestLine = head.Split('\n')[0].Trim();
                string[] parts = requestLine.Split(' ');
                string method = parts[0];
                string status;
                string body;
                if (parts.Length == 3 && method == "GET")
                {
                    status = "200 OK";
                    body = Format(DateTime.Now);
                }
                else if (parts.Length == 3)
                {
                    status = "405 Method Not Allowed";
                    body = "only GET";
                }
                else
                {
                    status = "400 Bad Request";
                    body = "bad request line";
                }

                byte[] bodyBytes = Encoding.ASCII.GetBytes(body);
                string header = "HTTP/1.1 " + status + "\r\n"
                    + "Content-Type: text/plain\r\n"
                    + "Content-Length: " + bodyBytes.Length + "\r\n"
                    + (status.StartsWith("405") ? "Allow: GET\r\n" : "")
                    + "Connection: close\r\n"
                    + "\r\n";
                byte[] headerBytes = Encoding.ASCII.GetBytes(header);
                await stream.WriteAsync(headerBytes, 0, headerBytes.Length);
                await stream.WriteAsync(bodyBytes, 0, bodyBytes.Length);
                await stream.FlushAsync();
            }
            catch (Exception e)
            {
                if (!(e is System.IO.IOException || e is SocketException || e is ObjectDisposedException || e is OperationCanceledException))
                {
                    Console.Error.WriteLine("TimeServer: " + e);
                }
            }
        }
    }

    /// <summary>
    /// Reads the request line and headers, up to the blank line; null if the client closes or
    /// stalls first, or sends too much.
    /// </summary>
    static async Task<string> ReadHead(NetworkStream stream)
    {
        byte[] buffer = new byte[4096];
        StringBuilder head = new StringBuilder();
        using (var timeout = new System.Threading.CancellationTokenSource(ReadTimeoutMs))
        {
            while (head.Length < MaxHeaderBytes)
            {
                int read = await stream.ReadAsync(buffer, 0, buffer.Length, timeout.Token);
                if (read == 0)
                {
                    return null;
                }
                head.Append(Encoding.ASCII.GetString(buffer, 0, read));
                string text = head.ToString();
                int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (end < 0)
                {
                    end = text.IndexOf("\n\n", StringComparison.Ordinal);
                }
                if (end >= 0)
                {
                    return text.Substring(0, end);
                }
            }
        }
        return null;
    }
}

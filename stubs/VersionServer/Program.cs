// Stand-in for the game portal's version-check page, which src/Shared/AdRequest.cs asks with
//   GET http://<portal>/CheckNewVersionAndroid.aspx?game=NAME&level=
// and which answers  latestVersion#adPriority#bannerRefreshCount.
// It listens on 127.0.0.1 (port = first argument, default 8765) and answers from its settings
// file (second argument, default versions.txt beside the program, copied there from
// stubs/VersionServer/versions.txt at build). The game reaches it through the http_proxy
// environment variable, so requests arrive in proxy form (absolute URI in the request line);
// origin-form request lines are answered too. Anything else gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal static class Program
{
    private const string PagePath = "/CheckNewVersionAndroid.aspx";

    private static string settingsPath;

    private static int Main(string[] args)
    {
        int port = 8765;
        if (args.Length > 0 && (!int.TryParse(args[0], out port) || port <= 0 || port > 65535))
        {
            Console.Error.WriteLine("usage: VersionServer [port] [settings file]");
            return 2;
        }
        settingsPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "versions.txt");
        if (!File.Exists(settingsPath))
        {
            Console.Error.WriteLine("VersionServer: settings file not found: " + settingsPath);
            return 2;
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("VersionServer listening on 127.0.0.1:" + port + " (settings " + settingsPath + ")");

        using (var stop = new CancellationTokenSource())
        {
            // Ctrl+C or a plain kill stops the server cleanly.
            using var onInterrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Cancel(); });
            using var onTerminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Cancel(); });
            try
            {
                while (!stop.IsCancellationRequested)
                {
                    TcpClient client = listener.AcceptTcpClientAsync(stop.Token).AsTask().GetAwaiter().GetResult();
                    Task.Run(() => Serve(client));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                listener.Stop();
            }
        }
        return 0;
    }

    private static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 10000;
                client.SendTimeout = 10000;
                NetworkStream stream = client.GetStream();
                string requestLine = ReadLine(stream);
                // Read and ignore the headers up to the blank line; a GET has no body.
                string header;
                while ((header = ReadLine(stream)) != null && header.Length > 0)
                {
                }

                int status;
                string body;
                Answer(requestLine, out status, out body);
                Console.WriteLine("VersionServer: " + requestLine + " -> " + status + " " + body);

                byte[] content = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                    + "Content-Type: text/plain; charset=utf-8\r\n"
                    + "Content-Length: " + content.Length + "\r\n"
                    + "Connection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(content, 0, content.Length);
                stream.Flush();
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
        }
    }

    /// <summary>Reads one CRLF- or LF-terminated line of ASCII; null at end of stream.</summary>
    private static string ReadLine(Stream stream)
    {
        var line = new StringBuilder();
        while (true)
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                return line.Length > 0 ? line.ToString() : null;
            }
            if (b == '\n')
            {
                return line.ToString().TrimEnd('\r');
            }
            if (line.Length > 8192)
            {
                throw new IOException("line too long");
            }
            line.Append((char)b);
        }
    }

    private static void Answer(string requestLine, out int status, out string body)
    {
        status = 404;
        body = "Not Found";
        if (requestLine == null)
        {
            return;
        }
        string[] parts = requestLine.Split(' ');
        if (parts.Length != 3 || parts[0] != "GET")
        {
            return;
        }

        // Proxy form: GET http://host/path?query HTTP/1.1; origin form: GET /path?query HTTP/1.1.
        string target = parts[1];
        if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            int pathStart = target.IndexOf('/', "http://".Length);
            target = pathStart < 0 ? "/" : target.Substring(pathStart);
        }
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        string query = q < 0 ? "" : target.Substring(q + 1);
        if (!string.Equals(path, PagePath, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        string game = null;
        foreach (string pair in query.Split('&'))
        {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            if (key == "game")
            {
                game = WebUtility.UrlDecode(eq < 0 ? "" : pair.Substring(eq + 1));
                break;
            }
        }
        if (string.IsNullOrEmpty(game))
        {
            return;
        }

        string[] settings;
        if (ReadSettings().TryGetValue(game, out settings))
        {
            status = 200;
            body = settings[0] + "#" + settings[1] + "#" + settings[2];
        }
    }

    /// <summary>
    /// Reads the settings file on every request, so edits apply at once. Lines are
    /// "NAME latestVersion adPriority bannerRefreshCount"; blank lines and lines starting
    /// with '#' are skipped.
    /// </summary>
    private static Dictionary<string, string[]> ReadSettings()
    {
        var games = new Dictionary<string, string[]>(StringComparer.Ordinal);
        foreach (string raw in File.ReadAllLines(settingsPath))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length != 4)
            {
                Console.Error.WriteLine("VersionServer: ignoring settings line: " + raw);
                continue;
            }
            games[fields[0]] = new[] { fields[1], fields[2], fields[3] };
        }
        return games;
    }
}

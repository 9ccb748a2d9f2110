// Stand-in for the gift-code server (http://api.gamestudio.example/littlegametime.php?gameid=<code>&exchange=yes).
// It listens on 127.0.0.1 only and is reached as the game's HTTP proxy, so request lines carry the absolute URI;
// an origin-form path is accepted too. Codes come from a file, one "code productId" a line; a claimed code is kept
// in memory and appended to "<codes file>.claimed", so a restart keeps it claimed. The body is Base64 of UTF-8
// JSON: {"code":0,"num":"<productId>"} for a known unclaimed code, {"code":1,"num":"0"} otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GiftCodeServer
{
    const string PathName = "/littlegametime.php";
    const int MaxHeaderBytes = 16 * 1024;

    readonly object m_Lock = new object();
    readonly Dictionary<string, string> m_Codes = new Dictionary<string, string>(StringComparer.Ordinal);
    readonly HashSet<string> m_Claimed = new HashSet<string>(StringComparer.Ordinal);
    TcpListener m_Listener;
    string m_ClaimedFile;

    /// <summary>The port bound (useful when Start was given 0).</summary>
    public int Port { get; private set; }

    public void Start(int port, string codesFile)
    {
        if (m_Listener != null) throw new InvalidOperationException("already started");
        LoadCodes(codesFile);
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        TcpListener listener = m_Listener;
        new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "GiftCodeServer" }.Start();
    }

    public void Stop()
    {
        TcpListener listener = m_Listener;
        m_Listener = null;
        if (listener != null) listener.Stop();
    }

    void LoadCodes(string codesFile)
    {
        m_ClaimedFile = codesFile + ".claimed";
        lock (m_Lock)
        {
            m_Codes.Clear();
            m_Claimed.Clear();
            foreach (string raw in File.ReadAllLines(codesFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                m_Codes[parts[0]] = parts[1];
            }
            if (File.Exists(m_ClaimedFile))
                foreach (string raw in File.ReadAllLines(m_ClaimedFile))
                    if (raw.Trim().Length > 0) m_Claimed.Add(raw.Trim());
        }
    }

    void AcceptLoop(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; } // stopped
            Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 10000;
                client.SendTimeout = 10000;
                NetworkStream stream = client.GetStream();
                string head = ReadHead(stream);
                if (head == null) return;
                string requestLine = head.Split(new[] { "\r\n" }, StringSplitOptions.None)[0];
                string[] parts = requestLine.Split(' ');
                int status;
                string body;
                if (parts.Length != 3 || !parts[2].StartsWith("HTTP/1."))
                {
                    status = 400; body = "bad request";
                }
                else if (parts[0] != "GET")
                {
                    status = 405; body = "method not allowed";
                }
                else
                {
                    Answer(parts[1], out status, out body);
                }
                Console.WriteLine("[GiftServer] " + requestLine + " -> " + status);
                Write(stream, status, body);
            }
            catch (Exception e)
            {
                Console.WriteLine("[GiftServer] connection error: " + e.Message);
            }
        }
    }

    /// <summary>Reads up to the blank line that ends the request head (GET has no body).</summary>
    static string ReadHead(Stream stream)
    {
        var bytes = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) >= 0)
        {
            bytes.Add((byte)b);
            int n = bytes.Count;
            if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                return Encoding.ASCII.GetString(bytes.ToArray());
            if (n >= 2 && bytes[n - 2] == '\n' && bytes[n - 1] == '\n')
                return Encoding.ASCII.GetString(bytes.ToArray()).Replace("\n", "\r\n");
            if (n > MaxHeaderBytes) return null;
        }
        return null;
    }

    /// <summary>Answers an absolute URI (proxy form) or an origin-form path.</summary>
    void Answer(string target, out int status, out string body)
    {
        string path = target;
        string query = "";
        if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            int slash = target.IndexOf('/', "http://".Length);
            path = slash < 0 ? "/" : target.Substring(slash);
        }
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            query = path.Substring(q + 1);
            path = path.Substring(0, q);
        }
        if (path != PathName)
        {
            status = 404; body = "not found";
            return;
        }

        string code = null;
        foreach (string pair in query.Split('&'))
        {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            if (key == "gameid") code = Uri.UnescapeDataString((eq < 0 ? "" : pair.Substring(eq + 1)).Replace('+', ' '));
        }

        string productId = Claim(code);
        string json = productId != null
            ? "{\"code\":0,\"num\":\"" + productId + "\"}"
            : "{\"code\":1,\"num\":\"0\"}";
        Console.WriteLine("[GiftServer] gameid=" + code + " -> " + json);
        status = 200;
        body = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
    }

    /// <summary>The product id of a known unclaimed code, which is now claimed; null otherwise.</summary>
    string Claim(string code)
    {
        if (string.IsNullOrEmpty(code)) return null;
        lock (m_Lock)
        {
            string productId;
            if (!m_Codes.TryGetValue(code, out productId) || m_Claimed.Contains(code)) return null;
            m_Claimed.Add(code);
            File.AppendAllText(m_ClaimedFile, code + "\n");
            return productId;
        }
    }

    static void Write(Stream stream, int status, string body)
    {
        string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found" : "Method Not Allowed";
        byte[] content = Encoding.UTF8.GetBytes(body);
        string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
            + "Content-Type: text/plain; charset=utf-8\r\n"
            + "Content-Length: " + content.Length + "\r\n"
            + "Connection: close\r\n\r\n";
        byte[] headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(content, 0, content.Length);
        stream.Flush();
    }
}

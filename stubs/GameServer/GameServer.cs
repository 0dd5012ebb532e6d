// Stand-in for the game's servers, on 127.0.0.1 only:
// - HTTP: the login-server lookup (/platSelfControl/GetLoginServer.php -> "0|127.0.0.1|<tcp port>"),
//   the combined table book (TableCombineBook*.txt: the per-table files <name>.txt of the tables
//   folder, in the order of its list file, joined by "----------------" lines and gzipped, as
//   DownLoadDataManger.LoadData reads it through ZipHelper.DeCompress), and any other file of the
//   tables folder.
// - TCP: the client's frames (int32 length counting itself, int16 opcode, fields) are printed as
//   "recv <opcode>" and answered from the reply script; frames are written as PacketManager.OnRecive
//   reads them: int32 length counting itself, int16 opcode, int32 result, fields (little-endian,
//   strings as int16 byte count + UTF-8).
// Usage: GameServer <reply script> [--tables <folder>] [--list <table list>] [--http <port>] [--tcp <port>]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The reply script holds, per request opcode, the frames to send back:
/// "on &lt;opcode&gt;" starts an entry, each following line is one frame
/// "&lt;opcode&gt; &lt;result&gt; &lt;type&gt;:&lt;value&gt;..." with types i16, i/i32, i64, byte, bool, f/float, s
/// (s:"two words" keeps spaces); '#' starts a comment line. A request with no entry gets a bare
/// success frame (result 0) with its own opcode.
/// </summary>
public static class GameServer
{
    static readonly Dictionary<short, List<byte[]>> sReplies = new Dictionary<short, List<byte[]>>();
    static string sTables = ".";
    static string sList;

    /// <summary>The ports it listens on, once started.</summary>
    public static int HttpPort, TcpPort;

    /// <summary>Every request frame received (opcode and fields, without the length), in order.</summary>
    public static readonly List<byte[]> Requests = new List<byte[]>();

    public static void Main(string[] args)
    {
        Start(args);
        Console.WriteLine("http " + HttpPort);
        Console.WriteLine("tcp " + TcpPort);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Reads the options and the reply script and starts listening; returns at once.</summary>
    public static void Start(string[] args)
    {
        int httpPort = 0;
        int tcpPort = 0;
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--tables": sTables = args[i + 1]; break;
                case "--list": sList = args[i + 1]; break;
                case "--http": httpPort = int.Parse(args[i + 1]); break;
                case "--tcp": tcpPort = int.Parse(args[i + 1]); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        sList = sList ?? Path.Combine(sTables, "tables.txt");
        ReadScript(args[0]);

        TcpListener tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        tcp.Start();
        TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        TcpListener http = new TcpListener(IPAddress.Loopback, httpPort);
        http.Start();
        HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;

        new Thread(() => Accept(http, ServeHttp)) { IsBackground = true }.Start();
        new Thread(() => Accept(tcp, ServeGame)) { IsBackground = true }.Start();
    }

    /// <summary>Replaces the replies with those of the script at this path.</summary>
    public static void ReadScript(string path)
    {
        sReplies.Clear();
        List<byte[]> frames = null;
        foreach (string raw in File.ReadAllLines(path))
        {
            List<string> tokens = Tokens(raw.Trim());
            if (tokens.Count == 0 || tokens[0].StartsWith("#"))
            {
                continue;
            }
            if (tokens[0] == "on")
            {
                frames = new List<byte[]>();
                sReplies[short.Parse(tokens[1])] = frames;
                continue;
            }
            frames.Add(Frame(tokens));
        }
    }

    /// <summary>
    /// Splits on blanks; double quotes group blanks into one token and are dropped.
    /// </summary>
    static List<string> Tokens(string line)
    {
        List<string> tokens = new List<string>();
        StringBuilder token = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                token = token ?? new StringBuilder();
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (token != null)
                {
                    tokens.Add(token.ToString());
                }
                token = null;
            }
            else
            {
                token = (token ?? new StringBuilder()).Append(c);
            }
        }
        if (token != null)
        {
            tokens.Add(token.ToString());
        }
        return tokens;
    }

    /// <summary>
    /// One reply frame: int32 length (whole frame), int16 opcode, int32 result, then the typed fields.
    /// </summary>
    public static byte[] Frame(string line)
    {
        return Frame(Tokens(line.Trim()));
    }

    static byte[] Frame(List<string> tokens)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(0);
        w.Write(short.Parse(tokens[0]));
        w.Write(tokens.Count > 1 ? int.Parse(tokens[1]) : 0);
        for (int i = 2; i < tokens.Count; i++)
        {
            int colon = tokens[i].IndexOf(':');
            string value = tokens[i].Substring(colon + 1);
            switch (tokens[i].Substring(0, colon))
            {
                case "i16": w.Write(short.Parse(value)); break;
                case "i": case "i32": w.Write(int.Parse(value)); break;
                case "i64": w.Write(long.Parse(value)); break;
                case "byte": w.Write(byte.Parse(value)); break;
                case "bool": w.Write(bool.Parse(value)); break;
                case "f": case "float": w.Write(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "s":
                    byte[] bytes = Encoding.UTF8.GetBytes(value);
                    w.Write((short)bytes.Length);
                    w.Write(bytes);
                    break;
                default: throw new FormatException("unknown field type in " + tokens[i]);
            }
        }
        w.Flush();
        byte[] frame = ms.ToArray();
        BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
        return frame;
    }

    static void Accept(TcpListener listener, Action<NetworkStream> serve)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() =>
            {
                try
                {
                    using (client)
                    {
                        serve(client.GetStream());
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }) { IsBackground = true }.Start();
        }
    }

    static readonly List<Socket> sGameSockets = new List<Socket>();
    static int sHandling;

    /// <summary>
    /// True while a request has arrived that is not answered yet, so that a host running the
    /// client in the same process can let the replies arrive before its next frame.
    /// </summary>
    public static bool Busy()
    {
        lock (sGameSockets)
        {
            foreach (Socket socket in sGameSockets)
            {
                if (socket.Connected && socket.Available > 0)
                {
                    return true;
                }
            }
        }
        return Volatile.Read(ref sHandling) > 0;
    }

    static void ServeGame(NetworkStream stream)
    {
        lock (sGameSockets)
        {
            sGameSockets.Add(stream.Socket);
        }
        try
        {
            ServeFrames(stream);
        }
        finally
        {
            lock (sGameSockets)
            {
                sGameSockets.Remove(stream.Socket);
            }
        }
    }

    static void ServeFrames(NetworkStream stream)
    {
        BinaryReader br = new BinaryReader(stream);
        while (true)
        {
            // Waits for a request without reading it, then counts it as being handled before
            // reading it, so Busy never misses one.
            stream.Socket.Poll(-1, SelectMode.SelectRead);
            Interlocked.Increment(ref sHandling);
            try
            {
                if (!ServeFrame(stream, br))
                {
                    return;
                }
            }
            finally
            {
                Interlocked.Decrement(ref sHandling);
            }
        }
    }

    /// <summary>Reads one request and writes its replies; false once the client has gone.</summary>
    static bool ServeFrame(NetworkStream stream, BinaryReader br)
    {
        int len;
        try
        {
            len = br.ReadInt32();
        }
        catch (EndOfStreamException)
        {
            return false;
        }
        byte[] request = br.ReadBytes(len - 4);
        short opcode = BitConverter.ToInt16(request, 0);
        Console.WriteLine("recv " + opcode);
        lock (Requests)
        {
            Requests.Add(request);
        }
        List<byte[]> frames;
        if (!sReplies.TryGetValue(opcode, out frames))
        {
            frames = new List<byte[]> { Frame(new List<string> { opcode.ToString(), "0" }) };
        }
        foreach (byte[] frame in frames)
        {
            stream.Write(frame, 0, frame.Length);
        }
        return true;
    }

    static void ServeHttp(NetworkStream stream)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string requestLine = reader.ReadLine();
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        string path = Uri.UnescapeDataString(requestLine.Split(' ')[1].Split('?')[0]);
        Console.WriteLine("http " + path);
        string name = Path.GetFileName(path);
        string file = Path.Combine(sTables, path.TrimStart('/'));
        byte[] body;
        string status = "200 OK";
        if (path.EndsWith("/platSelfControl/GetLoginServer.php"))
        {
            body = Encoding.UTF8.GetBytes("0|" + IPAddress.Loopback + "|" + TcpPort);
        }
        else if (name.StartsWith("TableCombineBook") && name.EndsWith(".txt"))
        {
            body = TableBook();
        }
        else if (File.Exists(file))
        {
            body = File.ReadAllBytes(file);
        }
        else
        {
            status = "404 Not Found";
            body = new byte[0];
        }
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }

    /// <summary>
    /// The tables named in the list file (one a line), each from &lt;name&gt;.txt, joined by
    /// "----------------" lines and gzipped.
    /// </summary>
    static byte[] TableBook()
    {
        List<string> tables = new List<string>();
        foreach (string line in File.ReadAllLines(sList))
        {
            if (line.Trim().Length > 0)
            {
                tables.Add(File.ReadAllText(Path.Combine(sTables, line.Trim() + ".txt")));
            }
        }
        byte[] bytes = Encoding.UTF8.GetBytes(string.Join("\n----------------\n", tables));
        MemoryStream ms = new MemoryStream();
        using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
        {
            gz.Write(bytes, 0, bytes.Length);
        }
        return ms.ToArray();
    }
}

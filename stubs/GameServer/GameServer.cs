// Stand-in for the game's PHP server: a small HTTP server on 127.0.0.1 that answers the API paths the client
// calls, from the request and from what it was sent before or started with.
// Usage: GameServer [port] [codes file]   (defaults 8090 and codes.txt beside the program)
//        GameServer proxy [port]          (the forwarding proxy of Proxy.cs, default port 8091)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    HttpListener listener = new HttpListener();
    // code -> its rewards as the client reads them (a JSON list of type, targetid, count)
    Dictionary<string, string> codes = new Dictionary<string, string>();
    // "code#userid" of each code paid
    HashSet<string> paid = new HashSet<string>();
    // userid -> power, as saveselfrank sent them
    Dictionary<int, int> powers = new Dictionary<int, int>();

    public GameServer(int port) : this(port, Path.Combine(AppContext.BaseDirectory, "codes.txt"))
    {
    }

    /// <summary>
    /// The codes file: one code a line, "CODE type,targetid,count type,targetid,count ..." (type: the number of a
    /// RewardType); blank lines and lines starting with # are skipped.
    /// </summary>
    public GameServer(int port, string codesFile)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        foreach (string line in File.ReadAllLines(codesFile))
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            List<string> rewards = new List<string>();
            for (int i = 1; i < words.Length; i++)
            {
                string[] r = words[i].Split(',');
                rewards.Add("{\"type\":" + int.Parse(r[0]) + ",\"targetid\":" + int.Parse(r[1]) + ",\"count\":" + int.Parse(r[2]) + "}");
            }
            codes[words[0]] = "[" + string.Join(",", rewards) + "]";
        }
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "proxy")
        {
            int proxyPort = args.Length > 1 ? int.Parse(args[1]) : 8091;
            new Proxy(proxyPort).Start();
            Console.WriteLine("proxy stand-in on 127.0.0.1:" + proxyPort);
            Thread.Sleep(Timeout.Infinite);
        }
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        GameServer server = args.Length > 1 ? new GameServer(port, args[1]) : new GameServer(port);
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ with " + server.codes.Count + " codes");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string answer;
            try
            {
                answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request);
            }
            catch (Exception)
            {
                answer = "Error";
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, HttpListenerRequest request)
    {
        switch (path)
        {
            case "api/gettimestamp":
                return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            case "api/saveselfrank":
                powers[int.Parse(request.QueryString["userid"])] = int.Parse(request.QueryString["power"]);
                return "ok";
            case "api/getdata":
                int userid = int.Parse(request.QueryString["userid"]);
                if (powers.ContainsKey(userid))
                {
                    return "{\"userid\":" + userid + ",\"power\":" + powers[userid] + "}";
                }
                break;
            case "api/exchangecode":
                string code = request.QueryString["code"];
                if (!codes.ContainsKey(code))
                {
                    return "unknown";
                }
                if (!paid.Add(code + "#" + int.Parse(request.QueryString["userid"])))
                {
                    return "used";
                }
                return codes[code];
        }
        return "Error";
    }
}

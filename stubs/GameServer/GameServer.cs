// Stand-in for the game's PHP server: a small HTTP server on 127.0.0.1 that answers the API paths the client
// calls, from the request and from what it was sent before. Usage: GameServer [port] (default 8090).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    HttpListener listener = new HttpListener();

    public GameServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        GameServer server = new GameServer(port);
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/");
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
            byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request));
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
        }
        return "Error";
    }
}

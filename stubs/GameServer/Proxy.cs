// Stand-in for the HTTP proxy that HttpProxy goes through: on 127.0.0.1, it takes each request in the form a
// proxy gets ("GET http://host:port/path HTTP/1.1"), sends it on to that address and hands the answer back.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Proxy
{
    TcpListener listener;
    HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false });

    public Proxy(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = reader.ReadLine().Split(' ');
                while (reader.ReadLine() != string.Empty)
                {
                }
                Console.WriteLine("proxy: " + request[0] + " " + request[1]);
                HttpResponseMessage answer = http.Send(new HttpRequestMessage(new HttpMethod(request[0]), request[1]));
                byte[] body = answer.Content.ReadAsByteArrayAsync().Result;
                string head = "HTTP/1.1 " + (int)answer.StatusCode + " " + answer.ReasonPhrase + "\r\nContent-Type: "
                    + answer.Content.Headers.ContentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(body);
            }
        }
    }
}

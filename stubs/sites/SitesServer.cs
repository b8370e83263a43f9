// Stand-in for the servers that the program reaches at fixed addresses: the portal
// (videoportal.example) and the video sites' feeds, thumbnails and videos. It is an HTTP proxy on
// 127.0.0.1 that the program reaches through http_proxy: a GET for any host answers with the file
// stored under files/<host>/<path> (the query left aside), and 404 where there is none.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class SitesServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
        Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files"));
        Console.WriteLine("Sites stand-in on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(int port, string root)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(delegate()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(delegate { Answer(client, root); });
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    private static void Answer(TcpClient client, string root)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            // A proxy's request line holds the whole address: GET http://host/path?query HTTP/1.1
            Uri url = new Uri(reader.ReadLine().Split(' ')[1]);
            while (reader.ReadLine().Length > 0)
            {
            }
            string file = Path.Combine(root, url.Host + Uri.UnescapeDataString(url.AbsolutePath));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + (File.Exists(file) ? "200 OK" : "404 Not Found") +
                "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            try
            {
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
            catch (IOException)
            {
                // The program closed the connection first (a cancelled download): this answer ends.
            }
        }
    }
}

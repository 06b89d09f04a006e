// Stand-in for the game-data server: not the real one. It listens on 127.0.0.1 at the port given
// and answers every GET or POST of /gamedata/<account>.php?ID=<game> with the reply text given on
// its command line (for example 1,3,2,0,7: the ad network of each moment); anything else is 404.
// The game's URL names a fixed host, so a run reaches this server as its http_proxy: request lines
// may then carry the whole URL.
//   usage: GameDataServer <port> <reply>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public static class GameDataServer
{
    public static void Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: GameDataServer <port> <reply>");
            Environment.Exit(2);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("Game-data server on 127.0.0.1:" + args[0] + " replies " + args[1]);
        Serve(listener, args[1]);
    }

    public static void Serve(TcpListener listener, string reply)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Answer(client, reply));
        }
    }

    static void Answer(TcpClient client, string reply)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            int length = 0;
            for (string header; !string.IsNullOrEmpty(header = reader.ReadLine());)
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
            reader.ReadBlock(new char[length], 0, length);
            string path = request.Length > 1 ? Regex.Replace(request[1], "^https?://[^/]+", "") : "";
            bool known = (request[0] == "GET" || request[0] == "POST") && Regex.IsMatch(path, @"^/gamedata/[^/?]+\.php\?ID=[^&]+$");
            byte[] body = Encoding.UTF8.GetBytes(known ? reply : "Not Found");
            Console.WriteLine(request[0] + " " + path + (known ? " -> 200" : " -> 404"));
            string head = (known ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }
    }
}

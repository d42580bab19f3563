// Stand-in for the game studio's time server (http://www.studio.example/games/time.php): answers
// every GET with the current Unix time in whole seconds, as plain text. The game reaches it through
// the standard http_proxy variable, so requests come in proxy form
// (GET http://www.studio.example/games/time.php HTTP/1.1).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TimeServer
{
    public static class Server
    {
        /// <summary>
        /// Listens on 127.0.0.1:port (0 takes any free port) in the background; stopping the
        /// listener ends it.
        /// </summary>
        public static TcpListener Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(() => Serve(listener));
            return listener;
        }

        static async Task Serve(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(client));
            }
        }

        static void Answer(TcpClient client)
        {
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII, false, 1024, true))
                {
                    string requestLine = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string body = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                    byte[] response = Encoding.ASCII.GetBytes(string.Format(
                        "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n{1}",
                        body.Length, body));
                    client.GetStream().Write(response, 0, response.Length);
                    Console.WriteLine("Time server: sent {0} for {1}", body, requestLine);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Time server: " + e.Message);
            }
        }
    }

    public static class Program
    {
        /// <summary>
        /// Usage: TimeServer [port], 8089 by default. Serves until the process ends.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            Server.Start(port);
            Console.WriteLine("Time server listening on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

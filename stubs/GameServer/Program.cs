// Stand-in of the game server: listens on 127.0.0.1 and serves each client connection on its own thread.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LoveDance.Client.Data.Setting;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// The world of the server started last (the platform's billing notices reach it).
        /// </summary>
        public static World World { get; private set; }

        /// <summary>
        /// Usage: GameServer [port]. Without a port, GameServerPort of res/ServerSetting.txt (the
        /// client's own settings) is used.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length > 0)
            {
                if (!int.TryParse(args[0], out port))
                {
                    Console.Error.WriteLine("usage: GameServer [port]");
                    return 2;
                }
            }
            else
            {
                port = ServerSetting.GameServerPort;
            }

            new PhotoServer(ServerSetting.DownloadPort).Start();
            Log.Write("photos on 127.0.0.1:" + ServerSetting.DownloadPort);

            World world = new World();
            World = world;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log.Write("listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Session session = new Session(client, world);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }

    public static class Log
    {
        private static readonly object s_Lock = new object();

        public static void Write(string text)
        {
            lock (s_Lock)
            {
                Console.WriteLine("[GameServer] " + text);
            }
        }
    }
}

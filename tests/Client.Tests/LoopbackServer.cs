using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game server stand-in on free loopback ports, started once for the tests that talk to it. The client
/// reads its settings once, so from then on Application.dataPath is a copy of res/ naming those ports. It returns
/// once the server takes connections. The client's port is a relay in front of the server that hands every
/// chunk the server sends on in two writes, a pause between them, so the client reads each frame in pieces.
/// </summary>
static class LoopbackServer
{
    static int s_Port;

    public static int Start()
    {
        if (s_Port != 0)
        {
            return s_Port;
        }
        s_Port = FreePort();
        int serverPort = FreePort();
        string res = Application.dataPath;
        string copy = Path.Combine(Path.GetTempPath(), "loopback_" + s_Port);
        foreach (string file in Directory.GetFiles(res, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(copy, Path.GetRelativePath(res, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        File.WriteAllText(Path.Combine(copy, "ServerSetting.txt"), "GameServerIP=127.0.0.1\nGameServerPort=" + s_Port + "\nDownloadIP=127.0.0.1\nDownloadPort=" + FreePort() + "\n");
        Application.dataPath = copy;
        Thread server = new Thread(delegate () { GameServer.Program.Main(new string[] { serverPort.ToString() }); });
        server.IsBackground = true;
        server.Start();
        for (int i = 0; i < 200; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", serverPort).Close();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(25);
            }
        }
        TcpListener relay = new TcpListener(IPAddress.Loopback, s_Port);
        relay.Start();
        Run(delegate
        {
            while (true)
            {
                TcpClient client = relay.AcceptTcpClient();
                TcpClient server = new TcpClient("127.0.0.1", serverPort);
                Run(delegate { Pump(client.GetStream(), server.GetStream(), false); });
                Run(delegate { Pump(server.GetStream(), client.GetStream(), true); });
            }
        });
        return s_Port;
    }

    static void Run(ThreadStart work)
    {
        Thread thread = new Thread(work);
        thread.IsBackground = true;
        thread.Start();
    }

    static void Pump(NetworkStream from, NetworkStream to, bool split)
    {
        byte[] buffer = new byte[65536];
        try
        {
            int n;
            while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                int first = split ? 1 + n / 2 : n;
                to.Write(buffer, 0, first);
                if (first < n)
                {
                    Thread.Sleep(5);
                    to.Write(buffer, first, n - first);
                }
            }
        }
        catch (IOException)
        {
        }
        catch (System.ObjectDisposedException)
        {
            // the other direction closed this stream first
        }
        to.Close();
        from.Close();
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}

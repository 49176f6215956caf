using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game server stand-in on free loopback ports, started once for the tests that talk to it. The client
/// reads its settings once, so from then on Application.dataPath is a copy of res/ naming those ports. It returns
/// once the server takes connections.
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
        Thread server = new Thread(delegate () { GameServer.Program.Main(new string[] { s_Port.ToString() }); });
        server.IsBackground = true;
        server.Start();
        for (int i = 0; i < 200; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", s_Port).Close();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(25);
            }
        }
        return s_Port;
    }

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}

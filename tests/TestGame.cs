// Test helper: boots the game once, as the host does, with its save in a fresh folder and the game server
// stand-in on this machine; FreshSave starts a new player's save for a test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    public static int ServerPort;
    static HostGame host;

    public static HostGame Host
    {
        get
        {
            if (host == null)
            {
                Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "catgame-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Application.persistentDataPath);
                ServerPort = FreePort();
                new GameServer(ServerPort).Start();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + ServerPort + "/");
                host = new HostGame();
                host.Boot();
            }
            return host;
        }
    }

    /// <summary>
    /// A new player's save: the save database is made again from catSaveData.sql and loaded.
    /// </summary>
    public static HostGame FreshSave()
    {
        HostGame game = Host;
        File.Delete(Path.Combine(DataManager.persistendatapath, "catSaveData.db"));
        DataManager.GetInstance().LoadSaveData();
        return game;
    }

    public static int FreePort()
    {
        System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return port;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts the game as the start program does and runs its commands.
public static class GameRun
{
    // A new player's run unless a data folder from an earlier run is given; returns the folder.
    public static string Start(string scene = "Main", string data = null)
    {
        data ??= Path.Combine(Path.GetTempPath(), "game_" + Guid.NewGuid().ToString("N"));
        DataManager.Boolean_1 = false; // tables and session flags are read anew, as in a new process
        UIMainMenu.bool_0 = false;
        Shell.Start(new[] { "--data", data, "--scene", scene });
        return data;
    }

    // The commands' output, one command a line.
    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Shell.Execute(command, output);
        return output.ToString();
    }

    // The active component of that type.
    public static T Find<T>() where T : Component
    {
        return EngineLoop.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    // Downloads run on worker threads in real time: frames are stepped while they work.
    public static bool Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(5);
        }
        return done();
    }

    // A free port on this machine for a CdnServer.
    public static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

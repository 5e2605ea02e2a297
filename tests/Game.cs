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
}

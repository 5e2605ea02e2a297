using System;
using UnityEngine;

public static class Program
{
    // Commands one per line from standard input until quit or its end; with nothing piped in,
    // the game runs for one second.
    public static int Main(string[] args)
    {
        Shell.Start(args);
        if (!Console.IsInputRedirected)
        {
            EngineLoop.Run(1f);
            return 0;
        }
        string line;
        while ((line = Console.ReadLine()) != null && Shell.Execute(line, Console.Out))
        {
        }
        return 0;
    }
}

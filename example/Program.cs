using System;
using UnityEngine;

/// <summary>
/// Starts the game in the console: `dotnet run --project example [--data DIR] [--seed N]`, then one
/// command a line on standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = "save";
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Host.Start(data, seed);
        Console.WriteLine("Game started (scene Gameplay). Commands: " + Host.Commands);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Host.Run(line, Console.Out) == null) break;
        }
        return 0;
    }
}

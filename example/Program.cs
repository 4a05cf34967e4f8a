using System;
using UnityEngine;

/// <summary>
/// The start: the menu scene opens, then each line typed is one command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Game game = new Game();
        Console.Write(game.Report());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(game.Run(line));
        }
    }
}

using System;
using UnityEngine;

/// <summary>
/// The start: loads scene 0 and plays one command a line from standard input until the input ends or
/// the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Game.Start(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Game.Run(line);
    }
}

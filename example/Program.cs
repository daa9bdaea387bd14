using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It builds the requested scene in code (MainMenu unless a scene is named on
/// the command line), runs the loop, reads a player's input lines from stdin and prints what changed.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Install();
        Engine.OpenScene(args.Length > 0 ? args[0] : "MainMenu");
        Engine.Step();
        var player = new Player();
        foreach (var line in player.Changes()) Console.WriteLine(line);
        string input;
        while ((input = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + input);
            try
            {
                foreach (var line in player.Do(input)) Console.WriteLine("  " + line);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("  ! " + e.Message);
            }
        }
    }
}
